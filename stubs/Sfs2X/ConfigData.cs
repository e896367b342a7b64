// Stand-in for Sfs2X.Util.ConfigData (SmartFoxServer 2X C# client API): where SmartFox.Connect goes. The stand-in
// always uses a plain TCP socket, so the BlueBox (HTTP tunnel) settings are kept but change nothing.
namespace Sfs2X.Util
{
	public class ConfigData
	{
		public string Host { get; set; } = "127.0.0.1";
		public int Port { get; set; } = 9933;
		public int HttpPort { get; set; } = 8080;
		public bool UseBlueBox { get; set; }
		public int BlueBoxPollingRate { get; set; }
		public bool Debug { get; set; }
		public string Zone { get; set; }
	}
}
