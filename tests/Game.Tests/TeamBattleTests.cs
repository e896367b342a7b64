using System.Linq;
using UnityEngine;
using Xunit;

// The team battle: the team room, the team battle and its result. The room starts with two full pairs, so
// the whole path is four games, the three others being the start program in processes of their own; where a test
// needs the others to do one thing at a given moment, bare SmartFox clients (BattleTests.Rival) take their seats.
public class TeamBattleTests
{
	static readonly string[] ToTeamPopup = { "wait 1", "click btnGuest", "wait 0.5", "click btYes", "wait 3", "click bgScene6", "wait 1", "click bt_play", "wait 1", "click bt_play", "wait 1", "click ImgCoop", "wait 0.5" };

	// From the main menu to the battle popup, team play, and its quick or create button; true once the room shows.
	static bool ToTeamRoom(Play play, string button)
	{
		play.Do("click bt_play");
		play.Wait(0.5f);
		play.Do("click bt_play");
		play.Wait(0.5f);
		play.Do("click ImgCoop");
		play.Wait(0.5f);
		play.Do("click " + button);
		return BattleTests.RealTimeUntil(() => DuetCreateRoomUI.instance != null && LoadingUI.instance == null);
	}

	static DuetBattleManager Battle { get { return DuetBattleManager.instance; } }

	static bool Started(Play play)
	{
		return BattleTests.RealTimeUntil(() => Battle != null && Battle.isGameStart);
	}

	// the clicks on the tiles of numbers from..to, as the board shows them now
	static string[] Cells(int from, int to)
	{
		return Enumerable.Range(from, to - from + 1).Select(n => Battle.numbers.findPosition(n)).Select(p => "click " + (p / 5 + 1) + (p % 5 + 1)).ToArray();
	}

	static void Tap(Play play, int from, int to)
	{
		foreach (string click in Cells(from, to)) play.Do(click);
	}

	// The player hosts a team room; three bare clients take slots 1-3 (the first is the player's partner, with the
	// card given) and ready, and the player starts the battle.
	static BattleTests.Rival[] IntoTeamBattle(Play play, int partnerCard)
	{
		Assert.True(ToTeamRoom(play, "btnCreate"));
		BattleTests.Rival[] rivals = new BattleTests.Rival[3];
		for (int i = 0; i < 3; i++)
		{
			play.Do("click btnRandom" + (i + 1));
			rivals[i] = new BattleTests.Rival(play);
			if (i == 0 && partnerCard > 0)
			{
				GameServer.User u = play.server.State.Users.Single(x => x.Id == rivals[0].Id);
				u.AddCard(partnerCard, 1);
				u.Data["slotCard1"] = partnerCard;
			}
			rivals[i].Send("1", "23", "60", "team");
			rivals[i].Got("80", "61");
			rivals[i].Send("79", "63");
		}
		Assert.True(BattleTests.RealTimeUntil(() => play.server.State.Rooms.Single().Members.Count(m => m.Ready) == 3));
		play.Wait(0.2f);
		play.Do("click btnStart");
		foreach (BattleTests.Rival r in rivals)
		{
			r.Got("80", "64");
			r.Send("271", "302");
			r.Send("271", "301");
		}
		Assert.True(Started(play));
		return rivals;
	}

