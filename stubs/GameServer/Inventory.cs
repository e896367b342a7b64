// The game server stand-in: the inventory (PROTOCOL.md §12): the equipped cards (580, only cards the player owns;
// slot 2 only while the extra socket runs), the board skin (606, an owned skin whose time has not run out), the joker's
// line (612) and the card combiner (520).
// A combine takes 2 to 5 owned cards of one grade (1-5) and the coins the combiner shows for that grade. Its success
// rate is the one the combiner shows: chanceCombine plus 10/50/70/100 for 2/3/4/5 cards, at most 100. It succeeds
// when roll < rate, where roll = (61 × the player's combines so far + 17 × user id) mod 100: 100 combines in a row
// roll each of 0-99 once. Success takes all the cards, deals a card one grade higher (Deal) and sets chanceCombine back
// to 0; failure takes the risk card (the first slot's) and adds 1 to chanceCombine. The tutorial's combine (529, while
// the player has the tutorial) uses the tutorial's cards: it is free, takes none and succeeds.
using System;
using System.Linq;
using Sfs2X.Entities.Data;

namespace GameServer
{
	static class Inventory
	{
		// cardCombiner.cs:127-131 (price by grade) and :952-969 (bonus by card count)
		static readonly long[] CombinePrice = { 3100, 4200, 5300, 6400, 7500 };
		static readonly long[] CountBonus = { 0, 0, 10, 50, 70, 100 };

		static int Count(User u, int card)
		{
			int n;
			u.Cards.TryGetValue(card.ToString(), out n);
			return n;
		}

		// the card of that grade the player has fewest of, the lowest id first
		internal static int Deal(User u, int grade)
		{
			return Enumerable.Range(1, 60).Where(c => User.Grade(c) == grade).OrderBy(c => Count(u, c)).First();
		}

		static bool SocketOpen(User u)
		{
			return u.Data["cardSocketStart"] + u.Data["cardSocketTime"] > State.Now;
		}

		static void Slots(User u, int card1, int card2)
		{
			u.Data["slotCard1"] = Count(u, card1) > 0 ? card1 : 0;
			u.Data["slotCard2"] = Count(u, card2) > 0 && SocketOpen(u) ? card2 : 0;
		}

		[Handles("1", "580")]
		static void SetSlots(Session s, ISFSObject p)
		{
			User u = s.User;
			Slots(u, p.GetInt("581"), p.GetInt("582"));
			SFSObject r = new SFSObject();
			r.PutInt("581", (int)u.Data["slotCard1"]);
			r.PutInt("582", (int)u.Data["slotCard2"]);
			s.Send("2", "580", r);
		}

		[Handles("1", "606")]
		static void UseSkin(Session s, ISFSObject p)
		{
			User u = s.User;
			string skin = p.GetInt("607").ToString();
			int owned;
			if (skin == "1" || u.Skins.TryGetValue(skin, out owned) && owned > 0 && u.SkinStart[skin] + u.SkinTime[skin] > State.Now)
				u.Data["skinUse"] = int.Parse(skin);
			SFSObject r = new SFSObject();
			r.PutInt("607", (int)u.Data["skinUse"]);
			s.Send("2", "606", r);
		}

		[Handles("1", "612")]
		static void JokerText(Session s, ISFSObject p)
		{
			string text = (p.GetUtfString("611") ?? "").ToUpper();
			s.User.Joker = text.Length > 10 ? text.Substring(0, 10) : text;
			SFSObject r = new SFSObject();
			r.PutUtfString("611", s.User.Joker);
			s.Send("2", "612", r);
		}

		[Handles("1", "520")]
		static void Combine(Session s, ISFSObject p)
		{
			User u = s.User;
			int[] cards = p.GetIntArray("521") ?? new int[0];
			bool tutorial = p.GetBool("529") && u.ShowTutorial;
			int grade = cards.Length > 0 ? User.Grade(cards[0]) : 0;
			if (cards.Length < 2 || cards.Length > 5 || grade < 1 || grade > 5 || cards.Any(c => User.Grade(c) != grade) ||
				!tutorial && (cards.GroupBy(c => c).Any(g => Count(u, g.Key) < g.Count()) || u.Data["coin"] < CombinePrice[grade - 1]))
			{
				Console.WriteLine("520: " + u.Name + " cannot combine " + string.Join(",", cards));
				return;
			}
			long rate = Math.Min(100, u.Data["chanceCombine"] + CountBonus[cards.Length]);
			bool success = tutorial || (61 * u.Data["nCombineMokey"] + 17 * u.Id) % 100 < rate;
			u.Data["nCombineMokey"]++;
			int made = 0;
			if (!tutorial)
			{
				u.Data["coin"] -= CombinePrice[grade - 1];
				foreach (int c in success ? cards : cards.Take(1)) u.AddCard(c, -1);
			}
			if (success)
			{
				made = Deal(u, grade + 1);
				u.AddCard(made, 1);
			}
			u.Data["chanceCombine"] = success ? 0 : u.Data["chanceCombine"] + 1;
			Slots(u, (int)u.Data["slotCard1"], (int)u.Data["slotCard2"]);
			int[] owned = u.Cards.Where(c => c.Value > 0).Select(c => int.Parse(c.Key)).ToArray();
			SFSObject r = new SFSObject();
			r.PutInt("510", made);
			r.PutInt("511", made > 0 ? Count(u, made) : 0);
			r.PutInt("524", (int)u.Data["coin"]);
			r.PutLong("527", u.Data["nCombineMokey"]);
			r.PutLong("426", u.Data["nMonkeyType"]);
			r.PutLongArray("528", u.StarMonkeys());
			r.PutUtfString("522", "chanceCombine");
			r.PutInt("523", (int)u.Data["chanceCombine"]);
			r.PutIntArray("525", owned);
			r.PutIntArray("526", owned.Select(c => Count(u, c)).ToArray());
			r.PutInt("581", (int)u.Data["slotCard1"]);
			r.PutInt("582", (int)u.Data["slotCard2"]);
			s.Send("2", "520", r);
		}
	}
}
