/*
 * Wraps the Facebook Unity SDK: Init runs first, Login asks for permissions and then fetches the
 * user's name in the background, and other methods issue Graph API calls for pictures, app scores
 * and friends, send app requests, share links and start canvas payments. Results arrive through
 * SDK callbacks, so m_UserName and m_CallbackGetScore are filled or used later than the call that
 * sets them up. The FBData types mirror the JSON the responses are parsed into.
 */
using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

using Facebook.Unity;

namespace FBData {
	/// <summary>
	/// JsonUtility cannot read a top-level array, so this wrapper's data field matches the array in
	/// a Graph response shaped like {"data":[...]}.
	/// </summary>
	[Serializable]
	public class Serialization<T>
	{
		[SerializeField]
		private List<T> data;
		public Serialization(List<T> data) {
			this.data = data;
		}
		public List<T> ToList() { return data; }
	}

	[Serializable]
	public class User
	{
		public string id;
		public string name;
	}

	[Serializable]
	public class Score
	{
		/// <summary>
		/// Overwritten by GetScoreListCallback with the 1-based position in the returned list.
		/// </summary>
		public int rank;
		public int score;
		public User user;
	}

	/// <summary>
	/// Shape of the picture response when redirect is off: data.url holds the image address.
	/// </summary>
	public class Picture
	{
		public PictureData data;
	}
	
	public class PictureData
	{
		public string url;
	}
}

public class FacebookManager : Singleton<FacebookManager> {

	/// <summary>
	/// Holds only the latest GetScoreList callback; a newer call replaces it, and a response still
	/// pending then goes to the newer callback.
	/// </summary>
	private Action<List<FBData.Score>> m_CallbackGetScore;
	
	/// <summary>
	/// ユーザー名
	/// </summary>
	private string m_UserName;
	
	/// <summary>
	/// ユーザー識別ID
	/// </summary>
	public string GetUserID() {
		// Returns null when no user is logged in.
		if (FB.IsLoggedIn) {
			return AccessToken.CurrentAccessToken.UserId;
		}

		return null;
	}

	/// <summary>
	/// ユーザー名のセット
	/// </summary>
	private void SetUserName() {
		if (FB.IsLoggedIn == false) return;
		
		// Asynchronous: m_UserName keeps its previous value, null at first, until this response
		// arrives.
		FB.API( "/me", HttpMethod.GET, 
            delegate (IGraphResult result) {
				      FBData.User user = JsonUtil.GetDeserialize<FBData.User>(result.RawResult);
				      this.m_UserName = user.name;
            });
	}

	/// <summary>
	/// 初期化
	/// </summary>
	public void Init() {
        FB.Init(CallbackInit, OnHideUnity, null);
	}
	
	/// <summary>
	/// Raises the hide unity event.
	/// </summary>
	/// <param name="isGameShown">If set to <c>true</c> is game shown.</param>
	private void OnHideUnity(bool isGameShown) {
	}
	
	/// <summary>
	/// 初期化終了
	/// </summary>
    private void CallbackInit()
    {
		if (FB.IsInitialized)
		{
			Debug.Log("FB is Initialize");
		}
		else
		{
		Debug.Log("FB is not Initialize");
		}
    }
	
	/// <summary>
	/// ログイン
	/// </summary>
	public void Login(Action successCallBack, Action failedCallback) {
        // An error goes to failedCallback, and so does a result with no error but no login; on
        // success the name request is started and successCallBack runs before the name arrives.
        FB.LogInWithReadPermissions(
            new List<string> { "public_profile" , "publish_actions", "user_friends" }, 
            delegate (ILoginResult result) {
				if (result.Error != null) {
					Debug.Log(result.Error);
					failedCallback.Invoke();
				} else if (FB.IsLoggedIn) {
					this.SetUserName();
	                successCallBack.Invoke();
				} else {
	                Debug.Log("FB is not logged in");
	                failedCallback.Invoke();
	            }
        });
    }
    
    /// <summary>
    /// Facebookが初期化されているかどうか
    /// </summary>
    public bool IsInitialized() {
        return FB.IsInitialized;
    }
    
    /// <summary>
    /// Facebookにログインされているかどうか
    /// </summary>
    public bool IsLoggedIn() {
		return FB.IsLoggedIn;
    }

    /// <summary>
    /// AccessTokenの取得
    /// </summary>
    public string GetAcessToken() {
		// Unlike GetUserID, this does not check FB.IsLoggedIn first.
		return AccessToken.CurrentAccessToken.TokenString;
	}
    
    /// <summary>
    /// ユーザー名の取得
    /// </summary>
    public string GetUserName() {
		return this.m_UserName;
	}
    
    /// <summary>
    /// プロフィール画像を取得
    /// </summary>
    public void GetPicture(string userId, Image image) {
		// redirect=false makes the Graph return JSON with the image URL instead of image bytes;
		// for userId 42 the path is /42/picture?redirect=false&type=square&height=64&width=64.
		string queryPicture = string.Format("/{0}/picture?redirect=false&type=square&height=64&width=64", userId);
		
        FB.API(queryPicture, HttpMethod.GET, (graphResult) => {
			FBData.Picture pictureGraph = JsonUtil.GetDeserialize<FBData.Picture>(graphResult.RawResult);
			
			//画像を読み込む
			StartCoroutine(CoGetPicture(pictureGraph.data.url, userId, image));
			
		});
	}
	
