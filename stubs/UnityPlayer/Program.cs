// Stand-in for the Unity player: reads one command a line from standard input, drives the game's scripts and prints the screen.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using UObject = UnityEngine.Object;

static class Program
{
	const BindingFlags All = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static | BindingFlags.DeclaredOnly;

	static Assembly s_Game;
	static Type[] s_Types;

	/// <summary>
	/// Unlike the Unity player, which loads scenes and runs frames by itself, this loads the game
	/// assembly and then waits on standard input, so nothing runs between commands; a failing
	/// command prints its innermost error, and the loop goes on.
	/// </summary>
	static int Main()
	{
		s_Game = Assembly.Load( "Assembly-CSharp" );
		s_Types = new[] { s_Game, typeof( GameObject ).Assembly }.SelectMany( a => a.GetTypes() ).ToArray();
		string line;
		while ( ( line = Console.ReadLine() ) != null )
		{
			List<(string text, bool quoted)> words = Split( line );
			if ( words.Count == 0 ) continue;
			try
			{
				Run( words[0].text, words.Skip( 1 ).ToList() );
			}
			catch ( Exception e )
			{
				while ( e is TargetInvocationException && e.InnerException != null ) e = e.InnerException;
				Console.WriteLine( "error: " + ( e.GetType() == typeof( Exception ) ? "" : e.GetType().Name + ": " ) + e.Message );
			}
		}
		return 0;
	}

	// 一行を語に分ける ("a b" は一語、# から先はコメント)
	static List<(string, bool)> Split( string line )
	{
		var words = new List<(string, bool)>();
		int i = 0;
		while ( i < line.Length )
		{
			char c = line[i];
			if ( char.IsWhiteSpace( c ) ) { i++; continue; }
			if ( c == '#' ) break;
			if ( c == '"' )
			{
				int end = line.IndexOf( '"', i + 1 );
				if ( end < 0 ) end = line.Length;
				words.Add( ( line.Substring( i + 1, end - i - 1 ), true ) );
				i = end + 1;
				continue;
			}
			int start = i;
			while ( i < line.Length && !char.IsWhiteSpace( line[i] ) ) i++;
			words.Add( ( line.Substring( start, i - start ), false ) );
		}
		return words;
	}

	static void Run( string command, List<(string text, bool quoted)> args )
	{
		switch ( command )
		{
		case "load":
			Type type = FindType( args[0].text ) ?? throw new Exception( "no type " + args[0].text );
			// Instead of a scene or prefab, load makes a new root object named after the type, and
			// AddComponent wires its serialized fields and calls Awake; Start waits for the next
			// frames command.
			new GameObject( type.Name ).AddComponent( type );
			break;
		case "call":
			Call( args[0].text, args[1].text, args.Skip( 2 ).ToList() );
			break;
		case "frames":
			// Frames advance only here, each one 1/60 s of unscaled time, whereas the player ties
			// frames to the clock.
			World.RunFrames( int.Parse( args[0].text ) );
			break;
		case "key":
			// The press counts for the next frame only, just as GetKeyDown in Unity is true only
			// on the frame of the press.
			World.PressKey( Enum.Parse<KeyCode>( args[0].text, true ) );
			break;
		case "network":
			Application.internetReachability = args[0].text == "on" ? NetworkReachability.ReachableViaLocalAreaNetwork : NetworkReachability.NotReachable;
			break;
		case "show":
			if ( args.Count == 0 )
			{
				foreach ( GameObject root in World.Roots.ToList() ) if ( root != null && root.activeSelf ) Show( root, 0 );
			}
			else
			{
				GameObject go = FindObject( args[0].text, false ) ?? throw new Exception( "no object " + args[0].text );
				if ( go.activeInHierarchy ) Show( go, 0 );
				else Console.WriteLine( go.name + " (inactive)" );
			}
			break;
		default:
			Console.WriteLine( "unknown command" );
			break;
		}
	}

	static Type FindType( string name )
	{
		return s_Types.FirstOrDefault( t => t.FullName == name ) ?? s_Types.FirstOrDefault( t => t.Name == name );
	}

