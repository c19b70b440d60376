/*
 * Fixed Gimic ids used across the game: constants for common ones, the kinds sold in the shop, and
 * the obstruction plants.
 */
namespace Define
{
	// よく使うギミックId
	public static class GIMICSET
	{
		public const int GIMIC_ID_101 = 101;	//落とし穴
		public const int GIMIC_ID_203 = 203;	//ガード
		public const int GIMIC_ID_302 = 302;	//ハート
	}
}

// ショップで買うギミックの種類
public enum GIMIC_KIND
{
	GUARD = 203,
	HEART_ADD = 302,
	BONUS = 401,
}

// お邪魔ギミックId
public enum GimicId
{
	FirePlant = 501,
	IceDamagePlant = 502,
	IcePytanPlant = 503,
	ThunderPlant = 504,
}
