// The game server stand-in's Kakao reward pages (www.game-server.example/crazyangkot/), which kakaoBanner and
// kakaoPopup fetch with a POST form: deviceId (the user's id) and insertData. mainangkot2.php records the reward as
// redeemed when insertData is 1 and answers "1" while it is unredeemed, else "0"; crystal.php, with insertData 1, gives the
// user once the 500 crystal bananas the client adds on its side, and answers the user's count.
using System.Linq;
using System.Net;

namespace GameServer
{
	static class Kakao
	{
		public const int Reward = 500;

		internal static string Page(Server server, string path, string body)
		{
			string[][] form = body.Split('&').Select(f => f.Split('=')).Where(f => f.Length == 2).ToArray();
			string id = form.Where(f => f[0] == "deviceId").Select(f => WebUtility.UrlDecode(f[1])).FirstOrDefault();
			bool insert = form.Any(f => f[0] == "insertData" && f[1] == "1");
			lock (server.State)
			{
				User u = server.State.Users.FirstOrDefault(x => x.Id.ToString() == id);
				if (u == null) return "0";
				if (path.EndsWith("/crystal.php"))
				{
					if (insert && !u.KakaoPaid)
					{
						u.KakaoPaid = true;
						u.Data["crystalBanana"] += Reward;
					}
					return u.Data["crystalBanana"].ToString();
				}
				if (insert) u.KakaoRedeemed = true;
				return u.KakaoRedeemed ? "0" : "1";
			}
		}
	}
}
