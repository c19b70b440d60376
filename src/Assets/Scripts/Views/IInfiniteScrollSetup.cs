/*
 * Two callbacks for an implementer: one after items are set up, one per item GameObject update.
 */
using UnityEngine;

// 無限スクロールの項目を設定する側
public interface IInfiniteScrollSetup
{
	void OnPostSetupItems();
	void OnUpdateItem( int itemCount, GameObject obj );
}
