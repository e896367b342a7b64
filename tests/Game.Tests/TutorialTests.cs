using System.Linq;
using GameServer;
using Sfs2X.Entities.Data;
using Sfs2X.Requests;
using UnityEngine;
using Xunit;

public class TutorialTests
{
	// A new guest logs in: the tutorial's welcome over the main menu.
	static User NewGuest(Play play)
	{
		play.Wait(1);
		play.Do("click btnGuest");
		play.Wait(0.5f);
		play.Do("click btYes");
		Assert.True(play.Until(() => tutorialScene.instance != null));
		play.Wait(0.5f);
		return play.server.State.Users.Last();
	}

	// A tap on the cover ends the balloon's typing; a tap on the screen goes on to the next step.
	static void Next(Play play)
	{
		play.Do("click middleCover");
		play.Do("click sp_BlackTransparant");
		play.Wait(0.2f);
	}

	// The balloon's text done, the hand reaches its button, which then takes the touch.
	static void Tap(Play play, string button)
	{
		play.Do("click middleCover");
		play.Wait(1);
		play.Do("click " + button);
		play.Wait(0.5f);
	}

	// The practice battle: every number to the last on its tile, then its result.
	static void PlayPractice(Play play, string result)
	{
		Assert.True(play.Until(() => GameBattleManager.instance != null && GameBattleManager.instance.isGameStart, 10));
		for (int n = 1; n <= BaseBattleManager.lastNumber; n++)
		{
			int pos = GameBattleManager.instance.numbers.findPosition(n);
			play.Do("click " + (pos / 5 + 1) + (pos % 5 + 1));
		}
		Assert.True(play.Until(() => Application.loadedLevelName == result, 5));
		Assert.True(LocalData1ToSky.instance.TutorToResult);
		play.Wait(0.5f);
		Assert.Equal("50", play.Label("txtNumber0"));
	}

	// The tutorial's end (575) at the main menu: its reward, 10 bananas and 1000 coins, on the server and, once taken,
	// on the game.
	static void Reward(Play play, User u)
	{
		Assert.True(play.Until(() => PopUpCongrat.instance != null));
		play.Wait(0.5f);
		Assert.Equal("[FFD801]10", play.Label("txRewardAmount"));
		Assert.False(u.ShowTutorial);
		Assert.Equal(15, u.Data["banana"]);
		Assert.Equal(2000, u.Data["coin"]);
		long coin = LocalData1ToSky.instance.userData["coin"];
		play.Do("click btOK");
		Assert.Equal(15, LocalData1ToSky.instance.userData["banana"]);
		Assert.Equal(coin + 1000, LocalData1ToSky.instance.userData["coin"]);
		Assert.False(GlobalDefine.Instance.FIRST_LOGIN);
	}