	[Fact]
	public void FourGamesMeetInATeamRoomAndPlayTheTeamBattleToBothResults()
	{
		using (Play play = new Play())
		using (SecondGame partner = new SecondGame())
		using (SecondGame third = new SecondGame())
		using (SecondGame fourth = new SecondGame())
		{
			GameServer.User host = BattleTests.ToMainMenu(play);
			foreach (SecondGame g in new[] { partner, third, fourth })
				Assert.Contains("LoadLevel PopupCreateBattle", g.Do(ToTeamPopup));
			Assert.True(ToTeamRoom(play, "btnCreate"));
			Assert.Equal("Guest1", play.Label("userBoard0/txtName"));
			SecondGame[] games = { partner, third, fourth };
			for (int i = 0; i < 3; i++)
			{
				play.Do("click btnRandom" + (i + 1));
				play.Wait(0.6f);
				Assert.Equal("Waiting .", play.Label("userBoard" + (i + 1) + "/labelInfo"));
				games[i].Do("click btnQuickStart", "wait 1");
				Assert.True(BattleTests.RealTimeUntil(() => play.Label("userBoard" + (i + 1) + "/txtName") == "Guest" + (i + 2)));
			}
			Assert.True(partner.Until("DuetCreateRoomUI/userBoard0/txtName = Guest1", "wait 0.1", "show"));
			Assert.Contains("DuetCreateRoomUI/userBoard3/txtName = Guest4", fourth.Do("wait 0.1", "show"));

			foreach (SecondGame g in games) g.Do("click btnReady", "wait 0.2");
			Assert.True(BattleTests.RealTimeUntil(() => play.server.State.Rooms.Single().Members.Count(m => m.Ready) == 3));
			play.Wait(0.2f);
			play.Do("click btnStart");
			foreach (SecondGame g in games) Assert.True(g.Until("LoadLevelAdditive DuetGameBattle", "wait 1"));
			Assert.True(Started(play));
			foreach (SecondGame g in games) g.Do("wait 4");
			Assert.Equal(4, host.Data["banana"]);

			// Player 1 taps 1-10, the partner 11-20, and so on: each partner's board follows the other's taps
			// and each partner's box shows the pair's number
			Tap(play, 1, 10);
			Assert.Equal("11", play.Label("lblOtherNumber0"));
			Assert.True(partner.Until("DuetBattleManager/lblNextNumber = 11", "wait 0.5", "show"));
			partner.Do(Cells(11, 20));
			Assert.True(partner.Until("DuetBattleManager/lblOtherNumber0 = 21", "wait 0.1", "show"));
			Assert.True(BattleTests.RealTimeUntil(() => Battle.numbers.waitNumber == 21));
			Tap(play, 21, 30);
			Assert.True(partner.Until("DuetBattleManager/lblNextNumber = 31", "wait 0.5", "show"));
			partner.Do(Cells(31, 40));
			Assert.True(BattleTests.RealTimeUntil(() => Battle.numbers.waitNumber == 41));
			Tap(play, 41, 50);
			Assert.True(Battle.imgFinish.activeSelf);

			// the other pair gets its final rush, then everyone the result
			Assert.True(third.Until("DuetBattleManager/lblRush = FINAL RUSH 5", "wait 0.1", "show"));
			Assert.True(fourth.Until("DuetBattleManager/lblRush = FINAL RUSH", "wait 0.1", "show"));
			third.Do("wait 6");
			fourth.Do("wait 6");
			Assert.True(System.Threading.SpinWait.SpinUntil(() => third.Do("wait 0.5").Contains("LoadLevel ResultTeamBattle"), 30000));
			Assert.True(partner.Until("LoadLevel ResultTeamBattleWinner", "wait 0.5"));
			Assert.True(BattleTests.RealTimeUntil(() => Application.loadedLevelName == "ResultTeamBattleWinner"));
			play.Wait(0.1f);
			Assert.Equal("Guest2", play.Label("txtName1"));
			Assert.Equal("Guest4", play.Label("txtName3"));
			Assert.Equal("50", play.Label("txtNumber0"));
			Assert.Equal(1, host.Data["n1st"]);
			Assert.Equal(1030, host.Data["coin"]);
			Assert.Equal(800, play.server.State.Teams.Single(t => t.Users.Contains(host)).Score);

			// back to the room, with the same pairs
			play.Do("click btnOk");
			Assert.True(play.Until(() => DuetCreateRoomUI.instance != null && LoadingUI.instance == null));
			Assert.True(DuetCreateRoomUI.instance.btnStart.activeSelf);
			Assert.Equal("Guest2", play.Label("userBoard1/txtName"));
		}
	}

