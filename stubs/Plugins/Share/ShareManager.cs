// Stand-in for the game's share sheet plugin (the device's share intent): prints what it would share; the close callback is called.
using System;
using UnityEngine;

public class ShareManager : MonoBehaviour
{
	bool m_IsOpen;

	public void Share( string text, string imagePath, string url, string subject )
	{
		Debug.Log( "Share: \"" + text + "\" url " + url + ( string.IsNullOrEmpty( imagePath ) ? "" : " image " + imagePath )
			+ ( string.IsNullOrEmpty( subject ) ? "" : " subject " + subject ) );
		m_IsOpen = true;
	}

	// 開いているシートは閉じたことを知らせる相手がわかった時点で閉じる
	public void CallSetCloseCallback( Action callback )
	{
		if( !m_IsOpen ) return;
		m_IsOpen = false;
		Debug.Log( "Share: closed" );
		callback();
	}
}
