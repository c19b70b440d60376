/*
 * A generic loader for master-data tables. Each TManager names its table, and the rows are read
 * once from a JSON file in Resources and cached in a static array for each TManager/TData pair.
 */
using UnityEngine;

namespace MasterData
{
	public class ManagerBase<TManager, TData>
		where TManager : ManagerBase<TManager, TData>, new()
		where TData : DataBase
	{
		static TData[] s_Datas;

		readonly string m_TableName;

		public ManagerBase(string tableName)
		{
			m_TableName = tableName;
		}

		// 初回だけResourcesのjsonから読み込む
		public static TData[] ToArray()
		{
			if (s_Datas == null)
			{
				// Static methods have no instance, so a throwaway TManager is built only to read
				// its table name.
				var table = new TManager().m_TableName;
				var textAsset = Resources.Load<TextAsset>("MasterData/" + table);
				s_Datas = JsonFx.Json.JsonReader.Deserialize<TData[]>(textAsset.text);
			}

			return s_Datas;
		}

		public static TData Get(int id)
		{
			var datas = ToArray();
			for (int i = 0; i < datas.Length; ++i)
			{
				if (datas[i].id == id)
				{
					return datas[i];
				}
			}

			return null;
		}
	}
}
