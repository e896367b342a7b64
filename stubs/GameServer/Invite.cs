// The game server stand-in: battle invitations (PROTOCOL.md §10). A player in a room invites friends (590): a friend
// who is online gets the invitation at once (594), one who is not finds it, once, in the leaderboard (530) at the
// next login. Accepting (25) seats the player in the inviter's room (Rooms.Enter), while the inviter is still there and
// the room is not fighting; else the room is gone (77).
using System.Collections.Generic;
using System.Linq;
using Sfs2X.Entities.Data;

namespace GameServer
{
	static class Invites
	{
		[Handles("1", "590")]
		static void Send(Session s, ISFSObject p)
		{
			State st = s.Server.State;
			User me = s.User;
			Room r = Rooms.RoomOf(st, me);
			string type = p.GetUtfString("type");
			if (r == null || r.Host == null || type == null) return;
			List<int> ids = new List<int>();
			List<string> status = new List<string>();
			foreach (int id in p.GetIntArray("591") ?? new int[0])
			{
				User u = st.Users.FirstOrDefault(x => x.Id == id);
				if (u == null || !me.Friends.Contains(id)) continue;
				ids.Add(id);
				status.Add(u.Session != null ? "online" : "offline");
				if (u.Session == null)
				{
					u.Invites.Add(new Invite { From = me.Id, Type = type, Room = r.Id.ToString() });
					continue;
				}
				SFSObject o = new SFSObject();
				o.PutUtfString("592", me.Name);
				o.PutUtfString("5", me.LoginId);
				o.PutUtfString("type", type);
				o.PutUtfString("room", r.Id.ToString());
				u.Session.Send("2", "594", o);
			}
			SFSObject a = new SFSObject();
			a.PutIntArray("482", ids.ToArray());
			a.PutUtfStringArray("5", status.ToArray());
			s.Send("2", "590", a);
		}

		[Handles("1", "25")]
		static void Accept(Session s, ISFSObject p)
		{
			State st = s.Server.State;
			User from = st.Find(p.GetUtfString("4"));
			Room r = st.Rooms.FirstOrDefault(x => x.Id.ToString() == p.GetUtfString("room"));
			Rooms.Leave(st, s.User);
			if (r == null || from == null || r.Of(from) == null || r.Host == null || r.Fight != null || r.Members.Any(m => m.InGame) || !Rooms.Enter(r, s))
				s.Send("2", "77", new SFSObject());
		}
	}
}
