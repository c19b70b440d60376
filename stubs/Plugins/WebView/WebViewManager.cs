// Stand-in for the game's web view plugin (an in-app browser page): prints the page it would show.
using UnityEngine;

public class WebViewManager : MonoBehaviour
{
	public void ShowPrivacy()
	{
		Debug.Log( "WebView: privacy policy" );
	}
}
