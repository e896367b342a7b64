// The game server stand-in: the battle rooms (PROTOCOL.md §8.2-8.5). A room is a list of seats, seat 0 the host's;
// a solo room has 3. Create (1/24) makes a room whose other seats are closed; the host opens one to random players
// (15/69), which takes in a player waiting on a quick battle. Quick battle (1/23) takes the lowest open seat of a room
// that is not playing; with none, the player waits in a room of its own with its seats open, and is sent that room
// (76) as its host when someone comes. Everyone but the host readies (63), then the host starts (75): each pays a
// banana and the battle (Battle.cs) begins. A member who leaves (1/27, a kick, another room, or a dropped connection)
// is gone; when the host goes, so does the room, once its battle is over. A team room (TeamBattle.cs) has 6 seats,
// seat = pair * 2 + side, and takes its requests on cmd "79".
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Sfs2X.Entities.Data;

namespace GameServer
{
	public class Member
	{
		public User User;
		public Session Session;
		public int Seat;
		public bool Ready, InGame;
	}

	public class Room
	{
		public int Id;
		public string Kind, Reply;
		public Member[] Seats;
		// seats open to random players
		public bool[] Open;
		// null once the host has left
		public User Host;
		// false while the host of a quick room waits alone and unseen
		public bool Announced;
		// made by a quick battle, or took a player in from one: its wins are random matches, else friend matches
		public bool Random;
		public Fight Fight;
		public Timer Watch;

		public IEnumerable<Member> Members { get { return Seats.Where(m => m != null); } }

		public Member Of(User u) { return Members.FirstOrDefault(m => m.User == u); }

		public void Send(Member m, string type, SFSObject p) { Rooms.To(m.User, Reply, type, p); }
	}

	public static class Rooms
	{
		public static void To(User u, string cmd, string type, SFSObject p)
		{
			if (u.Session != null) u.Session.Send(cmd, type, p);
		}

		public static Room RoomOf(State st, User u)
		{
			return st.Rooms.FirstOrDefault(r => r.Of(u) != null);
		}

		public static Room Open(Session s, string kind, string reply, int seats, bool quick)
		{
			State st = s.Server.State;
			Room r = new Room { Id = st.Rooms.Select(x => x.Id).DefaultIfEmpty().Max() + 1, Kind = kind, Reply = reply, Seats = new Member[seats], Open = new bool[seats], Host = s.User, Announced = !quick, Random = quick };
			r.Seats[0] = new Member { User = s.User, Session = s };
			for (int i = 1; i < seats; i++) r.Open[i] = quick;
			st.Rooms.Add(r);
			r.Watch = new Timer(_ => { lock (st) Sweep(st, r); }, null, 250, 250);
			return r;
		}

		// members whose connection dropped, or who logged in again elsewhere, leave
		static void Sweep(State st, Room r)
		{
			foreach (Member m in r.Members.ToArray())
				if (m.User.Session != m.Session) Leave(st, r, m);
		}

		static void Close(State st, Room r)
		{
			st.Rooms.Remove(r);
			r.Watch.Dispose();
		}

		public static void Leave(State st, User u)
		{
			Room r = RoomOf(st, u);
			if (r != null) Leave(st, r, r.Of(u));
		}

		public static void Leave(State st, Room r, Member m)
		{
			r.Seats[m.Seat] = null;
			if (r.Fight != null && m.InGame) Battle.Left(st, r.Fight, m.User);
			if (m.User == r.Host)
			{
				r.Host = null;
				foreach (Member o in r.Members.ToArray())
				{
					if (o.InGame) To(o.User, "2", "78", new SFSObject());
					else r.Send(o, "67", new SFSObject());
					if (!o.InGame || r.Fight == null) r.Seats[o.Seat] = null;
				}
			}
			else
				foreach (Member o in r.Members)
				{
					o.Ready = false;
					if (!o.InGame) r.Send(o, "65", Id(m.User.Id));
				}
			if (r.Kind == "team" && r.Host != null)
				foreach (Member o in r.Members)
					if (!o.InGame) r.Send(o, "63", Id(r.Host.Id));
			if (!r.Members.Any()) Close(st, r);
		}

		// the battle is over: a room without its host goes
		public static void Ended(State st, Room r)
		{
			r.Fight = null;
			if (r.Host != null) return;
			for (int i = 0; i < r.Seats.Length; i++) r.Seats[i] = null;
			if (st.Rooms.Contains(r)) Close(st, r);
		}

		static SFSObject Id(int id)
		{
			SFSObject p = new SFSObject();
			p.PutInt("5", id);
			return p;
		}

		static bool SocketOpen(User u)
		{
			return u.Data["cardSocketStart"] + u.Data["cardSocketTime"] > State.Now;
		}

		public static int Card(User u, int slot)
		{
			return slot == 2 && !SocketOpen(u) ? 0 : (int)u.Data["slotCard" + slot];
		}

