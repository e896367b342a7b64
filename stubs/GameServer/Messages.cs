// The game server stand-in: messages and gifts (PROTOCOL.md §14), and the new-monkey announcement seen (UNM, §3). A gift
// waits in its receiver's inbox until accepted (500); a new one is pushed (543) to the receiver when online. The game's
// own messages come from sender "-5".
using System.Linq;
using Sfs2X.Entities.Data;

namespace GameServer
{
	public static class Messages
	{
		static long lastId;

		// from null: a message of the game
		public static Message Give(User to, User from, string text, string reward, long amount, int card)
		{
			Message m = new Message { Id = ++lastId, Text = text, Reward = reward, Amount = amount, Card = card,
				SenderLoginId = from == null ? "-5" : from.LoginId, SenderName = from == null ? "" : from.Name, SenderIsGuest = from == null || from.IsGuest };
			to.Messages.Add(m);
			if (to.Session != null)
			{
				SFSObject r = new SFSObject();
				r.PutUtfStringArray("491", to.Messages.Select(x => x.Text).ToArray());
				r.PutLongArray("490", to.Messages.Select(x => x.Id).ToArray());
				r.PutUtfStringArray("492", to.Messages.Select(x => x.SenderLoginId).ToArray());
				r.PutBoolArray("493", to.Messages.Select(x => x.SenderIsGuest).ToArray());
				r.PutUtfStringArray("494", to.Messages.Select(x => x.SenderName).ToArray());
				to.Session.Send("2", "543", r);
			}
			return m;
		}

		[Handles("1", "500")]
		static void Accept(Session s, ISFSObject p)
		{
			User u = s.User;
			long id = p.GetLong("501");
			Message m = u.Messages.FirstOrDefault(x => x.Id == id);
			if (m == null) return;
			u.Messages.Remove(m);
			SFSObject r = new SFSObject();
			string reward = m.Reward;
			if (m.Card > 0) reward = Missions.PutCard(r, u, m.Card);
			else u.Data[reward] += m.Amount;
			r.PutLong("501", id);
			r.PutLong("502", u.Data[reward]);
			r.PutUtfString("503", reward);
			s.Send("2", "500", r);
		}

		[Handles("1", "UNM")]
		static void NewMonkeySeen(Session s, ISFSObject p)
		{
			s.User.Data["viewNewCard"] = p.GetInt("NVM");
		}
	}
}
