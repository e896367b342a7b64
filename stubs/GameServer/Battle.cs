// The game server stand-in: the solo battle (PROTOCOL.md §8.6-8.7), cmd "11" in, cmd "12" out. Every player gets
// the same deal: 1..25 on the board, then the refills in bands of ten. Each correct tap is one number; the first to
// tap Target finishes, and the others get a final rush (306) before the result (305). The server counts each
// player's progress, relays the moves to the others, and judges the rest: ten taps in a row send a joke at the
// leading rival, every tenth number earns an item box, each active card fires once, shields (a count of blocks) stop
// attacks, and the cards' chances (reflect, target all) are rolled here. When one player is left, it wins (forceWin).
// The moves a player makes on its own board (forward, backward, mix) are reported by that player. The team battle
// (TeamBattle.cs) runs on the same code: a fighter's Partner shares its progress, and is no rival.
// The requests (cmd "11", type under "11", named after CommandList): 302 the numbers, 301 ready (the board is set),
// 320 a tap (322 cell, 323 the number that came in), 324 a wrong tap, 374 forward and 370 backward (313 count,
// 322 cells, 323 numbers), 372 mixed (323 the board), 341 an item box (4 kind 1-9, 310 target), 353 a monkey card
// (313 slot 0/1, 310 target), 306 the final rush is over.
using System;
using System.Collections.Generic;
using System.Linq;
using Sfs2X.Entities.Data;

namespace GameServer
{
	public class Fighter
	{
		public User User;
		public int[] Cards = new int[2];
		public bool[] Used = new bool[2];
		public int Start, Next, Top, Combo, BoxesUsed, Shield, SuperShield, Forward, Back, Lead, Place, Side;
		// the team battle's partner (null in the solo battle, or alone)
		public Fighter Partner;
		public bool Ready, Done, Left, JokeGuarded;

		public bool Has(params int[] cards) { return Cards.Any(c => c > 0 && cards.Contains(c)); }

		public int Reached { get { return Place > 0 ? Battle.Target : Next - 1; } }
	}

	public class Fight
	{
		public Room Room;
		public string Reply = "12";
		public List<Fighter> Players;
		public int[] Deal;
		public bool Started, Over;
		public Fighter Leader;
		public int Finished;

		public IEnumerable<Fighter> In { get { return Players.Where(x => !x.Left); } }
	}

	public static class Battle
	{
		public const int Target = 50;
		// item box kinds, in the order of their bonus cards 1..9 (and 13..21)
		public const int Back = 1, Bomb = 2, Mix = 3, Flip = 4, Forward = 5, Hint = 6, Light = 7, Shield = 8, SuperShield = 9;
		static readonly Random rnd = new Random();

		static bool Roll(int percent) { return rnd.Next(100) < percent; }

		public static int[] Deal(int count)
		{
			int[] deal = Enumerable.Range(1, count).ToArray();
			for (int from = 0; from < count; from = from < 25 ? 25 : from + 10)
			{
				int end = Math.Min(count, from < 25 ? 25 : from + 10);
				for (int i = end - 1; i > from; i--)
				{
					int j = rnd.Next(from, i + 1), t = deal[i];
					deal[i] = deal[j];
					deal[j] = t;
				}
			}
			return deal;
		}

		public static Fight Begin(Room r)
		{
			Fight f = new Fight { Room = r, Deal = Deal(Target + 24), Players = new List<Fighter>() };
			foreach (Member m in r.Members)
			{
				Fighter x = new Fighter { User = m.User };
				for (int slot = 1; slot <= 2; slot++)
				{
					int card = Rooms.Card(m.User, slot), owned;
					m.User.Cards.TryGetValue(card.ToString(), out owned);
					x.Cards[slot - 1] = owned > 0 ? card : 0;
				}
				x.Start = x.Next = StartOf(x);
				f.Players.Add(x);
			}
			return f;
		}

		// where a player's board starts: its cards 48 and 56 skip the first numbers
		internal static int StartOf(Fighter x)
		{
			return x.Has(56) ? rnd.Next(6, 11) : x.Has(48) ? rnd.Next(2, 6) : 1;
		}

		// the item bonus of a player's cards: +1 for the grade-1 card of that item, +2 for grade 2; super shield goes on
		public static int Bonus(Fighter x, int kind)
		{
			int[] cards = { kind, kind + 12, kind == SuperShield ? 31 : -1, kind == SuperShield ? 41 : -1, kind == SuperShield ? 51 : -1 };
			int b = 0;
			for (int i = 0; i < cards.Length; i++)
				if (x.Has(cards[i])) b = i + 1;
			return b;
		}

