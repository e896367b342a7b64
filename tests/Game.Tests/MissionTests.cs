/*
 * Tests missions, welcome-back rewards, the new monkey card notice and the server's banana refill.
 * UI tests log a guest into the main menu, then Again changes the user on the server under the
 * State lock, turns the tutorial off and restarts the game on the saved login, so the main menu
 * reads the changed data. Server-only tests claim with a Friend against a bare server and check
 * the answers and the user's data. Popup waits for a scene and half a second more, so its labels
 * have been set before they are read.
 */
using System;
using System.Linq;
using GameServer;
using Sfs2X.Entities.Data;
using UnityEngine;
using Xunit;

public class MissionTests
{
	static LocalData1ToSky Local { get { return LocalData1ToSky.instance; } }

	static User Me(Play play) { return play.server.State.Users.Last(); }

	/// <summary>
	/// Claim buttons are read as enabled by their BoxCollider, which decides whether a click
	/// reaches them.
	/// </summary>
	static bool Enabled(string name) { return GameObject.Find(name).GetComponent<BoxCollider>().enabled; }

	/// <summary>
	/// The mission button shows its warning while a reward is ready to claim.
	/// </summary>
	static bool Pulsing() { return missionButtonLoopScale.instance.goWarning.gameObject.activeSelf; }

	// the player changed on the server (no tutorial), then the game started again on its saved login
	static void Again(Play play, Action<User> change)
	{
		lock (play.server.State)
		{
			// With the tutorial off the restart goes straight to the main menu, which Until then
			// waits for.
			Me(play).ShowTutorial = false;
			change(Me(play));
		}
		play.Restart();
		Assert.True(play.Until(() => mainMenu.instance != null));
		play.Wait(2);
	}

	static void Popup(Play play, string scene)
	{
		Assert.True(play.Until(() => Player.Scenes().Contains(scene)));
		play.Wait(0.5f);
	}

	[Fact]
	public void MissionRewardsAreClaimedTabByTabAndTheSuperCardFollows()
	{
		using (Play play = new Play())
		{
			play.GuestToMainMenu();
			// Five random wins and 100 weekly bananas are set before the restart, so the mission
			// screen loads them at once.
			Again(play, u => { u.Data["nWinRandom"] = 5; u.Data["weeklyBanana"] = 100; });
			Assert.True(Pulsing());
			play.Do("click bt_mission");
			Assert.True(play.Until(() => play.Label("txBar_CombineMonkey") != null));
			// The first random-match tier needs one win, so with five the bar shows "1 / 1"; after
			// that claim the next tier of five is full, and its claim moves the bar to "5 / 10"
			// with nothing left to claim.
			Assert.Equal("1 / 1", play.Label("txBar_RandomMatch"));
			Assert.True(Enabled("claim_RandomMatch"));
			Assert.Equal("0 / 1", play.Label("txBar_FriendMatch"));
			Assert.False(Enabled("claim_FriendMatch"));
			play.Do("click claim_RandomMatch");
			Popup(play, "PopUpCongrat");
			Assert.Equal("[FFD801]1", play.Label("txRewardAmount"));
			Assert.True(play.Until(() => play.Label("txBar_RandomMatch") == "5 / 5" && Enabled("claim_RandomMatch")));
			play.Do("click claim_RandomMatch");
			Assert.True(play.Until(() => play.Label("txBar_RandomMatch") == "5 / 10"));
			Assert.Equal("[FFD801]4", play.Label("txRewardAmount"));
			Assert.False(Enabled("claim_RandomMatch"));
			play.Do("click btOK");
			play.Wait(0.5f);
			Assert.Equal("4", play.Label("sp_plusCrystal/txCount"));

			play.Do("click bt_day_2");
			Assert.True(play.Until(() => Enabled("claim_weekly_3")));
			Assert.Equal("100/100", play.Label("isiWeekly_3/tx_barValue"));
			play.Do("click claim_weekly_3");
			Popup(play, "PopUpCongrat");
			Assert.Equal("[FFD801]Super Monkey Card", play.Label("txRewardAmount"));
			play.Do("click btOK");
			Popup(play, "PopUpGotMonkeyCard");
			Assert.Equal("You got new monkey card !!", play.Label("txLabelKet"));
			Assert.Equal(1, Local.monkeyCard["13"]);
			play.Do("click btOk");

			play.Do("click bt_day_1");
			Assert.True(play.Until(() => Enabled("claimAllReward")));
			play.Do("click claimAllReward");
			Popup(play, "PopUpCongrat");
			play.Do("click btOK");
			play.Wait(0.5f);
			Assert.Equal("5", play.Label("sp_plusCrystal/txCount"));
			// Claim all on the daily tab leaves no daily claim enabled and stops the warning, and
			// the server holds the same 5 crystals the HUD shows.
			Assert.False(Enabled("claim_daily_0"));
			Assert.False(Pulsing());
			Assert.Equal(5, Me(play).Data["crystalBanana"]);
			play.Do("click btClose");
			play.Wait(0.5f);
			Assert.DoesNotContain("missionsScene", Player.Scenes());
		}
	}

