/*
 * Tests gifts, banana requests and the inbox between the game and other players on the same
 * server. Friend is a second client that logs in as a guest or as a given login, sends extension
 * requests and collects every response. Ask clears the collected responses, sends, runs one game
 * frame and returns the latest response of the wanted type. Some tests drive the game's UI through
 * Play while a Friend sends and receives, and others run only Friends against a bare server to
 * check server rules. Changes made directly to server state are done under the State lock.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GameServer;
using Sfs2X;
using Sfs2X.Core;
using Sfs2X.Entities.Data;
using Sfs2X.Requests;
using Sfs2X.Util;
using UnityEngine;
using Xunit;

// Another player on the test's server: a plain SmartFox client logged in as a new guest.
public sealed class Friend : IDisposable
{
	/// <summary>
	/// Every response in answers comes from this single connection, so Ask and Pushed look only at
	/// what this client received.
	/// </summary>
	readonly SmartFox sfs = new SmartFox();
	/// <summary>
	/// It is filled by the response listener and cleared by each Ask, so a later lookup finds only
	/// answers that arrived after that request.
	/// </summary>
	public readonly List<ISFSObject> answers = new List<ISFSObject>();
	public int Id;

	// loginId: log in again as that user; null: a new guest
	public Friend(Server server, string loginId = null)
	{
		sfs.AddEventListener(SFSEvent.EXTENSION_RESPONSE, e => answers.Add((ISFSObject)e.Params["params"]));
		// The id comes from the login response, so it stays 0 until that response has been
		// handled.
		sfs.AddEventListener(SFSEvent.LOGIN, e => Id = ((ISFSObject)e.Params["data"]).GetInt("userId"));
		sfs.Connect(new ConfigData { Host = "127.0.0.1", Port = server.TcpPort, Zone = "1toSky" });
		// ProcessEvents dispatches the queued connection events before the login request goes out.
		sfs.ProcessEvents();
		SFSObject p = new SFSObject();
		p.PutUtfString("type", "android");
		p.PutUtfString("phoneId", "-");
		// Without a loginId the fixed guest credentials register a new guest; with one, the same
		// user logs in again, as in the thirty-day welcome-back test.
		sfs.Send(loginId == null ? new LoginRequest("Reg1", "1toSkyGuest", "1toSky", p) : new LoginRequest(loginId, "1toSky", "1toSky"));
		Flush();
	}

	// the client takes what came for a request on a later frame
	void Flush()
	{
		Player.Frame();
		sfs.ProcessEvents();
	}

	// sends 1/type and gives the answer of that type (null when none came)
	public ISFSObject Ask(string type, Action<SFSObject> fill = null, string answer = null)
	{
		SFSObject p = new SFSObject();
		p.PutUtfString("1", type);
		if (fill != null) fill(p);
		// Clearing first keeps an older answer of the same type from being returned for this
		// request.
		answers.Clear();
		sfs.Send(new ExtensionRequest("1", p));
		Flush();
		// The answer type defaults to the request type; a claim request is answered with a
		// different type, so callers can pass it.
		return Answer(answer ?? type);
	}

	public ISFSObject Answer(string type)
	{
		sfs.ProcessEvents();
		// The last matching answer is taken, so when several arrive the newest one counts; null
		// means none came.
		return answers.LastOrDefault(a => a.GetUtfString("2") == type);
	}

	// a push of that type, waited for a while
	public ISFSObject Pushed(string type)
	{
		ISFSObject a = null;
		// The lambda assigns a on each try, so the value found is returned; after 3000 ms of real
		// time without a match the result stays null.
		System.Threading.SpinWait.SpinUntil(() => (a = Answer(type)) != null, 3000);
		return a;
	}

	public void Dispose() { sfs.Disconnect(); }
}

public class MessageTests
{
	static LocalData1ToSky Local { get { return LocalData1ToSky.instance; } }

	[Fact]
	public void GiftsArriveInTheInboxAndAreAcceptedOneByOneOrAll()
	{
		using (Play play = new Play())
		using (Friend friend = new Friend(play.server))
		{
			play.GuestToMainMenu();
			// The Friend logged in first, so the game's guest is the last user on the server.
			User me = play.server.State.Users.Last();
			Assert.False(mainMenu.instance.goAlertMessage.activeSelf);
			// The give from the Friend is answered before anything is checked in the game.
			Assert.Equal(1, friend.Ask("540", o => o.PutInt("541", me.Id)).GetInt("546"));
			// The message is added directly under the State lock; with the friend's banana, the
			// inbox then holds two messages.
			lock (play.server.State) Messages.Give(me, null, "A monkey card for you!", null, 0, 7);
			// The inbox count and the alert must both update on the game side, which needs frames,
			// hence Until.
			Assert.True(play.Until(() => Local.totalMessage == 2 && mainMenu.instance.goAlertMessage.activeSelf));
			play.Do("click btMessage");
			Assert.True(play.Until(() => play.Active("content_1")));
			Assert.Equal("Guest1 sent you a banana!", play.Label("content_0/txMessage"));
			Assert.Equal("A monkey card for you!", play.Label("content_1/txMessage"));
			play.Do("click accept_0");
			// Accepting one banana message raises the count by one, which the HUD then shows as
			// "+1".
			Assert.True(play.Until(() => Local.userData["banana"] == 6));
			play.Wait(0.5f);
			Assert.Equal("+1", play.Label("sp_plusBanana/txCount"));
			Assert.False(play.Active("content_0"));
			// The alert stays on because the card message is still unaccepted.
			Assert.True(mainMenu.instance.goAlertMessage.activeSelf);
			play.Do("click btAcceptAll");
			Assert.True(play.Until(() => Player.Scenes().Contains("PopUpGotMonkeyCard")));
			play.Wait(0.5f);
			Assert.Equal("You got new monkey card !!", play.Label("txLabelKet"));
			Assert.Equal(1, Local.monkeyCard["7"]);
			Assert.False(mainMenu.instance.goAlertMessage.activeSelf);
			Assert.True(play.Active("spNoMessage"));
			// Accept all clears every message on the server and credits both the banana and card 7
			// there.
			Assert.Empty(me.Messages);
			Assert.Equal(6, me.Data["banana"]);
			Assert.Equal(1, me.Cards["7"]);
		}
	}

	/// <summary>
	/// A leaderboard row is found by its user name label, and the path before "/txUserName" names
	/// the row, so buttons inside it can be clicked.
	/// </summary>
	static string Row(Play play, string name)
	{
		string line = play.Show().First(l => l.EndsWith("/txUserName = " + name));
		return line.Substring(0, line.IndexOf("/txUserName"));
	}

	[Fact]
	public void ABananaGoesToAFriendFromTheLeaderboardRow()
	{
		using (Play play = new Play())
		using (Friend friend = new Friend(play.server))
		{
			play.GuestToMainMenu();
			play.Wait(1);
			// The Friend logged in first, so its row carries the name Guest1.
			string row = Row(play, "Guest1");
			mainMenu_contentLeaderboard content = GameObject.Find(row).GetComponent<mainMenu_contentLeaderboard>();
			Assert.True(content.boxBanana.enabled);
			play.Do("click " + row + "/boxBanana");
			Assert.True(play.Until(() => Local.userData["dailyBanana"] == 1));
			// After a send the row's banana box is disabled, so the same friend cannot get a
			// second banana that day.
			Assert.False(content.boxBanana.enabled);
			Assert.Equal(1, Local.userData["weeklyBanana"]);
			// The push to the Friend names the game's guest, Guest2, as the sender.
			ISFSObject inbox = friend.Pushed("543");
			Assert.Equal(new[] { "sent you a banana!" }, inbox.GetUtfStringArray("491"));
			Assert.Equal(new[] { "Guest2" }, inbox.GetUtfStringArray("494"));
		}
	}

	[Fact]
	public void AFriendsRequestOpensThePopupThatSendsOrCloses()
	{
		using (Play play = new Play())
		using (Friend friend = new Friend(play.server))
		{
			play.GuestToMainMenu();
			// The Friend logged in before the game's guest, so it is the first user and the guest
			// the last.
			User me = play.server.State.Users.Last(), asker = play.server.State.Users.First();
			// The request answer carries the id of the user who was asked.
			Assert.Equal(me.Id, friend.Ask("632", o => o.PutUtfString("481", me.LoginId)).GetInt("531"));
			Assert.True(play.Until(() => Player.Scenes().Contains("bananaRequest")));
			play.Wait(0.5f);
			Assert.Equal("Guest1", play.Label("parent_0/txName0"));
			play.Do("click btSendBanana");
			Assert.True(play.Until(() => !Player.Scenes().Contains("bananaRequest")));
			Assert.Equal("sent you a banana!", friend.Pushed("543").GetUtfStringArray("491").Single());
			Assert.Equal(1, Local.userData["dailyBanana"]);
			// Sending a banana clears the request on the server.
			Assert.Empty(me.BananaRequests);

			friend.Ask("632", o => o.PutUtfString("481", me.LoginId));
			Assert.True(play.Until(() => Player.Scenes().Contains("bananaRequest")));
			play.Wait(0.5f);
			play.Do("click btClose");
			// Closing the popup also removes the request, and the asker gets no message, so only
			// the earlier banana stays in its inbox.
			Assert.True(play.Until(() => !Player.Scenes().Contains("bananaRequest") && me.BananaRequests.Count == 0));
			Assert.Single(asker.Messages);
		}
	}

	[Fact]
	public void GiftsGoOnceADayToEachFriendAndRequestsOnlyToThoseWhoAsked()
	{
		// Port 0 lets the server take free ports; this test runs without a game, only with
		// Friends.
		Server server = new Server(0, 0);
		server.Start();
		try
		{
			using (Friend a = new Friend(server))
			using (Friend b = new Friend(server))
			using (Friend c = new Friend(server))
			{
				// give sends from one Friend to a user id and returns that answer.
				Func<Friend, int, ISFSObject> give = (from, to) => from.Ask("540", o => o.PutInt("541", to));
				Assert.Equal(1, give(a, b.Id).GetLong("544"));
				ISFSObject again = give(a, b.Id);
				// All three fields of the repeated give read 1 in this answer.
				Assert.Equal(new long[] { 1, 1, 1 }, new[] { again.GetInt("546"), again.GetLong("544"), again.GetLong("545") });
				// Giving to oneself and to id 99, which no Friend has, both answer 0.
				Assert.Equal(0, give(a, a.Id).GetInt("546"));
				Assert.Equal(0, give(a, 99).GetInt("546"));
				// Users[1] is b, the second Friend to log in; the repeated give added no second
				// message.
				Assert.Single(server.State.Users[1].Messages);

				// A request naming a login no user has gets no answer at all, so Ask returns null.
				Assert.Null(b.Ask("632", o => o.PutUtfString("481", "nobody")));
				b.Ask("632", o => o.PutUtfString("481", server.State.Users[0].LoginId));
				Assert.Equal(b.Id, a.Pushed("650").GetInt("541"));
				// a serves both b and c, but only b had asked, so the answer lists b alone.
				ISFSObject served = a.Ask("654", o => o.PutIntArray("541", new[] { b.Id, c.Id }));
				Assert.Equal(new[] { b.Id }, served.GetIntArray("541"));
				// The count rises from 1 after the first give to 2 with this served request.
				Assert.Equal(2, served.GetLong("544"));
				Assert.Equal(2, server.State.Users[1].Messages.Count);
				// c neither asked nor got a give, so its inbox stays empty.
				Assert.Empty(server.State.Users[2].Messages);
			}
		}
		finally
		{
			server.Stop();
		}
	}

	[Fact]
	public void WithoutBananasAFacebookPlayerAsksAFriendThroughTheFeed()
	{
		// The test Facebook id set here matches the user created below, so the game's Facebook
		// login lands on Ann.
		Environment.SetEnvironmentVariable("FB_TEST_ID", "300101");
		Environment.SetEnvironmentVariable("FB_TEST_NAME", "Ann Lee");
		// Logging out before and after keeps a Facebook session from another test out of this one.
		FacebookAndroid.logout();
		try
		{
			using (Play play = new Play())
			{
				// The graph host is added after the hosts Play set, pointing Facebook requests at
				// the test server's HTTP port.
				Environment.SetEnvironmentVariable("GAME_HOSTS", Environment.GetEnvironmentVariable("GAME_HOSTS") + ",graph.facebook.com=127.0.0.1:" + play.server.HttpPort);
				User ann = play.server.State.NewUser("300101", "Ann", false), bob = play.server.State.NewUser("300102", "Bob", false);
				play.server.State.NewUser("300103", "Carl", false);
				ann.ShowTutorial = false;
				ann.Data["banana"] = 0;
				// With no bananas and the refill countdown starting now, play asks for bananas
				// instead of starting a match.
				ann.Data["bananaTimer"] = State.Now;
				using (Friend friend = new Friend(play.server, bob.LoginId))
				{
					play.Wait(1);
					play.Do("click btnFacebook");
					Assert.True(play.Until(() => mainMenu.instance != null));
					play.Wait(2);
					play.Do("click bt_play");
					Assert.True(play.Until(() => Application.loadedLevelName == "playMenu"));
					play.Wait(0.5f);
					play.Do("click bt_play");
					Assert.True(play.Until(() => Player.Scenes().Contains("needBanana")));
					play.Wait(0.5f);
					play.Do("click btnRequest");
					Assert.True(play.Until(() => play.Label("lblName0") == "Bob"));
					Assert.Equal("Carl", play.Label("lblName1"));
					// Button 0 is the first listed friend, Bob, so the request and its push go to
					// him.
					play.Do("click 0");
					Assert.True(play.Until(() => bob.BananaRequests.Contains(ann.Id)));
					Assert.True(play.Logged("Facebook dialog feed:"));
					Assert.Equal(ann.Id, friend.Pushed("650").GetInt("541"));
				}
			}
		}
		finally
		{
			Environment.SetEnvironmentVariable("FB_TEST_ID", null);
			Environment.SetEnvironmentVariable("FB_TEST_NAME", null);
			FacebookAndroid.logout();
		}
	}
}
