/*
 * Tests the inventory and the card combiner. Each test starts with ShopTests.Start and a user
 * built by ShopTests.Known, whose callback sets up the user's cards, skins and coins.
 * OpenInventory clicks the empty profile card and waits for the scene to load. The first test
 * checks card counts, skin timers and the joker text, and that closing the inventory saves the
 * slot and skin to the server. The second walks the combiner's rate bar through a failure, a sure
 * success and the not-enough-coin popup.
 */
using System;
using System.Linq;
using GameServer;
using UnityEngine;
using Xunit;

public class InventoryTests
{
	static void OpenInventory(Play play)
	{
		play.Do("click prefabCardEmpty(Clone)");
		Assert.True(play.Until(() => inventoryScene.instance != null));
		play.Wait(0.5f);
	}

	[Fact]
	public void TheInventoryEquipsTheJokerWithItsLineAndASkinAndTheProfileCardFollows()
	{
		using (Play play = ShopTests.Start())
		{
			User u = ShopTests.Known(play, x => {
				x.AddCard(3, 2);
				x.AddCard(12, 1);
				x.Skins["2"] = 1;
				x.SkinStart["2"] = State.Now;
				// A skin started now with one day of time shows 23 h 59 m left.
				x.SkinTime["2"] = State.DayMs;
			});
			OpenInventory(play);
			// cards by id, highest first: card_0 the joker (12), card_1 two of card 3
			Assert.Equal("2", play.Label("inventoryCard_0/card_1/tx_sum"));
			// Board 1 has no timer and reads Default.
			Assert.Equal("Default", play.Label("board_1/txTimer"));
			Assert.Equal("23 h 59 m", play.Label("board_2/txTimer"));
			// a held press shows the card's info
			play.Do("press card_1");
			play.Do("wait 0.5");
			Assert.Equal("Mix item bonus +1S", play.Label("txInfoCard"));
			play.Do("click card_0");
			Assert.True(play.Until(() => PopUpJokerSaid.instance != null));
			play.Wait(0.5f);
			play.Do("type input hello");
			play.Do("click btOk");
			Assert.True(play.Until(() => PopUpJokerSaid.instance == null));
			// The joker text is stored upper-cased, both on the server and in local data.
			Assert.Equal("HELLO", u.Joker);
			Assert.Equal("HELLO", LocalData1ToSky.instance.jokerChar);
			play.Do("click board_2");
			play.Do("click btClose");
			// Closing the inventory saves the choices. The wait ends when local data shows card 12
			// in the first slot.
			Assert.True(play.Until(() => LocalData1ToSky.instance.userData["slotCard1"] == 12));
			Assert.Equal(2, LocalData1ToSky.instance.userData["skinUse"]);
			Assert.Equal(12, u.Data["slotCard1"]);
			Assert.Equal(2, u.Data["skinUse"]);
			// The profile then shows the equipped card.
			Assert.True(play.Active("parentPanelProfile/collections11(Clone)"));
		}
	}

	[Fact]
	public void TheCombinerLosesTheRiskCardOnFailureAndMakesACardOneGradeHigherAtTheRateItShows()
	{
		using (Play play = ShopTests.Start())
		{
			User u = ShopTests.Known(play, x => {
				x.AddCard(3, 3);
				x.AddCard(5, 3);
				x.AddCard(14, 1);
				// This is enough coin for exactly two combines at 3100 each.
				x.Data["coin"] = 3100 * 2;
			});
			OpenInventory(play);
			play.Do("click bt_cardCombine");
			Assert.True(play.Until(() => cardCombiner.instance != null));
			play.Wait(0.5f);
			// the combiner's cards, highest first: card_0 the 14, card_1 the 5s, card_2 the 3s
			play.Do("click card_2");
			play.Do("click card_1");
			play.Do("click card_1");
			// Three cards give 50%. Reset returns the cards, so the 5s show a count of 3 again.
			Assert.Equal("50%", play.Label("txBarValue"));
			play.Do("click btReset");
			Assert.Equal("0%", play.Label("txBarValue"));
			Assert.Equal("3", play.Label("gridParent/card_1/txSum"));
			// 2 cards: 10%; user 1's first roll is 17: the risk card (the first slot's, a 3) is lost
			play.Do("click card_2");
			play.Do("click card_1");
			Assert.Equal("10%", play.Label("txBarValue"));
			Assert.Equal("PRICE         [FFD801]3,100", play.Label("txPrice"));
			play.Do("click bt_Combine");
			Assert.True(play.Until(() => play.Label("txResult") == "COMBINATION FAILED"));
			Assert.Equal(2, u.Cards["3"]);
			Assert.Equal(3, u.Cards["5"]);
			// The failure raises chanceCombine to 1, which is why the empty bar then reads 1%
			// instead of 0%.
			Assert.Equal(1, u.Data["chanceCombine"]);
			play.Do("click bt_ok");
			Assert.True(play.Until(() => cardCombiner.instance.btCombine.enabled));
			Assert.Equal("1%", play.Label("txBarValue"));
			// 5 cards: 100%: success, a grade-2 card (the 13, which the player had none of)
			play.Do("click card_2");
			play.Do("click card_2");
			play.Do("click card_1");
			play.Do("click card_1");
			play.Do("click card_1");
			Assert.Equal("100%", play.Label("txBarValue"));
			play.Do("click bt_Combine");
			Assert.True(play.Until(() => play.Label("txResult") == "COMBINATION SUCCESSFUL"));
			// The success leaves only cards 13 and 14, spends the last 3100 coins and resets
			// chanceCombine to 0.
			Assert.Equal(new[] { "13", "14" }, u.Cards.Where(c => c.Value > 0).Select(c => c.Key).OrderBy(k => k).ToArray());
			Assert.Equal(0, u.Data["coin"]);
			Assert.Equal(0, u.Data["chanceCombine"]);
			play.Do("click btShareResult");
			Assert.True(play.Logged("Holy yes! I got a new Monkey Card!!!"));
			play.Do("click bt_ok");
			Assert.True(play.Until(() => cardCombiner.instance.btCombine.enabled));
			// no coins left for the grade-2 pair
			play.Do("click card_0");
			play.Do("click card_1");
			play.Do("click bt_Combine");
			// Combining the 14 and the new 13 needs coins the user no longer has.
			Assert.True(play.Until(() => Player.Scenes().Contains("PopUpMoreCoin")));
			play.Wait(0.5f);
			Assert.Equal("Not enough coin.\nBuy more coin?", play.Label("PopUpMoreCoin/txKet"));
		}
	}
}
