/*
 * Drives the game through a Play harness and checks it against the server behind play.server: each
 * test seeds users on the server's State, logs in as a guest or through the Facebook button,
 * clicks and types on named objects, then checks labels, open scenes and the server's user data.
 * FacebookUser and FacebookToMainMenu work as a pair: the user must exist and be changed before
 * the login, so the client loads the changed data. Other and Set fill in users and their records.
 * Labels are read only after Until or Wait, because scenes and server replies arrive over later
 * frames.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

// Profiles, the status line, divisions, options and coupons. Records are given to users on the server.
public class ProfileTests
{
	// A user the server already knows, whom the Facebook login of the test identity reaches, with no tutorial.
	public static GameServer.User FacebookUser(Play play)
	{
		// FB_TEST_ID is read at call time, so it follows whatever another test such as
		// ShopTests.Start last set in this process. The fallback is used only when the variable is
		// unset.
		GameServer.User u = play.server.State.NewUser(Environment.GetEnvironmentVariable("FB_TEST_ID") ?? "100000000000001", "Test User", false);
		u.ShowTutorial = false;
		return u;
	}

	public static void FacebookToMainMenu(Play play)
	{
		play.Wait(1);
		play.Do("click btnFacebook");
		// The Facebook login can end on either of these two scenes, and the wait accepts both.
		play.Until(() => mainMenu.instance != null || tournamentResult.instance != null);
		play.Wait(1);
	}

	static GameServer.User Other(Play play, string name, long league, long scoreBest)
	{
		GameServer.User u = play.server.State.NewUser(null, name, true);
		u.Data["league"] = league;
		u.Data["scoreBest"] = scoreBest;
		return u;
	}

	static void Set(GameServer.User u, string values)
	{
		// Each space-separated pair is split at '=' and its right side parsed as a long. A pair
		// without '=' throws IndexOutOfRangeException, a non-numeric value throws FormatException,
		// and a repeated key keeps its last value.
		foreach (string kv in values.Split(' ')) u.Data[kv.Split('=')[0]] = long.Parse(kv.Split('=')[1]);
	}

	[Fact]
	public void TheOwnProfileShowsTheRecordsBoosterAndCardAndItsButtonsLeadOn()
	{
		using (Play play = new Play())
		{
			GameServer.User me = FacebookUser(play);
			Set(me, "classicBest=61500 classicWorst=90250 infiniteBest=40 infiniteWorst=11 n1st=3 n2nd=2 n3rd=1 scoreBest=1200 slotCard1=5 coinBoostType=2 coinBoostTime=3600000");
			// The coin booster lasts coinBoostTime (3,600,000 ms, one hour) from now. By the time
			// the label is read some time has passed, so the whole minutes left come to 59.
			me.Data["coinBoostStart"] = GameServer.State.Now;
			me.AddCard(5, 1);
			FacebookToMainMenu(play);
			play.Do("click bt_profile");
			Assert.True(play.Until(() => profileScene.instance != null));
			play.Wait(1);
			// Best comes before worst, in milliseconds: 61500 splits into 1 m, 1 s and 500 ms left
			// over, and the remainder shows as the two digits 50. 90250 likewise gives 01m 30s
			// 25ms.
			Assert.Equal("01m 01s 50ms\n01m 30s 25ms", play.Label("txScoreClassic"));
			// Worst, then best, then their whole mean: (11 + 40) / 2 = 25.
			Assert.Equal("11\n40\n25", play.Label("txScoreInfinite"));
			// The first line is the total of placings, 3 + 2 + 1 = 6, followed by n1st, n2nd, n3rd
			// and scoreBest with a thousands separator.
			Assert.Equal("6\n3\n2\n1\n1,200", play.Label("txScoreBattle"));
			Assert.Equal("59 m", play.Label("txTimeCoinBooster"));
			// Card 5 in slotCard1 shows as collections4, one lower. Kiki's card 13 below likewise
			// shows as collections12.
			Assert.True(play.Active("collections4(Clone)"));
			// These three buttons are checked in Player.Scenes, while the shop is checked as the
			// loaded level and is left with btBack.
			foreach (string[] b in new[] { new[] { "bt_inventory", "inventoryScene" }, new[] { "bt_mission", "missionsScene" }, new[] { "boxEmblem", "divisionScene" } })
			{
				play.Do("click " + b[0]);
				play.Wait(0.5f);
				Assert.Contains(b[1], Player.Scenes());
			}
			play.Do("click bt_shop");
			play.Wait(0.5f);
			Assert.Equal("shopScene", Application.loadedLevelName);
			play.Do("click btBack");
			Assert.True(play.Until(() => profileScene.instance != null));
			play.Wait(0.5f);
			play.Do("click btBack");
			Assert.True(play.Until(() => mainMenu.instance != null));
		}
	}

	[Fact]
	public void AFriendsRowOpensTheirProfileWhoseEmblemOpensTheDivisions()
	{
		using (Play play = new Play())
		{
			GameServer.User kiki = Other(play, "Kiki", 3, 2500);
			Set(kiki, "scoreCurrent=90 classicBest=45000 classicWorst=50000 infiniteBest=30 infiniteWorst=20 n1st=4 n2nd=1 slotCard1=13");
			kiki.AddCard(13, 2);
			kiki.AddCard(2, 3);
			kiki.Status = @"Yay \o/";
			play.GuestToMainMenu();
			// Waiting for the second row means the board has loaded past Kiki's row before row 0
			// is read.
			Assert.True(play.Until(() => play.Active("01_itemDrag_1")));
			Assert.Equal("Kiki", play.Label("01_itemDrag_0/txUserName"));
			play.Do("click 01_itemDrag_0/boxUser");
			Assert.True(play.Until(() => FriendProfile.instance != null));
			play.Wait(1);
			Assert.Equal("Kiki", play.Label("txUserName"));
			Assert.Equal(@"Yay \o/", play.Label("txStatus"));
			// Under a minute the minutes are left out: 45000 ms shows as 45s 00ms.
			Assert.Equal("45s 00ms\n50s 00ms", play.Label("txClassicRecord"));
			Assert.Equal("20\n30\n25", play.Label("txInfiniteRecord"));
			// The total is 4 + 1 + 0 = 5, and 2,500 comes from the scoreBest given to Other.
			Assert.Equal("5\n4\n1\n0\n2,500", play.Label("txBattleRecord"));
			Assert.Equal(new[] { "3", "2", "0" }, new[] { "txMonkeyCard0", "txMonkeyCard1", "txMonkeyCard2" }.Select(play.Label));
			Assert.True(play.Active("collections12(Clone)"));
			play.Do("click boxEmblem");
			play.Wait(0.5f);
			Assert.Contains("divisionScene", Player.Scenes());
			play.Do("click btClosePopUp");
			play.Do("click btBack");
			Assert.True(play.Until(() => mainMenu.instance != null));
		}
	}

	[Fact]
	public void TheOwnRowTakesANewStatusThatTheServerKeeps()
	{
		using (Play play = new Play())
		{
			play.GuestToMainMenu();
			// The guest login creates the only user. Single throws if there is none or more than
			// one.
			GameServer.User me = play.server.State.Users.Single();
			Assert.True(play.Until(() => play.Active("01_itemDrag_0")));
			play.Do("click 01_itemDrag_0/boxBanana");
			// the input keeps the first 15 characters of 23
			play.Do("type inputStatus Gone fishing in the sea");
			play.Wait(0.5f);
			Assert.Equal("Gone fishing in", play.Label("01_itemDrag_0/txStatus"));
			Assert.Equal("Gone fishing in", me.Status);
			me.ShowTutorial = false;
			// With ShowTutorial off, the restart lands on the main menu. The status seen after it
			// can only have come from the server.
			play.Restart();
			Assert.True(play.Until(() => play.Active("01_itemDrag_0")));
			Assert.Equal("Gone fishing in", play.Label("01_itemDrag_0/txStatus"));
		}
	}

	// the game reads a status through Regex.Unescape: the one it typed throws there, until the server's copy comes back
	[Fact]
	public void AStatusWithABackslashShowsAsTypedOnEveryBoard()
	{
		using (Play play = new Play())
		{
			play.GuestToMainMenu();
			Assert.True(play.Until(() => play.Active("08_itemDrag_0")));
			play.Do("click 01_itemDrag_0/boxBanana");
			play.Do(@"type inputStatus Yay \o/");
			Assert.True(play.Until(() => play.Label("08_itemDrag_0/txStatus") == @"Yay \o/"));
			Assert.Equal(@"Yay \o/", play.server.State.Users.Single().Status);
		}
	}

	[Fact]
	public void ADivisionListsItsPlayersFiveAPage()
	{
		using (Play play = new Play())
		{
			for (int i = 1; i <= 6; i++) Other(play, "Silver" + i, 2, i * 100);
			Other(play, "Gold", 3, 5000);
			play.GuestToMainMenu();
			// Row 7 on board 02 is the eighth row, so all six Silver users, Gold and the guest are
			// listed.
			Assert.True(play.Until(() => play.Active("02_itemDrag_7")));
			play.Do("click btDivision");
			play.Wait(0.5f);
			play.Do("click emblem_2");
			Assert.True(play.Until(() => divisionLeaderboard.instance != null));
			play.Wait(0.2f);
			// Six players in division 2 at five a page make two pages. Gold, in league 3, is not
			// listed.
			Assert.Equal("1 / 2", play.Label("txPage"));
			// Rows run by descending score: Silver6 (600) down to Silver2 on page 1, which leaves
			// Silver1 alone on page 2.
			Assert.Equal("Silver6", play.Label("contentDivision0/txName"));
			Assert.Equal("600", play.Label("contentDivision0/txScore"));
			Assert.Equal("Silver2", play.Label("contentDivision4/txName"));
			play.Do("click btNext");
			Assert.Equal("2 / 2", play.Label("txPage"));
			Assert.Equal("Silver1", play.Label("contentDivision0/txName"));
			Assert.False(play.Active("contentDivision1"));
			play.Do("click btPrev");
			Assert.Equal("Silver6", play.Label("contentDivision0/txName"));
			// The first close shuts the leaderboard and the second shuts the division scene.
			play.Do("click btClosePopUp");
			play.Do("click btClosePopUp");
			Assert.DoesNotContain("divisionScene", Player.Scenes());
		}
	}

	[Fact]
	public void TheOptionsMuteTheSoundsAndOpenTheLinks()
	{
		using (Play play = new Play())
		{
			play.GuestToMainMenu();
			play.Do("click btOption");
			play.Wait(0.5f);
			// The 1 buttons mute and the 0 buttons unmute, as the following asserts show.
			play.Do("click btBGM1");
			play.Do("click btSFX1");
			Assert.True(SoundManager.instance.bgmMute && SoundManager.instance.sfxMute);
			play.Do("click btBGM0");
			Assert.False(SoundManager.instance.bgmMute);
			foreach (string b in new[] { "btWeb", "btForum", "btFbPage" }) play.Do("click " + b);
			Assert.True(play.Logged("OpenURL: http://studio.example/") && play.Logged("OpenURL: http://studio.example/forum/") &&
				play.Logged("OpenURL: https://social.example/pages/game-page"));
			play.Do("click btClose");
			play.Wait(0.2f);
			Assert.DoesNotContain("optionScene", Player.Scenes());
		}
	}

	// A known code gives its crystal bananas once; a used or unknown code is refused; a short one never leaves the field.
	[Fact]
	public void ACouponRedeemsOnceAndOtherCodesAreRefused()
	{
		using (Play play = new Play())
		{
			play.GuestToMainMenu();
			GameServer.User me = play.server.State.Users.Single();
			play.Do("click btOption");
			play.Wait(0.5f);
			play.Do("type txtCoupon SKYSTART");
			play.Do("click RedeemCouponDown");
			Assert.True(play.Until(() => PopUpCongrat.instance != null));
			// The balance equals the coupon's value, so the guest started with no crystal bananas.
			Assert.Equal(GameServer.Options.Coupons["SKYSTART"], me.Data["crystalBanana"]);
			Assert.Equal("", play.Label("txtCoupon"));
			// SKYSTART is refused here because it is already used, and NOTACODE because it is
			// unknown. SHORT gets a warning with a different start.
			foreach (string code in new[] { "SKYSTART", "NOTACODE", "SHORT" })
			{
				play.Do("type txtCoupon " + code);
				play.Wait(0.2f);
				play.Do("click RedeemCouponDown");
				Assert.True(play.Until(() => Player.Scenes().Contains("WarningOkScene")));
				Assert.StartsWith(code == "SHORT" ? "unable to reddem" : "Unable to redeem coupon", LocalData1ToSky.instance.infoWarning);
				play.Do("click target");
				play.Wait(0.2f);
			}
			// The balance is unchanged after the loop, so only the first redeem credited anything.
			Assert.Equal(GameServer.Options.Coupons["SKYSTART"], me.Data["crystalBanana"]);
		}
	}
}
