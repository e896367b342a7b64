// The game server stand-in: the weekly tournament (PROTOCOL.md §17, "VTR" of §13) and the divisions (§18). A week's
// boards rank the users' current scores: battle (scoreCurrent) and infinite (infiniteCurrent) highest first, classic
// (classicCurrent, ms) lowest first, ties to the earlier submit; 0 is not played. The team board ranks the pairs by
// their best of the week (Team.Week, TeamBattle.cs). When a week ends, the world's and each user's friends' top three
// are kept, the top three of each board win a prize (a friends' board only when more than one played; a pair's prize
// goes to each partner), the top three battle players of each division go up a league, and the current scores restart.
using System;
using System.Collections.Generic;
using System.Linq;
using Sfs2X.Entities.Data;

namespace GameServer
{
	// the world's top three of the week that ended last, per mode (battle, classic, infinite): ids and scores, 0 when
	// fewer played; its top three pairs (Teams): first partners, second partners, scores; Number is the week played now
	public class WeekResult
	{
		public long Number = State.Week(State.Now);
		public int[][] Ids = { new int[3], new int[3], new int[3] }, Scores = { new int[3], new int[3], new int[3] };
		public int[][] Teams = { new int[3], new int[3], new int[3] };
	}

	public static class Tournament
	{
		static readonly string[] Modes = { "Battle", "Classic", "Infinite" };
		static readonly string[] Keys = { "scoreCurrent", "classicCurrent", "infiniteCurrent" };
		// crystal bananas for 1st, 2nd, 3rd: what winningTournament shows
		public static readonly long[] WorldPrizes = { 30, 20, 10 }, FriendPrizes = { 5, 4, 3 };
		public const int Promoted = 3, TopLeague = 5;

		static List<User> Board(IEnumerable<User> users, int mode)
		{
			string key = Keys[mode];
			IEnumerable<User> played = users.Where(u => u.Data[key] > 0);
			IOrderedEnumerable<User> ranked = mode == 1 ? played.OrderBy(u => u.Data[key]) : played.OrderByDescending(u => u.Data[key]);
			return ranked.ThenBy(u => u.Submit(key)).ThenBy(u => u.Id).ToList();
		}

		static List<Team> Pairs(IEnumerable<Team> teams)
		{
			return teams.Where(t => t.Week > 0).OrderByDescending(t => t.Week).ThenBy(t => t.WeekSubmit).ThenBy(t => t.Id).ToList();
		}

		static List<User> WithFriends(State state, User u)
		{
			return state.Users.Where(f => f == u || u.Friends.Contains(f.Id)).ToList();
		}

		// ends the week if a new one has begun since
		public static void CloseIfDue(State state)
		{
			if (State.Week(State.Now) > state.LastWeek.Number) Close(state);
		}

		public static void Close(State state)
		{
			state.LastWeek.Number = State.Week(State.Now);
			if (!state.Users.Any(u => Keys.Any(k => u.Data[k] > 0)) && !state.Teams.Any(t => t.Week > 0)) return;
			for (int m = 0; m < Modes.Length; m++)
			{
				List<User> world = Board(state.Users, m);
				for (int i = 0; i < 3; i++)
				{
					state.LastWeek.Ids[m][i] = i < world.Count ? world[i].Id : 0;
					state.LastWeek.Scores[m][i] = i < world.Count ? (int)world[i].Data[Keys[m]] : 0;
				}
				foreach (User u in state.Users)
				{
					List<User> friends = Board(WithFriends(state, u), m);
					for (int i = 0; i < 3; i++)
					{
						u.Data["friend" + Modes[m] + (i + 1)] = i < friends.Count ? friends[i].Id : 0;
						u.Data["value" + Modes[m] + (i + 1)] = i < friends.Count ? friends[i].Data[Keys[m]] : 0;
					}
					int w = world.IndexOf(u), f = friends.IndexOf(u);
					u.Data["hasWorld" + Modes[m] + "Prize"] = w >= 0 && w < 3 ? 1 : 0;
					u.Data["hasFriend" + Modes[m] + "Prize"] = friends.Count > 1 && f >= 0 && f < 3 ? 1 : 0;
				}
			}
			List<Team> pairs = Pairs(state.Teams);
			for (int i = 0; i < 3; i++)
			{
				Team t = pairs.ElementAtOrDefault(i);
				state.LastWeek.Teams[0][i] = t == null ? 0 : t.Users[0].Id;
				state.LastWeek.Teams[1][i] = t == null ? 0 : t.Users[1].Id;
				state.LastWeek.Teams[2][i] = t == null ? 0 : (int)t.Week;
			}
			foreach (User u in state.Users)
			{
				List<Team> friends = Pairs(TeamBattle.OfFriends(state, u));
				for (int i = 0; i < 3; i++)
				{
					Team t = friends.ElementAtOrDefault(i);
					u.Data["friendTeam" + (i + 1) + "1"] = t == null ? 0 : t.Users[0].Id;
					u.Data["friendTeam" + (i + 1) + "2"] = t == null ? 0 : t.Users[1].Id;
					u.Data["valueTeam" + (i + 1)] = t == null ? 0 : t.Week;
				}
				u.Data["hasWorldTeamPrize"] = pairs.Take(3).Any(t => t.Users.Contains(u)) ? 1 : 0;
				u.Data["hasFriendTeamPrize"] = friends.Count > 1 && friends.Take(3).Any(t => t.Users.Contains(u)) ? 1 : 0;
			}
			foreach (Team t in state.Teams) t.Week = 0;
			foreach (IGrouping<long, User> division in state.Users.GroupBy(u => u.Data["league"]).ToList())
			{
				List<User> ranked = Board(division, 0);
				foreach (User u in division)
				{
					int r = ranked.IndexOf(u);
					u.RankLeague = u.Data["scoreCurrent"];
					u.RankStatus = r >= 0 && r < Promoted && u.Data["league"] < TopLeague ? 1 : 0;
					u.Data["league"] += u.RankStatus;
				}
			}
			foreach (User u in state.Users)
			{
				u.Data["viewTournamentResult"] = 0;
				foreach (string k in Keys)
				{
					u.Data[k] = 0;
					u.Submitted.Remove(k);
				}
			}
		}

