/*
 * Declares StageWaveDetailData, an entry within a stage wave that holds three stage_npc_id fields,
 * a spawn delay and two spawn positions, and StageWaveDetails, which returns the entries whose
 * stage_wave_id matches. Results keep stored order, so a caller that needs wave_order sequence has
 * to sort them itself.
 */
using System.Collections.Generic;

namespace MasterData
{
	public class StageWaveDetailData : DataBase
	{
		public readonly int stage_wave_id;
		public readonly int wave_order;
		public readonly int stage_npc_id1;
		public readonly int stage_npc_id2;
		public readonly int stage_npc_id3;
		public readonly float npc_spawn_delay;
		public readonly int npc_spawn_position_a;
		public readonly int npc_spawn_position_b;
	}

	public class StageWaveDetails : ManagerBase<StageWaveDetails, StageWaveDetailData>
	{
		public StageWaveDetails() : base("stage_wave_details")
		{ }

		public static StageWaveDetailData[] GetsByStageWaveId(int stageWaveId)
		{
			var list = new List<StageWaveDetailData>();
			var datas = ToArray();
			for (int i = 0; i < datas.Length; ++i)
			{
				if (datas[i].stage_wave_id == stageWaveId)
				{
					list.Add(datas[i]);
				}
			}

			return list.ToArray();
		}

	}
}
