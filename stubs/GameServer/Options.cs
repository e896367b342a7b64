// The game server stand-in: the options screen's coupon (PROTOCOL.md §16, "39"). Coupons holds the valid codes (the
// client sends only 8 characters) and the crystal bananas each gives; a user may redeem each code once.
using System.Collections.Generic;
using Sfs2X.Entities.Data;

namespace GameServer
{
	public static class Options
	{
		public static readonly Dictionary<string, int> Coupons = new Dictionary<string, int> { { "SKYSTART", 50 }, { "MONKEY10", 10 } };

		// "39" answers "41" with the reward in "5", or "40" for a code that is unknown or already used
		[Handles("1", "39")]
		static void RedeemCoupon(Session s, ISFSObject p)
		{
			string code = p.GetUtfString("4") ?? "";
			int reward;
			SFSObject r = new SFSObject();
			if (Coupons.TryGetValue(code, out reward) && s.User.CouponsUsed.Add(code))
			{
				s.User.Data["crystalBanana"] += reward;
				r.PutUtfString("39", "41");
				r.PutInt("5", reward);
			}
			else
				r.PutUtfString("39", "40");
			s.Send("2", "39", r);
		}
	}
}
