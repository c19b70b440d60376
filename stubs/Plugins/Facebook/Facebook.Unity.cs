// Stand-in for the Facebook SDK for Unity (Facebook.Unity): the device's player (FACEBOOK_USER_NAME) signs in, not offline; the Graph service answers from what the players posted, kept in a service folder (FACEBOOK_SERVICE_PATH).
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using Newtonsoft.Json;
using UnityEngine;

namespace Facebook.Unity
{
	public delegate void InitDelegate();
	public delegate void HideUnityDelegate( bool isUnityShown );
	public delegate void FacebookDelegate<T>( T result ) where T : IResult;

	public enum HttpMethod { GET, POST }

	public interface IResult
	{
		string Error { get; }
		string RawResult { get; }
	}
	public interface IGraphResult : IResult { }
	public interface ILoginResult : IResult { }
	public interface IAppRequestResult : IResult { }
	public interface IShareResult : IResult { }
	public interface IPayResult : IResult { }

	class FacebookResult : IGraphResult, ILoginResult, IAppRequestResult, IShareResult, IPayResult
	{
		public string Error { get; set; }
		public string RawResult { get; set; }
		public static FacebookResult Ok( object body ) { return new FacebookResult { RawResult = JsonConvert.SerializeObject( body ) }; }
		public static FacebookResult Fail( string error ) { return new FacebookResult { Error = error, RawResult = JsonConvert.SerializeObject( new { error = error } ) }; }
	}

	public class AccessToken
	{
		public string UserId { get; private set; }
		public string TokenString { get; private set; }
		public static AccessToken CurrentAccessToken { get { return FacebookService.Now.Token; } }
		internal AccessToken( string userId ) { UserId = userId; TokenString = Guid.NewGuid().ToString( "N" ); }
	}

	// 端末の状態: データフォルダごとに一つ(テストはそれぞれ自分のフォルダ)
	class FacebookService
	{
		static FacebookService s_Now;
		public static FacebookService Now
		{
			get
			{
				if( s_Now == null || s_Now.Folder != Application.persistentDataPath ) s_Now = new FacebookService();
				return s_Now;
			}
		}
		public readonly string Folder = Application.persistentDataPath;
		public bool Initialized;
		public AccessToken Token;
		public int Posts;
	}

	// サービスの利用者とスコア: サービスフォルダ(FACEBOOK_SERVICE_PATH、既定はデータフォルダの Facebook)のファイル
	class FacebookPlayers
	{
		public Dictionary<string, string> Users = new Dictionary<string, string>();	// id -> name
		public Dictionary<string, int> Scores = new Dictionary<string, int>();		// id -> score

		static string FilePath
		{
			get
			{
				string folder = Environment.GetEnvironmentVariable( "FACEBOOK_SERVICE_PATH" );
				if( string.IsNullOrEmpty( folder ) ) folder = Path.Combine( Application.persistentDataPath, "Facebook" );
				Directory.CreateDirectory( folder );
				return Path.Combine( folder, "players.json" );
			}
		}

		public static FacebookPlayers Load()
		{
			string path = FilePath;
			return File.Exists( path ) ? JsonConvert.DeserializeObject<FacebookPlayers>( File.ReadAllText( path ) ) : new FacebookPlayers();
		}

		public void Save() { File.WriteAllText( FilePath, JsonConvert.SerializeObject( this ) ); }
	}

	public static class FB
	{
		public static bool IsInitialized { get { return FacebookService.Now.Initialized; } }
		public static bool IsLoggedIn { get { return FacebookService.Now.Token != null; } }

		/// <summary>
		/// Marks the SDK ready and calls onInitComplete at once, ignoring onHideUnity and
		/// authResponse; the Facebook SDK calls it only once its own setup completes.
		/// </summary>
		public static void Init( InitDelegate onInitComplete, HideUnityDelegate onHideUnity = null, string authResponse = null )
		{
			FacebookService.Now.Initialized = true;
			onInitComplete();
		}

