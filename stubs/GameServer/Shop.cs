// The game server stand-in: the shop (PROTOCOL.md §11). A purchase (450) spends the price the client shows, from
// the one table below, and is refused when the player is short. Boosters, the extra socket and skins run for a day,
// a week or a month ("638" 0/1/2) from now, or that much longer when one is still running; a monkey card deals the
// card of its grade the player has fewest of (Inventory.Deal). Crystal bananas bought through Google billing (28, 34)
// are credited once per order, only for an order whose developer payload names this player and a known product.
using System;
using System.Collections.Generic;
using Sfs2X.Entities.Data;

namespace GameServer
{
	public static class Shop
	{
		public class Offer
		{
			// the currency paid, the price for each duration (one price: no duration), the userData key bought
			// ("SMonkey" a monkey card of grade Amount, "skinUse" a skin) and the amount a pack holds
			public string Pay, Gives;
			public long[] Price;
			public long Amount;
		}

		// item id ("451") → offer, as the client shows them: shopScene.cs:82-115 (the first price of each item),
		// PopUpChooseItem.cs:43-126 (a day, a week, a month), PopUpBuyMonkeyCard.cs:450-459, shop2Scene.cs:45-84
		// (packs, item = button + 30)
		public static readonly Dictionary<int, Offer> Offers = new Dictionary<int, Offer>();

		// product id → crystal bananas (IAPManager.cs:8-10, SmartFoxManager.cs:366-392)
		public static readonly Dictionary<string, long> Crystals = new Dictionary<string, long> {
			{ "crystalbanana.10", 10 }, { "crystalbanana.60", 60 }, { "crystalbanana.115", 115 },
			{ "crystalbanana.240", 240 }, { "crystalbanana.375", 375 }, { "crystalbanana.650", 650 } };

		static readonly long[] Durations = { State.DayMs, 7 * State.DayMs, 30 * State.DayMs };

		static Shop()
		{
			Add(0, "coin", "SMonkey", 1, 15000);
			Add(1, "crystalBanana", "SMonkey", 2, 30);
			Add(2, "banana", "coinBoostType", 0, 10, 63, 240);
			Add(3, "coin", "scoreBoostType", 0, 1000, 6650, 25500);
			Add(4, "crystalBanana", "cardSocket", 0, 2, 12, 48);
			Add(5, "coin", "helperType", 0, 800, 5320, 20400);
			for (int item = 6; item <= 21; item++) Add(item, "coin", "skinUse", 0, 800, 5320, 20400);
			long[] bananas = { 5, 11, 24, 65, 112, 375 }, bananaPrice = { 5, 10, 20, 50, 80, 250 };
			long[] coins = { 5000, 11000, 23000, 60000, 125000, 195000 }, coinPrice = { 5, 10, 20, 50, 100, 150 };
			for (int i = 0; i < 6; i++)
			{
				Add(30 + i, "crystalBanana", "banana", bananas[i], bananaPrice[i]);
				Add(36 + i, "crystalBanana", "coin", coins[i], coinPrice[i]);
			}
		}

		static void Add(int item, string pay, string gives, long amount, params long[] price)
		{
			Offers[item] = new Offer { Pay = pay, Gives = gives, Amount = amount, Price = price };
		}

		// start and duration (ms) of a timed item: from now, or added to what is left
		static void Extend(Dictionary<string, long> start, string startKey, Dictionary<string, long> time, string timeKey, long ms)
		{
			long now = State.Now;
			if (start[startKey] + time[timeKey] > now) time[timeKey] += ms;
			else
			{
				start[startKey] = now;
				time[timeKey] = ms;
			}
		}

