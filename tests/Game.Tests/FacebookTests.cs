/*
 * Covers Facebook login paths against the harness server. Start sets FB_TEST_* variables that give
 * the logged-in identity, its friend list and optionally a refusal. It then logs out any saved
 * session, starts Play, and appends a GAME_HOSTS entry mapping graph.facebook.com to the server's
 * HTTP port. Known registers a server user ahead of login with the tutorial turned off, which lets
 * a test choose whether the Facebook id is new or already known. The tests check both the path
 * through the UI and the server's User records.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class FacebookTests
{
	/// <summary>
	/// This is the Facebook id of the test identity. Tests compare login ids and the server's Find
	/// result against it.
	/// </summary>
	const string Id = "300001";

	// A game whose Facebook identity is Ann Lee, with friends who do not play; graph.facebook.com goes to its server.
	static Play Start(string friends = "")
	{
		Environment.SetEnvironmentVariable("FB_TEST_ID", Id);
		Environment.SetEnvironmentVariable("FB_TEST_NAME", "Ann Lee");
		Environment.SetEnvironmentVariable("FB_TEST_EMAIL", "ann@example.com");
		Environment.SetEnvironmentVariable("FB_TEST_FRIENDS", friends);
		// Logging out first drops any session kept from an earlier run, so the game starts at the
		// title screen buttons.
		FacebookAndroid.logout();
		Play play = new Play();
		// The entry can only be added once Play exists, because it needs play.server.HttpPort.
		// Appending after a comma keeps any earlier entries.
		Environment.SetEnvironmentVariable("GAME_HOSTS", Environment.GetEnvironmentVariable("GAME_HOSTS") + ",graph.facebook.com=127.0.0.1:" + play.server.HttpPort);
		return play;
	}

	static GameServer.User Known(Play play, string id, string name)
	{
		GameServer.User u = play.server.State.NewUser(id, name, false);
		// With the tutorial off, a login by this user lands straight in the main menu.
		u.ShowTutorial = false;
		return u;
	}

	static bool InMainMenu() { return Application.loadedLevelName == "mainMenu" && mainMenu.instance != null; }

	static void FacebookLogsIn(Play play)
	{
		// The first wait lets the title screen become clickable. The wait after reaching the main
		// menu lets post-login loading settle.
		play.Wait(1);
		play.Do("click btnFacebook");
		Assert.True(play.Until(InMainMenu));
		play.Wait(2);
	}

	static void GuestOpensTheFacebookLogin(Play play)
	{
		play.GuestToMainMenu();
		play.Do("click btOption");
		play.Wait(0.5f);
		play.Do("click btFbLogin");
	}

	[Fact]
	public void TheFacebookButtonLogsInAndASecondStartLogsInByItself()
	{
		using (Play play = Start())
		{
			GameServer.User bob = Known(play, "300002", "Bob");
			play.Wait(1);
			play.Do("click btnFacebook");
			// The syncing label is checked right after the click, before the login has completed.
			Assert.Equal("Syncing with Facebook", play.Label("lblInfo"));
			Assert.True(play.Until(InMainMenu));
			GameServer.User ann = play.server.State.Find(Id);
			// The server stores the first word of the display name, the email, the platform and
			// the device token held by the push manager.
			Assert.Equal(new[] { "Ann", "ann@example.com", "android", ECPNManager.instance.GetDevToken() }, new[] { ann.Name, ann.Email, ann.PhoneType, ann.PhoneId });
			Assert.False(LocalData1ToSky.instance.isGuest);
			Assert.True(play.Until(() => facebookHelper.instance.hasGetFriendWhoInstalledApp && ann.Friends.Count > 0));
			// The user who was already known to the server becomes the only friend.
			Assert.Equal(new[] { bob.Id }, ann.Friends);
			play.Wait(1);
			// The main menu's friend grid then lists that friend by name.
			Assert.Contains(play.Show(), l => l.Contains("/gridContent0/") && l.EndsWith("/txUserName = Bob"));

			// On restart the saved session logs in by itself with the same login id and creates no
			// third user.
			play.Restart();
			Assert.True(play.Until(InMainMenu));
			Assert.Equal(Id, LocalData1ToSky.instance.loginId);
			Assert.Equal(2, play.server.State.Users.Count);
		}
	}

	[Fact]
	public void ARefusedFacebookLoginLeavesTheTitleScreenButtons()
	{
		using (Play play = Start())
		{
			// FB_TEST_REFUSE makes the login fail. It is cleared in finally so that later tests
			// can log in normally.
			Environment.SetEnvironmentVariable("FB_TEST_REFUSE", "1");
			try
			{
				play.Wait(1);
				play.Do("click btnFacebook");
				Assert.True(play.Until(() => play.Active("btnFacebook") && play.Active("btnGuest")));
				// A negative helper state marks the failed login, and no server user gets created.
				Assert.True(facebookHelper.instance.state < 0);
				Assert.True(play.Logged("Facebook login failed"));
				Assert.Empty(play.server.State.Users);
			}
			finally { Environment.SetEnvironmentVariable("FB_TEST_REFUSE", null); }
		}
	}

	[Fact]
	public void AGuestWithANewFacebookIdBecomesThatFacebookUserInPlace()
	{
		using (Play play = Start())
		{
			GuestOpensTheFacebookLogin(play);
			play.Wait(0.1f);
			// The conversion popup's status shows the first step of the switch.
			Assert.Equal("Login to facebook", ChangAccountToFB.instance.reloginStatus.text);
			// With an unknown Facebook id, the single guest record is converted in place: it keeps
			// the same user id, stops being a guest, and takes the Facebook id as its login id.
			Assert.True(play.Until(() => ChangAccountToFB.instance == null && !LocalData1ToSky.instance.isGuest));
			GameServer.User user = play.server.State.Users.Single();
			Assert.Equal(new object[] { Id, "Ann", false }, new object[] { user.LoginId, user.Name, user.IsGuest });
			Assert.Equal(user.Id, LocalData1ToSky.instance.userId);
			Assert.Equal(Id, PlayerPrefs.GetString("LoginId"));
			Assert.True(InMainMenu());
		}
	}

	[Fact]
	public void AGuestWithAKnownFacebookIdLogsOutAndBackInAsThatUser()
	{
		using (Play play = Start())
		{
			GameServer.User ann = Known(play, Id, "Ann");
			ann.Data["coin"] = 4321;
			GuestOpensTheFacebookLogin(play);
			List<string> steps = new List<string>();
			// A status text is recorded only when it is non-empty and differs from the last one,
			// so the sequence can be checked after the popup closes.
			Assert.True(play.Until(() => {
				if (ChangAccountToFB.instance != null && ChangAccountToFB.instance.reloginStatus.text != "" && steps.LastOrDefault() != ChangAccountToFB.instance.reloginStatus.text)
					steps.Add(ChangAccountToFB.instance.reloginStatus.text);
				return ChangAccountToFB.instance == null && InMainMenu();
			}));
			// A known id goes through three steps: Facebook login, reconnecting, and reloading
			// data.
			Assert.Equal(new[] { "Login to facebook", "Connecting to server", "Load data from server" }, steps);
			Assert.Equal(ann.Id, LocalData1ToSky.instance.userId);
			Assert.Equal(Id, LocalData1ToSky.instance.loginId);
			play.Wait(1);
			// The coins set on the known user before the switch are what the main menu shows
			// afterwards.
			Assert.Equal("4,321", play.Label("sp_plusCoin/txCount"));
			// The old guest record stays on the server beside the Facebook user.
			Assert.True(play.server.State.Users.Single(u => u != ann).IsGuest);
		}
	}

	[Fact]
	public void LoggingOutFromTheOptionsGoesBackToTheTitleScreen()
	{
		using (Play play = Start())
		{
			Known(play, Id, "Ann");
			FacebookLogsIn(play);
			play.Do("click btOption");
			play.Wait(0.5f);
			play.Do("click btFbLogout");
			Assert.True(play.Until(() => Application.loadedLevelName == "TitleScreen" && play.Active("btnFacebook") && play.Active("btnGuest")));
			// Logout clears LoginStatus and the session, so the restart below stays on the title
			// screen.
			Assert.Equal(0, PlayerPrefs.GetInt("LoginStatus"));
			Assert.False(FacebookAndroid.isSessionValid());
			play.Restart();
			play.Wait(2);
			Assert.True(play.Active("btnFacebook") && play.Active("btnGuest"));
			Assert.Equal("TitleScreen", Application.loadedLevelName);
		}
	}

	[Fact]
	public void InvitingThreeFriendsPaysTheFirstInviteReward()
	{
		// These three friends do not play the game, so they show up in the invite list.
		using (Play play = Start("400001=Cara Diaz,400002=Dan Ito,400003=Eve Park"))
		{
			GameServer.User ann = Known(play, Id, "Ann");
			Known(play, "300002", "Bob");
			FacebookLogsIn(play);
			play.Do("click btInvite");
			Assert.True(play.Until(() => play.Label("friend_2/name2") != null));
			Assert.Equal(new[] { "Cara Diaz", "Dan Ito", "Eve Park" }, new[] { "friend_0/name0", "friend_1/name1", "friend_2/name2" }.Select(play.Label));
			// There are only three rows.
			Assert.Null(play.Label("friend_3/name3"));
			foreach (string row in new[] { "animSelect_0", "animSelect_1", "animSelect_2" }) play.Do("click " + row);
			Assert.Equal("3 friends selected", play.Label("txCountInviteFriend"));
			play.Do("click btInvite");
			Assert.True(play.Until(() => PopUpCongrat.instance != null));
			play.Wait(0.1f);
			// The logged apprequests dialog lists the three selected friend ids.
			Assert.True(play.Logged("Facebook dialog apprequests: message=come and play 1toSky with me!, title=1 to Sky, to=400001,400002,400003"));
			// Three invites pay 3000 coins, and the known user's balance becomes 4000.
			Assert.Equal("[FFD801]3,000", play.Label("txRewardAmount"));
			Assert.Equal(new long[] { 4000, 3 }, new[] { ann.Data["coin"], ann.Data["nInvitedFriend"] });
			// Friends who have been invited drop out of the list.
			Assert.Null(play.Label("friend_0/name0"));
			play.Do("click btOK");
			play.Do("click btReward");
			play.Wait(0.5f);
			Assert.Contains("inviteRewardScene", Player.Scenes());
		}
	}

	[Fact]
	public void TheFiftiethInviteGivesAMonkeyCardThatCanBeShared()
	{
		using (Play play = Start("400050=Cara Diaz"))
		{
			GameServer.User ann = Known(play, Id, "Ann");
			// Forty-nine earlier invites are seeded, both as ids and as the count, so the next
			// invite is the fiftieth.
			ann.InvitedFriends.AddRange(Enumerable.Range(1, 49).Select(i => "5000" + i));
			ann.Data["nInvitedFriend"] = 49;
			FacebookLogsIn(play);
			play.Do("click btInvite");
			Assert.True(play.Until(() => play.Active("animSelect_0")));
			play.Do("click animSelect_0");
			play.Do("click btInvite");
			Assert.True(play.Until(() => PopUpCongrat.instance != null));
			play.Wait(0.1f);
			Assert.Equal("[FFD801]Monkey Card", play.Label("txRewardAmount"));
			// The reward is exactly one card; which card it is goes unchecked.
			Assert.Equal(1, ann.Cards.Values.Sum());
			play.Do("click btOK");
			Assert.True(play.Until(() => PopUpGotMonkeyCard.instance != null));
			play.Wait(0.1f);
			play.Do("click btShare");
			play.Wait(0.5f);
			// Sharing logs a feed dialog carrying the card's caption and description.
			Assert.True(play.Logged("Facebook dialog feed: picture=http://www.game-studio.example/1toSkyFB/iconFb_shareResult.png, name=1 to Sky, caption=Got new Monkey Card!, description=Holy yes! I got a new Monkey Card!!!"));
		}
	}
}
