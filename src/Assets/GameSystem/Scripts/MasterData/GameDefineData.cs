/*
 * Key/value rows of the game_defines table. GetByKey scans them in order and returns the value of
 * the first row with that key, or 0 when none has it.
 */
namespace MasterData
{
	public class GameDefineData : DataBase
	{
		public readonly string key;
		public readonly int value;
	}

	public class GameDefines : ManagerBase<GameDefines, GameDefineData>
	{
		public GameDefines() : base("game_defines")
		{ }

		public static int GetByKey(string key)
		{
			var datas = ToArray();
			for (int i = 0; i < datas.Length; ++i)
			{
				if (datas[i].key == key)
				{
					return datas[i].value;
				}
			}

			return 0;
		}
	}
}
