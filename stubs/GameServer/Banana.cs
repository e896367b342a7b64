// The game server stand-in: bananas, the energy (PROTOCOL.md §5). Below the maximum one banana grows back every
// Defaults.BananaRefillMs after bananaTimer, the start of the current refill.
using Sfs2X.Entities.Data;

namespace GameServer
{
	static class Banana
	{
		internal static void Regenerate(User u)
		{
			long now = State.Now;
			while (u.Data["banana"] < Defaults.MaxBanana && u.Data["bananaTimer"] + Defaults.BananaRefillMs <= now)
			{
				u.Data["banana"]++;
				u.Data["bananaTimer"] += Defaults.BananaRefillMs;
			}
		}

		[Handles("1", "56")]
		static void Info(Session s, ISFSObject p)
		{
			Regenerate(s.User);
			SFSObject r = new SFSObject();
			r.PutLong("banana", s.User.Data["banana"]);
			r.PutLong("bananaTimer", s.User.Data["bananaTimer"]);
			s.Send("2", "56", r);
		}
	}
}
