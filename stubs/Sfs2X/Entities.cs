// Stand-in for Sfs2X.Entities (SmartFoxServer 2X C# client API): the logged-in user that the LOGIN event carries.
// Sfs2X.Entities.Variables and Sfs2X.Logging are imported by the scripts but nothing in them is used; one type each
// makes the namespaces exist.
namespace Sfs2X.Entities
{
	public class SFSUser
	{
		public int Id { get; private set; }
		public string Name { get; private set; }

		public SFSUser(int id, string name)
		{
			Id = id;
			Name = name;
		}
	}
}

namespace Sfs2X.Entities.Variables
{
	public interface UserVariable
	{
	}
}

namespace Sfs2X.Logging
{
	public enum LogLevel { DEBUG, INFO, WARN, ERROR }
}