		static void To(Fight f, Fighter x, string type, SFSObject p) { Rooms.To(x.User, f.Reply, type, p); }

		static void All(Fight f, string type, SFSObject p, Fighter except = null)
		{
			foreach (Fighter x in f.In)
				if (x != except) To(f, x, type, p);
		}

		static SFSObject Who(string key, Fighter x)
		{
			SFSObject p = new SFSObject();
			p.PutInt(key, x.User.Id);
			if (x.Partner != null) TeamBattle.Pair(p, x);
			return p;
		}

		static IEnumerable<Fighter> Rivals(Fight f, Fighter me)
		{
			return f.In.Where(x => x != me && x != me.Partner && !x.Done);
		}

		internal static Fighter Me(Session s, out Fight f)
		{
			Room r = Rooms.RoomOf(s.Server.State, s.User);
			f = r == null ? null : r.Fight;
			return f == null || f.Over ? null : f.In.FirstOrDefault(x => x.User == s.User);
		}

		[Handles("11", "302")]
		internal static void Numbers(Session s, ISFSObject p)
		{
			Fight f;
			if (Me(s, out f) == null) return;
			SFSObject each = new SFSObject();
			foreach (Fighter x in f.Players)
			{
				SFSObject o = new SFSObject();
				o.PutUtfString("name", x.User.Name);
				o.PutUtfString("loginId", x.User.LoginId);
				o.PutInt("league", (int)x.User.Data["league"]);
				o.PutInt("card1", x.Cards[0]);
				o.PutInt("card2", x.Cards[1]);
				o.PutInt("start", x.Start);
				o.PutUtfString("joke", x.User.Joker);
				if (x.Partner != null) TeamBattle.Pair(o, x);
				each.PutSFSObject(x.User.Id.ToString(), o);
			}
			SFSObject r = new SFSObject();
			r.PutIntArray("5", f.Deal);
			r.PutSFSObject("303", each);
			s.Send(f.Reply, "302", r);
		}

		[Handles("11", "301")]
		internal static void Ready(Session s, ISFSObject p)
		{
			Fight f;
			Fighter me = Me(s, out f);
			if (me == null) return;
			me.Ready = true;
			if (f.Started || !f.In.All(x => x.Ready)) return;
			f.Started = true;
			All(f, "304", new SFSObject());
		}

		[Handles("11", "320")]
		internal static void Tap(Session s, ISFSObject p)
		{
			Fight f;
			Fighter me = Me(s, out f);
			if (me == null || !f.Started || me.Done) return;
			me.Next++;
			me.Combo++;
			SFSObject o = Who("314", me);
			o.PutInt("322", p.GetInt("322"));
			o.PutInt("323", p.GetInt("323"));
			o.PutInt("wait", me.Next);
			All(f, "321", o, me);
			Moved(s.Server.State, f, me);
			if (me.Combo % 10 == 0) Joke(f, me);
		}

		[Handles("11", "324")]
		internal static void WrongTap(Session s, ISFSObject p)
		{
			Fight f;
			Fighter me = Me(s, out f);
			if (me != null) me.Combo = 0;
		}

		// a player skipped numbers (a forward item, or the double-clear cards 28 and 38 one at a time)
		[Handles("11", "374")]
		internal static void Forwarded(Session s, ISFSObject p)
		{
			Fight f;
			Fighter me = Me(s, out f);
			int n = p.GetInt("313");
			if (me == null || me.Done || n < 1) return;
			if (me.Forward >= n) me.Forward -= n;
			else if (n != 1 || !me.Has(28, 38)) return;
			me.Next = Math.Min(Target + 1, me.Next + n);
			Relay(f, me, "375", p);
			Moved(s.Server.State, f, me);
		}

		// a player went back after a back attack, as far as the attack sent it
		[Handles("11", "370")]
		internal static void Backward(Session s, ISFSObject p)
		{
			Fight f;
			Fighter me = Me(s, out f);
			int n = me == null ? 0 : Math.Min(p.GetInt("313"), me.Back);
			if (n < 1 || me.Done) return;
			me.Back -= n;
			me.Next = Math.Max(1, me.Next - n);
			Relay(f, me, "371", p);
			Moved(s.Server.State, f, me);
		}