		[Handles("1", "42")]
		static void WorldRanking(Session s, ISFSObject p)
		{
			CloseIfDue(s.Server.State);
			WeekResult w = s.Server.State.LastWeek;
			SFSObject r = new SFSObject();
			r.PutIntArray("43", w.Ids[1]);
			r.PutIntArray("44", w.Ids[2]);
			r.PutIntArray("45", w.Ids[0]);
			r.PutIntArray("46", w.Scores[1]);
			r.PutIntArray("47", w.Scores[2]);
			r.PutIntArray("48", w.Scores[0]);
			for (int i = 0; i < 3; i++) r.PutIntArray((651 + i).ToString(), w.Teams[i]);
			s.Send("2", "42", r);
		}

		[Handles("1", "615")]
		static void ResultSeen(Session s, ISFSObject p)
		{
			s.User.Data["viewTournamentResult"] = 1;
		}

		// whether u holds place i of the week that ended on the world's board (or its friends') of mode m, or of the
		// pairs (m = 3)
		static bool Holds(WeekResult w, User u, int m, bool world, int i)
		{
			if (m < 3) return (world ? w.Ids[m][i] : u.Data["friend" + Modes[m] + (i + 1)]) == u.Id;
			string k = "friendTeam" + (i + 1);
			return world ? w.Teams[0][i] == u.Id || w.Teams[1][i] == u.Id : u.Data[k + "1"] == u.Id || u.Data[k + "2"] == u.Id;
		}

		// "617" names the prize flag, has(World|Friend)(Battle|Classic|Infinite|Team)Prize; the prize is the
		// flag's rank on its board (the first a user holds)
		[Handles("1", "616")]
		static void ClaimPrize(Session s, ISFSObject p)
		{
			User u = s.User;
			string flag = p.GetUtfString("617");
			long prize = 0;
			int m = Array.FindIndex(Modes.Concat(new[] { "Team" }).ToArray(), x => flag == "hasWorld" + x + "Prize" || flag == "hasFriend" + x + "Prize");
			if (m >= 0 && u.Data[flag] >= 1)
			{
				int rank = Enumerable.Range(0, 3).FirstOrDefault(i => Holds(s.Server.State.LastWeek, u, m, flag.StartsWith("hasWorld"), i), -1);
				prize = rank < 0 ? 0 : flag.StartsWith("hasWorld") ? WorldPrizes[rank] : FriendPrizes[rank];
				u.Data[flag] = 0;
				u.Data["crystalBanana"] += prize;
			}
			SFSObject r = new SFSObject();
			r.PutUtfString("617", flag);
			r.PutInt("653", u.Data.ContainsKey(flag) ? (int)u.Data[flag] : 0);
			r.PutLong("577", prize);
			s.Send("2", "616", r);
		}

		// the player's rank (1 = first, 0 = not played) on this week's boards, of the world and of its friends
		[Handles("1", "VTR")]
		static void Progress(Session s, ISFSObject p)
		{
			State state = s.Server.State;
			CloseIfDue(state);
			SFSObject r = new SFSObject();
			for (int m = 0; m < Modes.Length; m++)
			{
				r.PutInt("world" + Modes[m], Board(state.Users, m).IndexOf(s.User) + 1);
				r.PutInt("facebook" + Modes[m], Board(WithFriends(state, s.User), m).IndexOf(s.User) + 1);
			}
			s.Send("2", "VTR", r);
		}
	}
}
