using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using Sfs2X;
using Sfs2X.Core;
using Sfs2X.Entities.Data;
using Sfs2X.Requests;
using Sfs2X.Util;
using UnityEngine;
using Xunit;

// The solo battle: rooms, card choice, the battle and its result. The other player is a second game (the
// start program in its own process, on the same server, typed into as a player would) for the whole battle, and a
// bare SmartFox client sending what the game sends where a test needs it to do one thing at a given moment.
public class BattleTests
{
	// A guest on a bare SmartFox client; Got waits (running the game's frames) for a message of cmd and type.
	internal sealed class Rival : IDisposable
	{
		readonly SmartFox sfs = new SmartFox();
		readonly Play play;
		public readonly List<ISFSObject> got = new List<ISFSObject>();
		public int Id;

		public Rival(Play play)
		{
			this.play = play;
			sfs.AddEventListener(SFSEvent.EXTENSION_RESPONSE, e => got.Add((ISFSObject)e.Params["params"]));
			sfs.AddEventListener(SFSEvent.LOGIN, e => Id = ((ISFSObject)e.Params["data"]).GetInt("userId"));
			sfs.Connect(new ConfigData { Host = "127.0.0.1", Port = play.server.TcpPort, Zone = "1toSky" });
			play.Until(() => { sfs.ProcessEvents(); return sfs.IsConnected; });
			sfs.Send(new LoginRequest("Reg1", "1toSkyGuest", "1toSky", new SFSObject()));
			play.Until(() => { sfs.ProcessEvents(); return Id > 0; });
		}

		public void Send(string cmd, string type, params object[] keysAndValues)
		{
			SFSObject p = new SFSObject();
			p.PutUtfString(cmd, type);
			for (int i = 0; i < keysAndValues.Length; i += 2)
			{
				if (keysAndValues[i + 1] is int) p.PutInt((string)keysAndValues[i], (int)keysAndValues[i + 1]);
				else p.PutUtfString((string)keysAndValues[i], (string)keysAndValues[i + 1]);
			}
			sfs.Send(new ExtensionRequest(cmd, p));
		}

		public ISFSObject Got(string key, string type)
		{
			ISFSObject found = null;
			RealTimeUntil(() => { sfs.ProcessEvents(); return (found = got.LastOrDefault(o => o.GetUtfString(key) == type)) != null; });
			return found;
		}

		// the rival's half of the battle start: its numbers, then ready
		public void IntoBattle()
		{
			Got("16", "64");
			Send("11", "302");
			Send("11", "301");
		}

		public void Dispose() { sfs.Disconnect(); }
	}

	// A new guest at the main menu; with cards, the server gives them and the game starts again to load them.
	internal static GameServer.User ToMainMenu(Play play, params int[] cards)
	{
		play.GuestToMainMenu();
		GameServer.User user = play.server.State.Users.Last();
		if (cards.Length == 0) return user;
		foreach (int card in cards) user.AddCard(card, 1);
		user.ShowTutorial = false;
		play.Restart();
		play.Until(() => Application.loadedLevelName == "mainMenu");
		play.Wait(1);
		return user;
	}

	// From the main menu to the battle popup and its quick or create button; true once the room shows.
	internal static bool ToRoom(Play play, string button)
	{
		play.Do("click bt_play");
		play.Wait(0.5f);
		play.Do("click bt_play");
		play.Wait(0.5f);
		play.Do("click " + button);
		return RealTimeUntil(() => RoomCreatorUI.instance != null && LoadingUI.instance == null);
	}

	internal static bool Started(Play play)
	{
		return RealTimeUntil(() => GameBattleManager.instance != null && GameBattleManager.instance.isGameStart);
	}

	// Taps numbers from..to on their tiles; the cells tapped.
	internal static List<string> Tap(Play play, int from, int to)
	{
		List<string> cells = new List<string>();
		for (int n = from; n <= to; n++)
		{
			int pos = GameBattleManager.instance.numbers.findPosition(n);
			cells.Add("click " + (pos / 5 + 1) + (pos % 5 + 1));
			play.Do(cells.Last());
		}
		return cells;
	}

