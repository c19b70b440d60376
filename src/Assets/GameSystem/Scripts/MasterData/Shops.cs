/*
 * Filters the ShopData records from the inherited ToArray() into arrays for different uses: all
 * records, game-start records split by whether weight is zero, NPC records without the ad flag,
 * and records with the ad flag. Each method scans the whole array once in stored order and returns
 * a new array, which is empty when nothing matches.
 */
using System.Collections.Generic;

namespace MasterData
{
	public class Shops : ManagerBase<Shops, ShopData>
	{
		public Shops() : base("shops")
		{ }

		public static ShopData[] GetListByStageId()
		{
			var list = new List<ShopData>();
			var datas = ToArray();

			//今は全部入れる
			for (var i = 0; i < datas.Length; ++i)
			{
				list.Add(datas[i]);
			}

			return list.ToArray();
		}

		public static ShopData[] GetListForGameStartFix()
		{
			var list = new List<ShopData>();
			var datas = ToArray();
			
			for (var i = 0; i < datas.Length; ++i)
			{
				if (datas[i].available_game_start == 1 && datas[i].weight == 0)
				{
					list.Add(datas[i]);
				}
			}

			return list.ToArray();
		}

		public static ShopData[] GetListForGameStartRandom()
		{
			var list = new List<ShopData>();
			var datas = ToArray();
			
			for (var i = 0; i < datas.Length; ++i)
			{
				if (datas[i].available_game_start == 1 && datas[i].weight != 0)
				{
					list.Add(datas[i]);
				}
			}

			return list.ToArray();
		}

		public static ShopData[] GetListForNpcWithoutAd()
		{
			var list = new List<ShopData>();
			var datas = ToArray();
			
			for (var i = 0; i < datas.Length; ++i)
			{
				if (datas[i].available_npc != 1) continue;
				if (datas[i].available_ad != 0) continue;

				list.Add(datas[i]);
			}

			return list.ToArray();
		}

		public static ShopData[] GetListForNpcWithAd()
		{
			var list = new List<ShopData>();
			var datas = ToArray();
			
			for (var i = 0; i < datas.Length; ++i)
			{
				// Unlike GetListForNpcWithoutAd, this does not check available_npc, so any record
				// with available_ad equal to 1 is returned.
				if (datas[i].available_ad == 1)
				{
					list.Add(datas[i]);
				}
			}

			return list.ToArray();
		}
	}
}
