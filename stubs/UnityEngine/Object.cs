// Stand-in for the Unity engine (UnityEngine): objects, game objects, components and the prefab wiring of AddComponent.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	[AttributeUsage( AttributeTargets.Field )]
	public sealed class SerializeField : Attribute { }

	public class Object
	{
		string m_Name;
		internal bool m_Destroyed;

		public string name
		{
			get { return this is Component c ? c.gameObject.name : m_Name; }
			set { if ( this is Component c ) c.gameObject.name = value; else m_Name = value; }
		}

		// A destroyed object equals null, as in Unity.
		static bool IsNull( Object o ) { return (object)o == null || o.m_Destroyed; }
		public static bool operator ==( Object a, Object b ) { return IsNull( a ) || IsNull( b ) ? IsNull( a ) && IsNull( b ) : ReferenceEquals( a, b ); }
		public static bool operator !=( Object a, Object b ) { return !( a == b ); }
		public static implicit operator bool( Object o ) { return !IsNull( o ); }
		public override bool Equals( object o ) { return o is Object x ? this == x : o == null && m_Destroyed; }
		public override int GetHashCode() { return base.GetHashCode(); }

		// Destroyed at once (Unity waits for the end of the frame).
		public static void Destroy( Object o )
		{
			if ( IsNull( o ) ) return;
			if ( o is GameObject go )
			{
				foreach ( Transform child in go.transform.m_Children.ToList() ) Destroy( child.gameObject );
				go.transform.SetParent( null, false );
				foreach ( Component c in go.m_Components ) c.m_Destroyed = true;
				World.s_Objects.Remove( go );
			}
			else if ( o is Component c )
			{
				if ( c is Transform ) return;
				c.gameObject.m_Components.Remove( c );
			}
			o.m_Destroyed = true;
		}

		public static void DontDestroyOnLoad( Object o ) { } // one scene here: everything stays

		public static T FindObjectOfType<T>() where T : Object { return (T)FindObjectOfType( typeof( T ) ); }

		// Inactive objects are found too.
		public static Object FindObjectOfType( Type type )
		{
			foreach ( GameObject go in World.s_Objects )
			{
				if ( type.IsInstanceOfType( go ) ) return go;
				Component c = go.GetComponent( type );
				if ( c != null ) return c;
			}
			return null;
		}
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> m_Components = new List<Component>();
		bool m_Active = true;

		public GameObject( string name )
		{
			this.name = name;
			Transform t = new Transform();
			t.m_GameObject = this;
			m_Components.Add( t );
			World.s_Objects.Add( this );
		}

		public GameObject gameObject { get { return this; } }
		public Transform transform { get { return (Transform)m_Components[0]; } }
		public bool activeSelf { get { return m_Active; } }
		public bool activeInHierarchy { get { return m_Active && ( transform.parent == null || transform.parent.gameObject.activeInHierarchy ); } }
		public void SetActive( bool value ) { m_Active = value; }

		public T AddComponent<T>() where T : Component { return (T)AddComponent( typeof( T ) ); }

		// As instantiating a saved prefab: the serialized fields get their objects, then Awake runs.
		public Component AddComponent( Type type )
		{
			Component c = (Component)Activator.CreateInstance( type, true );
			c.m_GameObject = this;
			m_Components.Add( c );
			Prefab.Wire( c );
			World.Call( c, "Awake" );
			return c;
		}

		public T GetComponent<T>() { return (T)(object)GetComponent( typeof( T ) ); }
		public Component GetComponent( Type type ) { return m_Components.FirstOrDefault( type.IsInstanceOfType ); }
		public T[] GetComponents<T>() { return m_Components.OfType<T>().ToArray(); }

		// Calls the method (private too) on each MonoBehaviour of the object.
		public void SendMessage( string methodName, object value )
		{
			foreach ( MonoBehaviour b in m_Components.OfType<MonoBehaviour>().ToList() )
			{
				MethodInfo m = World.Find( b.GetType(), methodName, 1 );
				if ( m != null ) World.Call( b, m, new[] { value } );
			}
		}
	}

	public class Component : Object
	{
		internal GameObject m_GameObject;
		public GameObject gameObject { get { return m_GameObject; } }
		public Transform transform { get { return m_GameObject.transform; } }
		public T GetComponent<T>() { return m_GameObject.GetComponent<T>(); }
		public Component GetComponent( Type type ) { return m_GameObject.GetComponent( type ); }
	}

	public class Behaviour : Component
	{
		public bool enabled { get; set; } = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool m_Started;

		// Runs to its first yield now; World.RunFrames steps it on.
		public Coroutine StartCoroutine( IEnumerator routine )
		{
			Coroutine c = new Coroutine( this, routine );
			c.Step();
			if ( !c.m_Done ) World.s_Coroutines.Add( c );
			return c;
		}
	}

	// position is the parent's position plus localPosition (no rotation or scale of the parent is applied).
	public class Transform : Component
	{
		internal Transform m_Parent;
		internal readonly List<Transform> m_Children = new List<Transform>();

		public Vector3 localPosition { get; set; }
		public Vector3 localScale { get; set; } = Vector3.one;
		public Quaternion localRotation { get; set; } = Quaternion.identity;
		public Vector3 position
		{
			get { return m_Parent == null ? localPosition : m_Parent.position + localPosition; }
			set { localPosition = m_Parent == null ? value : value - m_Parent.position; }
		}
		public Transform parent { get { return m_Parent; } set { SetParent( value ); } }
		public int childCount { get { return m_Children.Count; } }
		public Transform GetChild( int index ) { return m_Children[index]; }
		public void Rotate( float x, float y, float z ) { localRotation = localRotation * Quaternion.Euler( x, y, z ); }

		public void SetParent( Transform p, bool worldPositionStays = true )
		{
			Vector3 world = position;
			m_Parent?.m_Children.Remove( this );
			m_Parent = p;
			p?.m_Children.Add( this );
			if ( worldPositionStays ) position = world;
		}
	}

	// What AddComponent fills in: every serialized field (public, or [SerializeField]; inherited ones too) of a
	// UnityEngine.Object type that is still null, named after the field. GameObject: a child object with an Image;
	// a component: a child object with that component, wired likewise; Sprite, Font, AudioClip, ...: an asset;
	// arrays and List<> of these: 4 of them named "field[i]", 3 where the game's code shows 3.
	// A lone DialogComponent field: the DialogComponent on the owner's own object, which starts inactive (a closed
	// dialog), as the dialogs' IsShow() and DialogComponent.Hide show; ExitShopCoolTimeEffectObject starts inactive too.
	// Recursion is cut so: a field whose type matches a component already being wired up the chain gets that
	// ancestor (a back-reference, as a prefab would hold) instead of a new child.
	static class Prefab
	{
		static readonly List<Component> s_Chain = new List<Component>();
		static readonly string[] s_Threes = { "ItemBuyDialogViewController.m_ItemBuyObjects", "FreeJewelBonusBoxDialogViewController.m_BoxButtons",
			"FreeJewelBonusBoxDialogViewController.m_BoxImages", "FreeJewelBonusBoxDialogViewController.m_BoxTexts" };

		internal static void Wire( Component c )
		{
			s_Chain.Add( c );
			// the stand-in's own types keep their state in properties: only the game's fields are wired
			var fields = new List<FieldInfo>();
			for ( Type t = c.GetType(); t.Assembly != typeof( Object ).Assembly; t = t.BaseType )
				fields.AddRange( t.GetFields( BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly ) );
			bool oneDialog = fields.Count( f => f.FieldType.Name == "DialogComponent" ) == 1;
			foreach ( FieldInfo f in fields )
			{
				if ( f.IsInitOnly || f.IsDefined( typeof( NonSerializedAttribute ) ) || !( f.IsPublic || f.IsDefined( typeof( SerializeField ) ) ) || f.GetValue( c ) != null ) continue;
				Type ft = f.FieldType;
				Type element = ft.IsArray ? ft.GetElementType() : ft.IsGenericType && ft.GetGenericTypeDefinition() == typeof( List<> ) ? ft.GetGenericArguments()[0] : null;
				if ( oneDialog && ft.Name == "DialogComponent" )
				{
					f.SetValue( c, c.gameObject.AddComponent( ft ) );
					c.gameObject.SetActive( false );
				}
				else if ( element != null && typeof( Object ).IsAssignableFrom( element ) )
				{
					int count = s_Threes.Contains( f.DeclaringType.Name + "." + f.Name ) ? 3 : 4;
					IList list = ft.IsArray ? Array.CreateInstance( element, count ) : (IList)Activator.CreateInstance( ft );
					for ( int i = 0; i < count; i++ )
					{
						object o = Make( element, f.Name + "[" + i + "]", c );
						if ( ft.IsArray ) list[i] = o; else list.Add( o );
					}
					f.SetValue( c, list );
				}
				else if ( typeof( Object ).IsAssignableFrom( ft ) ) f.SetValue( c, Make( ft, f.Name, c ) );
			}
			if ( c.GetType().Name == "ExitShopCoolTimeEffectObject" ) c.gameObject.SetActive( false );
			s_Chain.RemoveAt( s_Chain.Count - 1 );
		}

		static object Make( Type type, string name, Component owner )
		{
			if ( type == typeof( GameObject ) ) return Child( name, owner ).AddComponent<UI.Image>().gameObject;
			if ( typeof( Component ).IsAssignableFrom( type ) )
			{
				Component up = s_Chain.LastOrDefault( type.IsInstanceOfType );
				if ( up != null || type.IsAbstract ) return up;
				GameObject go = Child( name, owner );
				return type == typeof( Transform ) ? go.transform : go.AddComponent( type );
			}
			if ( type.IsAbstract ) return null;
			Object asset = (Object)Activator.CreateInstance( type, true );
			asset.name = name;
			return asset;
		}

		static GameObject Child( string name, Component owner )
		{
			GameObject go = new GameObject( name );
			go.transform.SetParent( owner.transform, false );
			return go;
		}
	}
}
