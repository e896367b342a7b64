/*
 * Tests the coin shop, the crystal-banana shop and paid purchases, checking the server's User next
 * to what the screens show. Start fixes the Facebook test identity in environment variables and
 * logs out before making a new Play. Known then creates the matching server user, lets the test
 * change it and logs in, so the two run in that order. Data changed on the server while the game
 * runs is written under a lock on State.
 */
using System;
using System.Linq;
using GameServer;
using UnityEngine;
using Xunit;

public class ShopTests
{
	// A game whose Facebook identity is Sam Shop.
	internal static Play Start()
	{
		Environment.SetEnvironmentVariable("FB_TEST_ID", "500001");
		Environment.SetEnvironmentVariable("FB_TEST_NAME", "Sam Shop");
		// Setting a variable to null removes it from the process.
		Environment.SetEnvironmentVariable("FB_TEST_REFUSE", null);
		// Logging out first makes the next login use the identity just set, rather than any
		// session left over.
		FacebookAndroid.logout();
		return new Play();
	}

	// Sam Shop, known to the server, past the tutorial and changed as the test asks, logs in: the main menu.
	internal static User Known(Play play, Action<User> change)
	{
		// The id matches FB_TEST_ID set in Start, so the Facebook login reaches this user.
		User u = play.server.State.NewUser("500001", "Sam Shop", false);
		u.ShowTutorial = false;
		change(u);
		play.Wait(1);
		play.Do("click btnFacebook");
		// The wait covers the loaded skins as well, since the skin tests read them.
		Assert.True(play.Until(() => mainMenu.instance != null && LocalData1ToSky.instance.userSkin.Count > 0));
		return u;
	}

	static void OpenShop(Play play)
	{
		play.Do("click btShop");
		Assert.True(play.Until(() => shopScene.instance != null));
		play.Wait(0.5f);
	}

	[Fact]
	public void AnItemBoughtWithCoinsShowsInPopUpBuyItemAndItsPriceLeavesTheCoins()
	{
		using (Play play = Start())
		{
			User u = Known(play, x => { });
			OpenShop(play);
			// Prices use the "N0" format, so thousands get separators and the label must match
			// that exactly.
			foreach (int item in Enumerable.Range(0, 22))
				Assert.Equal(Shop.Offers[item].Price[0].ToString("N0"), play.Label("txPrice" + item));
			play.Do("click btNext");
			play.Wait(0.5f);
			Assert.Equal("Black Skin", play.Label("txKetItem"));
			Action buy = () => {
				play.Do("click btBuy");
				play.Wait(0.5f);
				Assert.Equal("BLACK SKIN\nSelect the duration", play.Label("nameItem1"));
				for (int day = 0; day < 3; day++)
					Assert.Equal(Shop.Offers[6].Price[day].ToString("N0"), play.Label("PopUpChooseItem/txPrice1" + day));
				play.Do("click btOK");
				play.Wait(0.5f);
				Assert.Equal("Buy Black Skin?", play.Label("txKet"));
				play.Do("click btYes");
				play.Wait(1);
			};
			// the server has fewer coins than the shop thinks: it refuses
			lock (play.server.State) u.Data["coin"] = 700;
			buy();
			Assert.DoesNotContain("PopUpBuyItem", Player.Scenes());
			Assert.Equal(0, u.Skins["2"]);
			lock (play.server.State) u.Data["coin"] = 1000;
			buy();
			Assert.Contains("PopUpBuyItem", Player.Scenes());
			// The plus-coin label shows the balance left, 1000 − 800 = 200, not the amount spent.
			Assert.Equal("200", play.Label("sp_plusCoin/txCount"));
			Assert.Equal(200, u.Data["coin"]);
			Assert.Equal(1, u.Skins["2"]);
			// The first duration was chosen (btOK with price index 0), so the skin lasts one
			// DayMs, and the server and the client agree.
			Assert.Equal(State.DayMs, u.SkinTime["2"]);
			Assert.Equal(State.DayMs, LocalData1ToSky.instance.userSkinTime["2"]);
		}
	}

	[Fact]
	public void AMonkeyCardShowsPopUpBuyMonkeyCardAndBuyAgainDealsAnother()
	{
		using (Play play = Start())
		{
			// The two cards bought in this test together take all 30000 coins, as the final
			// balance of 0 shows.
			User u = Known(play, x => x.Data["coin"] = 30000);
			OpenShop(play);
			play.Do("click btBuy");
			play.Wait(0.5f);
			Assert.Equal("Buy Monkey Card?", play.Label("txKet"));
			play.Do("click btYes");
			Assert.True(play.Until(() => PopUpBuyMonkeyCard.instance != null));
			play.Wait(0.5f);
			Assert.Equal("You got new monkey card !!", play.Label("txLabelKet"));
			Assert.Equal(1, LocalData1ToSky.instance.monkeyCard["1"]);
			play.Do("click btBuyAgain");
			// The first card is "1", so the wait ends only once a second card "2" has been dealt
			// to the client.
			Assert.True(play.Until(() => PopUpBuyMonkeyCard.instance != null && LocalData1ToSky.instance.monkeyCard.ContainsKey("2")));
			Assert.Equal(new[] { "1", "2" }, u.Cards.Keys.OrderBy(k => k).ToArray());
			Assert.Equal(0, u.Data["coin"]);
			Assert.Equal("0", play.Label("sp_plusCoin/txCount"));
		}
	}

