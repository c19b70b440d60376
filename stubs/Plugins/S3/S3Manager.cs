// Stand-in for the game's Amazon S3 uploader: PostObject copies the file into a local bucket folder (persistentDataPath/S3Bucket).
using System;
using System.IO;
using UnityEngine;

public class S3Manager : MonoBehaviour
{
	public void PostObject( string key, string fileName, Action<bool> callback )
	{
		string source = Path.Combine( Application.persistentDataPath, fileName );
		string target = Path.Combine( Application.persistentDataPath, "S3Bucket", key );
		bool isSuccess = Application.internetReachability != NetworkReachability.NotReachable && File.Exists( source );
		if( isSuccess )
		{
			Directory.CreateDirectory( Path.GetDirectoryName( target ) );
			File.Copy( source, target, true );
		}
		Debug.Log( "S3: post " + key + ( isSuccess ? " done" : " failed" ) );
		callback( isSuccess );
	}
}
