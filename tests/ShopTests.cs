/*
 * Exercises the pre-game item shop through its controller and its description dialog. Tests tap
 * named handlers and read UI parts by field name, then check the jewel balance, purchase records
 * and game views. Each test starts from Open, which sets the balance and re-initialises the shop
 * with callbacks that only record game start or quit. The last test covers saving and loading the
 * user and record data the shop spends from.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The item shop before a game: buy, cancel, ad item, game start, quit; the saved data it rests on.
public class ShopTests : GameTest
{
	ItemBuyDialogViewController m_Shop;
	/// <summary>
	/// Set only by the callbacks handed to Init in Open; tests read them after a game start or a
	/// quit.
	/// </summary>
	bool m_Started, m_Quit;

	/// <summary>
	/// Read again on every access, so it reflects whatever slots the shop holds after a later Init.
	/// </summary>
	ItemBuyObject[] Items => Part<ItemBuyObject[]>(m_Shop, "m_ItemBuyObjects");
	static ItemBuyDescriptionDialogViewController Desc => Dialogs.ItemBuyDescriptionDialog;

	void Open(int jewel)
	{
		// The balance is set before Init and Show so the cost check and the owned-jewel text see
		// it.
		Game.GetUserData().Jewel = jewel;
		m_Shop = Dialogs.ItemBuyDialog;
		m_Shop.Init(() => m_Started = true, () => m_Quit = true);
		m_Shop.Show();
	}

	/// <summary>
	/// Accepts a field holding either a GameObject or a Component; activeSelf reads the object's
	/// own flag, whatever its parents are.
	/// </summary>
	static bool On(object owner, string field)
	{
		var part = Part<Object>(owner, field);
		return (part as GameObject ?? ((Component)part).gameObject).activeSelf;
	}

	static string Txt(object owner, string field) => Part<Text>(owner, field).text;
	/// <summary>
	/// A slot with no sprite gives null here instead of throwing.
	/// </summary>
	static string Icon(object owner, string field) => Part<Image>(owner, field).sprite?.name;

	[Fact]
	public void Job1_TapShowsItem_BuySpendsAndSets_TapAgainCancels()
	{
		Open(5);
		// The first two slots are fixed: the heart item 302, then 203.
		Assert.Equal(new[] { "gimic_302", "gimic_203" }, Items.Take(2).Select(i => Icon(i, "m_Image")));
		Tap(Items[0], "OnClickButton");
		// A cost of 5 against an owned 5 exactly covers the price, so the buy button shows and the
		// ad button stays hidden.
		Assert.Equal(new[] { "Heart", "One more heart for this game.", "5", "5" },
			new[] { "m_ItemName", "m_ItemDescription", "m_ItemCost", "m_OwnJewelCount" }.Select(f => Txt(Desc, f)));
		Assert.True(On(Desc, "m_BuyButtonObject"));
		Assert.False(On(Desc, "m_ShowAdButtonObject"));
		Tap(Desc, "OnClickBuyButton");
		Assert.False(On(Desc, "m_Dialog"));
		// 5 owned minus the cost of 5 leaves 0.
		Assert.Equal(0, Game.GetJewel());
		Assert.True(On(Items[0], "m_SetImage"));
		Assert.Equal(1, Game.GetUserRecordData().TotalCountBuyGimic);
		// A second tap on a bought item cancels it: the 5 jewels come back, and the set mark, the
		// pre-game spend and the buy count are all undone.
		Tap(Items[0], "OnClickButton");
		Assert.Equal(5, Game.GetJewel());
		Assert.False(On(Items[0], "m_SetImage") || Items[0].IsBuy());
		Assert.Equal(0, Game.GetUseJewelBeforeGameStart());
		Assert.Equal(0, Game.GetUserRecordData().TotalCountBuyGimic);
	}

	[Fact]
	public void Job1_TooFewJewels_MessageAndNothingSpent()
	{
		// 4 jewels is one short of the heart's cost of 5.
		Open(4);
		Tap(Items[0], "OnClickButton");
		Assert.False(On(Desc, "m_BuyButtonObject"));
		Assert.True(On(Desc, "m_ShowAdButtonObject"));
		Assert.Equal("Watch an ad", Txt(Desc, "m_ShowAdButtonText"));
		// With too few jewels, tapping buy opens the message dialog and spends nothing.
		Tap(Desc, "OnClickBuyButton");
		var message = Dialogs.MessageDialogViewController;
		Assert.True(On(message, "m_Dialog"));
		// The shop shows this message text exactly as written.
		Assert.Equal("コインが足りません", Txt(message, "m_Message"));
		Assert.Equal(4, Game.GetJewel());
		Assert.Equal(0, Game.GetUseJewelBeforeGameStart());
		Assert.False(On(Items[0], "m_SetImage") || Items[0].IsBuy());
	}

	[Fact]
	public void Job1_ThirdSlotIsWeightedRandom()
	{
		Open(0);
		// Each Init rerolls the third slot, so 400 draws are enough for all four candidates to
		// show up.
		var ids = Enumerable.Range(0, 400).Select(_ => { m_Shop.Init(null, null); return Items[2].GetGimicId(); }).ToList();
		Assert.Equal(new[] { 102, 103, 104, 401 }, ids.Distinct().OrderBy(i => i));
		Assert.True(ids.Count(i => i == 102) > ids.Count(i => i == 401)); // weight 40 against 10
	}

	[Fact]
	public void Job2_AdGivesItemWhenShort_OfflineNetworkError()
	{
		// With zero jewels, slot 1's description offers the ad instead of the buy button.
		Open(0);
		Tap(Items[1], "OnClickButton");
		try
		{
			// Offline is set inside try so the finally restores reachability even when an
			// assertion fails; the second ad tap below needs the network.
			Application.internetReachability = NetworkReachability.NotReachable;
			Tap(Desc, "OnClickShowAdButton");
			Assert.Equal("Cannot connect to the network.", Txt(Dialogs.MessageDialogViewController, "m_Message"));
			Assert.False(On(Items[1], "m_SetImage"));
		}
		finally
		{
			Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
		}
		// Once back online, the ad grants the item at once: the dialog closes and the set mark
		// shows.
		Tap(Desc, "OnClickShowAdButton");
		Assert.False(On(Desc, "m_Dialog"));
		Assert.True(On(Items[1], "m_SetImage"));
		Tap(Items[1], "OnClickButton"); // an ad item is not cancelled for jewels
		Assert.True(Items[1].IsBuy());
		// Still 0, because the ad item was granted without spending jewels.
		Assert.Equal(0, Game.GetJewel());
	}

	[Fact]
	public void Job3_GameStart_SetsEachKindInPlace()
	{
		Open(100);
		var hearts = Part<Image[]>(Views.LifeViewController, "m_HeartImages");
		// A game starts with 3 of the heart images showing.
		Assert.Equal(3, hearts.Count(h => h.gameObject.activeSelf));
		// Forces slot 2 to item 401; AllSetFree then marks every slot as set without taking
		// jewels.
		Items[2].Init(2, 401, 50, 1, null);
		m_Shop.AllSetFree();
		// Starting fires the start callback and hides the shop; SetBuyItem then applies each item
		// to its view: the heart adds a fourth life, 203 adds the guard image, and 401 shows the
		// bonus object while selection slot 0 stays empty.
		m_Shop.OnClickGameStart();
		Assert.True(m_Started);
		Assert.False(m_Shop.IsShow());
		m_Shop.SetBuyItem();
		Assert.Equal(4, hearts.Count(h => h.gameObject.activeSelf));
		Assert.True(On(Views.MapGimicViewController, "m_AddGuardImage"));
		Assert.Equal("gimic_203", Icon(Views.MapGimicViewController, "m_AddGuardImage"));
		Assert.True(On(Views.GimicSelectViewController, "m_BonusObject"));
		var slot = Views.GimicSelectViewController.GetGimicSelectObject(0);
		Assert.True(slot.IsEmpty());
		// Re-initialise and force slot 2 to item 102 with a count of 3, this time freeing only
		// that slot; SetBuyItem then fills selection slot 0 with its icon and count.
		m_Shop.Init(null, null);
		Items[2].Init(2, 102, 20, 3, null);
		Items[2].SetFree();
		m_Shop.SetBuyItem();
		Assert.Equal(("gimic_102", "3"), (Icon(slot, "m_IconImage"), Txt(slot, "m_CountText")));
		// Free items leave the 100 jewels untouched.
		Assert.Equal(100, Game.GetJewel());
	}

	[Fact]
	public void Job3_FreeMessageForFirstThreePlays_TutorialNotCounted()
	{
		Open(0);
		// A tutorial game start does not count toward the three free plays.
		Game.IsTutorial = true;
		m_Shop.OnClickGameStart();
		Game.IsTutorial = false;
		// For each of the three plays the set marker and the free message show; each start uses
		// one play, and Show reopens the shop.
		for (int i = 0; i < 3; i++)
		{
			Assert.True(On(m_Shop, "m_SetAlreadyObject"));
			Assert.Equal("Items are free for your first plays!", Txt(m_Shop, "m_Message"));
			m_Shop.OnClickGameStart();
			m_Shop.Show();
		}
		// After three counted plays the normal message returns.
		Assert.False(On(m_Shop, "m_SetAlreadyObject"));
		Assert.Equal("Set items before the game.", Txt(m_Shop, "m_Message"));
	}

	[Fact]
	public void Job4_NextGameHas3Lives_QuitGivesBackThisVisitsJewels_RestoresRecords()
	{
		Open(100);
		Tap(Items[0], "OnClickButton");
		Tap(Desc, "OnClickBuyButton");
		// A bought heart lasts only for the game it was set for.
		m_Shop.OnClickGameStart(); // a game with a heart
		m_Shop.SetBuyItem();
		Open(100);
		m_Shop.OnClickGameStart(); // the next one without
		Assert.Equal(3, Game.GetLife());
		Open(100);
		// Records set to 4 and saved, so quitting has a saved value to restore.
		Game.GetUserRecordData().TotalCountBuyGimic = 4;
		Game.SaveData();
		Tap(Items[0], "OnClickButton");
		Tap(Desc, "OnClickBuyButton");
		Tap(Items[1], "OnClickButton");
		Tap(Desc, "OnClickBuyButton");
		// 100 - 5 - 5 = 90 jewels, and 4 + 2 = 6 purchases.
		Assert.Equal((90, 6), (Game.GetJewel(), Game.GetUserRecordData().TotalCountBuyGimic));
		// Quit refunds the 10 jewels spent on this visit, puts the buy count back to 4 and clears
		// the pre-game spend.
		Tap(m_Shop, "OnClickQuit");
		Assert.True(m_Quit);
		Assert.False(On(m_Shop, "m_DialogComponent"));
		Assert.Equal((100, 4), (Game.GetJewel(), Game.GetUserRecordData().TotalCountBuyGimic));
		Assert.Equal(0, Game.GetUseJewelBeforeGameStart());
	}

	[Fact]
	public void BackKey_ClosesDescriptionThenQuitsShop()
	{
		Open(100);
		Tap(Items[0], "OnClickButton");
		// The first back press closes only the description; the second one quits the shop.
		Back();
		Assert.False(On(Desc, "m_Dialog"));
		Assert.False(m_Quit);
		Back();
		Assert.True(m_Quit);
	}

	[Fact]
	public void SavedDataLoadsBackInFreshWorld_LoadUndoesUnsaved()
	{
		var user = Game.GetUserData();
		(user.Jewel, user.Name, user.LanguageSetting, user.IsFirstPlay) = (12, "p", "jp", false);
		user.BonusDatas.Add(new UserBonusData { BoxId = 2, Count = 5 });
		Game.GetUserRecordData().MaxScore = 77;
		Game.GetGameRecordData().Score = 9;
		Game.SaveData();
		// Snapshot of all three data objects as saved.
		string saved = Dump();
		Game.GetUserRecordData().MaxScore = 1;
		Game.GetGameRecordData().Score = 1;
		// LoadGameRecordData reverts the unsaved changes back to 77 and 9, so the dump matches the
		// snapshot again.
		Game.LoadGameRecordData();
		Assert.Equal(saved, Dump());
		// After a world reset the data comes back from storage unchanged.
		World.Reset();
		Assert.Equal(saved, Dump());
	}

	/// <summary>
	/// Serialises the user, user record and game record data into one JSON array, so comparing
	/// strings compares every serialised field.
	/// </summary>
	static string Dump() => Newtonsoft.Json.JsonConvert.SerializeObject(new object[] { Game.GetUserData(), Game.GetUserRecordData(), Game.GetGameRecordData() });
}
