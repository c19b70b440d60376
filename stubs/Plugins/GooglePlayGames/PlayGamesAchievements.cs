// Stand-in for the game's Play Games console setup: the achievements (android keys) the service is configured with; must match MasterData/achievements.json.
namespace GooglePlayGames
{
	static class PlayGamesAchievements
	{
		/// <summary>
		/// Only these ids get progress in PlayGamesPlatform, each starting at zero; the real
		/// service's ids come from its console setup.
		/// </summary>
		public static readonly string[] Keys =
		{
			"achievement_1", "achievement_2", "achievement_3", "achievement_4", "achievement_5", "achievement_6",
			"achievement_7", "achievement_8", "achievement_9", "achievement_10", "achievement_11", "achievement_12",
			"achievement_13", "achievement_14", "achievement_15", "achievement_16", "achievement_17", "achievement_18",
			"achievement_19", "achievement_20", "achievement_21", "achievement_22", "achievement_23", "achievement_24",
			"achievement_25", "achievement_26", "achievement_27", "achievement_28", "achievement_29", "achievement_30",
			"achievement_31", "achievement_32", "achievement_33", "achievement_34", "achievement_35", "achievement_36",
			"achievement_37", "achievement_38", "achievement_39", "achievement_40", "achievement_41", "achievement_42",
			"achievement_43", "achievement_44", "achievement_45", "achievement_46", "achievement_47", "achievement_48",
			"achievement_49", "achievement_50", "achievement_51", "achievement_52", "achievement_53", "achievement_54",
			"achievement_55", "achievement_56", "achievement_57", "achievement_58",
		};
	}
}