	// runs the game's frames for up to 20 s of real time, for what other threads and processes do in their own time
	// (the server, a bare client, a second game, a dropped connection)
	internal static bool RealTimeUntil(Func<bool> done)
	{
		for (Stopwatch clock = Stopwatch.StartNew(); !done() && clock.ElapsedMilliseconds < 20000; Thread.Sleep(1))
			Player.Frame();
		return done();
	}

	[Fact]
	public void TwoGamesMeetInARoomAndPlayTheBattleToItsResult()
	{
		using (Play play = new Play())
		using (SecondGame second = new SecondGame())
		{
			GameServer.User host = ToMainMenu(play);
			Assert.Contains("LoadLevel PopupCreateBattle", second.Do("wait 1", "click btnGuest", "wait 0.5", "click btYes", "wait 3", "click bgScene6", "wait 1", "click bt_play", "wait 1", "click bt_play", "wait 1"));
			Assert.True(ToRoom(play, "btnCreate"));
			Assert.Equal("FREE SLOT", play.Label("userBoard1/lblInfo"));
			play.Do("click btnRandom1");
			second.Do("click btnQuickStart");
			Assert.True(RealTimeUntil(() => play.Label("userBoard1/lblName") == "Guest2"));
			Assert.True(second.Until("RoomCreatorUI/userBoard1/lblName = Guest1", "wait 0.1", "show"));

			second.Do("click btnReady", "wait 0.5");
			RealTimeUntil(() => RoomCreatorUI.instance.userReady[1].activeSelf);
			play.Do("click btnStart");
			Assert.True(second.Until("LoadLevelAdditive GameBattle", "wait 0.1"));
			second.Do("wait 0.5");
			Assert.True(Started(play));
			Assert.Equal(4, host.Data["banana"]);
			Assert.Equal(4, LocalData1ToSky.instance.userData["banana"]);
			Assert.Equal("Guest2", play.Label("lblOtherName0"));

			second.Do(new[] { "wait 3" }.Concat(Tap(play, 1, 5)).ToArray());
			RealTimeUntil(() => play.Label("lblOtherNumber0") == "6");
			Tap(play, 6, 50);
			Assert.True(GameBattleManager.instance.imgFinish.activeSelf);
			Assert.True(second.Until("GameBattleManager/lblRush = FINAL RUSH", "wait 0.1", "show"));
			Assert.True(SpinWait.SpinUntil(() => second.Do("wait 6").Contains("LoadLevel ResultBattle"), 30000));
			Assert.True(play.Until(() => Application.loadedLevelName == "ResultBattleWinner"));
			play.Wait(0.1f);
			Assert.Equal("50", play.Label("txtNumber0"));
			Assert.Equal("5", play.Label("txtNumber1"));
			Assert.Equal(1, host.Data["n1st"]);
			Assert.Equal(1030, host.Data["coin"]);

			play.Do("click btnOk");
			Assert.True(play.Until(() => RoomCreatorUI.instance != null && LoadingUI.instance == null));
			Assert.True(RoomCreatorUI.instance.btnStart.activeSelf);
			Assert.Equal("Guest2", play.Label("userBoard1/lblName"));
		}
	}

