// The game server stand-in: the team room and the team battle (PROTOCOL.md §9). A team room (Rooms.cs) has six seats,
// seat = pair * 2 + side; its requests come on cmd "79" and are the solo room's, plus a swap of a pair's sides. The
// host is ready from the start; the others ready themselves, and the host starts once two pairs are full. The team
// battle runs on the solo battle's code (Battle.cs), its requests on cmd "271", its answers on " 272": a pair shares
// one board, both partners keeping it, and one count of numbers; the partners take turns of ten numbers, side 0
// first (one left alone takes every number). The pair shares its cards, each partner's first slot (side 0's first),
// each fired once for the pair (358 tells the partner); a Forward item box taken out of turn goes to the partner in
// turn (MagicForward). A partner who leaves is told to the other (pairLeave); the last pair in wins (forceWin). The
// result ranks the pairs; a pair keeps its best score for the friends' team ranking sent when a battle starts, and its
// best of the week for the team leaderboards (MainMenu.cs) and the week's team board (Tournament.cs).
using System.Collections.Generic;
using System.Linq;
using Sfs2X.Entities.Data;

namespace GameServer
{
	public class Team
	{
		public int Id;
		public User[] Users;
		// the best score of all time and of this week (0: not played this week), and when each was set
		public long Score, Submit, Week, WeekSubmit;
	}

	public static class TeamBattle
	{
		public static bool Ready(Room r, Member m)
		{
			return m.Ready || (r.Kind == "team" && m.User == r.Host);
		}

		public static int Pairs(Room r)
		{
			return Enumerable.Range(0, 3).Count(i => r.Seats[2 * i] != null && r.Seats[2 * i + 1] != null);
		}

		// the pairs of u and of its friends
		public static IEnumerable<Team> OfFriends(State st, User u)
		{
			return st.Teams.Where(t => t.Users.Any(x => x == u || u.Friends.Contains(x.Id)));
		}

		// the pairs of u and of its friends, best first
		public static SFSObject Ranking(State st, User u)
		{
			List<Team> rank = OfFriends(st, u).OrderByDescending(t => t.Score).ToList();
			SFSObject o = new SFSObject();
			o.PutInt("totalFriend", rank.Count);
			for (int i = 0; i < 2; i++)
			{
				List<User> us = rank.Select(t => t.Users[i]).ToList();
				o.PutIntArray("user" + (i + 1) + "s", us.Select(x => x.Id).ToArray());
				o.PutIntArray("league" + (i + 1) + "s", us.Select(x => (int)x.Data["league"]).ToArray());
				o.PutUtfStringArray("loginId" + (i + 1) + "s", us.Select(x => x.LoginId).ToArray());
				o.PutUtfStringArray("name" + (i + 1) + "s", us.Select(x => x.Name).ToArray());
			}
			o.PutLongArray("scores", rank.Select(t => t.Score).ToArray());
			o.PutLongArray("submits", rank.Select(t => t.Submit).ToArray());
			return o;
		}

		public static Fight Begin(Room r)
		{
			Fight f = Battle.Begin(r);
			f.Reply = " 272";
			foreach (Fighter x in f.Players)
			{
				int seat = r.Of(x.User).Seat;
				x.Side = seat % 2;
				x.Partner = f.Players.FirstOrDefault(y => r.Of(y.User).Seat == (seat ^ 1));
			}
			foreach (Fighter x in f.Players.Where(x => x.Side == 0 || x.Partner == null))
			{
				Fighter y = x.Partner;
				x.Cards = new[] { x.Cards[0], y == null ? 0 : y.Cards[0] };
				x.Start = x.Next = Battle.StartOf(x);
				if (y == null) continue;
				y.Cards = x.Cards;
				y.Used = x.Used;
				y.Start = y.Next = x.Start;
			}
			return f;
		}

		// what the team battle's messages say of x: its partner, its side and the numbers its pair has reached
		public static void Pair(SFSObject p, Fighter x)
		{
			p.PutInt("pair", x.Partner.User.Id);
			p.PutInt("side", x.Side);
			p.PutInt("sum", x.Reached);
		}

		static bool InTurn(Fighter x)
		{
			return x.Partner == null || x.Partner.Left || (x.Next - 1) / 10 % 2 == x.Side;
		}

		// who of x's pair moves the board now: x, or its partner, told to
		public static Fighter Mover(Fight f, Fighter x)
		{
			if (InTurn(x)) return x;
			Rooms.To(x.Partner.User, f.Reply, "MagicForward", new SFSObject());
			return x.Partner;
		}

		// the pairs (one alone in its seat with an empty place) in their order, each partner rewarded for its pair's place
		public static void End(State st, Fight f, bool forced)
		{
			List<Fighter[]> teams = f.Players.Where(x => x.Side == 0 || x.Partner == null).Select(x => new[] { x, x.Partner })
				.OrderBy(t => t.All(x => x == null || x.Left)).ThenBy(t => t[0].Place == 0).ThenBy(t => t[0].Place).ThenByDescending(t => t[0].Next).ToList();
			List<Fighter> all = teams.SelectMany(t => t).ToList();
			int n = all.Count;
			int[] scores = new int[n], coins = new int[n], cards = new int[n];
			for (int i = 0; i < n; i++)
				if (all[i] != null && !all[i].Left) Battle.Reward(all[i], i / 2, out scores[i], out coins[i], out cards[i]);
			for (int i = 0; i < n; i += 2)
				if (all[i + 1] != null && !all[i].Left && !all[i + 1].Left) Score(st, all[i].User, all[i + 1].User, scores[i]);
			SFSObject o = new SFSObject();
			o.PutInt("5", teams.Count);
			o.PutIntArray("330", all.Select(x => x == null ? 0 : x.User.Id).ToArray());
			o.PutIntArray("332", scores);
			o.PutIntArray("331", coins);
			o.PutIntArray("335", teams.Select(t => t[0].Reached).ToArray());
			o.PutIntArray("336", all.Select(x => x == null ? 0 : (int)x.User.Data["league"]).ToArray());
			o.PutIntArray("337", cards);
			o.PutUtfStringArray("333", all.Select(x => x == null ? "" : x.User.Name).ToArray());
			o.PutUtfStringArray("334", all.Select(x => x == null ? "" : x.User.LoginId).ToArray());
			foreach (Fighter x in f.In) Rooms.To(x.User, f.Reply, forced ? "forceWin" : "305", o);
			Rooms.Ended(st, f.Room);
		}

