// Stand-in for Sfs2X.Core (SmartFoxServer 2X C# client API): the events SmartFox dispatches in ProcessEvents,
// with the params the real client gives them.
using System.Collections;

namespace Sfs2X.Core
{
	public delegate void EventListenerDelegate(BaseEvent evt);

	public class BaseEvent
	{
		public string Type { get; private set; }
		public IDictionary Params { get; private set; }

		public BaseEvent(string type, IDictionary args)
		{
			Type = type;
			Params = args;
		}
	}

	public class SFSEvent : BaseEvent
	{
		public static readonly string CONNECTION = "connection";
		public static readonly string CONNECTION_LOST = "connectionLost";
		public static readonly string LOGIN = "login";
		public static readonly string LOGIN_ERROR = "loginError";
		public static readonly string LOGOUT = "logout";
		public static readonly string EXTENSION_RESPONSE = "extensionResponse";
		public static readonly string ROOM_JOIN = "roomJoin";

		public SFSEvent(string type, IDictionary args) : base(type, args) { }
	}
}
