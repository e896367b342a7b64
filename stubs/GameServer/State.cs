// The game server stand-in's state, kept in memory: the users and what each owns. A new user's starting values are in
// Defaults. Data holds the userData values of PROTOCOL.md §22 under the keys the client reads (coin, banana, ...).
using System;
using System.Collections.Generic;
using System.Linq;

namespace GameServer
{
	public static class Defaults
	{
		public const bool ShowTutorial = true;
		public const int MaxBanana = 5;
		public const long BananaRefillMs = 300000;
		public const int Skins = 17;
		public const long WelcomeBack8Coins = 1000, WelcomeBack30Coins = 3000;
		public static readonly string[] DailyMissions = { "20100", "20101", "20102", "20103", "20104" };
		public static readonly string[] WeeklyMissions = { "30100", "30101", "30102", "30103" };

		public static Dictionary<string, long> UserData()
		{
			Dictionary<string, long> data = new Dictionary<string, long>();
			foreach (string key in ("banana bananaTimer coin crystalBanana league n1st n2nd n3rd winStreak slotCard1 slotCard2 " +
				"cardSocket cardSocketStart cardSocketTime coinBoostType coinBoostStart coinBoostTime scoreBoostType scoreBoostStart " +
				"scoreBoostTime helperType helperStart helperTime skinUse scoreBest scoreCurrent classicBest classicCurrent classicWorst " +
				"infiniteBest infiniteCurrent infiniteWorst chanceCombine nCombineMokey nMonkeyType n1SMonkey n2SMonkey n3SMonkey " +
				"n4SMonkey n5SMonkey nWinRandom nWinFriend nItemboxUsage totalFriend dailyLogin dailyBattle dailySingle dailyBanana " +
				"weeklyLogin weeklyBattle weeklySingle weeklyBanana nInvitedFriend viewNewCard viewTournamentResult gone8days gone30days " +
				"friendBattle1 friendBattle2 friendBattle3 friendClassic1 friendClassic2 friendClassic3 friendInfinite1 friendInfinite2 " +
				"friendInfinite3 valueBattle1 valueBattle2 valueBattle3 valueClassic1 valueClassic2 valueClassic3 valueInfinite1 " +
				"valueInfinite2 valueInfinite3 friendTeam11 friendTeam12 friendTeam21 friendTeam22 friendTeam31 friendTeam32 valueTeam1 " +
				"valueTeam2 valueTeam3 hasWorldInfinitePrize hasWorldClassicPrize hasWorldBattlePrize hasFriendInfinitePrize " +
				"hasFriendClassicPrize hasFriendBattlePrize hasWorldTeamPrize hasFriendTeamPrize").Split(' '))
				data[key] = 0;
			data["banana"] = MaxBanana;
			data["coin"] = 1000;
			data["skinUse"] = 1;
			data["viewTournamentResult"] = 1;
			return data;
		}

		// main missions (10100-10705) start unclaimed (0, or absent); daily and weekly ones start open (1)
		public static Dictionary<string, int> Missions()
		{
			return DailyMissions.Concat(WeeklyMissions).ToDictionary(id => id, id => 1);
		}
	}

	public class User
	{
		public int Id;
		public string LoginId, Name, Email = "-";
		// the push token the login sent (PROTOCOL.md §1.1: type "android"/"ios" and phoneId, "-" when none)
		public string PhoneType = "-", PhoneId = "-";
		public bool IsGuest;
		public bool ShowTutorial = Defaults.ShowTutorial;
		public long LastLogin;
		public string Status = "", Joker = "";
		public long RankLeague, RankStatus;
		public Dictionary<string, long> Data = Defaults.UserData();
		// when each score in Data was last set (ms), by the same key: "scoreCurrent", "classicBest", ...
		public Dictionary<string, long> Submitted = new Dictionary<string, long>();
		public Dictionary<string, int> Cards = new Dictionary<string, int>();
		public Dictionary<string, int> Skins = new Dictionary<string, int>();
		public Dictionary<string, long> SkinStart = new Dictionary<string, long>(), SkinTime = new Dictionary<string, long>();
		public Dictionary<string, int> Missions = Defaults.Missions();
		public List<Message> Messages = new List<Message>();
		public List<int> Friends = new List<int>();
		// friend id -> state of today's banana gift (1 sent, 2 sent through Facebook)
		public Dictionary<int, int> BananaSent = new Dictionary<int, int>();
		public List<int> BananaRequests = new List<int>();
		public List<Invite> Invites = new List<Invite>();
		// battles won on the day WinDay (days since epoch), for the score and coin cards' "n-th win of the day"
		public int WinsToday;
		public long WinDay;
		// the battle the user plays is a friend match (Room.Random), whose win counts nWinFriend, not nWinRandom
		public bool FriendMatch;
		// the KakaoTalk install reward: recorded as redeemed (mainangkot2.php), its crystal bananas paid (crystal.php)
		public bool KakaoRedeemed, KakaoPaid;
		// the Facebook ids of the friends this user invited to the game (PROTOCOL.md §19)
		public List<string> InvitedFriends = new List<string>();
		public HashSet<string> CouponsUsed = new HashSet<string>();
		public Session Session;

