// The game server stand-in: what the main menu loads (PROTOCOL.md §4, with 54 of §13, 55 of §14, 605 of §12 and 627
// of §15). The leaderboard (530) lists every user; 550 lists the asking player and the users whose Facebook ids it
// sends. The team lists hold the pairs of State.Teams (TeamBattle.cs): 530 each pair's best of this week (648 = 1, when
// it played this week) and of all time (648 = 0), 550 this week's of the player's and its friends' pairs.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using Sfs2X.Entities.Data;

namespace GameServer
{
	static class MainMenu
	{
		static long[] Longs(List<User> users, Func<User, long> f) { return users.Select(f).ToArray(); }

		[Handles("1", "530")]
		static void LeaderBoard(Session s, ISFSObject p)
		{
			User me = s.User;
			List<User> all = s.Server.State.Users;
			SFSObject r = new SFSObject();
			r.PutIntArray("531", all.Select(u => u.Id).ToArray());
			r.PutUtfStringArray("532", all.Select(u => u.Name).ToArray());
			r.PutUtfStringArray("552", all.Select(u => u.LoginId).ToArray());
			r.PutBoolArray("570", all.Select(u => u.IsGuest).ToArray());
			r.PutBoolArray("554", all.Select(u => u.Session != null).ToArray());
			r.PutUtfStringArray("559", all.Select(u => Regex.Escape(u.Status)).ToArray());
			r.PutLongArray("620", Longs(all, u => u.RankLeague));
			r.PutLongArray("621", Longs(all, u => u.RankStatus));
			foreach (string[] k in new[] {
				new[] { "571", "league" }, new[] { "555", "n1st" }, new[] { "556", "n2nd" }, new[] { "557", "n3rd" },
				new[] { "558", "slotCard1" }, new[] { "534", "scoreBest", "657" }, new[] { "535", "scoreCurrent", "656" },
				new[] { "536", "infiniteBest", "661" }, new[] { "537", "infiniteCurrent", "660" },
				new[] { "538", "classicBest", "659" }, new[] { "539", "classicCurrent", "658" } })
			{
				r.PutLongArray(k[0], Longs(all, u => u.Data[k[1]]));
				if (k.Length > 2) r.PutLongArray(k[2], Longs(all, u => u.Submit(k[1])));
			}
			r.PutIntArray("533", me.BananaSent.Keys.ToArray());
			r.PutIntArray("546", me.BananaSent.Values.ToArray());
			r.PutIntArray("650", me.BananaRequests.ToArray());
			List<Team> week = s.Server.State.Teams.Where(t => t.Week > 0).ToList(), teams = week.Concat(s.Server.State.Teams).ToList();
			r.PutLongArray("641", teams.Select(t => (long)t.Id).ToArray());
			for (int i = 0; i < 2; i++)
			{
				r.PutIntArray((642 + i).ToString(), teams.Select(t => t.Users[i].Id).ToArray());
				r.PutUtfStringArray((644 + i).ToString(), teams.Select(t => t.Users[i].Name).ToArray());
				r.PutUtfStringArray((646 + i).ToString(), teams.Select(t => t.Users[i].LoginId).ToArray());
			}
			r.PutIntArray("648", teams.Select((t, i) => i < week.Count ? 1 : 0).ToArray());
			r.PutIntArray("649", teams.Select((t, i) => (int)(i < week.Count ? t.Week : t.Score)).ToArray());
			r.PutLongArray("662", teams.Select((t, i) => i < week.Count ? t.WeekSubmit : t.Submit).ToArray());
			r.PutIntArray("482", me.Invites.Select(i => i.From).ToArray());
			r.PutUtfStringArray("type", me.Invites.Select(i => i.Type).ToArray());
			r.PutUtfStringArray("room", me.Invites.Select(i => i.Room).ToArray());
			me.Invites.Clear();
			r.PutSFSObject("5", Objects.Of(me.Data));
			s.Send("2", "530", r);
		}

		[Handles("1", "625")]
		static void ResetTime(Session s, ISFSObject p)
		{
			SFSObject r = new SFSObject();
			r.PutLong("626", ((State.Week(State.Now) + 1) * 7 - 3) * State.DayMs / 1000);
			s.Send("2", "625", r);
		}

