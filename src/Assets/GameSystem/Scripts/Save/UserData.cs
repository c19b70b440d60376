/*
 * Serializable user profile: id, name, jewel balance, timestamps, sound and language settings,
 * review, tutorial and Gpgs flags, and a list of bonus data. The constructor gives a new user
 * defaults, including IsFirstPlay true and an empty, non-null BonusDatas list.
 */
using System;
using JsonFx.Json;
using System.Security.Cryptography;
using System.Collections.Generic;

[Serializable]
public class UserData
{
	public string Id;
	public string Name;
	public int Jewel;
	public int Ranking;
	public long LoginTime;
	public long LoginBonusTime;
	public long FreeJewelBonusTime;

	//音の設定
	public int SoundSetting;

	//言語設定
	public string LanguageSetting;

	//初めてプレイしているか
	public bool IsFirstPlay;

	//後でレビューしたか
	public bool IsLaterReview;

	//前回レビューをした日付
	public long ReviewedTime;
	public int ShowReviewCount;

	//チュートリアルを最後まで終わらせているか
	public bool IsFinisehdTutorial;

	//pgsをキャンセルしているか
	public bool IsCancelGpgs;

	//未通知ボーナスデータの保管
	public List<UserBonusData> BonusDatas; 

	public UserData()
	{
		this.Id = string.Empty;
		this.Name = string.Empty;
		this.Jewel = 0;
		this.LoginTime = 0;
		this.LoginBonusTime = 0;
		this.FreeJewelBonusTime = 0;
		this.SoundSetting = 1;
		this.ReviewedTime = 0;
		this.ShowReviewCount = 0;
		
		// Must be one of the codes handled in TextResources.GetByKey, such as "en"; any other
		// value makes every lookup return its key.
		this.LanguageSetting = "en";

		this.IsFirstPlay = true;
		this.IsLaterReview = false;

		this.IsFinisehdTutorial = false;
		this.IsCancelGpgs = false;

		this.BonusDatas = new List<UserBonusData>();
	}

	
}
