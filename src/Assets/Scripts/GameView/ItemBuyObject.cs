/*
 * One item slot in the item selection before a game. It holds its index, gimic ID, cost and count,
 * plus three flags: bought with jewels, got through an ad, or free. IsBuy is true if any flag is
 * set. Clicking an untaken slot opens ItemBuyDescriptionDialog with two callbacks; each sets the
 * bought or the ad flag, switches the selected visuals and reports the index through the buy
 * callback. Clicking a bought slot undoes the purchase and refunds it, while free and ad slots
 * ignore clicks.
 */
using System;
using MasterData;
using UnityEngine;
using UnityEngine.UI;

public class ItemBuyObject : MonoBehaviour
{
	[SerializeField]
	private Image m_Image;

	[SerializeField]
	private Image m_SetImage;

	[SerializeField]
	private Image m_SelectedOn;

	[SerializeField]
	private Image m_SelectedOff;

	[SerializeField]
	private Image m_DisableImage;

	private Action<int> m_CallbackBuy;

	private int m_Index;

	private int m_Cost;

	private int m_Count;

	private int m_GimicId;

	private bool m_IsBuy;

	private bool m_IsGetAd;

	private bool m_IsFree;

	public void Init(int index, int gimicId, int cost, int count, Action<int> callbackBuy)
	{
		this.m_IsBuy = false;
		this.m_IsGetAd = false;
		this.m_IsFree = false;
		this.m_Index = index;
		this.m_Cost = cost;
		this.m_GimicId = gimicId;
		this.m_Count = count;
		this.m_CallbackBuy = callbackBuy;
		this.m_Image.sprite = Singleton<ResourceManager>.Instance.GetGimicIconSprite(gimicId);
		this.m_SetImage.gameObject.SetActive(false);
		this.m_SelectedOn.gameObject.SetActive(false);
		this.m_SelectedOff.gameObject.SetActive(true);
		this.m_DisableImage.gameObject.SetActive(false);
	}

	public void InitForWebGL(int index, int gimicId, int actionId = 1)
	{
		this.m_IsBuy = false;
		this.m_IsGetAd = false;
		this.m_IsFree = false;
		this.m_Index = index;
		this.m_Cost = 0;
		this.m_GimicId = gimicId;
		this.m_Count = 1;
		// A gimic ID of 0 leaves the slot without an icon.
		this.m_Image.gameObject.SetActive(gimicId != 0);
		// actionId 1 uses the normal icon; any other value uses the off icon.
		if (actionId == 1)
		{
			this.m_Image.sprite = Singleton<ResourceManager>.Instance.GetGimicIconSprite(gimicId);
		}
		else
		{
			this.m_Image.sprite = Singleton<ResourceManager>.Instance.GetGimicIconOffSprite(gimicId);
		}
		this.m_SetImage.gameObject.SetActive(false);
		this.m_SelectedOn.gameObject.SetActive(false);
		this.m_SelectedOff.gameObject.SetActive(true);
		this.m_DisableImage.gameObject.SetActive(false);
	}

	/// <summary>
	/// Unlike SetFree, this leaves the other flags, the unselected image and the disable overlay as
	/// they are.
	/// </summary>
	public void SetFreeForWebGL()
	{
		this.m_IsFree = true;
		this.m_SelectedOn.gameObject.SetActive(true);
		this.m_SetImage.gameObject.SetActive(true);
	}

	public int GetCount()
	{
		return this.m_Count;
	}

	public int GetCost()
	{
		return this.m_Cost;
	}

	public bool IsBuy()
	{
		return this.m_IsBuy || this.m_IsGetAd || this.m_IsFree;
	}

	public int GetGimicId()
	{
		return this.m_GimicId;
	}

	public void SetFree()
	{
		this.m_IsBuy = false;
		this.m_IsGetAd = false;
		this.m_IsFree = true;
		this.m_SetImage.gameObject.SetActive(true);
		this.m_SelectedOn.gameObject.SetActive(true);
		this.m_SelectedOff.gameObject.SetActive(false);
		this.m_DisableImage.gameObject.SetActive(true);
	}

	public void OnClickButton()
	{
		Singleton<SoundManager>.Instance.PlaySE(SOUNDLIST.SE_1_CLICK_BUTTON, 0.5f);
		if (this.m_IsFree)
		{
			return;
		}
		if (this.m_IsBuy)
		{
			// Re-running Init with the same values clears the flags and visuals. For a cost of 30,
			// the refund is 30 and the pre-game spend drops by 30, which undoes what the
			// description dialog's buy added. The buy callback is not called on cancel.
			this.Init(this.m_Index, this.m_GimicId, this.m_Cost, this.m_Count, this.m_CallbackBuy);
			Singleton<GameSystem>.Instance.RecoverJewel(this.m_Cost);
			Singleton<GameSystem>.Instance.AddUseJewelBeforeGameStart(-this.m_Cost);
			Singleton<GameSystem>.Instance.GetUserRecordData().TotalCountBuyGimic--;
			Singleton<TapjoyManager>.Instance.Tracking("buy_cancel", "buy_cancel-total", MasterData.Gimics.Get(this.m_GimicId).name, null, 0L);
			return;
		}
		// An item obtained through an ad cannot be returned.
		if (this.m_IsGetAd)
		{
			return;
		}
		// Pushed here because the description dialog's Hide pops it.
		Singleton<GameSystem>.Instance.PushBackKeyCallback(delegate
		{
			Singleton<DialogManager>.Instance.ItemBuyDescriptionDialog.Hide();
		});
		Singleton<DialogManager>.Instance.ItemBuyDescriptionDialog.Show(this.m_GimicId, this.m_Cost, delegate
		{
			string text = string.Format("buy-{0}", MasterData.Gimics.Get(this.m_GimicId).name);
			Singleton<TapjoyManager>.Instance.Tracking("buy", text, this.m_Cost);
			Singleton<TapjoyManager>.Instance.Tracking("buy", "buy-total", text, null, text, this.m_Cost, "total", this.m_Cost, null, 0L);
			this.m_IsBuy = true;
			this.m_IsGetAd = false;
			this.m_SetImage.gameObject.SetActive(true);
			this.m_SelectedOn.gameObject.SetActive(true);
			this.m_SelectedOff.gameObject.SetActive(false);
			if (this.m_CallbackBuy != null)
			{
				this.m_CallbackBuy(this.m_Index);
			}
		}, delegate
		{
			this.m_IsBuy = false;
			this.m_IsGetAd = true;
			this.m_SetImage.gameObject.SetActive(true);
			this.m_SelectedOn.gameObject.SetActive(true);
			this.m_SelectedOff.gameObject.SetActive(false);
			if (this.m_CallbackBuy != null)
			{
				this.m_CallbackBuy(this.m_Index);
			}
		});
	}
}