	[Fact]
	public void AClaimNeedsItsTargetAndPaysOnce()
	{
		Server server = new Server(0, 0);
		server.Start();
		try
		{
			using (Friend f = new Friend(server))
			{
				User u = server.State.Users.Single();
				// A claim is answered with type 419, not 401, so claim passes that type to Ask; a
				// refused claim gets no 419 answer and returns null.
				Func<string, ISFSObject> claim = code => f.Ask("401", o => o.PutUtfString("402", code), "419");
				// A new user has no wins, so claim 403 is refused, and claim 999 is refused as
				// well.
				Assert.Null(claim("403"));
				Assert.Null(claim("999"));
				ISFSObject daily = claim("410");
				Assert.Equal(new object[] { 20100, 0, "crystalBanana", 1L, 1 }, new object[] { daily.GetInt("423"), daily.GetInt("425"), daily.GetUtfString("420"), daily.GetLong("421"), daily.GetInt("576") });
				// The same daily claim again is refused: each claim pays once.
				Assert.Null(claim("410"));
				lock (server.State) u.Data["nWinRandom"] = 10;
				// With ten wins, three claims of 403 in a row each pass and return the next
				// mission id, 10100 to 10102; the fourth at 572 is refused.
				Assert.Equal(new[] { 10100, 10101, 10102 }, Enumerable.Range(0, 3).Select(i => claim("403").GetInt("423")).ToArray());
				Assert.Null(claim("403"));
				Assert.Equal(1 + 1 + 3 + 6, u.Data["crystalBanana"]);
				lock (server.State) u.Data["weeklyBanana"] = 100;
				ISFSObject card = claim("418");
				Assert.Equal("n2SMonkey", card.GetUtfString("420"));
				Assert.True(card.GetBool("579"));
				Assert.Equal(13, card.GetInt("510"));
				ISFSObject missions = f.Ask("628").GetSFSObject("425");
				// Missing ids read as 0, so only the three random-match claims show 1.
				Assert.Equal(new[] { 1, 1, 1, 0, 0, 0 }, new[] { "10100", "10101", "10102", "10103", "20100", "30103" }.Select(id => missions.ContainsKey(id) ? missions.GetInt(id) : 0).ToArray());
			}
		}
		finally
		{
			server.Stop();
		}
	}

	[Fact]
	public void AfterEightDaysAwayTheWelcomeBackRewardShowsThenItsCard()
	{
		using (Play play = new Play())
		{
			play.GuestToMainMenu();
			// LastLogin moved back nine days makes the restart count as a return after a long
			// absence.
			Again(play, u => u.LastLogin -= 9 * State.DayMs);
			Popup(play, "PopUpWelcomeBack");
			Assert.Equal("1,000", play.Label("txCoinReward"));
			Assert.Equal("Monkey Card", play.Label("txCardReward"));
			play.Do("click btOk");
			Popup(play, "PopUpGotMonkeyCard");
			Assert.Equal("You got new monkey card !!", play.Label("txLabelKet"));
			Assert.Equal(1, Local.monkeyCard["1"]);
			Assert.Equal("2,000", play.Label("sp_plusCoin/txCount"));
			// After the reward has been shown the server resets gone8days, so it is not given
			// again.
			Assert.Equal(0, Me(play).Data["gone8days"]);
		}
	}

	[Fact]
	public void ThirtyDaysAwayGiveTheBiggerWelcomeBack()
	{
		Server server = new Server(0, 0);
		server.Start();
		try
		{
			string login;
			// The first Friend registers the guest and is disposed at once; only its login is
			// kept, for the second Friend.
			using (Friend f = new Friend(server)) login = server.State.Users.Single().LoginId;
			// Under the State lock LastLogin moves back 31 days before the second login.
			lock (server.State) server.State.Users.Single().LastLogin -= 31 * State.DayMs;
			using (Friend f = new Friend(server, login))
			{
				ISFSObject back = f.Ask("630");
				Assert.Equal("gone30days", back.GetUtfString("631"));
				Assert.Equal(3000, back.GetInt("576"));
				// A second ask gets no answer, so the welcome-back reward comes once.
				Assert.Null(f.Ask("630"));
			}
		}
		finally
		{
			server.Stop();
		}
	}

