// Stand-in for the Everyplay SDK (gameplay screen recorder and its sharing screens): keeps the recording state, raises the events.
using System;
using System.Collections.Generic;
using UnityEngine;

public static class Everyplay
{
	public static event Action RecordingStarted;
	public static event Action RecordingStopped;

	static bool s_IsRecording;
	static bool s_IsPaused;
	static int s_MaxMinutes;
	static bool s_LowMemory;
	static Dictionary<string, object> s_Metadata = new Dictionary<string, object>();

	public static void Initialize()
	{
		Debug.Log( "Everyplay: initialized" );
	}

	// 録画できる端末として振る舞う
	public static bool IsSupported() { return true; }
	public static bool IsRecordingSupported() { return true; }

	public static void SetMaxRecordingMinutesLength( int minutes ) { s_MaxMinutes = minutes; }
	public static void SetLowMemoryDevice( bool lowMemory ) { s_LowMemory = lowMemory; }
	public static void SetMetadata( string key, object value ) { s_Metadata[ key ] = value; }

	// 録画中でも新しく録り直す
	public static void StartRecording()
	{
		s_IsRecording = true;
		s_IsPaused = false;
		s_Metadata.Clear();
		Debug.Log( string.Format( "Everyplay: recording started (max {0} min, low memory {1})", s_MaxMinutes, s_LowMemory ) );
		if( RecordingStarted != null ) RecordingStarted();
	}

	public static void PauseRecording()
	{
		if( !s_IsRecording ) return;
		s_IsPaused = true;
		Debug.Log( "Everyplay: recording paused" );
	}

	public static void ResumeRecording()
	{
		if( !s_IsPaused ) return;
		s_IsPaused = false;
		Debug.Log( "Everyplay: recording resumed" );
	}

	public static void StopRecording()
	{
		if( !s_IsRecording ) return;
		s_IsRecording = false;
		s_IsPaused = false;
		Debug.Log( "Everyplay: recording stopped" );
		if( RecordingStopped != null ) RecordingStopped();
	}

	/// <summary>
	/// This stub only writes a log line, whereas the Everyplay SDK opens its own screen.
	/// </summary>
	public static void Show()
	{
		Debug.Log( "Everyplay: showing the Everyplay screen" );
	}

	/// <summary>
	/// This stub only logs the metadata as key=value pairs, whereas the Everyplay SDK opens a
	/// sharing screen for the last recording.
	/// </summary>
	public static void ShowSharingModal()
	{
		List<string> data = new List<string>();
		foreach( KeyValuePair<string, object> pair in s_Metadata ) data.Add( pair.Key + "=" + pair.Value );
		Debug.Log( "Everyplay: sharing the last recording " + string.Join( " ", data ) );
	}
}
