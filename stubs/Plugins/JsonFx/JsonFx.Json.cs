// Stand-in for JsonFx.Json (JSON reader/writer): hands on to Newtonsoft.Json, public fields only, readonly fields read too.
using System;
using System.Collections.Generic;
using System.Reflection;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;

namespace JsonFx.Json
{
	// 公開フィールドだけ、readonly も書き込む
	internal class FieldContractResolver : DefaultContractResolver
	{
		public static readonly JsonSerializerSettings Settings = new JsonSerializerSettings { ContractResolver = new FieldContractResolver() };

		protected override List<MemberInfo> GetSerializableMembers( Type objectType )
		{
			// Only public instance fields are listed, so public properties are skipped, which
			// JsonFx itself reads and writes.
			return new List<MemberInfo>( objectType.GetFields( BindingFlags.Public | BindingFlags.Instance ) );
		}

		protected override JsonProperty CreateProperty( MemberInfo member, MemberSerialization memberSerialization )
		{
			JsonProperty property = base.CreateProperty( member, memberSerialization );
			property.Writable = true;
			property.ValueProvider = new ReflectionValueProvider( member );
			return property;
		}
	}

	public class JsonReader
	{
		public static T Deserialize<T>( string value )
		{
			return Newtonsoft.Json.JsonConvert.DeserializeObject<T>( value, FieldContractResolver.Settings );
		}
	}

	public class JsonWriter
	{
		public static string Serialize( object value )
		{
			return Newtonsoft.Json.JsonConvert.SerializeObject( value, FieldContractResolver.Settings );
		}
	}
}