	[Fact]
	public void ACardIsChosenInTheRoomAndFiredInTheBattle()
	{
		using (Play play = new Play())
		{
			GameServer.User me = ToMainMenu(play, 25, 1);
			Assert.True(ToRoom(play, "btnCreate"));
			play.Do("click btnRandom1");
			using (Rival rival = new Rival(play))
			{
				rival.Send("1", "23", "60", "solo");
				Assert.True(RealTimeUntil(() => play.Label("userBoard1/lblName") == "Guest2"));

				play.Do("click btnCard1");
				play.Wait(0.1f);
				Assert.Contains("cardSelect", Player.Scenes());
				Assert.Equal(1, rival.Got("16", "cekCard").GetInt("5"));
				play.Do("click card_0");
				play.Do("click btConfirm");
				Assert.Equal(25, rival.Got("16", "57").GetInt("58"));
				Assert.True(play.Until(() => LocalData1ToSky.instance.userData["slotCard1"] == 25));
				Assert.DoesNotContain("cardSelect", Player.Scenes());
				Assert.Equal(25, me.Data["slotCard1"]);

				// the locked second slot: unlocking opens the shop over the room, and its back button comes back
				play.Do("click btnCard1");
				play.Wait(0.1f);
				play.Do("click btUnlock");
				play.Wait(0.2f);
				Assert.Contains("shopScene", Player.Scenes());
				Assert.Contains("RoomCreator", Player.Scenes());
				play.Do("click btBack");
				play.Wait(0.1f);
				Assert.DoesNotContain("shopScene", Player.Scenes());

				rival.Send("15", "63");
				RealTimeUntil(() => RoomCreatorUI.instance.userReady[1].activeSelf);
				play.Do("click btnStart");
				rival.IntoBattle();
				Assert.True(Started(play));
				Assert.True(play.Active("cardSlot0"));
				Assert.False(play.Active("cardSlot1"));
				play.Do("click cardSlot0");
				ISFSObject shot = rival.Got("12", "388");
				Assert.Equal(me.Id, shot.GetInt("312"));
				Assert.Equal(3000, shot.GetInt("385"));
				Assert.Equal(125, rival.Got("12", "283").GetInt("284"));
				Assert.False(play.Active("cardSlot0"));
			}
		}
	}

	[Fact]
	public void WithOneSlotACardTakesThePlaceOfAnotherOfItsGroup()
	{
		using (Play play = new Play())
		{
			ToMainMenu(play, 40, 30);
			Assert.True(ToRoom(play, "btnCreate"));
			play.Do("click btnCard1");
			play.Wait(0.1f);
			play.Do("click card_0");
			play.Do("click card_1");
			play.Do("click btConfirm");
			Assert.True(play.Until(() => LocalData1ToSky.instance.userData["slotCard1"] == 30));
		}
	}

	[Fact]
	public void WhenTheOtherLeavesTheBattleThePlayerLeftWinsAndGoesBackToTheLobby()
	{
		using (Play play = new Play())
		{
			GameServer.User me = ToMainMenu(play);
			Rival rival = new Rival(play);
			rival.Send("1", "24", "60", "solo");
			rival.Send("15", "69", "4", 1);
			rival.Got("16", "61");
			Assert.True(ToRoom(play, "btnQuickStart"));
			Assert.True(RoomCreatorUI.instance.imgHost[1].activeSelf);
			play.Do("click btnReady");
			rival.Got("16", "63");
			rival.Send("15", "75");
			rival.IntoBattle();
			Assert.True(Started(play));
			Tap(play, 1, 3);
			Assert.True(play.Until(() => play.server.State.Rooms.Single().Fight.Players.First(x => x.User == me).Next == 4));
			rival.Dispose();
			Assert.True(RealTimeUntil(() => Application.loadedLevelName == "ResultBattleWinner"));
			play.Wait(0.1f);
			Assert.Equal("3", play.Label("txtNumber0"));
			Assert.True(LocalData1ToSky.instance.isGameToLobby);
			play.Do("click btnOk");
			Assert.True(play.Until(() => Application.loadedLevelName == "mainMenu"));
		}
	}