	[Fact]
	public void TheTeamRoomSeatsPartnersSwapsTheirSidesAndRefusesCardsThatDoNotGoTogether()
	{
		using (Play play = new Play())
		{
			GameServer.User me = BattleTests.ToMainMenu(play, 10, 47);
			using (BattleTests.Rival host = new BattleTests.Rival(play))
			{
				play.server.State.Users.Single(u => u.Id == host.Id).Data["slotCard1"] = 22;
				host.Send("1", "24", "60", "team");
				host.Send("79", "69", "4", 1);
				Assert.True(ToTeamRoom(play, "btnQuickStart"));
				Assert.Equal("Guest1", play.Label("userBoard1/txtName"));
				Assert.True(DuetCreateRoomUI.instance.imgHost[0].activeSelf);

				// the score cards 10 and 22 are one kind: not in one pair
				play.Do("click btnCard1");
				play.Wait(0.1f);
				Assert.Equal(1, host.Got("80", "cekCard").GetInt("5"));
				play.Do("click card_1");
				play.Do("click btConfirm");
				Assert.Equal(10, host.Got("80", "57").GetInt("58"));
				Assert.True(play.Until(() => LocalData1ToSky.instance.userData["slotCard1"] == 10));
				Assert.Equal(10, me.Data["slotCard1"]);
				play.Do("click btnReady");
				play.Wait(0.1f);
				Assert.Equal("You can’t use these cards together", play.Label("txLabel"));
				play.Do("click target");

				// nor a paint card in a team
				play.Do("click btnCard1");
				play.Wait(0.1f);
				play.Do("click card_0");
				play.Do("click btConfirm");
				Assert.True(play.Until(() => LocalData1ToSky.instance.userData["slotCard1"] == 47));
				play.Do("click btnReady");
				play.Wait(0.1f);
				Assert.Equal("You can’t use this card in team battle", play.Label("txLabel"));
				play.Do("click target");
				Assert.False(play.server.State.Rooms.Single().Of(me).Ready);

				// partners swap sides; ready, the pair alone cannot start
				play.Do("click btnSwap0");
				Assert.True(play.Until(() => play.Label("userBoard0/txtName") == "Guest1"));
				Assert.Equal(host.Id, host.Got("80", "swap").GetSFSObject("5").GetInt("userId2"));
				play.Do("click btnCard0");
				play.Wait(0.1f);
				play.Do("click cardSlot_0");
				play.Do("click btConfirm");
				Assert.True(play.Until(() => LocalData1ToSky.instance.userData["slotCard1"] == 0));
				play.Do("click btnReady");
				Assert.Equal(me.Id, host.Got("80", "63").GetInt("5"));
				host.Send("79", "75");
				play.Wait(0.5f);
				Assert.Null(play.server.State.Rooms.Single().Fight);
				Assert.DoesNotContain(host.got, o => o.GetUtfString("80") == "64");
			}
		}
	}

	[Fact]
	public void APairSharesItsCardsAndAForwardOutOfTurnIsPlayedByThePartnerInTurn()
	{
		using (Play play = new Play())
		{
			GameServer.User me = BattleTests.ToMainMenu(play, 25);
			me.Data["slotCard1"] = 25;
			BattleTests.Rival[] rivals = IntoTeamBattle(play, 45);
			BattleTests.Rival partner = rivals[0], third = rivals[1];
			GameServer.Fighter mine = play.server.State.Rooms.Single().Fight.Players.First(x => x.User == me);

			// both cards of the pair, each fired once for both: the partner's flame goes on the other pair
			Assert.True(play.Active("cardSlot0"));
			Assert.True(play.Active("cardSlot1"));
			partner.Send("271", "353", "313", 1, "310", third.Id);
			Assert.True(BattleTests.RealTimeUntil(() => !play.Active("cardSlot1")));
			Assert.Equal(partner.Id, third.Got(" 272", "342").GetInt("312"));
			// the player aims at no one: the shot misses the partner, who loses the card from its board
			play.Do("click cardSlot0");
			Assert.Equal(me.Id, third.Got(" 272", "388").GetInt("312"));
			Assert.Equal(0, partner.Got(" 272", "358").GetInt("313"));

			// Player 1's ten numbers, then the partner's turn: the board takes no tap
			Tap(play, 1, 10);
			Assert.Equal("Partner's turn", play.Label("lblStatus"));
			play.Do(Cells(11, 11)[0]);
			Assert.True(play.Logged("takes no touch: its collider is off"));
			for (int i = 0; i < 10; i++) partner.Send("271", "320", "322", 0, "323", 0);
			Assert.True(BattleTests.RealTimeUntil(() => Battle.numbers.waitNumber == 21));
			Assert.Equal("21", play.Label("lblOtherNumber0"));

			// the partner, out of turn, takes a Forward box: the player in turn clears the numbers
			partner.Send("271", "341", "4", 5, "310", 0);
			Assert.True(BattleTests.RealTimeUntil(() => Battle.numbers.waitNumber == 23));
			Assert.Equal(2, partner.Got(" 272", "375").GetInt("313"));
			Assert.True(play.Until(() => mine.Next == 23));
		}
	}

