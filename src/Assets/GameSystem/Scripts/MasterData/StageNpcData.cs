/*
 * Declares StageNpcData, which pairs an npc_id with vehicle and gimic ids, and its StageNpcs
 * manager, which has no extra lookups.
 */
namespace MasterData
{
	public class StageNpcData : DataBase
	{
		public readonly int npc_id;
		public readonly int npc_vehicle_id;
		public readonly int npc_gimic_id; 
	}

	public class StageNpcs : ManagerBase<StageNpcs, StageNpcData>
	{
		public StageNpcs() : base("stage_npcs")
		{ }
	}
}