	[Fact]
	public void ANewGuestGoesThroughTheTutorialWithItsPracticeBattleAndARealCombineToItsReward()
	{
		using (Play play = new Play())
		{
			User u = NewGuest(play);
			Next(play);
			play.Do("click bgScene5");
			Tap(play, "bt_play");
			Assert.True(play.Until(() => Application.loadedLevelName == "playMenu" && tutorialScene.instance != null));
			play.Wait(0.5f);
			Next(play);
			Next(play);
			Next(play);
			Tap(play, "bt_mode_0");
			Tap(play, "bt_play");
			Assert.Equal("PopupCreateBattle", Application.loadedLevelName);
			Tap(play, "btnQuickStart");
			Assert.True(play.Until(() => Application.loadedLevelName == "TutorialRoomCreator"));
			for (int i = 0; i < 10; i++)
				play.Do("click BlackCover");
			Tap(play, "tutorReady");
			PlayPractice(play, "ResultBattleWinner");
			Assert.Equal("Assistant 1", play.Label("txtName1"));
			play.Do("click btnOk");
			Assert.True(play.Until(() => mainMenu.instance != null && tutorialScene.instance != null));
			play.Wait(0.5f);
			Assert.Equal(200, GlobalDefine.Instance.CURRENT_TUTORIAL);
			Tap(play, "bt_profile");
			Assert.True(play.Until(() => profileScene.instance != null && tutorialScene.instance != null));
			play.Wait(0.5f);
			Next(play);
			Tap(play, "bt_inventory");
			Assert.True(play.Until(() => inventoryScene.instance != null && inventoryScene.instance.AlreadyAddForTutorial));
			play.Wait(2);
			Next(play);
			Tap(play, "bt_cardCombine");
			Assert.True(play.Until(() => cardCombiner.instance != null));
			play.Wait(0.5f);
			Next(play);
			Next(play);
			play.Do("click card_0");
			play.Do("click card_1");
			play.Wait(0.5f);
			Next(play);
			Tap(play, "bt_Combine");
			Assert.True(play.Until(() => play.Label("txResult") == "COMBINATION SUCCESSFUL"));
			Assert.Equal(1, u.Cards.Count(c => c.Value > 0 && User.Grade(int.Parse(c.Key)) == 2));
			play.Do("click middleCover");
			play.Wait(1);
			play.Do("click bt_ok");
			Reward(play, u);

			// the reward is paid once
			SFSObject again = new SFSObject();
			again.PutUtfString("1", "575");
			SmartFoxManager.instance.smartFox.Send(new ExtensionRequest("1", again));
			play.Wait(1);
			Assert.Null(PopUpCongrat.instance);
			Assert.Equal(15, u.Data["banana"]);
		}
	}

	[Fact]
	public void NoSkipsTheTutorialOnThisDeviceOnlySoTheNextLoginOffersItAgain()
	{
		using (Play play = new Play())
		{
			User u = NewGuest(play);
			Next(play);
			play.Do("click bgScene6");
			play.Wait(0.5f);
			Assert.Null(tutorialScene.instance);
			Assert.False(GlobalDefine.Instance.FIRST_LOGIN);
			Assert.True(u.ShowTutorial);
			Assert.Equal(5, u.Data["banana"]);
			play.Restart();
			Assert.True(play.Until(() => tutorialScene.instance != null));
		}
	}

	// Step 213 goes to the end (300), so no step leads into the team lesson (214-217): the test starts it at 214, with the
	// card the tutorial's combine makes (13, the grade-2 card a new player has none of) in the slot the combine fills.
	[Fact]
	public void TheTeamLessonPlaysAPracticeTeamBattleWithTheProfessorToTheReward()
	{
		using (Play play = new Play())
		{
			User u = NewGuest(play);
			LocalData1ToSky.instance.cardSlot1 = 13;
			GlobalDefine.Instance.CURRENT_TUTORIAL = 214;
			tutorialScene.instance.ArrangeTutorialScene();
			play.Wait(0.5f);
			Tap(play, "bt_play");
			Assert.True(play.Until(() => Application.loadedLevelName == "playMenu" && tutorialScene.instance != null));
			play.Wait(0.5f);
			Tap(play, "bt_play");
			Assert.True(play.Until(() => Application.loadedLevelName == "PopupCreateBattle" && tutorialScene.instance != null));
			play.Wait(0.5f);
			Tap(play, "ImgCoop");
			Tap(play, "btnQuickStart");
			Assert.True(play.Until(() => Application.loadedLevelName == "TutorialDuetRoomCreator"));
			for (int i = 0; i < 4; i++)
				play.Do("click tutorCover");
			Tap(play, "btnFakeReady");
			Assert.True(play.Until(() => TutorialDuetBattleManager.instance != null && TutorialDuetBattleManager.instance.isGameStart, 10));
			// the assistants' pairs race but stop short of the last number: the practice waits for the player
			play.Wait(120);
			Assert.Equal("50", play.Label("lblOtherNumber0"));
			Assert.Equal("50", play.Label("lblOtherNumber1"));
			PlayPractice(play, "ResultTeamBattleWinner");
			Assert.Equal("Professor", play.Label("txtName1"));
			Assert.Equal("49", play.Label("txtNumber1"));
			play.Do("click btnOk");
			Reward(play, u);
		}
	}
}
