// Stand-in for the Unity engine (UnityEngine): Application, Screen and Debug.
using System;
using System.IO;

namespace UnityEngine
{
	public enum NetworkReachability { NotReachable = 0, ReachableViaLocalAreaNetwork = 2 }

	public static class Application
	{
		// UNITY_PERSISTENT_DATA_PATH (read each time), else ~/.unity-persistent; the folder is made when missing.
		public static string persistentDataPath
		{
			get
			{
				string path = Environment.GetEnvironmentVariable( "UNITY_PERSISTENT_DATA_PATH" );
				if ( string.IsNullOrEmpty( path ) ) path = Path.Combine( Environment.GetFolderPath( Environment.SpecialFolder.UserProfile ), ".unity-persistent" );
				Directory.CreateDirectory( path );
				return path;
			}
		}

		// Set by the host and the tests to play without a network.
		public static NetworkReachability internetReachability { get; set; } = NetworkReachability.ReachableViaLocalAreaNetwork;

		// No browser here: the address is printed.
		public static void OpenURL( string url ) { Console.WriteLine( "OpenURL " + url ); }
	}

	public enum ScreenOrientation { LandscapeLeft = 3, Landscape = 3 }

	public static class Screen
	{
		public static ScreenOrientation orientation { get; set; } = ScreenOrientation.LandscapeLeft;
	}

	// The console is Unity's log window.
	public static class Debug
	{
		public static bool isDebugBuild { get { return true; } }
		public static void Log( object message, Object context = null ) { Console.WriteLine( message ?? "Null" ); }
		public static void LogWarning( object message, Object context = null ) { Console.WriteLine( "Warning: " + ( message ?? "Null" ) ); }
		public static void LogError( object message, Object context = null ) { Console.WriteLine( "Error: " + ( message ?? "Null" ) ); }
		public static void LogException( Exception exception, Object context = null ) { Console.WriteLine( exception.GetType().Name + ": " + exception.Message ); }
		public static void Break() { } // no editor to pause
		public static void DrawLine( Vector3 start, Vector3 end, Color color, float duration, bool depthTest ) { } // no renderer
	}
}
