/*
 * Rows of the achievements master table, read from MasterData/achievements through ManagerBase.
 * Each row adds a goal count, a Google Play key and a reward.
 */
namespace MasterData
{
	public class AchievementData : DataBase
	{
		public readonly int value;				//達成に必要な数
		public readonly string android_key;		//GooglePlayの実績ID
		public readonly int reward_type_id;		//報酬Type 1:ジュエル 2:ギミックアンロック
		public readonly int reward_count;		//報酬量(アンロックはギミックId)
	}

	public class Achievements : ManagerBase<Achievements, AchievementData>
	{
		public Achievements() : base("achievements")
		{ }
	}
}
