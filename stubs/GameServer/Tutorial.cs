// The game server stand-in: the tutorial (PROTOCOL.md §20). A new user is told to take it (showTutorial at login);
// its end (575) pays the reward the tutorial shows once: 10 bananas, answered as "banana" with the amount and the new
// total, and 1000 coins, which the client adds by itself when the player takes the reward (PopUpCongrat.cs:131-134).
using Sfs2X.Entities.Data;

namespace GameServer
{
	static class Tutorial
	{
		public const int RewardBananas = 10;
		public const long RewardCoins = 1000;

		[Handles("1", "575")]
		static void Finish(Session s, ISFSObject p)
		{
			User u = s.User;
			if (!u.ShowTutorial) return;
			u.ShowTutorial = false;
			u.Data["banana"] += RewardBananas;
			u.Data["coin"] += RewardCoins;
			SFSObject r = new SFSObject();
			r.PutUtfString("636", "banana");
			r.PutInt("637", RewardBananas);
			r.PutLong("542", u.Data["banana"]);
			s.Send("2", "575", r);
		}
	}
}