		// 端末の利用者(FACEBOOK_USER_NAME、既定はマシンの利用者名)がログインする
		public static void LogInWithReadPermissions( IEnumerable<string> permissions, FacebookDelegate<ILoginResult> callback )
		{
			if( Application.internetReachability == NetworkReachability.NotReachable )
			{
				callback( FacebookResult.Fail( "The Internet connection appears to be offline." ) );
				return;
			}
			// No login dialog is shown, unlike the Facebook SDK: the user is signed in directly
			// and the permissions are only logged. The id is derived from the name, so the same
			// name always gets the same id.
			FacebookService s = FacebookService.Now;
			string name = Environment.GetEnvironmentVariable( "FACEBOOK_USER_NAME" );
			if( string.IsNullOrEmpty( name ) ) name = Environment.UserName;
			string id = ( (uint)name.Aggregate( 17, ( h, c ) => h * 31 + c ) ).ToString();
			FacebookPlayers players = FacebookPlayers.Load();
			players.Users[ id ] = name;
			players.Save();
			s.Token = new AccessToken( id );
			Debug.Log( "Facebook: logged in as " + name + " (" + string.Join( ",", permissions ) + ")" );
			callback( FacebookResult.Ok( new { access_token = s.Token.TokenString, user_id = id } ) );
		}

		public static void API( string query, HttpMethod method, FacebookDelegate<IGraphResult> callback, IDictionary<string, string> formData = null )
		{
			// Answers at once from the local players file instead of over the network. It handles
			// only me/scores posts and reads of app/scores and of an id, its scores, friends and
			// picture.
			callback( Graph( query, method, formData ) );
		}

		static FacebookResult Graph( string query, HttpMethod method, IDictionary<string, string> formData )
		{
			FacebookService fb = FacebookService.Now;
			if( fb.Token == null ) return FacebookResult.Fail( "An active access token must be used" );
			string me = fb.Token.UserId;
			FacebookPlayers s = FacebookPlayers.Load();
			string[] parts = query.Split( '?' );
			string[] path = parts[ 0 ].Trim( '/' ).Split( '/' );
			Dictionary<string, string> args = parts.Length < 2 ? new Dictionary<string, string>() :
				parts[ 1 ].Split( '&' ).Select( a => a.Split( '=' ) ).ToDictionary( a => a[ 0 ], a => a.Length > 1 ? a[ 1 ] : "" );
			string id = path[ 0 ] == "me" ? me : path[ 0 ];
			string edge = path.Length > 1 ? path[ 1 ] : "";

			if( method == HttpMethod.POST && path[ 0 ] == "me" && edge == "scores" )
			{
				s.Scores[ me ] = int.Parse( formData[ "score" ] );
				s.Save();
				return FacebookResult.Ok( new { success = true } );
			}
			if( method != HttpMethod.GET ) return FacebookResult.Fail( "Unsupported post request: " + query );
			if( path[ 0 ] == "app" && edge == "scores" )
			{
				return FacebookResult.Ok( new { data = s.Scores.OrderByDescending( p => p.Value )
					.Select( p => new { score = p.Value, user = new { id = p.Key, name = s.Users[ p.Key ] } } ) } );
			}
			if( !s.Users.ContainsKey( id ) ) return FacebookResult.Fail( "Unknown path components: " + query );
			if( edge == "" ) return FacebookResult.Ok( new { id = id, name = s.Users[ id ] } );
			if( edge == "scores" )
			{
				return FacebookResult.Ok( new { data = s.Scores.Where( p => p.Key == id )
					.Select( p => new { score = p.Value, user = new { id = id, name = s.Users[ id ] } } ) } );
			}
			// Every other user in the file counts as a friend, whereas the Graph API lists only
			// friends who use the app and granted access.
			if( edge == "friends" )
			{
				// 友達: このアプリを使う他の利用者
				return FacebookResult.Ok( new { data = s.Users.Where( p => p.Key != id ).Select( p => new { id = p.Key, name = p.Value } ) } );
			}
			if( edge == "picture" )
			{
				int width = args.ContainsKey( "width" ) ? int.Parse( args[ "width" ] ) : 50;
				int height = args.ContainsKey( "height" ) ? int.Parse( args[ "height" ] ) : 50;
				string file = Path.Combine( Application.persistentDataPath, "Facebook", id + ".png" );
				Directory.CreateDirectory( Path.GetDirectoryName( file ) );
				File.WriteAllBytes( file, Png( width, height ) );
				// Gives a local file URI to a plain generated image rather than a real profile
				// picture.
				return FacebookResult.Ok( new { data = new { url = new Uri( file ).AbsoluteUri, width = width, height = height, is_silhouette = true } } );
			}
			return FacebookResult.Fail( "Unknown path components: " + query );
		}