		static void Score(State st, User a, User b, int score)
		{
			Team t = st.Teams.FirstOrDefault(x => x.Users.Contains(a) && x.Users.Contains(b));
			if (t == null) st.Teams.Add(t = new Team { Id = st.Teams.Count + 1, Users = new[] { a, b } });
			if (score >= t.Week)
			{
				t.Week = score;
				t.WeekSubmit = State.Now;
			}
			if (score < t.Score) return;
			t.Score = score;
			t.Submit = State.Now;
		}

		// partners change sides; everyone sees the pair's two records
		[Handles("79", "swap")]
		static void Swap(Session s, ISFSObject p)
		{
			Room r = Rooms.RoomOf(s.Server.State, s.User);
			int seat = p.GetInt("4");
			if (r == null || r.Fight != null || r.Of(s.User).Seat / 2 != seat || r.Seats[2 * seat] == null || r.Seats[2 * seat + 1] == null) return;
			Member a = r.Seats[2 * seat + 1], b = r.Seats[2 * seat];
			r.Seats[a.Seat = 2 * seat] = a;
			r.Seats[b.Seat = 2 * seat + 1] = b;
			SFSObject o = new SFSObject();
			o.PutInt("seat", seat);
			foreach (Member m in new[] { a, b })
			{
				string i = (m.Seat % 2 + 1).ToString();
				o.PutInt("userId" + i, m.User.Id);
				o.PutUtfString("loginId" + i, m.User.LoginId);
				o.PutUtfString("loginName" + i, m.User.Name);
				o.PutLong("slotCard" + i, Rooms.Card(m.User, 1));
				foreach (string k in new[] { "league", "n1st", "n2nd", "n3rd", "winStreak" }) o.PutLong(k + i, m.User.Data[k]);
				o.PutBool("ready" + i, Ready(r, m));
			}
			SFSObject w = new SFSObject();
			w.PutSFSObject("5", o);
			foreach (Member m in r.Members) r.Send(m, "swap", w);
		}

		// a card fired for the pair: the partner's goes too
		[Handles("271", "353")]
		static void MonkeyCard(Session s, ISFSObject p)
		{
			Fight f;
			Fighter me = Battle.Me(s, out f);
			int slot = p.GetInt("313");
			bool used = me == null || slot < 0 || slot > 1 || me.Used[slot];
			Battle.MonkeyCard(s, p);
			if (used || !me.Used[slot] || me.Partner == null || me.Partner.Left) return;
			SFSObject o = new SFSObject();
			o.PutInt("313", slot);
			Rooms.To(me.Partner.User, f.Reply, "358", o);
		}

		// the solo room's and the solo battle's requests, on the team's cmds
		[Handles("79", "76")]
		static void All(Session s, ISFSObject p) { Rooms.All(s, p); }

		[Handles("79", "63")]
		static void Ready(Session s, ISFSObject p) { Rooms.Ready(s, p); }

		[Handles("79", "cancelReady")]
		static void CancelReady(Session s, ISFSObject p) { Rooms.CancelReady(s, p); }

		[Handles("79", "57")]
		static void SetCard(Session s, ISFSObject p) { Rooms.SetCard(s, p); }

		[Handles("79", "cekCard")]
		static void CheckCard(Session s, ISFSObject p) { Rooms.CheckCard(s, p); }

		[Handles("79", "72")]
		static void Chat(Session s, ISFSObject p) { Rooms.Chat(s, p); }

		[Handles("79", "69")]
		static void OpenToRandom(Session s, ISFSObject p) { Rooms.OpenToRandom(s, p); }

		[Handles("79", "70")]
		static void CloseToRandom(Session s, ISFSObject p) { Rooms.CloseToRandom(s, p); }

		[Handles("79", "66")]
		static void Kick(Session s, ISFSObject p) { Rooms.Kick(s, p); }

		[Handles("79", "75")]
		static void Start(Session s, ISFSObject p) { Rooms.Start(s, p); }

		[Handles("271", "302")]
		static void Numbers(Session s, ISFSObject p) { Battle.Numbers(s, p); }

		[Handles("271", "301")]
		static void BattleReady(Session s, ISFSObject p) { Battle.Ready(s, p); }

		[Handles("271", "320")]
		static void Tap(Session s, ISFSObject p) { Battle.Tap(s, p); }

		[Handles("271", "324")]
		static void WrongTap(Session s, ISFSObject p) { Battle.WrongTap(s, p); }

		[Handles("271", "374")]
		static void Forwarded(Session s, ISFSObject p) { Battle.Forwarded(s, p); }

		[Handles("271", "370")]
		static void Backward(Session s, ISFSObject p) { Battle.Backward(s, p); }

		[Handles("271", "372")]
		static void Mixed(Session s, ISFSObject p) { Battle.Mixed(s, p); }

		[Handles("271", "341")]
		static void ItemBox(Session s, ISFSObject p) { Battle.ItemBox(s, p); }

		[Handles("271", "306")]
		static void RushOver(Session s, ISFSObject p) { Battle.RushOver(s, p); }
	}
}