		// the reward: coins, and one more of the grade-1 card the player has fewest of
		[Handles("1", "630")]
		static void WelcomeBack(Session s, ISFSObject p)
		{
			User u = s.User;
			string why = u.Data["gone30days"] >= 1 ? "gone30days" : "gone8days";
			if (u.Data[why] < 1) return;
			long coins = why == "gone30days" ? Defaults.WelcomeBack30Coins : Defaults.WelcomeBack8Coins;
			u.Data["gone8days"] = u.Data["gone30days"] = 0;
			u.Data["coin"] += coins;
			int card = Enumerable.Range(1, 12).OrderBy(c => u.Cards.ContainsKey(c.ToString()) ? u.Cards[c.ToString()] : 0).First();
			u.AddCard(card, 1);
			SFSObject r = new SFSObject();
			r.PutUtfString("631", why);
			r.PutBool("579", false);
			r.PutInt("576", (int)coins);
			r.PutLong("577", u.Data["coin"]);
			r.PutInt("510", card);
			r.PutInt("511", u.Cards[card.ToString()]);
			r.PutLong("426", u.Data["nMonkeyType"]);
			r.PutLongArray("528", u.StarMonkeys());
			s.Send("2", "630", r);
		}

		[Handles("1", "550")]
		static void FriendsWithGame(Session s, ISFSObject p)
		{
			User me = s.User;
			string[] ids = p.GetUtfStringArray("551") ?? new string[0];
			List<User> friends = s.Server.State.Users.Where(u => u != me && !u.IsGuest && ids.Contains(u.LoginId)).ToList();
			me.Friends = friends.Select(u => u.Id).ToList();
			me.Data["totalFriend"] = friends.Count;
			friends.Insert(0, me);
			SFSObject r = new SFSObject();
			r.PutIntArray("531", friends.Select(u => u.Id).ToArray());
			r.PutLongArray("535", Longs(friends, u => u.Data["scoreCurrent"]));
			r.PutLongArray("537", Longs(friends, u => u.Data["infiniteCurrent"]));
			r.PutLongArray("539", Longs(friends, u => u.Data["classicCurrent"]));
			List<Team> teams = TeamBattle.OfFriends(s.Server.State, me).Where(t => t.Week > 0).ToList();
			r.PutLongArray("641", teams.Select(t => (long)t.Id).ToArray());
			r.PutIntArray("649", teams.Select(t => (int)t.Week).ToArray());
			r.PutInt("553", me.Friends.Count);
			s.Send("2", "550", r);
		}

		[Handles("1", "54")]
		static void Missions(Session s, ISFSObject p)
		{
			SFSObject r = new SFSObject();
			r.PutSFSObject("5", Objects.Of(s.User.Missions));
			s.Send("2", "54", r);
		}

		[Handles("1", "55")]
		static void Messages(Session s, ISFSObject p)
		{
			List<Message> m = s.User.Messages;
			SFSObject r = new SFSObject();
			r.PutUtfStringArray("491", m.Select(x => x.Text).ToArray());
			r.PutLongArray("490", m.Select(x => x.Id).ToArray());
			r.PutUtfStringArray("492", m.Select(x => x.SenderLoginId).ToArray());
			r.PutBoolArray("493", m.Select(x => x.SenderIsGuest).ToArray());
			r.PutUtfStringArray("494", m.Select(x => x.SenderName).ToArray());
			s.Send("2", "55", r);
		}

		[Handles("1", "605")]
		static void Skins(Session s, ISFSObject p)
		{
			SFSObject r = new SFSObject();
			r.PutSFSObject("5", Objects.Of(s.User.Skins));
			r.PutSFSObject("639", Objects.Of(s.User.SkinStart));
			r.PutSFSObject("640", Objects.Of(s.User.SkinTime));
			s.Send("2", "605", r);
		}

		[Handles("1", "610")]
		static void JokerText(Session s, ISFSObject p)
		{
			SFSObject r = new SFSObject();
			r.PutUtfString("611", s.User.Joker);
			s.Send("2", "610", r);
		}

		[Handles("1", "627")]
		static void Profile(Session s, ISFSObject p)
		{
			SFSObject r = new SFSObject();
			r.PutSFSObject("5", Objects.Of(s.User.Data));
			s.Send("2", "627", r);
		}
	}
}
