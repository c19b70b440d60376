/*
 * A vehicle animation with two states: TIP loops m_TipSprites, and any other state stops playback.
 */
using UnityEngine;

// NPCの乗り物のアニメーション
public class NpcVehicleAnimation : SpriteAnimation
{
	public enum STATE
	{
		NONE,
		TIP,
	}

	[SerializeField]
	private Sprite[] m_TipSprites = null;

	// 初期化 (絵はインスペクタで設定したものを使う)
	public void Init( int id, bool isTip )
	{
		// id and isTip are ignored, so Init always starts in NONE.
		ChangeState( STATE.NONE );
	}

	public void ChangeState( STATE state )
	{
		switch ( state )
		{
			case STATE.TIP:
				Play( m_TipSprites, true );
				break;
			default:
				Play( null, false );
				break;
		}
	}
}