	[Fact]
	public void TooFewCoinsLeadToShop2SceneWhereCrystalBananasBuyBananasForTheHud()
	{
		using (Play play = Start())
		{
			// No coins are given, so the first shop item cannot be afforded and the game offers
			// more coins.
			User u = Known(play, x => x.Data["crystalBanana"] = 15);
			OpenShop(play);
			play.Do("click btBuy");
			play.Wait(0.5f);
			Assert.Equal("Not enough coin.\nBuy more coin?", play.Label("txKet"));
			play.Do("click btYes");
			Assert.True(play.Until(() => shop2Scene.instance != null));
			play.Wait(0.5f);
			foreach (int i in Enumerable.Range(0, 12))
			{
				// Offers 30 to 41 are the twelve packs on this screen, with price and amount in
				// "N0" format.
				Assert.Equal(Shop.Offers[30 + i].Price[0].ToString("N0"), play.Label("txCostItem" + i));
				Assert.Equal(Shop.Offers[30 + i].Amount.ToString("N0"), play.Label("txSumItem" + i));
			}
			play.Do("click bt_Buy1");
			play.Wait(0.5f);
			Assert.Equal("Buy 11 Bananas?", play.Label("txKet"));
			play.Do("click btYes");
			Assert.True(play.Until(() => Player.Scenes().Contains("PopUpBuyItem")));
			Assert.Equal("+11", play.Label("sp_plusBanana/txCount"));
			Assert.All(Enumerable.Range(0, 5), i => Assert.Equal(1f, GameObject.Find("sp_banana" + i).GetComponent<UISprite>().alpha));
			Assert.Equal("5", play.Label("sp_plusCrystal/txCount"));
			// 16 − 11 means the user held 5 bananas before, and 15 − 5 makes this pack cost 10
			// crystal bananas.
			Assert.Equal(16, u.Data["banana"]);
			Assert.Equal(5, u.Data["crystalBanana"]);
			play.Do("click target");
			play.Do("click bt_Buy1");
			play.Wait(0.5f);
			// With 5 crystal bananas left, the same 10-crystal pack is refused.
			Assert.Equal("Not enough crystal banana.\nBuy more crystal banana?", play.Label("txKet"));
			play.Do("click btNo");
			play.Do("click btBack");
			Assert.True(play.Until(() => shopScene.instance != null));
			play.Wait(0.5f);
			play.Do("click btBack");
			Assert.True(play.Until(() => mainMenu.instance != null));
		}
	}

	[Fact]
	public void ACrystalPurchaseEndsUnpaidAndOnlyTheBillingTestCallPaysIt()
	{
		using (Play play = Start())
		{
			User u = Known(play, x => { });
			play.Do("click sp_plusCrystal");
			Assert.True(play.Until(() => shop2Scene.instance != null));
			play.Wait(0.5f);
			play.Do("click bt_Buy12");
			play.Wait(0.5f);
			Assert.True(play.Logged("Google IAB Failed : purchase of crystalbanana.10 not paid"));
			Assert.DoesNotContain("PopUpBuyItem", Player.Scenes());
			// The billing test flag lets the next purchase be paid, so the second tap credits the
			// 10 crystal bananas.
			GoogleIAB.testPayNext = true;
			play.Do("click bt_Buy12");
			Assert.True(play.Until(() => Player.Scenes().Contains("PopUpBuyItem")));
			Assert.Equal("10", play.Label("sp_plusCrystal/txCount"));
			Assert.Equal(10, u.Data["crystalBanana"]);
			// the same order again, and an order whose payload is not this player's, credit nothing
			SmartFoxManager.instance.VerifiedGoogleIAB2(play.server.State.Orders.Keys.Single());
			SmartFoxManager.instance.VerifiedGoogleIAB1("forged", "crystalbanana.650", 0, u.Id + ":other:crystalbanana.650");
			play.Wait(0.5f);
			Assert.Equal(10, u.Data["crystalBanana"]);
			// The client's copy also stays at 10, so neither call changed it.
			Assert.Equal(10, LocalData1ToSky.instance.userData["crystalBanana"]);
		}
	}
}