	[Fact]
	public void ANewMonkeyCardIsAnnouncedOnceAndItsShopButtonOpensTheShop()
	{
		using (Play play = new Play())
		{
			// The server's new card is 55 and the guest has seen none, so the notice loads and the
			// server records 55 as viewed.
			play.server.NewMonkey = "55";
			play.GuestToMainMenu();
			Assert.True(play.Logged("LoadLevelAdditive newMonkey"));
			Assert.Equal(55, Me(play).Data["viewNewCard"]);
			Assert.NotNull(GameObject.Find("newMonkeyUI").GetComponent<newMonkeyUI>().info.mainTexture);
			play.Do("click btnOk");
			Assert.False(play.Active("newMonkeyUI"));
			Again(play, u => { });
			// Restarting with the same new card announces nothing, because the viewed id already
			// matches.
			Assert.False(play.Logged("LoadLevelAdditive newMonkey"));
			// A different new card, 56, makes the notice show again on the next start.
			play.server.NewMonkey = "56";
			Again(play, u => { });
			Assert.True(play.Active("newMonkeyUI"));
			play.Do("click btnShop");
			Assert.True(play.Until(() => Application.loadedLevelName == "shopScene"));
			// The game remembers the main menu as the scene it came from when the shop button
			// opened the shop.
			Assert.Equal("mainMenu", GlobalDefine.Instance.LAST_SCENE);
		}
	}

	[Fact]
	public void TheServerGrowsABananaBackWhenTheCountdownRunsOutAndTheHudFollows()
	{
		using (Play play = new Play())
		{
			play.GuestToMainMenu();
			// bananaTimer set to Now minus the refill time plus 3000 means a refill falls due
			// three seconds after this change.
			Again(play, u => { u.Data["banana"] = 2; u.Data["bananaTimer"] = State.Now - Defaults.BananaRefillMs + 3000; });
			User me = Me(play);
			Assert.Equal(2, Local.userData["banana"]);
			// With 2 bananas only sprites 0 and 1 are lit, so sprite 2 has alpha 0 until the
			// refill.
			Assert.Equal(0f, GameObject.Find("sp_banana2").GetComponent<UISprite>().alpha);
			Assert.StartsWith("00:0", play.Label("sp_plusBanana/txCount"));
			// due is the old timer plus one refill interval, the moment the server should grow the
			// banana.
			long due = me.Data["bananaTimer"] + Defaults.BananaRefillMs;
			// Until gives it 10 seconds of game time, enough for the three seconds left.
			Assert.True(play.Until(() => Local.userData["banana"] == 3, 10));
			play.Wait(0.5f);
			Assert.Equal(1f, GameObject.Find("sp_banana2").GetComponent<UISprite>().alpha);
			// A fresh countdown now starts with 04 or 05 in its first field.
			Assert.Matches("^0[45]:[0-5][0-9]$", play.Label("sp_plusBanana/txCount"));
			Assert.Equal(3, me.Data["banana"]);
			// The new timer is the old due time, not the moment the server noticed it, so the next
			// refill is not delayed.
			Assert.Equal(due, me.Data["bananaTimer"]);
		}
	}

	// a win in a room made by create, the other player seated by invitation, is a friend match
	[Fact]
	public void AWinInAnInvitedRoomRaisesTheFriendMatchMission()
	{
		using (Play play = new Play())
		{
			User me = BattleTests.ToMainMenu(play);
			Assert.True(BattleTests.ToRoom(play, "btnCreate"));
			using (BattleTests.Rival friend = new BattleTests.Rival(play))
			{
				// The rival enters the game's only room by invitation, so the later win counts as
				// a friend match.
				friend.Send("1", "25", "4", me.LoginId, "room", play.server.State.Rooms.Single().Id.ToString());
				friend.Send("15", "63");
				// RealTimeUntil waits for the rival's ready mark before the game's start button is
				// clicked.
				Assert.True(BattleTests.RealTimeUntil(() => RoomCreatorUI.instance.userReady[1].activeSelf));
				play.Do("click btnStart");
				friend.IntoBattle();
				Assert.True(BattleTests.Started(play));
				BattleTests.Tap(play, 1, 50);
				friend.Got("12", "306");
				friend.Send("11", "306");
				Assert.True(BattleTests.RealTimeUntil(() => Application.loadedLevelName == "ResultBattleWinner"));
			}
			me.ShowTutorial = false;
			// After the restart the mission screen shows the friend match as done and the random
			// match still at 0.
			play.Restart();
			Assert.True(play.Until(() => mainMenu.instance != null));
			play.Wait(2);
			play.Do("click bt_mission");
			Assert.True(play.Until(() => play.Label("txBar_FriendMatch") == "1 / 1"));
			Assert.Equal("0 / 1", play.Label("txBar_RandomMatch"));
		}
	}
}