	[Fact]
	public void TheRoomWarnsKicksAndClosesWhenItsHostLeaves()
	{
		using (Play play = new Play())
		{
			ToMainMenu(play);
			Assert.True(ToRoom(play, "btnCreate"));
			play.Do("click btnStart");
			play.Wait(0.1f);
			Assert.Equal("Cannot start alone.", play.Label("txLabel"));
			play.Do("click target");

			using (Rival rival = new Rival(play))
			{
				play.Do("click btnRandom1");
				rival.Send("1", "23", "60", "solo");
				Assert.True(RealTimeUntil(() => play.Label("userBoard1/lblName") == "Guest2"));
				play.Do("click btnStart");
				play.Wait(0.1f);
				Assert.Equal("Someone is not ready yet.", play.Label("txLabel"));
				play.Do("click target");

				play.Do("click btnClose1");
				Assert.NotNull(rival.Got("2", "71"));
				Assert.Equal("FREE SLOT", play.Label("userBoard1/lblInfo"));
				Assert.Single(play.server.State.Rooms.Single().Members);

				// now the rival hosts and this player joins; the host leaves: the room is gone
				play.Do("click btnBack");
				play.Until(() => Application.loadedLevelName == "PopupCreateBattle");
				play.Wait(0.2f);
				rival.Send("1", "24", "60", "solo");
				rival.Got("16", "61");
				rival.Send("15", "69", "4", 2);
				play.Do("click btnQuickStart");
				Assert.True(RealTimeUntil(() => RoomCreatorUI.instance != null && play.Label("userBoard1/lblName") == "Guest2"));
				rival.Send("1", "27");
				Assert.True(RealTimeUntil(() => Application.loadedLevelName == "mainMenu"));
				Assert.Equal("Host has left the room", LocalData1ToSky.instance.infoWarning);
				Assert.Empty(play.server.State.Rooms);
			}
		}
	}

	[Fact]
	public void InTheBattleJokesItemsAndShieldsDoWhatTheyAreFor()
	{
		using (Play play = new Play())
		{
			GameServer.User me = ToMainMenu(play, 25);
			me.Data["slotCard1"] = 25;
			Assert.True(ToRoom(play, "btnCreate"));
			play.Do("click btnRandom1");
			using (Rival rival = new Rival(play))
			{
				rival.Send("1", "23", "60", "solo");
				rival.Got("16", "61");
				rival.Send("15", "63");
				RealTimeUntil(() => RoomCreatorUI.instance.userReady[1].activeSelf);
				play.Do("click btnStart");
				rival.IntoBattle();
				Assert.True(Started(play));
				GameServer.Fighter mine = play.server.State.Rooms.Single().Fight.Players.First(x => x.User == me);
				Tap(play, 1, 4);

				// no item box before the tenth number; ten taps in a row send a joke at the player ahead
				rival.Send("11", "341", "4", 1, "310", me.Id);
				for (int i = 0; i < 10; i++) rival.Send("11", "320", "322", 0, "323", 0);
				RealTimeUntil(() => play.Label("lblOtherNumber0") == "11" && play.Label("lblStatus") == "Banana joke from Guest2");
				Assert.Equal(5, GameBattleManager.instance.numbers.waitNumber);
				Assert.Equal("Banana joke from Guest2", play.Label("lblStatus"));

				// a back item sends the player back two numbers, on the board and on the server
				rival.Send("11", "341", "4", 1, "310", me.Id);
				Assert.True(RealTimeUntil(() => GameBattleManager.instance.numbers.waitNumber == 3));
				play.Until(() => mine.Next == 3);
				Assert.Equal("Guest2 used Back on Guest1", play.Label("lblInfo"));
				Assert.NotEqual(-1, GameBattleManager.instance.numbers.findPosition(4));

				// a super shield (the second box, at 20) takes the player's shot
				for (int i = 0; i < 10; i++) rival.Send("11", "320", "322", 0, "323", 0);
				rival.Send("11", "341", "4", 9, "310", 0);
				RealTimeUntil(() => play.Label("lblOtherStatus0") == "Super Shield");
				play.Do("click cardSlot0");
				Assert.True(play.Until(() => play.Label("lblOtherStatus0") == "Super Shield blocked"));
				Assert.DoesNotContain(rival.got, o => o.GetUtfString("12") == "388");

				// one item box a tenth: 10 reached again after a back offers none, as the server grants none
				play.Wait(1.5f);
				Tap(play, 3, 10);
				Assert.True(play.Active("itemBox"));
				play.Do("click itemBox");
				for (int i = 0; i < 10; i++) rival.Send("11", "320", "322", 0, "323", 0);
				rival.Send("11", "341", "4", 1, "310", me.Id);
				Assert.True(RealTimeUntil(() => GameBattleManager.instance.numbers.waitNumber < 11));
				Tap(play, GameBattleManager.instance.numbers.waitNumber, 10);
				Assert.False(play.Active("itemBox"));
			}
		}
	}
}