		static SFSObject Record(Room r, Member m)
		{
			SFSObject o = new SFSObject();
			o.PutUtfString("loginId", m.User.LoginId);
			o.PutUtfString("loginName", m.User.Name);
			foreach (string k in new[] { "league", "n1st", "n2nd", "n3rd", "winStreak" }) o.PutLong(k, m.User.Data[k]);
			o.PutLong("slotCard1", Card(m.User, 1));
			o.PutLong("slotCard2", Card(m.User, 2));
			o.PutBool("ready", TeamBattle.Ready(r, m));
			o.PutInt("leader", r.Host.Id);
			o.PutLong("seat", r.Kind == "team" ? m.Seat / 2 : m.Seat);
			if (r.Kind == "team") o.PutLong("side", m.Seat % 2);
			return o;
		}

		static SFSObject Users(Room r, IEnumerable<Member> members)
		{
			SFSObject all = new SFSObject();
			foreach (Member m in members) all.PutSFSObject(m.User.Id.ToString(), Record(r, m));
			SFSObject p = new SFSObject();
			p.PutInt("62", all.GetKeys().Length);
			p.PutSFSObject("5", all);
			return p;
		}

		static void Join(Room r, Session s, int seat)
		{
			List<Member> others = r.Members.ToList();
			Member me = new Member { User = s.User, Session = s, Seat = seat };
			r.Open[seat] = false;
			r.Seats[seat] = me;
			foreach (Member m in others)
				if (m.User == r.Host && !r.Announced)
				{
					r.Announced = true;
					r.Send(m, "76", Users(r, r.Members));
				}
				else r.Send(m, "61", Users(r, new[] { me }));
			r.Send(me, "61", Users(r, r.Kind == "team" ? r.Members : others));
		}

		// an invited player (Invite.cs) takes the lowest free seat
		public static bool Enter(Room r, Session s)
		{
			int seat = System.Array.FindIndex(r.Seats, m => m == null);
			if (seat > 0) Join(r, s, seat);
			return seat > 0;
		}

		static int OpenSeat(Room r)
		{
			for (int i = 1; i < r.Seats.Length; i++)
				if (r.Open[i] && r.Seats[i] == null) return i;
			return -1;
		}

		[Handles("1", "24")]
		static void Create(Session s, ISFSObject p)
		{
			string kind = p.GetUtfString("60");
			if (kind != "solo" && kind != "team") return;
			Leave(s.Server.State, s.User);
			Room r = Open(s, kind, kind == "solo" ? "16" : "80", kind == "solo" ? 3 : 6, false);
			r.Send(r.Seats[0], "61", Users(r, kind == "solo" ? new Member[0] : r.Members));
		}

		[Handles("1", "23")]
		static void Quick(Session s, ISFSObject p)
		{
			string kind = p.GetUtfString("60");
			if (kind != "solo" && kind != "team") return;
			State st = s.Server.State;
			Leave(st, s.User);
			Room r = st.Rooms.FirstOrDefault(x => x.Kind == kind && x.Host != null && x.Fight == null && !x.Members.Any(m => m.InGame) && OpenSeat(x) > 0);
			if (r == null) Open(s, kind, kind == "solo" ? "16" : "80", kind == "solo" ? 3 : 6, true);
			else
			{
				r.Random = true;
				Join(r, s, OpenSeat(r));
			}
		}

		[Handles("1", "27")]
		static void Cancel(Session s, ISFSObject p)
		{
			Leave(s.Server.State, s.User);
		}

		static Room Mine(Session s, out Member me)
		{
			Room r = RoomOf(s.Server.State, s.User);
			me = r == null ? null : r.Of(s.User);
			return r != null && r.Host != null ? r : null;
		}

		static Room Hosted(Session s, out Member me)
		{
			Room r = Mine(s, out me);
			return r != null && r.Host == s.User && r.Fight == null ? r : null;
		}

		[Handles("15", "76")]
		internal static void All(Session s, ISFSObject p)
		{
			Member me;
			Room r = Mine(s, out me);
			if (r == null || r.Fight != null) return;
			me.InGame = false;
			r.Send(me, "76", Users(r, r.Members));
		}

		[Handles("15", "63")]
		internal static void Ready(Session s, ISFSObject p)
		{
			SetReady(s, true, "63");
		}

		[Handles("15", "cancelReady")]
		internal static void CancelReady(Session s, ISFSObject p)
		{
			SetReady(s, false, "cancelReady");
		}

		static void SetReady(Session s, bool ready, string type)
		{
			Member me;
			Room r = Mine(s, out me);
			if (r == null || r.Fight != null || r.Host == s.User) return;
			me.Ready = ready;
			foreach (Member m in r.Members) r.Send(m, type, Id(s.User.Id));
		}

