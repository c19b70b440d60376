/*
 * Declares StageSetGimicData, which links a stage_id to a gimic_id, and StageSetGimics, whose
 * GetsByStageId scans all records and returns those of one stage in stored order, or an empty
 * array.
 */
using System.Collections.Generic;

namespace MasterData
{
	public class StageSetGimicData : DataBase
	{
		public readonly int stage_id;
		public readonly int gimic_id;
	}

	public class StageSetGimics : ManagerBase<StageSetGimics, StageSetGimicData>
	{
		public StageSetGimics() : base("stage_set_gimics")
		{ }

		public static StageSetGimicData[] GetsByStageId(int stageId)
		{
			var list = new List<StageSetGimicData>();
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
