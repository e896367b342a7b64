/*
 * Tests the weekly tournament from both sides. Users get week values on the server's State through
 * Scored, and Tournament.Close ends the week. The game is then driven through Play to check the
 * result scenes, the ranks and the crystal prizes. The last test calls Close on a bare State and
 * checks the LastWeek boards, prize flags, friend entries and leagues directly. Each test builds
 * its own Play or State.
 */
using System.Linq;
using GameServer;
using UnityEngine;
using Xunit;

// The weekly tournament and its progress: the users' scores of a week on the server, then the week ends.
public class TournamentTests
{
	/// <summary>
	/// Creates a user through NewUser and stores each space-separated key=value pair in its Data as
	/// a long, so "scoreCurrent=800 league=1" sets two entries; a pair without '=' or with a
	/// non-numeric value throws.
	/// </summary>
	static User Scored(State state, string name, string values)
	{
		User u = state.NewUser(null, name, true);
		foreach (string kv in values.Split(' ')) u.Data[kv.Split('=')[0]] = long.Parse(kv.Split('=')[1]);
		return u;
	}

	[Fact]
	public void TheWeeksResultOpensBeforeTheMainMenuAndItsPrizesAreClaimed()
	{
		using (Play play = new Play())
		{
			User me = ProfileTests.FacebookUser(play);
			me.Data["scoreCurrent"] = 500;
			me.Data["classicCurrent"] = 30000;
			Scored(play.server.State, "Ace", "scoreCurrent=800 classicCurrent=25000");
			// Close runs before the login, so the result scene shows up ahead of the main menu.
			Tournament.Close(play.server.State);
			ProfileTests.FacebookToMainMenu(play);
			Assert.Equal("tournamentResult", Application.loadedLevelName);
			Assert.Equal("Test User", play.Label("contentTournament0/txNameUser"));
			Assert.Equal("500", play.Label("contentTournament0/txScore"));
			play.Do("click bt_tab_1");
			Assert.Equal(new[] { "Ace", "800", "Test User" }, new[] { "contentTournament0/txNameUser", "contentTournament0/txScore", "contentTournament1/txNameUser" }.Select(play.Label));
			Assert.Contains("winningTournament", Player.Scenes());
			// The player is second on two boards (500 under Ace's 800, and 30000 ms behind Ace's
			// 25000 on classic, which ranks lowest first), so two 20-crystal popups come in turn
			// and the balance goes 20, then 40.
			foreach (long crystals in new long[] { 20, 40 })
			{
				Assert.Equal("20", play.Label("txReward"));
				Assert.Equal("nd", play.Label("txRank"));
				play.Do("click btOK");
				play.Wait(0.5f);
				Assert.Equal(crystals, me.Data["crystalBanana"]);
			}
			Assert.DoesNotContain("winningTournament", Player.Scenes());
			// The game's local copy of the balance matches the server's 40 once both popups are
			// closed.
			Assert.Equal(40, LocalData1ToSky.instance.userData["crystalBanana"]);
			play.Do("click btOk");
			Assert.True(play.Until(() => mainMenu.instance != null));
			play.Wait(0.2f);
			// Reaching the main menu marks the result as seen on the server.
			Assert.Equal(1, me.Data["viewTournamentResult"]);
		}
	}

	[Fact]
	public void TheMissionsTournamentButtonShowsThePlayersRanksOfTheWeek()
	{
		using (Play play = new Play())
		{
			User me = ProfileTests.FacebookUser(play);
			me.Data["scoreCurrent"] = 300;
			me.Data["infiniteCurrent"] = 12;
			// No Close here, so the ranks come from the current week. The player is 2nd at 300
			// under 800, 3rd at 12 under 50 and 30, and alone, so first, on the friends' board.
			Scored(play.server.State, "Ace", "scoreCurrent=800 infiniteCurrent=50");
			Scored(play.server.State, "Bo", "infiniteCurrent=30");
			ProfileTests.FacebookToMainMenu(play);
			play.Do("click bt_mission");
			play.Wait(0.5f);
			play.Do("click btntour");
			play.Wait(0.5f);
			Assert.Equal(new[] { "2", "nd", "3", "rd" }, new[] { "lblRankWorld0", "lblStatWorld0", "lblRankWorld2", "lblStatWorld2" }.Select(play.Label));
			Assert.Equal(new[] { "1", "st" }, new[] { "lblRankFb0", "lblStatFb0" }.Select(play.Label));
			Assert.False(play.Active("lblRankFb1"));
			play.Do("click btnClose");
			play.Wait(0.2f);
			Assert.DoesNotContain("viewTournament", Player.Scenes());
		}
	}