		public User()
		{
			for (int i = 1; i <= Defaults.Skins; i++)
			{
				Skins[i.ToString()] = i == 1 ? 1 : 0;
				SkinStart[i.ToString()] = 0;
				SkinTime[i.ToString()] = 0;
			}
		}

		public long Submit(string key)
		{
			long at;
			Submitted.TryGetValue(key, out at);
			return at;
		}

		// card ids 1-12 are grade 1, 13-24 grade 2, 25-34 grade 3, 35-44 grade 4, 45-54 grade 5 (cardCombiner.cs:931)
		public static int Grade(int card)
		{
			return card < 1 ? 0 : card <= 24 ? (card + 11) / 12 : card <= 54 ? (card + 5) / 10 : 6;
		}

		public void AddCard(int card, int count)
		{
			int had;
			Cards.TryGetValue(card.ToString(), out had);
			Cards[card.ToString()] = had + count;
			List<int> owned = Cards.Where(c => c.Value > 0).Select(c => int.Parse(c.Key)).ToList();
			Data["nMonkeyType"] = owned.Count;
			for (int g = 1; g <= 5; g++) Data["n" + g + "SMonkey"] = owned.Count(c => Grade(c) == g);
		}

		public long[] StarMonkeys()
		{
			return Enumerable.Range(1, 5).Select(g => Data["n" + g + "SMonkey"]).ToArray();
		}
	}

	public class Message
	{
		public long Id;
		public string Text, SenderLoginId, SenderName;
		public bool SenderIsGuest;
		// what accepting it gives: Amount of the userData key Reward, or the monkey card Card when Card > 0
		public string Reward;
		public long Amount;
		public int Card;
	}

	public class Invite
	{
		public int From;
		public string Type, Room;
	}

	public class State
	{
		public readonly List<User> Users = new List<User>();
		// the battle rooms (Rooms.cs)
		public readonly List<Room> Rooms = new List<Room>();
		// the pairs that played a team battle together, with their best score (TeamBattle.cs)
		public readonly List<Team> Teams = new List<Team>();
		// Google billing order id → the developer payload of its verified purchase ("<user id>:<login id>:<product>"), "" once credited
		public readonly Dictionary<string, string> Orders = new Dictionary<string, string>();
		public WeekResult LastWeek = new WeekResult();

		public const long DayMs = 86400000;

		// the server's clock (ms since epoch): while a request is answered, its game's clock (Session), else the wall's
		public static long? SessionNow;
		public static Func<long> Clock = () => SessionNow ?? DateTimeOffset.UtcNow.ToUnixTimeMilliseconds();
		public static long Now { get { return Clock(); } }

		// weeks start on Monday 00:00 UTC (1 January 1970 was a Thursday)
		public static long Week(long ms)
		{
			return (ms / DayMs + 3) / 7;
		}

		public User Find(string loginId)
		{
			return Users.FirstOrDefault(u => u.LoginId == loginId);
		}

		public User NewUser(string loginId, string name, bool guest)
		{
			User u = new User { Id = Users.Count + 1, IsGuest = guest };
			u.LoginId = loginId ?? "Guest" + u.Id;
			u.Name = name ?? "Guest" + u.Id;
			Users.Add(u);
			return u;
		}
	}
}
