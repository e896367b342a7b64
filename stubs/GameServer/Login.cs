// The game server stand-in: the zone's custom login (PROTOCOL.md §1), the server time (§2) and the boot requests
// 51, 52, 53 (§3). Passwords: "1toSkyGuest" makes a new guest, "1toSkyData" is a Facebook login (the user name is the
// Facebook id; a new id makes a new user), "1toSky" logs in a known login id.
using System.Linq;
using Sfs2X.Entities.Data;

namespace GameServer
{
	static class Login
	{
		internal static void LogIn(Session s, string name, string password, string zone, ISFSObject p)
		{
			State state = s.Server.State;
			User u = null;
			if (s.User == null && zone == "1toSky")
			{
				if (password == "1toSkyGuest") u = state.NewUser(null, null, true);
				else if (password == "1toSkyData" || password == "1toSky") u = state.Find(name);
				if (u == null && password == "1toSkyData")
				{
					u = state.NewUser(name, p.GetUtfString("loginName"), false);
					u.Email = p.GetUtfString("loginEmail") ?? "-";
				}
			}
			SFSObject msg = new SFSObject();
			if (u == null)
			{
				msg.PutUtfString("a", "loginError");
				msg.PutUtfString("error", s.User != null ? "Already logged in" : "Login refused: " + name);
				s.SendMessage(msg);
				return;
			}
			if (u.Session != null) u.Session.Close();
			s.User = u;
			u.Session = s;
			if (p.ContainsKey("phoneId"))
			{
				u.PhoneType = p.GetUtfString("type");
				u.PhoneId = p.GetUtfString("phoneId");
			}
			Tournament.CloseIfDue(s.Server.State);
			CountLogin(u, State.Now);
			SFSObject data = new SFSObject();
			data.PutInt("userId", u.Id);
			data.PutUtfString("name", u.Name);
			data.PutBool("isGuest", u.IsGuest);
			data.PutBool("showTutorial", u.ShowTutorial);
			msg.PutUtfString("a", "login");
			msg.PutInt("id", u.Id);
			msg.PutUtfString("name", u.LoginId);
			msg.PutSFSObject("data", data);
			s.SendMessage(msg);
		}

		internal static void LogOut(Session s)
		{
			if (s.User == null) return;
			s.User.Session = null;
			s.User = null;
			SFSObject msg = new SFSObject();
			msg.PutUtfString("a", "logout");
			s.SendMessage(msg);
		}

		// Away 8 or 30 days raises gone8days / gone30days. The first login of a day (UTC) opens the day's counters and
		// daily missions, the first of a week (from Monday) the weekly ones.
		static void CountLogin(User u, long now)
		{
			long before = u.LastLogin, days = now / State.DayMs - before / State.DayMs;
			u.LastLogin = now;
			if (before > 0 && days >= 30) u.Data["gone30days"] = 1;
			else if (before > 0 && days >= 8) u.Data["gone8days"] = 1;
			if (days == 0) return;
			bool newWeek = State.Week(now) != State.Week(before);
			foreach (string counter in new[] { "Login", "Battle", "Single", "Banana" })
			{
				u.Data["daily" + counter] = 0;
				if (newWeek) u.Data["weekly" + counter] = 0;
			}
			foreach (string id in newWeek ? Defaults.DailyMissions.Concat(Defaults.WeeklyMissions) : Defaults.DailyMissions) u.Missions[id] = 1;
			u.BananaSent.Clear();
			u.Data["dailyLogin"] = 1;
			u.Data["weeklyLogin"]++;
		}

		[Handles("6", "")]
		static void ServerTime(Session s, ISFSObject p)
		{
			SFSObject r = new SFSObject();
			r.PutLong("5", State.Now);
			s.Send("6", null, r);
		}

		[Handles("1", "51")]
		static void GameVersion(Session s, ISFSObject p)
		{
			SFSObject r = new SFSObject();
			r.PutUtfString("4", p.GetUtfString("4"));
			r.PutUtfString("5", s.Server.GameVersion);
			r.PutUtfString("newMonkey", s.Server.NewMonkey);
			s.Send("2", "51", r);
		}

		[Handles("1", "52")]
		static void UserData(Session s, ISFSObject p)
		{
			Banana.Regenerate(s.User);
			SFSObject r = new SFSObject();
			r.PutSFSObject("5", Objects.Of(s.User.Data));
			s.Send("2", "52", r);
		}

		[Handles("1", "53")]
		static void Cards(Session s, ISFSObject p)
		{
			SFSObject r = new SFSObject();
			r.PutSFSObject("5", Objects.Of(s.User.Cards));
			s.Send("2", "53", r);
		}
	}
}