	// 型名ならその名前の根のオブジェクト、なければその部品を持つ最初のオブジェクト (なければ Singleton<T>.Instance)、でなければ名前の道筋
	static object FindTarget( string target, bool create, out Type type )
	{
		type = target.Contains( '/' ) ? null : FindType( target );
		if ( type == null )
		{
			return FindObject( target, create ) ?? throw new Exception( "no object " + target );
		}
		if ( typeof( UObject ).IsAssignableFrom( type ) )
		{
			GameObject root = Root( target );
			UObject found = ( root != null ? root.GetComponent( type ) : null ) ?? UObject.FindObjectOfType( type );
			if ( found != null ) return found;
		}
		for ( Type b = type; create && b != null; b = b.BaseType )
		{
			if ( b.IsGenericType && b.GetGenericTypeDefinition().Name == "Singleton`1" )
			{
				return b.GetProperty( "Instance" ).GetValue( null );
			}
		}
		return null;
	}

	static GameObject FindObject( string target, bool create )
	{
		if ( !target.Contains( '/' ) && FindType( target ) != null )
		{
			Component c = FindTarget( target, create, out _ ) as Component;
			return c != null ? c.gameObject : null;
		}
		string[] names = target.Split( '/' );
		GameObject go = Root( names[0] );
		for ( int i = 1; go != null && i < names.Length; i++ )
		{
			Transform t = go.transform;
			go = Enumerable.Range( 0, t.childCount ).Select( j => t.GetChild( j ).gameObject ).FirstOrDefault( g => g.name == names[i] );
		}
		return go;
	}

	static GameObject Root( string name ) { return World.Roots.FirstOrDefault( r => r != null && r.name == name ); }

	static void Call( string target, string name, List<(string text, bool quoted)> args )
	{
		object obj = FindTarget( target, true, out Type type );
		List<(object, Type)> owners = obj is GameObject go && type == null
			? go.GetComponents<Component>().Cast<object>().Append( go ).Select( c => ( c, c.GetType() ) ).ToList()
			: new List<(object, Type)> { ( obj, obj != null ? obj.GetType() : type ) };
		MethodInfo method = null;
		foreach ( (object o, Type t) in owners )
		{
			if ( ( method = FindMethod( t, name, args.Count ) ) != null ) { obj = o; break; }
		}
		// その名前のメソッドがなければフィールドを読む
		for ( int i = 0; method == null && args.Count == 0 && i < owners.Count; i++ )
		{
			(object o, Type t) = owners[i];
			FieldInfo field = null;
			for ( Type b = t; field == null && b != null; b = b.BaseType ) field = b.GetField( name, All );
			if ( field == null ) continue;
			Console.WriteLine( "=> " + Format( field.GetValue( field.IsStatic ? null : o ), 0 ) );
			return;
		}
		if ( method == null ) throw new Exception( "no method " + name + " with " + args.Count + " args on " + target );
		if ( !method.IsStatic && ( obj == null || obj is UObject u && u == null ) ) throw new Exception( "no object holding " + target );

		ParameterInfo[] ps = method.GetParameters();
		int delegates = ps.Count( p => typeof( Delegate ).IsAssignableFrom( p.ParameterType ) );
		object[] values = new object[ps.Length];
		for ( int i = 0; i < ps.Length; i++ )
		{
			Type pt = ps[i].ParameterType;
			if ( typeof( Delegate ).IsAssignableFrom( pt ) && ( i >= args.Count || args[i].text != "null" || args[i].quoted ) )
				values[i] = MakeCallback( pt, delegates > 1 ? name + "." + ps[i].Name : name );
			else if ( i >= args.Count )
				values[i] = ps[i].DefaultValue;
			else
				values[i] = Convert( args[i].text, args[i].quoted, pt );
		}
		object result = method.Invoke( method.IsStatic ? null : obj, values );
		if ( method.ReturnType != typeof( void ) ) Console.WriteLine( "=> " + Format( result, 0 ) );
	}

	static MethodInfo FindMethod( Type type, string name, int count )
	{
		var methods = new List<MethodInfo>();
		for ( Type b = type; b != null; b = b.BaseType )
			methods.AddRange( b.GetMethods( All ).Where( m => m.Name == name && !m.IsGenericMethodDefinition ) );
		return methods.FirstOrDefault( m => m.GetParameters().Length == count )
			?? methods.FirstOrDefault( m => m.GetParameters().Length > count && m.GetParameters().Skip( count ).All( p => p.HasDefaultValue || typeof( Delegate ).IsAssignableFrom( p.ParameterType ) ) );
	}

