/*
 * Holds seven read-only integer columns of one shop entry, on top of what DataBase declares.
 */
namespace MasterData
{
	public class ShopData : DataBase
	{
		public readonly int gimic_id;
		public readonly int cost;
		public readonly int count;
		public readonly int weight;
		public readonly int available_game_start;
		public readonly int available_npc;
		public readonly int available_ad;
	}
}