	/// <summary>
	/// プロフィール画像の取得
	/// </summary>
    private IEnumerator CoGetPicture(string url, string userId, Image image) {
		// Downloads the image; on a download error the Image keeps its old sprite.
		WWW www = new WWW(url);
		
		yield return www;
		
		if(www.error == null) {
			Texture2D texture = www.texture;
			Rect rt = new Rect(0, 0, texture.width, texture.height);
			// Full-texture rect, centred pivot and 100 pixels per unit.
			Sprite sprite = Sprite.Create(texture, rt, new Vector2(0.5f, 0.5f), 100);
			image.sprite = sprite;
			sprite = null;
		}
		
		// Runs after success or error, releasing the request either way.
		www.Dispose();
		www = null;
	}

	/// <summary> 
	/// スコアリストを取得する.
	/// </summary>
	public void GetScoreList(Action<List<FBData.Score>> callback)
	{
		m_CallbackGetScore = callback;
		FB.API("/app/scores?fields=score,user", HttpMethod.GET, this.GetScoreListCallback);
	}

	/// <summary>
	/// スコアリスト取得終了
	/// </summary>
	private void GetScoreListCallback(IResult result)
	{
		if (result.Error == null) {
			// Expects the scores inside a top-level data array, kept in the order the server
			// returns them.
			var jsonArray = JsonUtility.FromJson<FBData.Serialization<FBData.Score>>(result.RawResult);
			var scores = jsonArray.ToList();

			for(int i = 0; i < scores.Count; i++) {
				// Three returned scores get ranks 1, 2 and 3 in response order.
				scores[i].rank = i + 1;
			}

			if (m_CallbackGetScore != null) {
				m_CallbackGetScore(scores);
			}
		} else {
			Debug.Log(result.Error);
			if (m_CallbackGetScore != null) {
				// A null list tells the caller the request failed.
				m_CallbackGetScore(null);
			}
		}
	}
	
	/// <summary> 
	/// スコアを送信する.
	/// </summary>
	public void SendScore(int score)
	{
		Dictionary<string, string> dictionary = new Dictionary<string, string>();
		// The score goes as the string form field score, so 1500 is sent as "1500".
		dictionary["score"] = score.ToString();
		
		FB.API("/me/scores", HttpMethod.POST, this.SendScoreCallback, dictionary);
	}

	/// <summary>
	/// スコア送信終了
	/// </summary>
	private void SendScoreCallback(IResult result)
	{
		if (result.Error == null) {
			Debug.Log(result.RawResult.ToString());
		} else {
			Debug.Log(result.Error);
		}
	}
	
	/// <summary> 
	/// 友達リストの取得
	/// </summary>
	public void GetFriendList()
	{
		// リクエストを送信
		FB.API("/me/friends", HttpMethod.GET, CallbackFriendList );
	}

	/// <summary>
	/// 友達リスト取得終了
	/// </summary>
	private void CallbackFriendList(IResult result)
	{
		if (result.Error == null)
		{
			var jsonArray = JsonUtility.FromJson<FBData.Serialization<FBData.User>>(result.RawResult);

           	var users = jsonArray.ToList();

			// Friends are only written to the log; nothing is stored or returned.
			for(int l = 0; l < users.Count; l++) {
				Debug.Log(users[l].id);
				Debug.Log(users[l].name);
			}
		}
		else
		{
			Debug.Log(result.Error);
		}
	}

	/// <summary>
	/// 友達招待
	/// </summary>
	public void InviteFriends(string id)
	{
		// シェアで表示するメッセージを生成
		string shareMessage = MasterData.TextResources.GetByKey("TOP_SHARE_MESSAGE");
        
        List<string> idArray = new List<string>();
		idArray.Add(id);
		// Sends the share message as an app request to exactly this one user id; the result is
		// ignored.
		FB.AppRequest(shareMessage, idArray, null, null, null, null, null, delegate (IAppRequestResult result) {
        	return;
    	});
	}

	/// <summary>
	/// 友達招待
	/// </summary>
	public void InviteFriends()
	{
		// シェアで表示するメッセージを生成
		string shareMessage = MasterData.TextResources.GetByKey("TOP_SHARE_MESSAGE");
        
        List<object> idArray = new List<object>();
		idArray.Add("app_non_users");
		// The app_non_users filter limits the picker to friends who do not use the app, with at
		// most 50 recipients; the result is ignored.
		FB.AppRequest(shareMessage, null, idArray, null, 50, null, null, delegate (IAppRequestResult result) {
        	return;
    	});
	}

	/// <summary>
	/// Linkをシェア
	/// </summary>
	public void ShareLink(string url, string imageUrl, string title, string description) {
		// new Uri throws for a malformed url or imageUrl before any share dialog opens.
		FB.ShareLink(new Uri(url), title, description, new Uri(imageUrl), delegate (IShareResult result) {
        	return;
    	});
	}

	/// <summary>
	/// Linkをシェア
	/// </summary>
	public void ShareLinkNotImage(string url, string title, string description) {
		// Same as ShareLink but passes no image.
		FB.ShareLink(new Uri(url), title, description, null, delegate (IShareResult result) {
        	return;
    	});
	}

	public void FeedShare() {
		// Shares a fixed link, title, caption, description and picture, and only logs the raw
		// result.
		FB.FeedShare(
			string.Empty, 
			new Uri("http://www.studio.example"), 
			"Test Title", 
			"Test caption",
			"Test Description",
			new Uri ("http://i.imgur.com/zkYlB.jpg"),
			string.Empty, 
			delegate (IShareResult result) {
				Debug.Log(result.RawResult);
         });
	}

	public void PaymentJewel(string url, string requestId, FacebookDelegate<IPayResult> callback) {
		
		Debug.Log("Call Pay Static");
		// Requests a purchaseitem canvas payment of quantity 1 for the product url, tagged with
		// requestId; the caller's callback receives the result.
		FB.Canvas.Pay(
			url, "purchaseitem", 1, null, null, requestId, null, null,
			callback);
	}
}
