/*
 * Flies a bought item's sprite from its start point to a target on the game screen, then grows and
 * fades it out in place. StartAnimation picks the target from the gimmick id, resets the image and
 * enters the move state. Update then steps a per-frame state machine: moving, a one-frame step
 * that calls the success callback, then scaling and fading, and finally deactivating the object.
 * IsAnimation lets callers wait until the sequence reaches FINISH.
 */
using UnityEngine;
using UnityEngine.UI;
using Util;
using System;
using Define;

/// <summary>
/// アイテムが飛んで行くエフェクトクラス
/// </summary>
public class BuyItemEffectObject : MonoBehaviour
{
	/// <summary>
	/// アニメーションの状態
	/// </summary>
	private enum STATE
	{
		NONE,

		// 情報画面→ゲーム枠へ移動
		ANIMATION_MOVE_LOOP,

		// ゲーム枠でスケールを大きくする
		ANIMATION_SCALE_INIT,

		// ゲーム枠でスケールを大きくする
		ANIMATION_SCALE_LOOP,

		FINISH
	}

	// インスペクタ変数
	[SerializeField]
	private Image m_Image = null;
	[SerializeField]
	private STATE m_State = STATE.NONE;
	
	// 内部で利用
	private const float ANIMATION_SPEED = 0.025f;
	/// <summary>
	/// Shared progress from 0 to 1, used by the move and then reset to 0 for the scale phase.
	/// </summary>
	private float m_Ratio = 0.0f;
	private Vector3 m_StartPosition;
	private Vector3 m_EndPosition;
	private Action m_SuccessCallback;

	/// <summary>
	/// ステート管理
	/// </summary>
	/// <param name="nextState">Next state.</param>
	private void ChangeState(STATE nextState)
	{
		m_State = nextState;
	}
	
	/// <summary>
	/// エフェクトが流れている最中か？
	/// </summary>
	/// <returns><c>true</c>、流れている最中です。<c>false</c>流れていません。</returns>
	public bool IsAnimation()
	{
		// True during the moving, callback and scaling states; NONE before the first start and
		// FINISH after the fade both count as idle.
		if (m_State != STATE.FINISH && m_State != STATE.NONE)
		{
			return true;
		}
		return false;
	}

	/// <summary>
	/// エフェクトスタートです。
	/// </summary>
	/// <param name="sprite">Sprite.</param>
	/// <param name="startPostion">Start postion.</param>
	/// <param name="gimicId">Gimic identifier.</param>
	/// <param name="positionId">Position identifier.</param>
	/// <param name="successCallback">Success callback.</param>
	public void StartAnimation(Sprite sprite,Vector3 startPostion,int gimicId,int positionId,Action successCallback)
	{
		gameObject.SetActive(true);
		this.m_Image.transform.localScale = Vector3.one;
		this.m_Image.color = new Color(1,1,1,1);
		this.m_Image.sprite = sprite;
		this.transform.position = startPostion;
		this.m_Ratio = 0.0f;
		this.m_StartPosition = startPostion;

		// ガード追加の場合
		if(gimicId==Define.GIMICSET.GIMIC_ID_203)
		{
			this.m_EndPosition = Singleton<ViewControllerManager>.Instance.MapGimicViewController.GetAddGuardPosition();
		}
		// ライフ回復の場合
		else if(gimicId==Define.GIMICSET.GIMIC_ID_302)
		{
			this.m_EndPosition = Singleton<ViewControllerManager>.Instance.LifeViewController.GetEmptyHeartPosition();
		}
		else
		{
			this.m_EndPosition = Singleton<ViewControllerManager>.Instance.GimicSelectViewController.GetGimicSelectObject(positionId).gameObject.transform.position;
		}
		// Must be non-null, because the scale-init state calls it directly.
		m_SuccessCallback = successCallback;
		ChangeState(STATE.ANIMATION_MOVE_LOOP);
	}
	
	// Update is called once per frame
	void Update ()
	{
		switch (m_State)
		{
			case STATE.ANIMATION_MOVE_LOOP:
				m_Ratio += ANIMATION_SPEED;
				// Clamping to 1 lets this frame still write the exact end position before the
				// state switches.
				if (m_Ratio >= 1.0f)
				{
					m_Ratio=1.0f;
					ChangeState(STATE.ANIMATION_SCALE_INIT);
				}
				// X uses ease-in while Y uses ease-in-out, so the path bends rather than running
				// straight; Z is forced to 0.
				float x = Lerp.EaseInQuad(m_Ratio,m_StartPosition.x,m_EndPosition.x);
				float y = Lerp.EaseInOutQuad(m_Ratio,m_StartPosition.y,m_EndPosition.y);
				this.transform.position = new Vector3(x,y,0);
				break;
			case STATE.ANIMATION_SCALE_INIT:
				// This state lasts exactly one frame, so the callback fires once, after the item
				// arrives and before the grow-and-fade begins.
				m_SuccessCallback();
				m_Ratio = 0.0f;
				ChangeState(STATE.ANIMATION_SCALE_LOOP);
				break;
			case STATE.ANIMATION_SCALE_LOOP:
			// Advances 1.5 times the move speed, 0.0375 per frame, so the fade ends after 27
			// frames.
			m_Ratio += ANIMATION_SPEED * 1.5f;

				if (m_Ratio >= 1.0f)
				{
					m_Ratio = 1.0f;
					gameObject.SetActive(false);
					ChangeState(STATE.FINISH);
				}

				// Scale grows from 1 to 3 while alpha drops from 1 to 0, both on the same eased
				// ratio.
				m_Image.transform.localScale = Lerp.EaseOutQuad(m_Ratio,Vector3.one,Vector3.one * 3.0f);
				var color = m_Image.color;
				color.a  = Lerp.EaseOutQuad(m_Ratio,1.0f,0.0f);
				m_Image.color = color;

				break;

			default:
				break;
		}
	}
}
