// Stand-in for TNet: a player connected to the server.
namespace TNet
{
	public class Player
	{
		public int id;
		public string name;

		// Stand-in only: a player of that id and name, made by TNServerStandIn and tests.
		public Player(int id, string name)
		{
			this.id = id;
			this.name = name;
		}

		public override string ToString() { return name + " (" + id + ")"; }
	}
}