		static void Relay(Fight f, Fighter me, string type, ISFSObject p)
		{
			SFSObject o = Who("314", me);
			o.PutInt("313", p.GetInt("313"));
			o.PutIntArray("322", p.GetIntArray("322") ?? new int[0]);
			o.PutIntArray("323", p.GetIntArray("323") ?? new int[0]);
			o.PutInt("wait", me.Next);
			All(f, type, o, me);
		}

		[Handles("11", "372")]
		internal static void Mixed(Session s, ISFSObject p)
		{
			Fight f;
			Fighter me = Me(s, out f);
			if (me == null) return;
			SFSObject o = Who("314", me);
			o.PutIntArray("323", p.GetIntArray("323") ?? new int[0]);
			All(f, "373", o, me);
		}

		static void Moved(State st, Fight f, Fighter me)
		{
			me.Top = Math.Max(me.Top, me.Next);
			if (me.Partner != null)
			{
				me.Partner.Next = me.Next;
				me.Partner.Top = me.Top;
			}
			List<Fighter> racing = f.In.OrderByDescending(x => x.Next).ToList();
			if (racing.Count > 1 && racing[0] != f.Leader && racing[0].Next > racing[1].Next)
			{
				f.Leader = racing[0];
				int step = f.Leader.Has(60) ? 2 : 1;
				f.Leader.Lead += step;
				SFSObject o = Who("312", f.Leader);
				o.PutInt("391", step);
				All(f, "390", o);
			}
			if (me.Next > Target && me.Place == 0)
			{
				me.Place = ++f.Finished;
				me.Done = true;
				if (me.Partner != null)
				{
					me.Partner.Place = me.Place;
					me.Partner.Done = true;
				}
				if (me.Place == 1)
					foreach (Fighter x in f.In.Where(x => !x.Done))
					{
						SFSObject o = new SFSObject();
						o.PutInt("315", 5000 + (x.Has(49) ? 2000 : x.Has(39) ? 1000 : 0) - (me.Has(29) ? 500 : 0));
						To(f, x, "306", o);
					}
			}
			if (f.In.All(x => x.Done)) End(st, f, false);
		}

		// ten taps in a row: a banana, ice, panorama or real joke, in turn, at the rival furthest ahead
		static void Joke(Fight f, Fighter me)
		{
			Fighter v = Rivals(f, me).OrderByDescending(x => x.Next).FirstOrDefault();
			if (v == null) return;
			if (v.Has(61) && !v.JokeGuarded)
			{
				v.JokeGuarded = true;
				return;
			}
			int kind = (me.Combo / 10 - 1) % 4;
			To(f, v, (380 + kind).ToString(), Who("312", me));
			if (kind == 3) return;
			SFSObject o = Who("314", v);
			if (kind == 2) o.PutIntArray("5", Enumerable.Range(v.Next, 5).ToArray());
			All(f, kind == 0 ? "291" : kind == 1 ? "293" : "282", o, v);
		}

		// an item box: one for each tenth number the player has reached
		[Handles("11", "341")]
		internal static void ItemBox(Session s, ISFSObject p)
		{
			Fight f;
			Fighter me = Me(s, out f);
			int kind = p.GetInt("4");
			if (me == null || !f.Started || kind < Back || kind > SuperShield || me.BoxesUsed >= (me.Top - 1) / 10 - (me.Start - 1) / 10) return;
			me.BoxesUsed++;
			me.User.Data["nItemboxUsage"]++;
			int b = Bonus(me, kind);
			List<Fighter> targets = new List<Fighter>();
			if (kind <= Flip)
			{
				Fighter t = Rivals(f, me).FirstOrDefault(x => x.User.Id == p.GetInt("310"));
				if (Roll(me.Has(46) ? 40 : me.Has(37) ? 30 : me.Has(27) ? 20 : 0) || t == null)
					targets.AddRange(Rivals(f, me));
				else targets.Add(t);
			}
			Info(f, me, kind, targets);
			if (kind == Forward) TeamBattle.Mover(f, me).Forward += 2 + b;
			else if (kind == Shield || kind == SuperShield)
			{
				if (kind == Shield) me.Shield += 1 + b;
				else me.SuperShield += 2 + b + (me.Has(57) ? 2 : 0);
				All(f, kind == Shield ? "getShield" : "getSuperShield", Who("314", me), me);
			}
			foreach (Fighter t in targets) Attack(f, me, t, kind, kind == Back ? 2 + b : 2000 + 1000 * b, 0);
		}

