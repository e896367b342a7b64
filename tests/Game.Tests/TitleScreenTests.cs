/*
 * Checks that a game started with new Play(false) opens on the title screen with its version label
 * and both login buttons, and that btnGuest opens the guest popup and btNo closes it.
 */
using UnityEngine;
using Xunit;

public class TitleScreenTests
{
	[Fact]
	public void TheGameStartsOnTheTitleScreenAndTheGuestPopupOpensAndCloses()
	{
		using (Play play = new Play(false))
		{
			play.Wait(1);
			Assert.Equal("TitleScreen", Application.loadedLevelName);
			Assert.Equal("1.91", play.Label("lblVersion"));
			Assert.True(play.Active("btnFacebook") && play.Active("btnGuest"));
			play.Do("click btnGuest");
			play.Wait(0.5f);
			Assert.Contains("PopUpLoginGuest", Player.Scenes());
			play.Do("click btNo");
			play.Wait(0.5f);
			Assert.DoesNotContain("PopUpLoginGuest", Player.Scenes());
			Assert.True(play.Active("btnGuest"));
		}
	}
}
