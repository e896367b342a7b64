// Stand-in for Sfs2X.Requests (SmartFoxServer 2X C# client API): each request is the message SmartFox.Send writes
// on the wire (see Sfs2X.Protocol.SFSWire), under "a" its kind.
using Sfs2X.Entities.Data;

namespace Sfs2X.Requests
{
	public interface IRequest
	{
	}

	public abstract class BaseRequest : IRequest
	{
		internal readonly SFSObject message = new SFSObject();

		protected BaseRequest(string kind)
		{
			message.PutUtfString("a", kind);
		}
	}

	public class LoginRequest : BaseRequest
	{
		public LoginRequest(string userName, string password, string zoneName) : this(userName, password, zoneName, null) { }

		public LoginRequest(string userName, string password, string zoneName, ISFSObject parameters) : base("login")
		{
			message.PutUtfString("user", userName);
			message.PutUtfString("pass", password);
			message.PutUtfString("zone", zoneName);
			message.PutSFSObject("params", parameters ?? new SFSObject());
		}
	}

	public class LogoutRequest : BaseRequest
	{
		public LogoutRequest() : base("logout") { }
	}

	public class ExtensionRequest : BaseRequest
	{
		public ExtensionRequest(string extCmd, ISFSObject parameters) : base("ext")
		{
			message.PutUtfString("cmd", extCmd);
			message.PutSFSObject("params", parameters ?? new SFSObject());
		}
	}
}
