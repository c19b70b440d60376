// Stand-in for the Unity engine (UnityEngine): assets, Resources, WWW, JsonUtility and audio.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Reflection;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;

namespace UnityEngine
{
	public class TextAsset : Object
	{
		public string text { get; internal set; }
		public byte[] bytes { get; internal set; }
	}

	public class Texture2D : Object
	{
		public int width { get; internal set; }
		public int height { get; internal set; }

		// width and height from the PNG header (IHDR); 0 when the bytes are no PNG
		internal static Texture2D FromPng( string name, byte[] png )
		{
			int At( int i ) { return png.Length >= 24 && png[1] == 'P' ? png[i] << 24 | png[i + 1] << 16 | png[i + 2] << 8 | png[i + 3] : 0; }
			return new Texture2D { name = name, width = At( 16 ), height = At( 20 ) };
		}
	}

	public class Sprite : Object
	{
		public Texture2D texture { get; private set; }
		public Rect rect { get; private set; }

		/// <summary>
		/// Unlike Unity, whose Sprite.Create keeps pivot and pixelsPerUnit on the sprite, this stub
		/// ignores both arguments.
		/// </summary>
		public static Sprite Create( Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit )
		{
			return new Sprite { name = texture.name, texture = texture, rect = rect };
		}
	}

	public class Font : Object { }

	public class AudioClip : Object { }

	// No sound here: the source only keeps its state.
	public class AudioSource : Behaviour
	{
		public AudioClip clip { get; set; }
		public float volume { get; set; } = 1f;
		public bool loop { get; set; }
		public bool mute { get; set; }
		public bool isPlaying { get; private set; }
		public void Play() { isPlaying = clip != null; }
		public void Stop() { isPlaying = false; }
		/// <summary>
		/// This plays nothing and ignores clip and volumeScale, whereas Unity plays the given clip
		/// once at volume scaled by volumeScale.
		/// </summary>
		public void PlayOneShot( AudioClip clip, float volumeScale ) { }
	}

	public static class Resources
	{
		internal static readonly Dictionary<(string, Type), Object> s_Loaded = new Dictionary<(string, Type), Object>();

		// From the Resources folder beside the running assembly; the same asset each time; null when there is no file.
		public static T Load<T>( string path ) where T : Object
		{
			if ( s_Loaded.TryGetValue( ( path, typeof( T ) ), out Object loaded ) ) return (T)loaded;
			string file = Path.Combine( AppContext.BaseDirectory, "Resources", path );
			string name = Path.GetFileName( path );
			Object asset = null;
			// Only TextAsset, Texture2D and Sprite are read from files, so any other type gives
			// null, whereas Unity loads an asset of any type found at the path.
			if ( typeof( T ) == typeof( TextAsset ) )
			{
				string found = new[] { ".json", ".txt", ".bytes" }.Select( x => file + x ).FirstOrDefault( File.Exists );
				if ( found != null ) asset = new TextAsset { name = name, text = File.ReadAllText( found ), bytes = File.ReadAllBytes( found ) };
			}
			else if ( ( typeof( T ) == typeof( Texture2D ) || typeof( T ) == typeof( Sprite ) ) && File.Exists( file + ".png" ) )
			{
				Texture2D texture = Texture2D.FromPng( name, File.ReadAllBytes( file + ".png" ) );
				asset = typeof( T ) == typeof( Texture2D ) ? texture : Sprite.Create( texture, new Rect( 0, 0, texture.width, texture.height ), new Vector2( 0.5f, 0.5f ), 100 );
			}
			if ( asset != null ) s_Loaded[( path, typeof( T ) )] = asset;
			return (T)asset;
		}
	}

	// file:// addresses and plain paths are read at once; there is no network for any other address.
	public class WWW : IDisposable
	{
		public string url { get; }
		public byte[] bytes { get; }
		public string error { get; }
		/// <summary>
		/// This is true at once because the constructor has already read the file, whereas Unity's
		/// WWW starts false and becomes true when the download ends on a later frame.
		/// </summary>
		public bool isDone { get { return true; } }
		public string text { get { return bytes == null ? "" : System.Text.Encoding.UTF8.GetString( bytes ); } }
		public Texture2D texture { get { return Texture2D.FromPng( Path.GetFileNameWithoutExtension( url ), bytes ?? new byte[0] ); } }

		public WWW( string url )
		{
			this.url = url;
			string path = url.StartsWith( "file://" ) ? url.Substring( 7 ) : url.Contains( "://" ) ? null : url;
			if ( path == null ) error = "no network here";
			else if ( !File.Exists( path ) ) error = "Couldn't open file " + path;
			else bytes = File.ReadAllBytes( path );
		}

		public static string EscapeURL( string s ) { return WebUtility.UrlEncode( s ); }
		public void Dispose() { }
	}

	// Unity's rules: public fields and [SerializeField] private fields, nothing else.
	public static class JsonUtility
	{
		class Fields : DefaultContractResolver
		{
			protected override List<MemberInfo> GetSerializableMembers( Type type )
			{
				var fields = new List<MemberInfo>();
				for ( Type t = type; t != null && t != typeof( object ); t = t.BaseType )
					fields.AddRange( t.GetFields( BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly )
						.Where( f => !f.IsDefined( typeof( NonSerializedAttribute ) ) && ( f.IsPublic || f.IsDefined( typeof( SerializeField ) ) ) ) );
				return fields;
			}

			protected override JsonProperty CreateProperty( MemberInfo member, MemberSerialization memberSerialization )
			{
				JsonProperty p = base.CreateProperty( member, memberSerialization );
				p.Readable = p.Writable = true;
				return p;
			}
		}

		static readonly JsonSerializerSettings s_Settings = new JsonSerializerSettings { ContractResolver = new Fields() };

		public static T FromJson<T>( string json ) { return JsonConvert.DeserializeObject<T>( json, s_Settings ); }
	}
}
