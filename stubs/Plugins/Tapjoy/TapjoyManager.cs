// Stand-in for the game's Tapjoy wrapper (analytics events): each event is printed.
using System.Linq;
using UnityEngine;

/// <summary>
/// Nothing reaches Tapjoy: each call only prints its non-empty arguments to the log.
/// </summary>
public class TapjoyManager : MonoBehaviour
{
	public void Tracking( string category, string name, long value )
	{
		Print( category, name, value );
	}

	public void Tracking( string category, string name, string parameter1, string parameter2, long value )
	{
		Print( category, name, parameter1, parameter2, value );
	}

	public void Tracking( string category, string name, string parameter1, string parameter2 = null,
		string value1Name = null, long value1 = 0, string value2Name = null, long value2 = 0, string value3Name = null, long value3 = 0 )
	{
		Print( category, name, parameter1, parameter2, Value( value1Name, value1 ), Value( value2Name, value2 ), Value( value3Name, value3 ) );
	}

	static string Value( string name, long value )
	{
		return name == null ? null : name + "=" + value;
	}

	// 空の引数は出さない
	static void Print( params object[] args )
	{
		Debug.Log( "Tapjoy: " + string.Join( " ", args.Where( a => a != null && a.ToString() != "" ) ) );
	}
}
