/*
 * Tests the KakaoTalk install offer that a guest sees on the main menu, as a banner and as a
 * popup, each run through a fresh Play game and its own server. Install opens the store. Setting
 * ANDROID_APPS to the package makes the game see the app as present once it regains focus, and the
 * server then marks the user redeemed with 500 crystalBanana. Each test clears ANDROID_APPS in
 * finally because environment variables are shared by the whole process. The last test moves the
 * popup's saved date back to bring the closed popup back.
 */
using System;
using System.Linq;
using System.Threading;
using UnityEngine;
using Xunit;

public class KakaoTests
{
	// The device gives the game its focus back, as when the player comes back from the store.
	static void Refocus(Play play)
	{
		// SendMessage with DontRequireReceiver goes to every live object, so objects without an
		// OnApplicationFocus handler are skipped instead of raising an error; the half second of
		// game time lets the reward check and its answer arrive.
		foreach (GameObject go in Player.LiveObjects()) go.SendMessage("OnApplicationFocus", true, SendMessageOptions.DontRequireReceiver);
		play.Wait(0.5f);
	}

	static bool StartsAgainInMainMenu(Play play)
	{
		play.Restart();
		return play.Until(() => Application.loadedLevelName == "mainMenu") && play.Until(() => Player.log.Contains("0") || Player.log.Contains("1"));
	}

	[Fact]
	public void TheOfferShowsInstallOpensTheStoreAndKakaoTalkGivesTheRewardOnce()
	{
		using (Play play = new Play())
		{
			play.GuestToMainMenu();
			Assert.True(play.Active("kakaoBanner/btnInstall") && play.Active("kakaoBanner/bannerMsg") && !play.Active("kakaoBanner/rwdMsg"));
			Assert.True(play.Active("kakaoPopup/btnInstall") && play.Active("kakaoPopup/popupMsg") && !play.Active("kakaoPopup/rewardMsg"));
			play.Do("click kakaoBanner/btnInstall");
			Assert.True(play.Logged("OpenURL: market://details?id=com.kakao.talk"));
			GameServer.User user = play.server.State.Users.Single();
			// The store visit changes nothing by itself; only this variable, read on the next
			// focus, makes the game treat the app as installed.
			Environment.SetEnvironmentVariable("ANDROID_APPS", "com.kakao.talk");
			try
			{
				Refocus(play);
				Assert.True(play.Active("kakaoBanner/rwdMsg") && !play.Active("kakaoBanner/btnInstall") && play.Active("kakaoPopup/rewardMsg"));
				// SpinUntil waits up to 5000 ms of real time, since the server changes the user
				// outside the game's frames.
				Assert.True(SpinWait.SpinUntil(() => user.KakaoRedeemed && user.Data["crystalBanana"] == 500, 5000));
				Assert.True(StartsAgainInMainMenu(play));
				// After the restart the log must hold no "1" entry, so only "0" came.
				Assert.DoesNotContain("1", Player.log);
				play.Wait(1);
				Assert.False(play.Active("kakaoBanner/btnInstall") || play.Active("kakaoBanner/bannerMsg") || play.Active("kakaoBanner/rwdMsg"));
				Assert.False(play.Active("kakaoPopup/btnInstall") || play.Active("kakaoPopup/popupMsg") || play.Active("kakaoPopup/rewardMsg"));
				// The HUD count equals the server's 500, so the restart loaded the single reward
				// and no second one.
				Assert.Equal("500", play.Label("sp_plusCrystal/txCount"));
				Assert.Equal(500, user.Data["crystalBanana"]);
			}
			finally
			{
				Environment.SetEnvironmentVariable("ANDROID_APPS", null);
			}
		}
	}

	// The reward check runs twice and both answers come before the next frame: the reward comes once.
	[Theory]
	[InlineData("kakaoBanner")]
	[InlineData("kakaoPopup")]
	public void TwoFocusesBeforeTheCheckAnswersGiveTheRewardOnce(string offer)
	{
		using (Play play = new Play())
		{
			play.GuestToMainMenu();
			Environment.SetEnvironmentVariable("ANDROID_APPS", "com.kakao.talk");
			try
			{
				// Both focus messages go in before any frame runs, so the second check starts
				// before the first answer is handled.
				Player.Target(offer).SendMessage("OnApplicationFocus", true);
				Player.Target(offer).SendMessage("OnApplicationFocus", true);
				// The sleep is real time for both server answers to arrive; Wait(1) then runs the
				// frames that handle them.
				Thread.Sleep(500);
				play.Wait(1);
				Assert.Equal(500, LocalData1ToSky.instance.userData["crystalBanana"]);
			}
			finally
			{
				Environment.SetEnvironmentVariable("ANDROID_APPS", null);
			}
		}
	}

	[Fact]
	public void AClosedPopupComesBackAfterThreeDays()
	{
		using (Play play = new Play())
		{
			play.GuestToMainMenu();
			play.Do("click kakaoPopup/btnClose");
			Assert.False(play.Active("kakaoPopup/popupMsg") || play.Active("kakaoPopup/btnInstall"));
			Assert.True(StartsAgainInMainMenu(play));
			// the banner offers again; the popup, closed today, waits
			play.Wait(0.5f);
			Assert.True(play.Active("kakaoBanner/btnInstall"));
			Assert.False(play.Active("kakaoPopup/popupMsg") || play.Active("kakaoPopup/btnInstall") || play.Active("kakaoPopup/blackBg"));
			// The popup date is stored as DateTime.ToBinary text; setting it three days back lets
			// the next focus show the popup again.
			PlayerPrefs.SetString("popup", DateTime.Now.AddDays(-3).ToBinary().ToString());
			Refocus(play);
			Assert.True(play.Active("kakaoPopup/popupMsg") && play.Active("kakaoPopup/btnInstall"));
		}
	}
}
