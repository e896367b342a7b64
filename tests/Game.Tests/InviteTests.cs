/*
 * Tests battle invitations across three kinds of client: the Play harness in this process, a
 * SecondGame driven by command strings, and Friend, a bare SmartFox client. Start puts a Facebook
 * test identity on a fresh server as a known user. LogIn waits until the main menu has also loaded
 * the friends who installed the game. Friend connects over TCP, logs in, sends its friend list,
 * and can open a room and invite players by user id. Waits for the other client's effects go
 * through BattleTests.RealTimeUntil.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Sfs2X;
using Sfs2X.Core;
using Sfs2X.Entities.Data;
using Sfs2X.Requests;
using Sfs2X.Util;
using UnityEngine;
using Xunit;

// Battle invitations: from a room to a friend, who accepts or refuses. Ann plays in this process; Bob is a
// second game typed into from its title screen; Cy and Dee are friends on bare SmartFox clients where a test needs
// an invitation at a given moment.
public class InviteTests
{
	/// <summary>
	/// These are Facebook login ids. The server's user ids are separate ints, and those are what
	/// invitations carry.
	/// </summary>
	const string AnnId = "410001", BobId = "410002";

	// Ann's game on a fresh server, Facebook pointed at it; Ann is known there (no tutorial)
	static Play Start(out GameServer.User ann)
	{
		Environment.SetEnvironmentVariable("FB_TEST_ID", AnnId);
		Environment.SetEnvironmentVariable("FB_TEST_NAME", "Ann Lee");
		FacebookAndroid.logout();
		Play play = new Play();
		Environment.SetEnvironmentVariable("GAME_HOSTS", Environment.GetEnvironmentVariable("GAME_HOSTS") + ",graph.facebook.com=127.0.0.1:" + play.server.HttpPort);
		ann = play.server.State.NewUser(AnnId, "Ann", false);
		ann.ShowTutorial = false;
		return play;
	}

	static void LogIn(Play play)
	{
		play.Wait(1);
		play.Do("click btnFacebook");
		Assert.True(play.Until(() => mainMenu.instance != null && facebookHelper.instance.hasGetFriendWhoInstalledApp));
		play.Wait(2);
	}

	// Bob logs in with Facebook, skips the tutorial, and waits in the main menu
	static SecondGame Bob()
	{
		// The second game gets its own Facebook identity through environment assignments.
		SecondGame bob = new SecondGame("FB_TEST_ID=" + BobId, "FB_TEST_NAME=Bob Ray");
		// A Facebook login there ends in the tutorial scene, which the bgScene6 click then leaves.
		Assert.Contains("LoadLevelAdditive tutorialScene", bob.Do("wait 1", "click btnFacebook", "wait 4"));
		bob.Do("click bgScene6", "wait 1");
		return bob;
	}

	static bool InRoom(Play play)
	{
		// Counts as in a room once the creator UI exists and loading has finished, checked for up
		// to 5 seconds.
		return play.Until(() => RoomCreatorUI.instance != null && LoadingUI.instance == null, 5);
	}

	sealed class Friend : IDisposable
	{
		readonly SmartFox sfs = new SmartFox();
		readonly Play play;
		readonly List<ISFSObject> got = new List<ISFSObject>();
		/// <summary>
		/// Id stays 0 until the LOGIN event sets it. got collects every extension response so that
		/// Invite can search them.
		/// </summary>
		public int Id;

		// logs in with Facebook as id and tells the server which players are its friends, as the game does (550)
		public Friend(Play play, string id, string name, params string[] friends)
		{
			this.play = play;
			sfs.AddEventListener(SFSEvent.EXTENSION_RESPONSE, e => got.Add((ISFSObject)e.Params["params"]));
			sfs.AddEventListener(SFSEvent.LOGIN, e => Id = ((ISFSObject)e.Params["data"]).GetInt("userId"));
			sfs.Connect(new ConfigData { Host = "127.0.0.1", Port = play.server.TcpPort, Zone = "1toSky" });
			// SmartFox queues events until ProcessEvents is called, so every wait on this client
			// pumps the queue.
			play.Until(() => { sfs.ProcessEvents(); return sfs.IsConnected; });
			SFSObject login = new SFSObject();
			login.PutUtfString("loginName", name);
			// Logs in to the zone with the Facebook id as the user name and the display name in
			// the parameters.
			sfs.Send(new LoginRequest(id, "1toSkyData", "1toSky", login));
			play.Until(() => { sfs.ProcessEvents(); return Id > 0; });
			Send("550", o => o.PutUtfStringArray("551", friends));
		}

		public void Send(string type, Action<SFSObject> keys)
		{
			SFSObject p = new SFSObject();
			// Key "1" carries the request type, and every request goes to the extension named "1".
			p.PutUtfString("1", type);
			keys(p);
			sfs.Send(new ExtensionRequest("1", p));
		}

		// opens a solo room and invites the players
		public ISFSObject Invite(params int[] ids)
		{
			// The room is opened first, then the invitation is sent with the room type and the
			// target ids.
			Send("24", o => o.PutUtfString("60", "solo"));
			Send("590", o => { o.PutUtfString("type", "solo"); o.PutIntArray("591", ids); });
			ISFSObject found = null;
			// Waits up to 10 s for the latest response whose key "2" is "590". It returns null if
			// none arrives.
			play.Until(() => { sfs.ProcessEvents(); return (found = got.LastOrDefault(o => o.GetUtfString("2") == "590")) != null; }, 10);
			return found;
		}

		public void Dispose() { sfs.Disconnect(); }
	}

	[Fact]
	public void AFriendInvitedFromTheRoomAcceptsAndBothAreInOneRoom()
	{
		GameServer.User ann;
		using (Play play = Start(out ann))
		using (SecondGame bob = Bob())
		{
			LogIn(play);
			play.Do("click bt_play");
			play.Wait(0.5f);
			play.Do("click bt_play");
			play.Wait(0.5f);
			play.Do("click btnCreate");
			Assert.True(InRoom(play));
			play.Do("click btnInvite");
			Assert.True(play.Until(() => play.Label("user_0/txUsername") == "Bob"));
			play.Do("click user_0/animInvite");
			play.Do("click btSendInvite");
			play.Wait(0.1f);
			// Sending the invitation closes the invite list.
			Assert.DoesNotContain("inviteBattlePlayer", Player.Scenes());

			// On the second game, the wait and show commands repeat until the invitation label
			// appears.
			Assert.True(bob.Until("PopUpInviteBattle/txInvite = Ann inviting you to battle.", "wait 0.1", "show"));
			Assert.Contains("LoadLevel Loading", bob.Do("click btYes", "wait 1"));
			Assert.True(bob.Until("RoomCreatorUI/userBoard1/lblName = Ann", "wait 0.1", "show"));
			Assert.True(BattleTests.RealTimeUntil(() => play.Label("userBoard1/lblName") == "Bob"));
			// The server's single room holds both login ids, with the inviter first.
			Assert.Equal(new[] { AnnId, BobId }, play.server.State.Rooms.Single().Members.Select(m => m.User.LoginId));
		}
	}

	[Fact]
	public void AFriendWhoRefusesStaysWhereHeWasAndTheRoomWaits()
	{
		GameServer.User ann;
		using (Play play = Start(out ann))
		{
			LogIn(play);
			using (SecondGame bob = Bob())
			{
				// Here the second game creates the room and sends the invitation.
				Assert.Contains("LoadLevelAdditive RoomCreator", bob.Do("click bt_play", "wait 1", "click bt_play", "wait 1", "click btnCreate", "wait 2"));
				Assert.True(bob.Until("user_0/txUsername = Ann", "click btnInvite", "wait 1", "show"));
				bob.Do("click user_0/animInvite", "click btSendInvite", "wait 0.5");
				Assert.True(BattleTests.RealTimeUntil(() => PopUpInviteBattle.instance != null));
				play.Wait(0.1f);
				Assert.Equal("Bob inviting you to battle.\nReady to play?", play.Label("txInvite"));
				play.Do("click btNo");
				play.Wait(0.5f);
				// After refusing, the player stays on the main menu, and the room keeps only the
				// player who created it.
				Assert.DoesNotContain("PopupInviteBattle", Player.Scenes());
				Assert.Equal("mainMenu", Application.loadedLevelName);
				Assert.Equal(new[] { BobId }, play.server.State.Rooms.Single().Members.Select(m => m.User.LoginId));
			}
		}
	}

	[Fact]
	public void AcceptingWhenTheRoomIsGoneLeadsToTheMainMenuWhereTheNextInvitationWaitsItsTurn()
	{
		GameServer.User ann;
		using (Play play = Start(out ann))
		{
			LogIn(play);
			using (Friend cy = new Friend(play, "410003", "Cy", AnnId))
			using (Friend dee = new Friend(play, "410004", "Dee", AnnId))
			{
				// The reply reports the invited player as online.
				Assert.Equal(new[] { "online" }, cy.Invite(ann.Id).GetUtfStringArray("5"));
				Assert.True(BattleTests.RealTimeUntil(() => PopUpInviteBattle.instance != null));
				play.Wait(0.1f);
				Assert.StartsWith("Cy inviting you to battle.", play.Label("txInvite"));
				// The inviter leaves, and the wait ends once the server has no rooms left.
				cy.Send("27", o => { });
				Assert.True(BattleTests.RealTimeUntil(() => play.server.State.Rooms.Count == 0));
				play.Do("click btYes");
				Assert.True(play.Until(() => Player.Scenes().Contains("WarningOkScene")));
				play.Wait(0.1f);
				Assert.Equal("mainMenu", Application.loadedLevelName);
				// Accepting then leaves the player on the main menu with a warning that the room
				// is gone.
				Assert.Equal("The room is not available anymore", play.Label("txLabel"));

				dee.Invite(ann.Id);
				play.Wait(1);
				// The second invitation is held while the warning is up. Clicking target dismisses
				// the warning, and only then does the invitation show.
				Assert.Null(PopUpInviteBattle.instance);
				play.Do("click target");
				Assert.True(BattleTests.RealTimeUntil(() => PopUpInviteBattle.instance != null));
				play.Wait(0.1f);
				Assert.StartsWith("Dee inviting you to battle.", play.Label("txInvite"));
			}
		}
	}

	[Fact]
	public void AGuestIsToldToLogInWithFacebookToInvite()
	{
		using (Play play = new Play())
		{
			play.GuestToMainMenu();
			play.Do("click bt_play");
			play.Wait(0.5f);
			play.Do("click bt_play");
			play.Wait(0.5f);
			play.Do("click btnCreate");
			Assert.True(InRoom(play));
			play.Do("click btnInvite");
			play.Wait(0.1f);
			// A guest gets a warning instead of the invite list.
			Assert.Equal("log in with facebook account to invite friends.", play.Label("txLabel"));
			Assert.DoesNotContain("inviteBattlePlayer", Player.Scenes());
		}
	}

	// only friends are invited; one who is offline finds the invitation at the next login, once
	[Fact]
	public void AnInvitationToAnOfflineFriendWaitsForItsNextLogin()
	{
		GameServer.User ann;
		using (Play play = Start(out ann))
		{
			GameServer.User eve = play.server.State.NewUser("410005", "Eve", false);
			using (Friend cy = new Friend(play, "410003", "Cy", AnnId))
			{
				ISFSObject sent = cy.Invite(ann.Id, eve.Id);
				// Only the friend's id is kept; the user who is not a friend is dropped. The
				// friend is reported as offline.
				Assert.Equal(new[] { ann.Id }, sent.GetIntArray("482"));
				Assert.Equal(new[] { "offline" }, sent.GetUtfStringArray("5"));
				LogIn(play);
				Assert.True(play.Until(() => PopUpInviteBattle.instance != null));
				play.Wait(0.1f);
				Assert.StartsWith("Cy inviting you to battle.", play.Label("txInvite"));
				play.Do("click btNo");
				// After the refusal, a restart does not show the same invitation again.
				play.Restart();
				Assert.True(play.Until(() => mainMenu.instance != null));
				play.Wait(3);
				Assert.Null(PopUpInviteBattle.instance);
			}
		}
	}
}
