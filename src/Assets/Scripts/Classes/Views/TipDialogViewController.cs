/*
 * Shows a tip dialog for either a tutorial step or an NPC or vehicle description. ShowTutorial and
 * ShowNpc reset the tip image alpha, choose which image, finger and animations are visible, load
 * the description by key and call Show. Show pushes a back-key callback and opens the dialog. Hide
 * pops that callback, closes the dialog and runs the callback set by SetCallback; the OK button
 * and the back key both go through Hide. While the game is in tutorial mode, Update keeps pulsing
 * the tip image's alpha.
 */
using UnityEngine;
using System;
using Util;
using Define;
using UnityEngine.UI;

public class TipDialogViewController : MonoBehaviour
{
	[SerializeField]
	private DialogComponent m_TipDialog = null;
	[SerializeField]
	private NpcCharacterAnimation m_TipNpcAnimation = null;
	[SerializeField]
	private NpcVehicleAnimation m_TipNpcVehicleAnimation = null;
	[SerializeField]
	private Image m_TipImage = null;
	[SerializeField]
	private Image m_FingerImage = null;
	[SerializeField]
	private Text m_TipDescription = null;

	private Action m_CallbackOkButton;
	private float m_Ratio;

	/// <summary>
	/// 表示中かどうかを取得する
	/// </summary>
	/// <returns>The show.</returns>
	public bool IsShow()
	{
		return gameObject.activeSelf;
	}

	void Update()
	{
		if(Singleton<GameSystem>.Instance.IsTutorial)
		{
			// Uses unscaled time so the pulse ignores the time scale; the 0.5 factor makes one
			// cycle last 2 seconds before the ratio wraps to 0.
			m_Ratio += Time.unscaledDeltaTime*0.5f;
			
			if(m_Ratio>=1.0f)
			{
				m_Ratio = 0f;
			}
			float degree = Lerp.Linear(m_Ratio,0.0f,180.0f);
			
			// The sine over 0 to 180 degrees goes 0, 1, 0, so alpha fades in and out once per
			// cycle; at ratio 0.5 the angle is 90 and w is 1, the fully opaque end.
			float w = Mathf.Sin(Mathf.PI/180*degree);
			
			float a = Lerp.Linear(w,0.0f,1.0f);
			
			var color = m_TipImage.color;
			color.a = a;
			m_TipImage.color = color;

		}
	}

	/// <summary>
	/// チュートリアルのための小さい表示です
	/// </summary>
	/// <param name="tipCount">Tip count.</param>
	public void ShowTutorial(int tipCount)
	{
		// Resets alpha to 1 because the tutorial pulse may have left it partly faded.
		var color = m_TipImage.color;
		color.a = 1.0f;
		m_TipImage.color = color;

		var text = string.Format("TUTORIAL_TIP{0}_MESSAGE", tipCount);
		m_TipDescription.text = MasterData.TextResources.GetByKey(text);
		m_TipDescription.font = Singleton<ResourceManager>.Instance.GetFont();

		m_TipNpcVehicleAnimation.gameObject.SetActive(false);
		// Tip 1 shows only the NPC; any other count shows the tip image and finger instead.
		m_TipNpcAnimation.gameObject.SetActive(tipCount == 1);

		m_TipImage.gameObject.SetActive(tipCount != 1);
		m_FingerImage.gameObject.SetActive(tipCount != 1);

		if (tipCount == 1)
		{
			m_TipNpcAnimation.Init(1, false);
			m_TipNpcAnimation.ChangeState(NpcCharacterAnimation.STATE.TIP);
		}
		else if(tipCount==2)
		{
			// Only tip 2 sets a sprite here; counts above 2 keep whatever sprite the image already
			// has.
			m_TipImage.sprite = Singleton<ResourceManager>.Instance.GetGimicIconSprite(GIMICSET.GIMIC_ID_101);
		}

		Show();
	}

	/// <summary>
	/// TipNPC専用
	/// </summary>
	/// <param name="npcVehicleId">Npc vehicle identifier.</param>
	/// <param name="npcId">Npc identifier.</param>
	public void ShowNpc(int npcVehicleId, int npcId)
	{
		var color = m_TipImage.color;
		color.a = 1.0f;
		m_TipImage.color = color;


		m_TipImage.gameObject.SetActive(false);
		m_FingerImage.gameObject.SetActive(false);
		m_TipNpcAnimation.gameObject.SetActive(true);

		// A vehicle id of 0 means no vehicle: the vehicle stays hidden and the text key uses the
		// NPC id.
		m_TipNpcVehicleAnimation.gameObject.SetActive(npcVehicleId != 0);
		var text = string.Empty;
		if (npcVehicleId != 0)
		{
			text = string.Format("NPC_VEHICLE_DESCRIPTION_ID_{0}", npcVehicleId);
		}
		else
		{
			text = string.Format("NPC_DESCRIPTION_ID_{0}", npcId);
		}
		m_TipDescription.text = MasterData.TextResources.GetByKey(text);
		m_TipDescription.font = Singleton<ResourceManager>.Instance.GetFont();

		if (npcVehicleId != 0)
		{
			// With a vehicle, the NPC waits while the vehicle plays its tip animation.
			m_TipNpcAnimation.Init(npcId,true);
			m_TipNpcAnimation.ChangeState(NpcCharacterAnimation.STATE.WAIT);

			m_TipNpcVehicleAnimation.Init(npcVehicleId, true);
			m_TipNpcVehicleAnimation.ChangeState(NpcVehicleAnimation.STATE.TIP);
		}
		else
		{
			m_TipNpcAnimation.Init(npcId, true);
			m_TipNpcAnimation.ChangeState(NpcCharacterAnimation.STATE.TIP);
		}
		Show();
	}

	/// <summary>
	/// OKボタンを押した時のコールバックを登録する
	/// </summary>
	public void SetCallback(Action callback)
	{
		// Kept until replaced, so it runs on every later Hide as well.
		m_CallbackOkButton = callback;
	}
	
	/// <summary>
	///  アニメーション付きで表示する
	/// </summary>
	public void Show()
	{
		Singleton<GameSystem>.Instance.PushBackKeyCallback(() =>
		{
			this.OnClickOkButton();
		});
		m_TipDialog.Show(null);
	}
	
	/// <summary>
	/// アニメーション付きで非表示にする
	/// </summary>
	public void Hide()
	{
		// Pops the back-key callback pushed by Show, so Hide should follow each Show exactly once.
		Singleton<GameSystem>.Instance.PopBackKeyCallback();
		m_TipDialog.Hide();
		if (m_CallbackOkButton!=null)
		{
			m_CallbackOkButton();
		}
	}
	
	public void OnClickOkButton()
	{
		Hide();
	}
}