	// the week's best pair: on the result's team board, and each partner is paid the pair's prize
	[Fact]
	public void TheWeeksBestPairIsOnTheTeamBoardAndClaimsItsPrize()
	{
		using (Play play = new Play())
		{
			User me = ProfileTests.FacebookUser(play);
			User ace = Scored(play.server.State, "Ace", "league=1");
			// This is the only team, so it ranks first with Week 700, and the player is paid 30
			// crystals.
			play.server.State.Teams.Add(new Team { Id = 1, Users = new[] { ace, me }, Week = 700 });
			Tournament.Close(play.server.State);
			ProfileTests.FacebookToMainMenu(play);
			Assert.Equal(new[] { "30", "st" }, new[] { "txReward", "txRank" }.Select(play.Label));
			play.Do("click btOK");
			play.Wait(0.5f);
			Assert.Equal(30, me.Data["crystalBanana"]);
			Assert.DoesNotContain("winningTournament", Player.Scenes());
			play.Do("click btTeam");
			Assert.Equal(new[] { "Ace", "Test User", "700" }, new[] { "txNameUser0", "txNameUser1", "txScore" }.Select(k => play.Label("contentTournamentTeam0/" + k)));
		}
	}

	// Battle and infinite rank highest first, classic (ms) lowest first; 0 is not played. A friends' board pays only
	// when more than one played; each division's top three of the battle board go up a league, but not past the top.
	[Fact]
	public void AWeekEndsWithTheTopThreeOfEachBoardItsPrizesAndPromotions()
	{
		State state = new State();
		User a = Scored(state, "A", "scoreCurrent=900 classicCurrent=40000");
		User b = Scored(state, "B", "scoreCurrent=500 classicCurrent=20000");
		User c = Scored(state, "C", "scoreCurrent=100 infiniteCurrent=5");
		User d = Scored(state, "D", "scoreCurrent=50");
		User e = Scored(state, "E", "scoreCurrent=1000 league=5");
		User f = Scored(state, "F", "viewTournamentResult=1");
		b.Friends.Add(c.Id);
		Tournament.Close(state);
		// E 1000, A 900 and B 500 head the board, while C 100 and D 50 miss the top three.
		Assert.Equal(new[] { e.Id, a.Id, b.Id }, state.LastWeek.Ids[0]);
		Assert.Equal(new[] { 1000, 900, 500 }, state.LastWeek.Scores[0]);
		// B's 20000 ranks above A's 40000; nobody else played classic, so the third slot stays 0.
		Assert.Equal(new[] { b.Id, a.Id, 0 }, state.LastWeek.Ids[1]);
		Assert.Equal(new[] { c.Id, 0, 0 }, state.LastWeek.Ids[2]);
		Assert.Equal(new long[] { 1, 1, 0 }, new[] { a, b, d }.Select(u => u.Data["hasWorldBattlePrize"]));
		// B's friends' board holds B and C, with C's 100 in slot 2.
		Assert.Equal(new long[] { b.Id, c.Id, 100 }, new[] { "friendBattle1", "friendBattle2", "valueBattle2" }.Select(k => b.Data[k]));
		// A has no friends, so A's board holds one player and pays nothing.
		Assert.Equal(new long[] { 1, 0 }, new[] { b, a }.Select(u => u.Data["hasFriendBattlePrize"]));
		Assert.Equal(a.Id, a.Data["friendBattle1"]);
		// A, B and C are the league-0 top three and go to 1; D stays; E stays at 5; F never
		// played.
		Assert.Equal(new long[] { 1, 1, 1, 0, 5, 0 }, new[] { a, b, c, d, e, f }.Select(u => u.Data["league"]));
		Assert.Equal(new long[] { 1, 0 }, new[] { a.RankStatus, d.RankStatus });
		// Close resets every week value and the seen flag to 0.
		Assert.All(state.Users, u => Assert.Equal(0, u.Data["scoreCurrent"] + u.Data["classicCurrent"] + u.Data["infiniteCurrent"] + u.Data["viewTournamentResult"]));
		foreach (User u in state.Users) u.Data["viewTournamentResult"] = 1;
		// A week with no scores leaves each flag at 1 and LastWeek as it was.
		Tournament.Close(state);
		Assert.All(state.Users, u => Assert.Equal(1, u.Data["viewTournamentResult"]));
		Assert.Equal(e.Id, state.LastWeek.Ids[0][0]);
	}
}
