/*
 * Serializable bonus record with box, type, reward type, amount and linked achievement id; the
 * copy constructor copies all five fields from another instance.
 */
using System;

[Serializable]
public class UserBonusData
{
	public int BoxId;              //ボーナスBoxId
	public int TypeId;             //ボーナスType
	public int RewardTypeId;       //報酬Type
	public int Count;              //報酬量
	public int AchievementId;      //紐付けられている実績Id

	public UserBonusData() { }

	public UserBonusData(UserBonusData data)
	{
		this.BoxId = data.BoxId;
		this.TypeId = data.TypeId;
		this.RewardTypeId = data.RewardTypeId;
		this.Count = data.Count;
		this.AchievementId = data.AchievementId;
	}
}
