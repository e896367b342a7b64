// The game server stand-in: missions and their rewards (PROTOCOL.md §13). A main mission (101xx..107xx) is a ladder of
// goals on one userData counter: its first goal not yet claimed (value <= 0) is claimed (1) once the counter reaches the
// goal's target. A daily (201xx) or weekly (301xx) mission is opened (1) by the first login of its period (Login.cs) and
// claimed (0) once its counter reaches the target. Targets and rewards are those missionsScene shows; its reward icon 0
// is taken for crystal bananas, 1 for coins. The super monkey card is the grade-2 card the player has fewest of.
using System.Collections.Generic;
using System.Linq;
using Sfs2X.Entities.Data;

namespace GameServer
{
	public static class Missions
	{
		const string Crystal = "crystalBanana", Coin = "coin", SuperCard = "SMonkey";
		static readonly long[] Wins = { 1, 5, 10, 30, 50, 100, 150, 200, 250, 300, 350, 400, 450, 500 };

		class Ladder
		{
			public int Id;
			// {0} is the goal's place from 1: the star-monkey goals count n1SMonkey..n5SMonkey
			public string Counter, Reward;
			public long[] Targets, Rewards;
			public bool Main;

			public Ladder(int id, string counter, long[] targets, long[] rewards, string reward)
			{
				Id = id;
				Counter = counter;
				Targets = targets;
				Rewards = rewards;
				Reward = reward;
				Main = id < 20000;
			}
		}

		// by the claim code of 401 (key 402)
		static readonly Dictionary<string, Ladder> ladders = new Dictionary<string, Ladder> {
			{ "403", new Ladder(10100, "nWinRandom", Wins, new long[] { 1, 3, 6, 9, 12, 15, 18, 21, 24, 27, 30, 33, 36, 39 }, Crystal) },
			{ "404", new Ladder(10200, "nWinFriend", Wins, new long[] { 100, 500, 1000, 1500, 2000, 2500, 3000, 3500, 4000, 4500, 5000, 5500, 6000, 6500 }, Coin) },
			{ "405", new Ladder(10300, "nMonkeyType", new long[] { 3, 5, 10, 15, 20, 25, 30, 35, 40, 45 }, new long[] { 5, 10, 15, 20, 25, 30, 35, 40, 45, 50 }, Crystal) },
			{ "406", new Ladder(10400, "n{0}SMonkey", new long[] { 5, 5, 5, 5, 5 }, new long[] { 10, 20, 30, 40, 50 }, Crystal) },
			{ "407", new Ladder(10500, "nItemboxUsage", new long[] { 1, 5, 10, 30, 50, 100, 500, 1000, 1500, 2000, 2500, 3000, 3500 },
				new long[] { 1000, 1500, 2000, 2500, 3000, 3500, 4000, 4500, 5000, 5500, 6000, 6500, 7000 }, Coin) },
			{ "408", new Ladder(10600, "totalFriend", new long[] { 3, 5, 10, 20, 30, 50, 100, 200 }, new long[] { 1, 2, 3, 4, 5, 6, 20, 60 }, Crystal) },
			{ "409", new Ladder(10700, "nCombineMokey", new long[] { 1, 5, 10, 30, 50, 100 }, new long[] { 5000, 10000, 15000, 20000, 30000, 70000 }, Coin) },
			{ "410", new Ladder(20100, "dailyLogin", new long[] { 1 }, new long[] { 1 }, Crystal) },
			{ "411", new Ladder(20101, "dailyBattle", new long[] { 1 }, new long[] { 500 }, Coin) },
			{ "412", new Ladder(20102, "dailySingle", new long[] { 1 }, new long[] { 500 }, Coin) },
			{ "413", new Ladder(20103, "dailyBanana", new long[] { 5 }, new long[] { 500 }, Coin) },
			{ "414", new Ladder(20104, "dailyBanana", new long[] { 10 }, new long[] { 1000 }, Coin) },
			{ "415", new Ladder(30100, "weeklyLogin", new long[] { 5 }, new long[] { 5 }, Crystal) },
			{ "416", new Ladder(30101, "weeklyBattle", new long[] { 50 }, new long[] { 3000 }, Coin) },
			{ "417", new Ladder(30102, "weeklySingle", new long[] { 50 }, new long[] { 3000 }, Coin) },
			{ "418", new Ladder(30103, "weeklyBanana", new long[] { 100 }, new long[] { 1 }, SuperCard) },
		};

		// one more of what (Battle, Single, Banana) for today's and this week's missions
		public static void Count(User u, string what)
		{
			u.Data["daily" + what]++;
			u.Data["weekly" + what]++;
		}

		static int Value(User u, int id)
		{
			int v;
			u.Missions.TryGetValue(id.ToString(), out v);
			return v;
		}

		// gives u one of the card and puts the card keys of a reward answer; the userData key the card counts under
		internal static string PutCard(SFSObject r, User u, int card)
		{
			u.AddCard(card, 1);
			r.PutInt("510", card);
			r.PutInt("511", u.Cards[card.ToString()]);
			return "n" + User.Grade(card) + "SMonkey";
		}

		internal static int Fewest(User u, int grade)
		{
			return Enumerable.Range(1, 54).Where(c => User.Grade(c) == grade)
				.OrderBy(c => u.Cards.ContainsKey(c.ToString()) ? u.Cards[c.ToString()] : 0).First();
		}

		[Handles("1", "401")]
		static void Claim(Session s, ISFSObject p)
		{
			User u = s.User;
			Ladder l;
			if (!ladders.TryGetValue(p.GetUtfString("402") ?? "", out l)) return;
			int k = 0;
			if (l.Main)
				while (k < l.Targets.Length && Value(u, l.Id + k) > 0) k++;
			else if (Value(u, l.Id) < 1) k = 1;
			string counter = string.Format(l.Counter, k + 1);
			if (k == l.Targets.Length || u.Data[counter] < l.Targets[k])
			{
				System.Console.WriteLine("mission " + (l.Id + k) + " not claimable by " + u.LoginId);
				return;
			}
			int id = l.Id + k;
			u.Missions[id.ToString()] = l.Main ? 1 : 0;
			SFSObject r = new SFSObject();
			string reward = l.Reward;
			if (reward == SuperCard)
			{
				reward = PutCard(r, u, Fewest(u, 2));
				r.PutBool("579", true);
			}
			else u.Data[reward] += l.Rewards[k];
			r.PutUtfString("420", reward);
			r.PutLong("421", u.Data[reward]);
			r.PutLong("422", u.Data[counter]);
			r.PutInt("423", id);
			r.PutUtfString("424", counter);
			r.PutInt("425", u.Missions[id.ToString()]);
			r.PutInt("576", (int)l.Rewards[k]);
			r.PutLong("426", u.Data["nMonkeyType"]);
			r.PutLongArray("528", u.StarMonkeys());
			s.Send("2", "419", r);
		}

		[Handles("1", "628")]
		static void Refresh(Session s, ISFSObject p)
		{
			SFSObject r = new SFSObject();
			r.PutSFSObject("5", Objects.Of(s.User.Data));
			r.PutSFSObject("425", Objects.Of(s.User.Missions));
			s.Send("2", "628", r);
		}
	}
}
