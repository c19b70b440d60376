/*
 * Declares the StageData record with name, map_id and cost, and its Stages manager, which has no
 * extra lookups.
 */
namespace MasterData
{
	public class StageData : DataBase
	{
		public readonly string name;
		public readonly int map_id;
		public readonly int cost;
	}

	public class Stages : ManagerBase<Stages, StageData>
	{
		public Stages() : base("stages")
		{ }
	}
}