	static object Convert( string text, bool quoted, Type type )
	{
		if ( !quoted && text == "null" ) return null;
		type = Nullable.GetUnderlyingType( type ) ?? type;
		if ( type == typeof( string ) || type == typeof( object ) ) return text;
		if ( type.IsEnum ) return Enum.Parse( type, text, true );
		// 部品はオブジェクトの道筋で、構造体は "a,b" や "a,b,c" をコンストラクタに渡して
		if ( type == typeof( GameObject ) || typeof( Component ).IsAssignableFrom( type ) )
		{
			GameObject go = FindObject( text, false ) ?? throw new Exception( "no object " + text );
			return type == typeof( GameObject ) ? go : go.GetComponent( type );
		}
		if ( type.IsValueType && !type.IsPrimitive && text.Contains( ',' ) )
		{
			string[] parts = text.Split( ',' );
			ConstructorInfo ctor = type.GetConstructors().First( c => c.GetParameters().Length == parts.Length );
			return ctor.Invoke( ctor.GetParameters().Select( ( p, i ) => Convert( parts[i].Trim(), false, p.ParameterType ) ).ToArray() );
		}
		if ( type == typeof( bool ) ) return bool.Parse( text );
		return System.Convert.ChangeType( text, type, CultureInfo.InvariantCulture );
	}

	// 呼ばれたら "callback 名前(引数)" と書く代理 (戻り値は既定値)
	static Delegate MakeCallback( Type type, string name )
	{
		MethodInfo invoke = type.GetMethod( "Invoke" );
		ParameterExpression[] ps = invoke.GetParameters().Select( p => Expression.Parameter( p.ParameterType, p.Name ) ).ToArray();
		Expression body = Expression.Call( typeof( Program ).GetMethod( nameof( Callback ), BindingFlags.NonPublic | BindingFlags.Static ),
			Expression.Constant( name ), Expression.NewArrayInit( typeof( object ), ps.Select( p => Expression.Convert( p, typeof( object ) ) ) ) );
		if ( invoke.ReturnType != typeof( void ) ) body = Expression.Block( body, Expression.Default( invoke.ReturnType ) );
		return Expression.Lambda( type, body, ps ).Compile();
	}

	static void Callback( string name, object[] args )
	{
		Console.WriteLine( "callback " + name + "(" + string.Join( ", ", args.Select( a => Format( a, 0 ) ) ) + ")" );
	}

	static string Format( object v, int depth )
	{
		if ( v == null || v is UObject u && u == null ) return "null";
		if ( v is string s ) return "\"" + s + "\"";
		if ( v is bool b ) return b ? "true" : "false";
		if ( v is UObject o ) return o.name + " (" + o.GetType().Name + ")";
		if ( v is Array || v is ICollection ) return "[" + string.Join( ", ", ( (IEnumerable)v ).Cast<object>().Select( e => Format( e, depth + 1 ) ) ) + "]";
		if ( v is IFormattable f ) return f.ToString( null, CultureInfo.InvariantCulture );
		Type t = v.GetType();
		bool data = t.IsValueType || t.Assembly == s_Game && t.GetMethod( "ToString", Type.EmptyTypes ).DeclaringType == typeof( object );
		if ( depth > 1 || !data ) return v.ToString();
		// ゲームの素のデータと構造体は公開フィールドとプロパティを並べる
		string fields = string.Join( ", ", t.GetFields( BindingFlags.Public | BindingFlags.Instance ).Select( fi => fi.Name + "=" + Format( fi.GetValue( v ), depth + 1 ) )
			.Concat( t.GetProperties( BindingFlags.Public | BindingFlags.Instance ).Where( p => p.GetIndexParameters().Length == 0 ).Select( p => p.Name + "=" + Format( p.GetValue( v ), depth + 1 ) ) ) );
		return t.Name + ( fields == "" ? " {}" : " { " + fields + " }" );
	}

	// 画面: 有効なオブジェクトを字下げして、文字・絵・ボタンを添える
	static void Show( GameObject go, int depth )
	{
		string line = new string( ' ', depth * 2 ) + go.name;
		Text text = go.GetComponent( typeof( Text ) ) as Text;
		if ( text != null ) line += " \"" + ( text.text ?? "" ).Replace( "\n", "\\n" ) + "\"";
		Image image = go.GetComponent( typeof( Image ) ) as Image;
		if ( image != null && image.sprite != null ) line += " sprite=" + image.sprite.name;
		if ( image != null && image.color.a < 1f ) line += " alpha=" + image.color.a.ToString( "0.##", CultureInfo.InvariantCulture );
		Button button = go.GetComponent( typeof( Button ) ) as Button;
		if ( button != null ) line += button.interactable ? " [button interactable]" : " [button disabled]";
		Console.WriteLine( line );
		Transform t = go.transform;
		for ( int i = 0; i < t.childCount; i++ )
		{
			GameObject child = t.GetChild( i ).gameObject;
			if ( child.activeSelf ) Show( child, depth + 1 );
		}
	}
}
