/*
 * The base row type: every master-data row has an id, which ManagerBase.Get looks up.
 */
namespace MasterData
{
	public class DataBase
	{
		public readonly int id;
	}
}
