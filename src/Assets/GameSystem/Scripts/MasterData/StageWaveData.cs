/*
 * Declares StageWaveData, which gives npc_count and beat_count for a stage and wave number, and
 * StageWaves, whose GetsByStageId returns every wave record of one stage in stored order, not
 * sorted by wave_num.
 */
using System.Collections.Generic;

namespace MasterData
{
	public class StageWaveData : DataBase
	{
		public readonly int stage_id;
		public readonly int wave_num;
		public readonly int npc_count;
		public readonly int beat_count;
	}

	public class StageWaves : ManagerBase<StageWaves, StageWaveData>
	{
		public StageWaves() : base("stage_waves")
		{ }

		public static StageWaveData[] GetsByStageId(int stageId)
		{
			var list = new List<StageWaveData>();
			var datas = ToArray();
			for (int i = 0; i < datas.Length; ++i)
			{
				if (datas[i].stage_id == stageId)
				{
					list.Add(datas[i]);
				}
			}

			return list.ToArray();
		}

	}
}
