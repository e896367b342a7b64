// The game server stand-in: bananas, the energy (PROTOCOL.md §5). Below the maximum one banana grows back every
// Defaults.BananaRefillMs after bananaTimer, the start of the current refill. Between friends (any two users): a gift
// (540) once a day to each, or on request; a request (632, after the Facebook feed post) waits in the friend's list
// and is pushed (650) when the friend is online. A gift is a message (Messages.cs) worth one banana.
using System.Linq;
using Sfs2X.Entities.Data;

namespace GameServer
{
	static class Banana
	{
		internal static void Regenerate(User u)
		{
			long now = State.Now;
			while (u.Data["banana"] < Defaults.MaxBanana && u.Data["bananaTimer"] + Defaults.BananaRefillMs <= now)
			{
				u.Data["banana"]++;
				u.Data["bananaTimer"] += Defaults.BananaRefillMs;
			}
		}

		static void Gift(User u, User friend)
		{
			u.BananaSent[friend.Id] = 1;
			Missions.Count(u, "Banana");
			Messages.Give(friend, u, "sent you a banana!", "banana", 1, 0);
		}

		static SFSObject Counts(User u)
		{
			SFSObject r = new SFSObject();
			r.PutLong("544", u.Data["dailyBanana"]);
			r.PutLong("545", u.Data["weeklyBanana"]);
			return r;
		}

		[Handles("1", "540")]
		static void Send(Session s, ISFSObject p)
		{
			User u = s.User;
			int to = p.GetInt("541");
			User friend = s.Server.State.Users.FirstOrDefault(x => x.Id == to);
			if (friend != null && friend != u && !u.BananaSent.ContainsKey(to)) Gift(u, friend);
			int sent;
			u.BananaSent.TryGetValue(to, out sent);
			SFSObject r = Counts(u);
			r.PutInt("541", to);
			r.PutInt("546", sent);
			s.Send("2", "540", r);
		}

		[Handles("1", "654")]
		static void SendAsked(Session s, ISFSObject p)
		{
			User u = s.User;
			int[] served = (p.GetIntArray("541") ?? new int[0]).Where(id => u.BananaRequests.Contains(id)).Distinct().ToArray();
			foreach (int id in served)
			{
				u.BananaRequests.Remove(id);
				Gift(u, s.Server.State.Users.First(x => x.Id == id));
			}
			SFSObject r = Counts(u);
			r.PutIntArray("541", served);
			s.Send("2", "654", r);
		}

		[Handles("1", "663")]
		static void ClearAsked(Session s, ISFSObject p)
		{
			s.User.BananaRequests.Clear();
		}

		[Handles("1", "632")]
		static void Ask(Session s, ISFSObject p)
		{
			User u = s.User, friend = s.Server.State.Find(p.GetUtfString("481"));
			if (friend == null || friend == u) return;
			if (!friend.BananaRequests.Contains(u.Id))
			{
				friend.BananaRequests.Add(u.Id);
				SFSObject push = new SFSObject();
				push.PutInt("541", u.Id);
				if (friend.Session != null) friend.Session.Send("2", "650", push);
			}
			SFSObject r = new SFSObject();
			r.PutInt("531", friend.Id);
			s.Send("2", "632", r);
		}

		[Handles("1", "56")]
		static void Info(Session s, ISFSObject p)
		{
			Regenerate(s.User);
			SFSObject r = new SFSObject();
			r.PutLong("banana", s.User.Data["banana"]);
			r.PutLong("bananaTimer", s.User.Data["bananaTimer"]);
			s.Send("2", "56", r);
		}
	}
}
