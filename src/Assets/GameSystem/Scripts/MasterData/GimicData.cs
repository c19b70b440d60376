/*
 * Rows of the gimics table, each an id and a name.
 */
namespace MasterData
{
	public class GimicData : DataBase
	{
		public readonly string name;
	}

	public class Gimics : ManagerBase<Gimics, GimicData>
	{
		public Gimics() : base("gimics")
		{ }
	}
}
