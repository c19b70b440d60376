/*
 * Declares StageBeatData, which ties a stage_id and gimic_id to the wave it first appears in and
 * to four per-area weights, and StageBeats, whose lookups scan every record and return the matches
 * of one stage in stored order.
 */
using System.Collections.Generic;

namespace MasterData
{
	public class StageBeatData : DataBase
	{
		public readonly int stage_id;
		public readonly int gimic_id;
		public readonly int appear_wave;
		public readonly int area_a_weight;
		public readonly int area_b_weight;
		public readonly int area_c_weight;
		public readonly int area_d_weight;
	}

	public class StageBeats : ManagerBase<StageBeats, StageBeatData>
	{
		public StageBeats() : base("stage_beats")
		{ }

		public static StageBeatData[] GetsByStageId(int stageId)
		{
			var list = new List<StageBeatData>();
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

		public static StageBeatData[] GetsByStageIdWithWave(int stageId, int wave)
		{
			var list = new List<StageBeatData>();
			var datas = ToArray();
			for (int i = 0; i < datas.Length; ++i)
			{
				// appear_wave <= wave also keeps entries from earlier waves: with wave 3,
				// appear_wave 1, 2 and 3 are kept and 4 is not.
				if (datas[i].stage_id == stageId && datas[i].appear_wave <= wave)
				{
					list.Add(datas[i]);
				}
			}

			return list.ToArray();
		}

	}
}