		// the card goes into slot 1 or 2 if the player owns it (0 empties the slot); slot 2 needs an open card socket
		[Handles("15", "57")]
		internal static void SetCard(Session s, ISFSObject p)
		{
			Member me;
			Room r = Mine(s, out me);
			int slot = p.GetInt("59"), card = p.GetInt("58"), owned;
			s.User.Cards.TryGetValue(card.ToString(), out owned);
			if (r == null || r.Fight != null || (slot != 1 && slot != 2) || (card != 0 && owned < 1) || (slot == 2 && card != 0 && !SocketOpen(s.User))) return;
			s.User.Data["slotCard" + slot] = card;
			SFSObject o = Id(s.User.Id);
			o.PutInt("59", slot);
			o.PutInt("58", card);
			foreach (Member m in r.Members) r.Send(m, "57", o);
		}

		[Handles("15", "cekCard")]
		internal static void CheckCard(Session s, ISFSObject p)
		{
			Member me;
			Room r = Mine(s, out me);
			if (r == null) return;
			SFSObject o = new SFSObject();
			o.PutInt("74", s.User.Id);
			o.PutInt("5", p.GetInt("4"));
			foreach (Member m in r.Members)
				if (m != me) r.Send(m, "cekCard", o);
		}

		[Handles("15", "72")]
		internal static void Chat(Session s, ISFSObject p)
		{
			Member me;
			Room r = Mine(s, out me);
			if (r == null) return;
			SFSObject o = new SFSObject();
			o.PutInt("74", s.User.Id);
			o.PutUtfString("5", p.GetUtfString("4"));
			foreach (Member m in r.Members) r.Send(m, "73", o);
		}

		[Handles("15", "69")]
		internal static void OpenToRandom(Session s, ISFSObject p)
		{
			Member me;
			Room r = Hosted(s, out me);
			int seat = p.GetInt("4");
			if (r == null || seat < 1 || seat >= r.Seats.Length || r.Seats[seat] != null) return;
			r.Open[seat] = true;
			State st = s.Server.State;
			Room waiting = st.Rooms.FirstOrDefault(x => x != r && x.Kind == r.Kind && !x.Announced && x.Fight == null && x.Members.Count() == 1);
			if (waiting == null) return;
			Session other = waiting.Seats[0].Session;
			Close(st, waiting);
			r.Random = true;
			Join(r, other, seat);
		}

		[Handles("15", "70")]
		internal static void CloseToRandom(Session s, ISFSObject p)
		{
			Member me;
			Room r = Hosted(s, out me);
			int seat = p.GetInt("4");
			if (r != null && seat >= 1 && seat < r.Seats.Length) r.Open[seat] = false;
		}

		[Handles("15", "66")]
		internal static void Kick(Session s, ISFSObject p)
		{
			Member me;
			Room r = Hosted(s, out me);
			Member target = r == null ? null : r.Members.FirstOrDefault(m => m.User.Id == p.GetInt("4") && m != me);
			if (target == null) return;
			Leave(s.Server.State, r, target);
			To(target.User, "2", "71", new SFSObject());
		}

		// the host starts when every other member is ready; each pays a banana
		[Handles("15", "75")]
		internal static void Start(Session s, ISFSObject p)
		{
			Member me;
			Room r = Hosted(s, out me);
			if (r == null) return;
			List<Member> all = r.Members.ToList();
			foreach (Member m in all) Banana.Regenerate(m.User);
			if (all.Count < 2 || all.Any(m => m != me && !m.Ready) || all.Any(m => m.User.Data["banana"] < 1) || (r.Kind == "team" && TeamBattle.Pairs(r) < 2)) return;
			State st = s.Server.State;
			foreach (Member m in all)
			{
				User u = m.User;
				if (u.Data["banana"] >= Defaults.MaxBanana) u.Data["bananaTimer"] = State.Now;
				u.Data["banana"]--;
				m.Ready = false;
				m.InGame = true;
				u.FriendMatch = !r.Random;
				if (r.Kind == "team")
				{
					r.Send(m, "64", TeamBattle.Ranking(st, u));
					continue;
				}
				List<User> rank = st.Users.Where(x => x == u || u.Friends.Contains(x.Id)).OrderByDescending(x => x.Data["scoreCurrent"]).ToList();
				SFSObject o = new SFSObject();
				o.PutInt("totalFriend", rank.Count);
				o.PutIntArray("friendIds", rank.Select(x => x.Id).ToArray());
				o.PutIntArray("leagues", rank.Select(x => (int)x.Data["league"]).ToArray());
				o.PutLongArray("scores", rank.Select(x => x.Data["scoreCurrent"]).ToArray());
				o.PutLongArray("submits", rank.Select(x => x.Submit("scoreCurrent")).ToArray());
				o.PutUtfStringArray("loginIds", rank.Select(x => x.LoginId).ToArray());
				o.PutUtfStringArray("loginNames", rank.Select(x => x.Name).ToArray());
				r.Send(m, "64", o);
			}
			r.Fight = r.Kind == "team" ? TeamBattle.Begin(r) : Battle.Begin(r);
		}
	}
}
