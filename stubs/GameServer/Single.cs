// The game server stand-in: the single-player games (PROTOCOL.md §6 classic, §7 infinite). Starting one spends a banana
// ("13" when none is left) and answers with the friends' ranking of that mode (the player and the friends, best
// first). The server follows each game: the numbers must come in order, the infinite clock (the play time the client
// reports, pause left out) must not run past InfiniteMs; the end answers the score, the coins (paid here) and whether
// it beat the player's best, and keeps the scores: classic in ms (lower is better), infinite as the number reached.
using System;
using System.Collections.Generic;
using System.Linq;
using Sfs2X.Entities.Data;

namespace GameServer
{
	static class Single
	{
		public const long InfiniteMs = 60000;
		public const int ClassicCoins = 10, ClassicBonusSeconds = 100, InfiniteNumbersACoin = 2;

		class Game
		{
			public bool Infinite, Started, NoBonus;
			public int Next = 1;
			public long Clock;
		}

		static readonly Dictionary<User, Game> games = new Dictionary<User, Game>();

		[Handles("1", "21")]
		static void PlayClassic(Session s, ISFSObject p) { Open(s, false); }

		[Handles("1", "22")]
		static void PlayInfinite(Session s, ISFSObject p) { Open(s, true); }

		static void Open(Session s, bool infinite)
		{
			User u = s.User;
			string reply = infinite ? "9" : "7";
			SFSObject r = new SFSObject();
			Banana.Regenerate(u);
			if (u.Data["banana"] <= 0)
			{
				r.PutUtfString("5", "13");
				s.Send("2", reply, r);
				return;
			}
			if (u.Data["banana"] >= Defaults.MaxBanana) u.Data["bananaTimer"] = State.Now;
			u.Data["banana"]--;
			Missions.Count(u, "Single");
			games[u] = new Game { Infinite = infinite };
			string key = infinite ? "infiniteCurrent" : "classicCurrent";
			List<User> ranked = s.Server.State.Users.Where(f => f == u || u.Friends.Contains(f.Id))
				.OrderBy(f => f.Data[key] == 0).ThenBy(f => infinite ? -f.Data[key] : f.Data[key]).ToList();
			r.PutUtfString("5", "14");
			r.PutInt("544", (int)u.Data["dailySingle"]);
			r.PutInt("545", (int)u.Data["weeklySingle"]);
			r.PutInt("totalFriend", ranked.Count);
			r.PutIntArray("friendIds", ranked.Select(f => f.Id).ToArray());
			r.PutIntArray("leagues", ranked.Select(f => (int)f.Data["league"]).ToArray());
			r.PutLongArray("scores", ranked.Select(f => f.Data[key]).ToArray());
			r.PutLongArray("submits", ranked.Select(f => f.Submit(key)).ToArray());
			r.PutUtfStringArray("loginIds", ranked.Select(f => f.LoginId).ToArray());
			r.PutUtfStringArray("loginNames", ranked.Select(f => f.Name).ToArray());
			s.Send("2", reply, r);
		}

		static Game Playing(User u, bool infinite)
		{
			Game g;
			return games.TryGetValue(u, out g) && g.Infinite == infinite ? g : null;
		}

		[Handles("7", "102")]
		static void ClassicStart(Session s, ISFSObject p)
		{
			Game g = Playing(s.User, false);
			if (g != null) g.Started = true;
		}

		// taps 1..49 carry their time; 50 carries the score, the ms from the start to it
		[Handles("7", "103")]
		static void ClassicTap(Session s, ISFSObject p)
		{
			Game g = Playing(s.User, false);
			int number = p.GetInt("108");
			if (g == null || !g.Started || number != g.Next) return;
			g.Next++;
			if (number < 50) return;
			long score = p.GetLong("105");
			int coins = ClassicCoins + (g.NoBonus ? 0 : Math.Max(0, ClassicBonusSeconds - (int)(score / 1000)));
			Finish(s, "8", "106", score, coins, Record(s.User, "classic", score));
		}

		[Handles("7", "nobonus")]
		static void ClassicNoBonus(Session s, ISFSObject p)
		{
			Game g = Playing(s.User, false);
			if (g != null) g.NoBonus = true;
		}

		[Handles("7", "quit")]
		static void ClassicQuit(Session s, ISFSObject p) { Quit(s.User, false); }

		[Handles("9", "202")]
		static void InfiniteStart(Session s, ISFSObject p)
		{
			Game g = Playing(s.User, true);
			if (g != null) g.Started = true;
		}

		// a tap: the number tapped ("206"), its cell ("204": row, column) and the play time ("207", ms)
		[Handles("9", "203")]
		static void InfiniteTap(Session s, ISFSObject p)
		{
			Game g = Playing(s.User, true);
			long at = p.GetLong("207");
			if (g == null || !g.Started || p.GetInt("206") != g.Next || at < g.Clock || at > InfiniteMs) return;
			g.Next++;
			g.Clock = at;
		}

		// time is up: the number reached is the last tap this server took
		[Handles("9", "205")]
		static void InfiniteEnd(Session s, ISFSObject p)
		{
			Game g = Playing(s.User, true);
			if (g == null || !g.Started) return;
			long reached = g.Next - 1;
			Finish(s, "10", "205", reached, (int)reached / InfiniteNumbersACoin, Record(s.User, "infinite", reached));
		}

		[Handles("9", "quit")]
		static void InfiniteQuit(Session s, ISFSObject p) { Quit(s.User, true); }

		static void Quit(User u, bool infinite)
		{
			if (Playing(u, infinite) != null) games.Remove(u);
		}

		// keeps the score as this period's (current), the best and the worst of the mode; true when it beats the best
		static bool Record(User u, string mode, long score)
		{
			Func<string, bool> beats = k => score > 0 && (u.Data[k] == 0 || (mode == "classic" ? score < u.Data[k] : score > u.Data[k]));
			bool best = beats(mode + "Best");
			foreach (string k in new[] { mode + "Current", mode + "Best", mode + "Worst" })
				if (k.EndsWith("Worst") ? score > 0 && u.Data[k] != score && (u.Data[k] == 0 || !beats(k)) : beats(k))
				{
					u.Data[k] = score;
					u.Submitted[k] = State.Now;
				}
			return best;
		}

		static void Finish(Session s, string cmd, string type, long score, int coins, bool best)
		{
			games.Remove(s.User);
			s.User.Data["coin"] += coins;
			SFSObject r = new SFSObject();
			r.PutLong("5", score);
			r.PutInt("18", coins);
			r.PutInt("19", 0);
			r.PutBool("38", best);
			s.Send(cmd, type, r);
		}
	}
}
