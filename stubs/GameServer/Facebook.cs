// The game server stand-in: what goes with Facebook. Over HTTP (graph.facebook.com pointed here by GAME_HOSTS) it
// answers the friends lists the client fetches: every Facebook user it knows is a friend of every other, and so is
// each person of the setting FB_TEST_FRIENDS ("id=Name,id=Name"), people who do not play; /friends lists the
// friends who play, /friends?installed=false the others. Requests: 560 turns a guest into a Facebook user (§16),
// 629 and 480 the invites and their rewards (§19).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json;
using Sfs2X.Entities.Data;

namespace GameServer
{
	static class Facebook
	{
		// friends invited -> reward: an amount of coins or crystal bananas, or a monkey card (grade 1) or a super one (grade 2)
		static readonly int[] InvitesNeeded = { 3, 5, 10, 20, 30, 50, 100 };
		static readonly string[] RewardKeys = { "coin", "coin", "crystalBanana", "crystalBanana", "crystalBanana", "card", "superCard" };
		static readonly int[] RewardAmounts = { 3000, 5000, 10, 20, 30, 1, 1 };

		internal static string Friends(Server server, string id, bool playing)
		{
			Dictionary<string, string> people = new Dictionary<string, string>();
			foreach (string entry in (Environment.GetEnvironmentVariable("FB_TEST_FRIENDS") ?? "").Split(',', StringSplitOptions.RemoveEmptyEntries))
			{
				string[] f = entry.Split('=', 2);
				people[f[0].Trim()] = f[f.Length - 1].Trim();
			}
			HashSet<string> players = new HashSet<string>();
			lock (server.State)
				foreach (User u in server.State.Users.Where(u => !u.IsGuest))
				{
					people[u.LoginId] = u.Name;
					players.Add(u.LoginId);
				}
			people.Remove(id);
			return "{\"data\":[" + string.Join(",", people.Where(f => players.Contains(f.Key) == playing)
				.Select(f => "{\"name\":" + JsonSerializer.Serialize(f.Value) + ",\"id\":" + JsonSerializer.Serialize(f.Key) + "}")) + "]}";
		}

		// a Facebook id nobody has makes the guest that Facebook user; an id already known is refused (563), and the
		// client then logs in as that user. The answer swaps the keys as the client reads them (PROTOCOL.md §25).
		[Handles("1", "560")]
		static void FromGuest(Session s, ISFSObject p)
		{
			User u = s.User;
			string id = p.GetUtfString("561");
			bool known = s.Server.State.Find(id) != null;
			if (!known && u.IsGuest)
			{
				u.LoginId = id;
				u.Name = p.GetUtfString("562");
				u.Email = p.GetUtfString("664");
				u.IsGuest = false;
			}
			SFSObject r = new SFSObject();
			r.PutUtfString("561", u.Name);
			r.PutUtfString("562", u.LoginId);
			r.PutBool("563", known);
			s.Send("2", "560", r);
		}

		[Handles("1", "629")]
		static void Invited(Session s, ISFSObject p)
		{
			SFSObject r = new SFSObject();
			r.PutUtfStringArray("482", s.User.InvitedFriends.ToArray());
			s.Send("2", "629", r);
		}

		// each friend not invited before counts; every count reached in InvitesNeeded pays its reward
		[Handles("1", "480")]
		static void Invite(Session s, ISFSObject p)
		{
			User u = s.User;
			List<string> added = new List<string>();
			List<int> amounts = new List<int>(), cards = new List<int>(), counts = new List<int>();
			List<long> totals = new List<long>();
			List<string> keys = new List<string>();
			List<bool> super = new List<bool>();
			foreach (string id in (p.GetUtfString("481") ?? "").Split(',', StringSplitOptions.RemoveEmptyEntries))
			{
				if (u.InvitedFriends.Contains(id)) continue;
				u.InvitedFriends.Add(id);
				added.Add(id);
				int reached = Array.IndexOf(InvitesNeeded, u.InvitedFriends.Count);
				if (reached < 0) continue;
				string key = RewardKeys[reached];
				int card = 0;
				if (key.EndsWith("ard"))
				{
					// the card of that grade the player has fewest of
					card = Enumerable.Range(key == "card" ? 1 : 13, 12).OrderBy(c => u.Cards.ContainsKey(c.ToString()) ? u.Cards[c.ToString()] : 0).First();
					u.AddCard(card, 1);
					super.Add(key == "superCard");
					key = "n" + User.Grade(card) + "SMonkey";
				}
				else
				{
					u.Data[key] += RewardAmounts[reached];
					super.Add(false);
				}
				keys.Add(key);
				amounts.Add(RewardAmounts[reached]);
				totals.Add(u.Data[key]);
				cards.Add(card);
				counts.Add(card > 0 ? u.Cards[card.ToString()] : 0);
			}
			u.Data["nInvitedFriend"] = u.InvitedFriends.Count;
			SFSObject r = new SFSObject();
			r.PutLong("484", u.Data["nInvitedFriend"]);
			r.PutUtfStringArray("482", added.ToArray());
			r.PutIntArray("576", amounts.ToArray());
			r.PutLongArray("577", totals.ToArray());
			r.PutUtfStringArray("578", keys.ToArray());
			r.PutBoolArray("579", super.ToArray());
			r.PutIntArray("510", cards.ToArray());
			r.PutIntArray("511", counts.ToArray());
			r.PutLong("527", u.Data["nCombineMokey"]);
			r.PutLong("426", u.Data["nMonkeyType"]);
			r.PutLongArray("528", u.StarMonkeys());
			s.Send("2", "480", r);
		}
	}
}