	[Fact]
	public void WhenAPartnerLeavesTheOtherPlaysAloneAndTheLastPairInWins()
	{
		using (Play play = new Play())
		{
			GameServer.User me = BattleTests.ToMainMenu(play);
			BattleTests.Rival[] rivals = IntoTeamBattle(play, 0);
			Tap(play, 1, 10);
			rivals[0].Dispose();
			Assert.True(BattleTests.RealTimeUntil(() => Battle.lblOtherStatus[0].text == "Left"));
			Assert.Equal(rivals[0].Id, rivals[1].Got(" 272", "userLeave").GetInt("314"));
			Tap(play, 11, 12);
			Assert.Equal(13, Battle.numbers.waitNumber);
			Assert.True(play.Until(() => play.server.State.Rooms.Single().Fight.Players.First(x => x.User == me).Next == 13));

			// the other pair goes: the player's pair wins
			rivals[1].Dispose();
			rivals[2].Dispose();
			Assert.True(BattleTests.RealTimeUntil(() => Application.loadedLevelName == "ResultTeamBattleWinner"));
			play.Wait(0.1f);
			Assert.Equal("Guest2", play.Label("txtName1"));
			Assert.Equal("12", play.Label("txtNumber0"));
			Assert.Equal(1, me.Data["n1st"]);
			play.Do("click btnOk");
			Assert.True(play.Until(() => DuetCreateRoomUI.instance != null && LoadingUI.instance == null));
			Assert.Equal("Guest1", play.Label("userBoard0/txtName"));
			Assert.Null(play.Label("userBoard1/txtName"));
		}
	}

	[Fact]
	public void AHostWithOnePairReadyCannotStartAlone()
	{
		using (Play play = new Play())
		{
			BattleTests.ToMainMenu(play);
			Assert.True(ToTeamRoom(play, "btnCreate"));
			play.Do("click btnRandom1");
			using (BattleTests.Rival partner = new BattleTests.Rival(play))
			{
				partner.Send("1", "23", "60", "team");
				partner.Got("80", "61");
				partner.Send("79", "63");
				Assert.True(BattleTests.RealTimeUntil(() => play.server.State.Rooms.Single().Members.Count(m => m.Ready) == 1));
				play.Wait(0.2f);
				play.Do("click btnStart");
				play.Wait(0.1f);
				Assert.Equal("Cannot start alone.", play.Label("txLabel"));
			}
		}
	}

	// both pairs of a team battle, with their scores, on the main menu's team boards of the week and of all time
	[Fact]
	public void AfterATeamBattleTheTeamBoardsListBothPairsWithTheirScores()
	{
		using (Play play = new Play())
		{
			GameServer.User me = BattleTests.ToMainMenu(play);
			BattleTests.Rival[] rivals = IntoTeamBattle(play, 0);
			for (int from = 1; from < 41; from += 20)
			{
				Tap(play, from, from + 9);
				for (int i = 0; i < 10; i++) rivals[0].Send("271", "320", "322", 0, "323", 0);
				Assert.True(BattleTests.RealTimeUntil(() => Battle.numbers.waitNumber == from + 20));
			}
			Tap(play, 41, 50);
			foreach (BattleTests.Rival r in rivals.Skip(1))
			{
				r.Got(" 272", "306");
				r.Send("271", "306");
			}
			Assert.True(BattleTests.RealTimeUntil(() => Application.loadedLevelName == "ResultTeamBattleWinner"));
			me.ShowTutorial = false;
			play.Restart();
			Assert.True(play.Until(() => play.Active("11_itemDrag_1")));
			foreach (string board in new[] { "10", "11" })
				Assert.Equal(new[] { "Guest1", "Guest2", "800", "Guest3", "Guest4", "100" }, new[] { "0/txUserName0", "0/txUserName1", "0/txScore",
					"1/txUserName0", "1/txUserName1", "1/txScore" }.Select(k => play.Label(board + "_itemDrag_" + k)));
		}
	}
}
