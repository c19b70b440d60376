/*
 * A thin wrapper that turns a JSON string into T with JsonFx's JsonReader.
 */
using JsonFx.Json;

public static class JsonUtil
{
	// JSON文字列から変換
	public static T GetDeserialize<T>( string json )
	{
		return JsonReader.Deserialize<T>( json );
	}
}
