using UnityEngine;

// チュートリアルの進行
public class TutorialManager : Singleton<TutorialManager>
{
	private int m_TipCount = 1;

	// 初期化 最初のTipからやり直す
	public void Init()
	{
		m_TipCount = 1;
	}
}
