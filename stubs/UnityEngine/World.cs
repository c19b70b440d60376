// Stand-in for the Unity engine (UnityEngine): the player loop (World), Time, Input and coroutines.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	// The one scene: what the Unity player's loop does, driven by the host and the tests.
	public static class World
	{
		internal static readonly List<GameObject> s_Objects = new List<GameObject>();
		internal static readonly List<Coroutine> s_Coroutines = new List<Coroutine>();
		static readonly HashSet<KeyCode> s_Pressed = new HashSet<KeyCode>();
		static int s_Frame;

		// Root objects (no parent), in creation order, active or not.
		public static List<GameObject> Roots { get { return s_Objects.Where( go => go.transform.parent == null ).ToList(); } }

		public static void Reset()
		{
			foreach ( GameObject go in s_Objects.ToList() ) Object.Destroy( go );
			s_Coroutines.Clear();
			s_Pressed.Clear();
			Input.s_Down.Clear();
			Resources.s_Loaded.Clear();
			Time.timeScale = 1f;
			Time.time = 0f;
			Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
			Social.Active = new SocialPlatforms.Local();
		}

		// Pressed during the next frame.
		public static void PressKey( KeyCode key ) { s_Pressed.Add( key ); }

		// Each frame: Start (once) for the behaviours that became live, Update for the live ones, then the coroutines.
		// A live behaviour is enabled and its object active in the hierarchy. Exceptions are logged, as Unity does.
		public static void RunFrames( int n )
		{
			for ( int i = 0; i < n; i++ )
			{
				s_Frame++;
				Time.deltaTime = Time.unscaledDeltaTime * Time.timeScale;
				Time.time += Time.deltaTime;
				Input.s_Down.UnionWith( s_Pressed );
				s_Pressed.Clear();
				List<MonoBehaviour> all = s_Objects.ToList().SelectMany( go => go.m_Components.OfType<MonoBehaviour>() ).ToList();
				foreach ( MonoBehaviour b in all ) if ( Live( b ) && !b.m_Started ) { b.m_Started = true; Call( b, "Start" ); }
				foreach ( MonoBehaviour b in all ) if ( Live( b ) && b.m_Started ) Call( b, "Update" );
				foreach ( Coroutine c in s_Coroutines.ToList() )
				{
					// deactivating or destroying the object stops its coroutines
					if ( c.m_Owner == null || !c.m_Owner.gameObject.activeInHierarchy ) c.m_Done = true;
					else if ( c.m_Frame != s_Frame ) c.Step();
					if ( c.m_Done ) s_Coroutines.Remove( c );
				}
				Input.s_Down.Clear();
			}
		}

		static bool Live( MonoBehaviour b ) { return b != null && b.enabled && b.gameObject.activeInHierarchy; }
		internal static int Frame { get { return s_Frame; } }

		static readonly Dictionary<(Type, string, int), MethodInfo> s_Methods = new Dictionary<(Type, string, int), MethodInfo>();

		// The most derived method of that name and parameter count, private ones too.
		internal static MethodInfo Find( Type type, string name, int parameters )
		{
			if ( s_Methods.TryGetValue( ( type, name, parameters ), out MethodInfo found ) ) return found;
			for ( Type t = type; t != null && found == null; t = t.BaseType )
				found = t.GetMethods( BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly )
					.FirstOrDefault( m => m.Name == name && m.GetParameters().Length == parameters );
			return s_Methods[( type, name, parameters )] = found;
		}

		internal static void Call( object target, string name )
		{
			MethodInfo m = Find( target.GetType(), name, 0 );
			if ( m != null ) Call( target, m, null );
		}

		internal static void Call( object target, MethodInfo m, object[] args )
		{
			try { m.Invoke( target, args ); }
			catch ( TargetInvocationException e ) { Debug.LogException( e.InnerException ); }
		}
	}

	public static class Time
	{
		public static float deltaTime { get; internal set; }
		public static float unscaledDeltaTime { get { return 1f / 60f; } }
		public static float timeScale { get; set; } = 1f;
		public static float time { get; internal set; }
	}

	public enum KeyCode { Escape = 27 }

	public static class Input
	{
		internal static readonly HashSet<KeyCode> s_Down = new HashSet<KeyCode>();
		public static bool GetKeyDown( KeyCode key ) { return s_Down.Contains( key ); }
	}

	public class YieldInstruction { }

	public class WaitForSeconds : YieldInstruction
	{
		internal readonly float m_Seconds;
		public WaitForSeconds( float seconds ) { m_Seconds = seconds; }
	}

	// A running IEnumerator: yield null waits a frame, WaitForSeconds counts scaled time, a WWW waits until done,
	// a nested IEnumerator runs inside, a Coroutine is waited for.
	public sealed class Coroutine : YieldInstruction
	{
		internal readonly MonoBehaviour m_Owner;
		internal readonly int m_Frame = World.Frame;
		internal bool m_Done;
		readonly Stack<IEnumerator> m_Stack = new Stack<IEnumerator>();
		object m_Wait;
		float m_Seconds;

		internal Coroutine( MonoBehaviour owner, IEnumerator routine ) { m_Owner = owner; m_Stack.Push( routine ); }

		internal void Step()
		{
			if ( m_Wait is WWW www && !www.isDone || m_Wait is Coroutine c && !c.m_Done ) return;
			if ( m_Wait is WaitForSeconds && ( m_Seconds -= Time.deltaTime ) > 0 ) return;
			m_Wait = null;
			while ( m_Stack.Count > 0 )
			{
				IEnumerator e = m_Stack.Peek();
				bool next;
				try { next = e.MoveNext(); }
				catch ( Exception x ) { Debug.LogException( x ); m_Stack.Clear(); break; }
				if ( !next ) { m_Stack.Pop(); continue; }
				if ( e.Current is IEnumerator inner ) { m_Stack.Push( inner ); continue; }
				m_Wait = e.Current;
				if ( m_Wait is WaitForSeconds w ) m_Seconds = w.m_Seconds;
				return;
			}
			m_Done = true;
		}
	}
}