		// 無地のプロフィール画像(PNG)
		static byte[] Png( int width, int height )
		{
			MemoryStream pixels = new MemoryStream();
			using( ZLibStream z = new ZLibStream( pixels, CompressionLevel.Optimal, true ) )
			{
				byte[] row = Enumerable.Repeat( (byte)0xC0, 1 + width * 3 ).ToArray();
				row[ 0 ] = 0;
				for( int y = 0; y < height; y++ ) z.Write( row, 0, row.Length );
			}
			MemoryStream png = new MemoryStream();
			png.Write( new byte[] { 0x89, 0x50, 0x4E, 0x47, 0x0D, 0x0A, 0x1A, 0x0A }, 0, 8 );
			Chunk( png, "IHDR", BigEndian( width ).Concat( BigEndian( height ) ).Concat( new byte[] { 8, 2, 0, 0, 0 } ).ToArray() );
			Chunk( png, "IDAT", pixels.ToArray() );
			Chunk( png, "IEND", new byte[ 0 ] );
			return png.ToArray();
		}

		static void Chunk( Stream s, string type, byte[] data )
		{
			byte[] body = type.Select( c => (byte)c ).Concat( data ).ToArray();
			uint crc = 0xFFFFFFFF;
			foreach( byte b in body )
			{
				crc ^= b;
				for( int k = 0; k < 8; k++ ) crc = ( crc & 1 ) != 0 ? ( crc >> 1 ) ^ 0xEDB88320 : crc >> 1;
			}
			s.Write( BigEndian( data.Length ), 0, 4 );
			s.Write( body, 0, body.Length );
			s.Write( BigEndian( (int)~crc ), 0, 4 );
		}

		static byte[] BigEndian( int v )
		{
			return new byte[] { (byte)( v >> 24 ), (byte)( v >> 16 ), (byte)( v >> 8 ), (byte)v };
		}

		public static void AppRequest( string message, IEnumerable<string> to, IEnumerable<object> filters, IEnumerable<string> excludeIds,
			int? maxRecipients, string data, string title, FacebookDelegate<IAppRequestResult> callback )
		{
			List<string> ids = to == null ? new List<string>() : to.ToList();
			// No request dialog is shown, unlike the Facebook SDK; the call logs and succeeds,
			// with a counter as the request id.
			Debug.Log( "Facebook: app request \"" + message + "\" to " + ( to != null ? string.Join( ",", ids ) : string.Join( ",", filters ) ) );
			callback( FacebookResult.Ok( new { request = ( ++FacebookService.Now.Posts ).ToString(), to = ids } ) );
		}

		public static void ShareLink( Uri contentURL, string contentTitle, string contentDescription, Uri photoURL, FacebookDelegate<IShareResult> callback )
		{
			// Like FeedShare, this shows no share dialog; it logs and reports success with a
			// counter as the post id.
			Debug.Log( "Facebook: share link " + contentURL + " \"" + contentTitle + "\" \"" + contentDescription + "\" " + photoURL );
			callback( FacebookResult.Ok( new { postId = ( ++FacebookService.Now.Posts ).ToString() } ) );
		}

		public static void FeedShare( string toId, Uri link, string linkName, string linkCaption, string linkDescription, Uri picture,
			string mediaSource, FacebookDelegate<IShareResult> callback )
		{
			Debug.Log( "Facebook: feed share " + link + " \"" + linkName + "\" \"" + linkCaption + "\" \"" + linkDescription + "\" " + picture );
			callback( FacebookResult.Ok( new { postId = ( ++FacebookService.Now.Posts ).ToString() } ) );
		}

		public static class Canvas
		{
			// 課金サービスは無いので、いつも未払いで答える
			public static void Pay( string product, string action, int quantity, int? quantityMin, int? quantityMax, string requestId,
				string pricepointId, string testCurrency, FacebookDelegate<IPayResult> callback )
			{
				Debug.Log( "Facebook: pay " + action + " " + product + " x" + quantity );
				callback( FacebookResult.Fail( "unpaid" ) );
			}
		}
	}
}