		static void Info(Fight f, Fighter me, int info, List<Fighter> targets)
		{
			SFSObject o = Who("285", me);
			o.PutInt("284", info);
			o.PutInt("286", Math.Min(targets.Count, 2));
			if (targets.Count == 1) o.PutInt("287", targets[0].User.Id);
			else if (targets.Count > 1) o.PutIntArray("287", targets.Select(x => x.User.Id).ToArray());
			All(f, "283", o);
		}

		// an attack on t: a shield takes it, a reflect card may send it back; kinds 1-4 are items, the rest are cards
		static void Attack(Fight f, Fighter me, Fighter t, int kind, int amount, int extra)
		{
			if (t.SuperShield > 0 || t.Shield > 0)
			{
				bool super = t.SuperShield > 0;
				if (super) t.SuperShield--;
				else t.Shield--;
				All(f, super ? "useSuperShield" : "useShield", Who("314", t));
				return;
			}
			if (t.Has(26, 36) && Roll(t.Has(36) ? 30 : 20)) t = me;
			int row = rnd.Next(1, 6), col = rnd.Next(1, 6);
			SFSObject o = Who("312", me), others = Who("314", t);
			o.PutInt("315", amount);
			o.PutInt("396", row);
			o.PutInt("397", col);
			others.PutInt("315", col);
			string type = null, relay = null;
			if (kind == Back)
			{
				type = "347";
				t.Back += amount;
			}
			else if (kind == Bomb)
			{
				type = "346";
				relay = "378";
			}
			else if (kind == Mix) type = "345";
			else if (kind == Flip)
			{
				type = "344";
				relay = "377";
			}
			else if (kind == 25 || kind == 35)
			{
				type = "388";
				o.PutInt("385", amount);
				o.PutInt("386", extra);
				relay = "294";
				others.PutInt("5", t.Next);
			}
			else if (kind == 30 || kind == 40 || kind == 50)
			{
				type = "389";
				o.PutInt("315", t.User.Id);
				o.PutInt("396", amount);
				o.PutInt("397", 0);
				relay = "298";
				others = Who("314", me);
				others.PutInt("315", t.User.Id);
			}
			else if (kind == 45)
			{
				type = "342";
				relay = "297";
			}
			else
			{
				type = "295";
				o = new SFSObject();
				o.PutInt("393", extra);
				o.PutUtfString("394", string.IsNullOrEmpty(me.User.Joker) ? "JOKER" : me.User.Joker);
				o.PutFloat("395", amount / 1000f);
				relay = "296";
				others.PutInt("393", extra);
				others.PutUtfString("394", o.GetUtfString("394"));
				others.PutFloat("395", amount / 1000f);
			}
			To(f, t, type, o);
			if (relay != null) All(f, relay, others, t);
		}

		// an active card, once a battle: shoot (25, 35), silence (30 one, 40 and 50 all), flame (45), the joker's
		// letters (12, 24, 34, 44, 54); the other cards work by themselves
		[Handles("11", "353")]
		internal static void MonkeyCard(Session s, ISFSObject p)
		{
			Fight f;
			Fighter me = Me(s, out f);
			int slot = p.GetInt("313");
			if (me == null || !f.Started || me.Done || slot < 0 || slot > 1 || me.Used[slot]) return;
			int card = me.Cards[slot];
			int[] jokers = { 12, 24, 34, 44, 54 };
			int joker = Array.IndexOf(jokers, card);
			if (joker < 0 && !new[] { 25, 35, 30, 40, 50, 45 }.Contains(card)) return;
			me.Used[slot] = true;
			Fighter t = Rivals(f, me).FirstOrDefault(x => x.User.Id == p.GetInt("310")) ?? Rivals(f, me).OrderByDescending(x => x.Next).FirstOrDefault();
			List<Fighter> targets = card == 40 || card == 50 ? Rivals(f, me).ToList() : t == null ? new List<Fighter>() : new List<Fighter> { t };
			Info(f, me, 100 + card, targets);
			foreach (Fighter x in targets)
			{
				if (joker >= 0) Attack(f, me, x, card, 1000 + 500 * joker, joker == 4 ? 10 : 5 + joker);
				else if (card == 25 || card == 35) Attack(f, me, x, card, card == 25 ? 3000 : 5000, card == 25 ? 0 : 5000);
				else if (card == 45) Attack(f, me, x, card, 4000, 0);
				else Attack(f, me, x, card, card == 50 ? 14000 : 7000, 0);
			}
		}

