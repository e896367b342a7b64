/*
 * Tests the guest login path from the title screen to the main menu, and what the game does on
 * later starts, on a newer server version and on a lost connection. Each test creates a Play with
 * a fresh prefs file and server, and GuestLogsIn clicks the guest and confirm buttons. Checks
 * compare the game's labels and state with the server's user record, so both sides of the login
 * are covered. The comma-decimal test swaps the current culture and restores it in finally, since
 * the culture is shared by later tests on the thread.
 */
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using Xunit;

public class LoginTests
{
	/// <summary>
	/// Unlike Play.GuestToMainMenu this stops after the confirm click and does not dismiss the
	/// tutorial, so callers wait for the scene they expect.
	/// </summary>
	static void GuestLogsIn(Play play)
	{
		play.Wait(1);
		play.Do("click btnGuest");
		play.Wait(0.5f);
		play.Do("click btYes");
	}

	/// <summary>
	/// The instance check is needed as well because the scene name changes before mainMenu has set
	/// its instance.
	/// </summary>
	static bool InMainMenu() { return Application.loadedLevelName == "mainMenu" && mainMenu.instance != null; }

	[Fact]
	public void AGuestGoesThroughTheLoginStepsToTheMainMenu()
	{
		using (Play play = new Play())
		{
			GuestLogsIn(play);
			List<string> steps = new List<string>();
			// Each frame adds the info text only when it differs from the last one, so a text kept
			// over many frames is recorded once and the list holds the order of the steps.
			Assert.True(play.Until(() => {
				string text = TitleScreenUI.instance == null ? null : TitleScreenUI.instance.lblInfo.text;
				if (!string.IsNullOrEmpty(text) && (steps.Count == 0 || steps.Last() != text)) steps.Add(text);
				return InMainMenu();
			}));
			Assert.Equal(new[] { "Connecting to Server", "Checking game version", "Loading data from server", "Logging in" }, steps);
			play.Wait(2);
			GameServer.User user = play.server.State.Users.Single();
			Assert.True(user.IsGuest);
			Assert.Equal("android", user.PhoneType);
			Assert.Equal(ECPNManager.instance.GetDevToken(), user.PhoneId);
			// N0 adds group separators, so a coin count of 1000 reads "1,000" on the HUD.
			Assert.Equal(user.Data["coin"].ToString("N0"), play.Label("sp_plusCoin/txCount"));
			Assert.Equal(user.Data["crystalBanana"].ToString(), play.Label("sp_plusCrystal/txCount"));
			for (int i = 0; i < 5; i++)
				Assert.Equal(i < user.Data["banana"] ? 1f : 0f, GameObject.Find("sp_banana" + i).GetComponent<UISprite>().alpha);
			Assert.Contains(play.Show(), l => l.Contains("/gridContent1/") && l.EndsWith("/txUserName = " + user.Name));
			foreach (string button in new[] { "bt_play", "btShop", "bt_mission", "btInvite", "btMessage", "btOption", "bt_profile" })
				Assert.True(play.Active(button), button);
		}
	}

	[Fact]
	public void ASecondStartLogsInWithTheSavedLogin()
	{
		using (Play play = new Play())
		{
			GuestLogsIn(play);
			Assert.True(play.Until(InMainMenu));
			play.Restart();
			Assert.True(play.Until(InMainMenu));
			// The saved login is reused, so the guest popup scene is never loaded again and the
			// server still holds a single user.
			Assert.False(play.Logged("LoadLevelAdditive PopUpLoginGuest"));
			Assert.Single(play.server.State.Users);
			Assert.Equal("Guest1", LocalData1ToSky.instance.loginId);
		}
	}

	[Fact]
	public void ANewerServerVersionAsksForTheUpdateAndQuits()
	{
		using (Play play = new Play())
		{
			// The version check stops at its own step, so the info label still reads "Checking
			// game version" when the popup opens.
			play.server.GameVersion = "2.0";
			GuestLogsIn(play);
			Assert.True(play.Until(() => Player.Scenes().Contains("PopUpOlderVersion")));
			Assert.Equal("Checking game version", play.Label("lblInfo"));
			play.Do("click UpdateBtnDown");
			Assert.True(play.Logged("OpenURL: https://play.google.com/store/apps/details?id="));
			// The game must ask to quit and must not go on to the main menu.
			Assert.True(Player.quitRequested);
			Assert.NotEqual("mainMenu", Application.loadedLevelName);
		}
	}

	[Fact]
	public void ADeviceThatWritesDecimalsWithACommaAsksForTheUpdateToo()
	{
		CultureInfo was = CultureInfo.CurrentCulture;
		// With de-DE a decimal is written "2,0", so the version comparison has to work under this
		// culture too.
		CultureInfo.CurrentCulture = new CultureInfo("de-DE");
		try
		{
			using (Play play = new Play())
			{
				play.server.GameVersion = "2.0";
				GuestLogsIn(play);
				Assert.True(play.Until(() => Player.Scenes().Contains("PopUpOlderVersion")));
			}
		}
		finally
		{
			CultureInfo.CurrentCulture = was;
		}
	}

	[Fact]
	public void ALostConnectionReconnectsOnceTheServerAnswers()
	{
		using (Play play = new Play())
		{
			// the fallback address (203.0.113.10) would connect to 127.0.0.1:9933, whoever listens there: an offline device refuses it
			System.Environment.SetEnvironmentVariable("GAME_HOSTS", "www.game-config.example=127.0.0.1:" + play.server.HttpPort);
			GuestLogsIn(play);
			Assert.True(play.Until(InMainMenu));
			play.Wait(2);
			// Stopping the server drops the live connection, which opens the reconnect popup and
			// logs the error.
			play.server.Stop();
			Assert.True(play.Until(() => Player.Scenes().Contains("PopupReconnect")));
			play.Wait(2);
			Assert.NotNull(ReconnectUI.instance);
			Assert.True(play.Logged("Can't connect to server!"));
			play.server.Start();
			// The game retries on its own; once the server answers again the popup closes and the
			// main menu comes back.
			Assert.True(play.Until(() => ReconnectUI.instance == null && InMainMenu()));
			// A session on the single user shows that the game logged in again rather than only
			// reconnecting the socket.
			Assert.NotNull(play.server.State.Users.Single().Session);
			Assert.Equal("Guest1", LocalData1ToSky.instance.loginId);
		}
	}
}
