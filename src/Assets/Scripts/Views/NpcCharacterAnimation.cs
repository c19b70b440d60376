/*
 * Picks one of three inspector-assigned sprite arrays by STATE and passes it to the inherited Play
 * with true. Init resets to NONE, and NONE or any value outside WAIT, WALK and TIP reaches Play as
 * null with false.
 */
using UnityEngine;

// NPCキャラクターのアニメーション
public class NpcCharacterAnimation : SpriteAnimation
{
	// 状態 (値はアニメーション番号)
	public enum STATE
	{
		NONE = 0,
		WAIT = 1,
		WALK = 2,
		TIP = 6,
	}

	[SerializeField]
	private Sprite[] m_WaitSprites = null;
	[SerializeField]
	private Sprite[] m_WalkSprites = null;
	[SerializeField]
	private Sprite[] m_TipSprites = null;

	// 初期化 (絵はインスペクタで設定したものを使う)
	public void Init( int id, bool isTip )
	{
		ChangeState( STATE.NONE );
	}

	public void ChangeState( STATE state )
	{
		switch ( state )
		{
			case STATE.WAIT:
				Play( m_WaitSprites, true );
				break;
			case STATE.WALK:
				Play( m_WalkSprites, true );
				break;
			case STATE.TIP:
				Play( m_TipSprites, true );
				break;
			default:
				Play( null, false );
				break;
		}
	}
}