		[Handles("11", "306")]
		internal static void RushOver(Session s, ISFSObject p)
		{
			Fight f;
			Fighter me = Me(s, out f);
			if (me == null || f.Finished == 0) return;
			me.Done = true;
			if (f.In.All(x => x.Done)) End(s.Server.State, f, false);
		}

		public static void Left(State st, Fight f, User u)
		{
			Fighter x = f.Players.FirstOrDefault(p => p.User == u);
			if (x == null || f.Over) return;
			x.Left = x.Done = true;
			// one side left wins: a player, or a pair (counted by its side 0, or by the one left of it)
			if (f.In.Count(y => y.Partner == null || y.Partner.Left || y.Side == 0) == 1) End(st, f, true);
			else
			{
				foreach (Fighter y in f.In) To(f, y, y == x.Partner ? "pairLeave" : "userLeave", Who("314", x));
				if (f.In.All(y => y.Done)) End(st, f, false);
			}
		}

		// the score and coin cards of grade g give +g*100% on the first win of the day, 100% less on each later one
		static int WinBonus(Fighter x, int[] cards)
		{
			int g = Array.FindLastIndex(cards, c => x.Has(c)) + 1;
			return Math.Max(0, g - x.User.WinsToday + 1) * 100;
		}

		// a player's reward for its place (0 first): score and coins, now and then a card for the winner
		internal static void Reward(Fighter x, int place, out int score, out int coin, out int card)
		{
			User u = x.User;
			long today = State.Now / State.DayMs;
			score = x.Reached * 10 + (place == 0 ? 300 : place == 1 ? 100 : 0) + x.Lead * 50;
			coin = place == 0 ? 30 : place == 1 ? 20 : 10;
			card = 0;
			if (u.Data["coinBoostStart"] + u.Data["coinBoostTime"] > State.Now) coin *= 2;
			if (place == 0)
			{
				if (u.WinDay != today) u.WinsToday = 0;
				u.WinDay = today;
				u.WinsToday++;
				score += score * WinBonus(x, new[] { 10, 22, 32, 42, 52, 58 }) / 100;
				coin += coin * WinBonus(x, new[] { 11, 23, 33, 43, 53, 59 }) / 100;
				if (Roll((int)Math.Min(30, (u.Data["winStreak"] + 10) / 10)))
				{
					card = rnd.Next(1, 13);
					u.AddCard(card, 1);
				}
				u.Data["winStreak"]++;
				u.Data[u.FriendMatch ? "nWinFriend" : "nWinRandom"]++;
			}
			else u.Data["winStreak"] = 0;
			if (place < 3) u.Data[new[] { "n1st", "n2nd", "n3rd" }[place]]++;
			u.Data["coin"] += coin;
			u.Data["scoreCurrent"] += score;
			u.Submitted["scoreCurrent"] = State.Now;
			if (u.Data["scoreCurrent"] > u.Data["scoreBest"])
			{
				u.Data["scoreBest"] = u.Data["scoreCurrent"];
				u.Submitted["scoreBest"] = State.Now;
			}
			u.Data["dailyBattle"]++;
			u.Data["weeklyBattle"]++;
		}

		static void End(State st, Fight f, bool forced)
		{
			f.Over = true;
			if (f.Room.Kind == "team")
			{
				TeamBattle.End(st, f, forced);
				return;
			}
			List<Fighter> order = f.Players.OrderBy(x => x.Left).ThenBy(x => x.Place == 0).ThenBy(x => x.Place).ThenByDescending(x => x.Next).ToList();
			int n = order.Count;
			int[] scores = new int[n], coins = new int[n], cards = new int[n];
			for (int i = 0; i < n; i++)
				if (!order[i].Left) Reward(order[i], i, out scores[i], out coins[i], out cards[i]);
			SFSObject o = new SFSObject();
			o.PutInt("5", n);
			o.PutIntArray("330", order.Select(x => x.User.Id).ToArray());
			o.PutIntArray("332", scores);
			o.PutIntArray("331", coins);
			o.PutIntArray("335", order.Select(x => x.Reached).ToArray());
			o.PutIntArray("336", order.Select(x => (int)x.User.Data["league"]).ToArray());
			o.PutIntArray("337", cards);
			o.PutUtfStringArray("333", order.Select(x => x.User.Name).ToArray());
			o.PutUtfStringArray("334", order.Select(x => x.User.LoginId).ToArray());
			All(f, forced ? "forceWin" : "305", o);
			Rooms.Ended(st, f.Room);
		}
	}
}
