// The game server stand-in: another user's profile (PROTOCOL.md §15) and the status line (§4, "635"). The own profile
// ("627") is answered in MainMenu.cs. A status is kept as typed and sent escaped (Regex.Escape), as the game reads
// every status through Regex.Unescape.
using System.Linq;
using System.Text.RegularExpressions;
using Sfs2X.Entities.Data;

namespace GameServer
{
	static class Profile
	{
		// the records FriendProfile shows, and count1..count6: the cards the user holds of each grade
		[Handles("1", "655")]
		static void FriendProfile(Session s, ISFSObject p)
		{
			int id = p.GetInt("591");
			User u = s.Server.State.Users.FirstOrDefault(x => x.Id == id);
			if (u == null) return;
			SFSObject data = new SFSObject();
			foreach (string k in "league slotCard1 classicBest classicWorst infiniteBest infiniteWorst n1st n2nd n3rd scoreBest".Split(' '))
				data.PutLong(k, u.Data[k]);
			for (int g = 1; g <= 6; g++)
				data.PutLong("count" + g, u.Cards.Where(c => User.Grade(int.Parse(c.Key)) == g).Sum(c => (long)c.Value));
			SFSObject r = new SFSObject();
			r.PutSFSObject("5", data);
			r.PutUtfString("559", Regex.Escape(u.Status));
			s.Send("2", "655", r);
		}

		// the new status goes to the users online, whose leaderboards list every user: the player's own game too, whose
		// copy is as typed, not as its leaderboard reads it
		[Handles("1", "635")]
		static void Status(Session s, ISFSObject p)
		{
			s.User.Status = p.GetUtfString("611") ?? "";
			foreach (User u in s.Server.State.Users)
			{
				if (u.Session == null) continue;
				SFSObject r = new SFSObject();
				r.PutUtfString("611", Regex.Escape(s.User.Status));
				r.PutInt("531", s.User.Id);
				u.Session.Send("2", "635", r);
			}
		}
	}
}