		[Handles("1", "450")]
		static void Buy(Session s, ISFSObject p)
		{
			User u = s.User;
			int item = p.GetInt("451"), day = p.GetInt("638");
			Offer o;
			if (!Offers.TryGetValue(item, out o) || (o.Price.Length == 1 ? day != -5 : day < 0 || day > 2))
			{
				Console.WriteLine("450: no item " + item + " for duration " + day);
				return;
			}
			long price = o.Price[Math.Max(day, 0)];
			Banana.Regenerate(u);
			if (u.Data[o.Pay] < price)
			{
				Console.WriteLine("450: " + u.Name + " has " + u.Data[o.Pay] + " " + o.Pay + ", item " + item + " costs " + price);
				return;
			}
			if (o.Pay == "banana" && u.Data["banana"] >= Defaults.MaxBanana && u.Data["banana"] - price < Defaults.MaxBanana)
				u.Data["bananaTimer"] = State.Now;
			u.Data[o.Pay] -= price;
			SFSObject r = new SFSObject();
			r.PutUtfString("453", o.Gives);
			if (o.Gives == "SMonkey")
			{
				int card = Inventory.Deal(u, (int)o.Amount);
				u.AddCard(card, 1);
				r.PutInt("454", card);
				r.PutLong("455", u.Cards[card.ToString()]);
				r.PutLong("426", u.Data["nMonkeyType"]);
			}
			else if (o.Gives == "skinUse")
			{
				string skin = (item - 4).ToString();
				u.Skins[skin] = 1;
				Extend(u.SkinStart, skin, u.SkinTime, skin, Durations[day]);
				r.PutInt("454", item - 4);
				r.PutLong("455", u.SkinTime[skin]);
				r.PutLong("458", u.SkinStart[skin]);
			}
			else if (day >= 0)
			{
				string timer = o.Gives.Replace("Type", "");
				u.Data[o.Gives] = day + 1;
				Extend(u.Data, timer + "Start", u.Data, timer + "Time", Durations[day]);
				r.PutInt("454", day + 1);
				r.PutLong("455", u.Data[timer + "Time"]);
				r.PutLong("458", u.Data[timer + "Start"]);
			}
			else
			{
				u.Data[o.Gives] += o.Amount;
				r.PutInt("454", (int)o.Amount);
				r.PutLong("455", u.Data[o.Gives]);
			}
			r.PutLong("456", u.Data[o.Pay]);
			r.PutUtfString("457", o.Pay);
			r.PutInt("459", item);
			r.PutInt("638", day);
			s.Send("2", "452", r);
		}

		static string Payload(User u, string product) { return u.Id + ":" + u.LoginId + ":" + product; }

		// a purchase Google billing paid: known product, this player's payload, an order not seen before
		[Handles("1", "28")]
		static void VerifyPurchase(Session s, ISFSObject p)
		{
			User u = s.User;
			string order = p.GetUtfString("30"), product = p.GetUtfString("31");
			Dictionary<string, string> orders = s.Server.State.Orders;
			if (!Crystals.ContainsKey(product) || p.GetUtfString("33") != Payload(u, product) || string.IsNullOrEmpty(order) || orders.ContainsKey(order))
			{
				Console.WriteLine("28: purchase " + order + " of " + product + " not verified");
				return;
			}
			orders[order] = Payload(u, product);
			SFSObject r = new SFSObject();
			r.PutUtfString("5", product);
			s.Send("2", "28", r);
		}

		// the verified order consumed on the device: its crystal bananas, once
		[Handles("1", "34")]
		static void Consumed(Session s, ISFSObject p)
		{
			User u = s.User;
			string order = p.GetUtfString("30") ?? "", payload;
			Dictionary<string, string> orders = s.Server.State.Orders;
			if (!orders.TryGetValue(order, out payload) || !payload.StartsWith(Payload(u, "")))
			{
				Console.WriteLine("34: order " + order + " not verified or already credited");
				return;
			}
			string product = payload.Substring(Payload(u, "").Length);
			orders[order] = "";
			u.Data["crystalBanana"] += Crystals[product];
			SFSObject r = new SFSObject();
			r.PutUtfString("5", product);
			s.Send("2", "34", r);
		}
	}
}
