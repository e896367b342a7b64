/*
 * Checks the back key by driving the game through Play: at the main menu, back loads the quit
 * popup additively once even when pressed twice, No closes it and Yes quits; during a classic
 * game, back opens no popup.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class BackKeyTests
{
	[Fact]
	public void BackOpensTheQuitPopupNoClosesItYesEndsTheProgram()
	{
		using (Play play = new Play())
		{
			play.GuestToMainMenu();
			play.Do("back");
			play.Do("back");
			Assert.Contains("PopupQuitMainMenu", Player.Scenes());
			Assert.Single(Player.log, l => l == "LoadLevelAdditive PopupQuitMainMenu");
			play.Wait(0.5f);
			play.Do("click btnNo");
			Assert.DoesNotContain("PopupQuitMainMenu", Player.Scenes());
			PlayerConsole.Run(new StringReader("back\nwait 0.5\nclick btnYes\nshow\n"), false);
			Assert.Equal(2, Player.log.Count(l => l == "LoadLevelAdditive PopupQuitMainMenu"));
			Assert.Equal("Application.Quit", Player.log.Last());
		}
	}

	[Fact]
	public void BackDuringAGameDoesNothing()
	{
		using (Play play = new Play())
		{
			play.GuestToMainMenu();
			play.Do("click bt_play");
			play.Wait(0.5f);
			play.Do("click bt_mode_1");
			play.Do("click bt_play");
			// Waits until the classic mode's manager exists, so that back is pressed inside the
			// game.
			Assert.True(play.Until(() => GameClassicManager.instance != null));
			play.Do("back");
			play.Wait(0.5f);
			Assert.DoesNotContain("PopupQuitMainMenu", Player.Scenes());
		}
	}
}
