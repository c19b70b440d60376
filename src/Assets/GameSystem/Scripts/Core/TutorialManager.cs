using UnityEngine;

// チュートリアルの進行
public class TutorialManager : Singleton<TutorialManager>
{
	// 初期化 最初のTipからやり直す (進行はまだ持たない)
	public void Init()
	{
	}
}
