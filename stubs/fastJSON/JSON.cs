// Stand-in of the fastJSON library: its static JSON facade, with the parsing and writing done by System.Text.Json.
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Text.Json;
using System.Text.Json.Serialization;
using System.Text.Json.Serialization.Metadata;

namespace fastJSON
{
	public static class JSON
	{
		static readonly JsonSerializerOptions s_Default = CreateOptions(null);

		/// <summary>Writes the public fields and the public read/write properties of obj.</summary>
		public static string ToJSON(object obj)
		{
			return ToJSON(obj, null);
		}

		public static string ToJSON(object obj, JSONParameters param)
		{
			if (obj == null)
				return "null";
			// Of JSONParameters only IgnoreAttributes is read in this stub; its other settings
			// change nothing.
			JsonSerializerOptions options = (param == null || param.IgnoreAttributes.Count == 0) ? s_Default : CreateOptions(param.IgnoreAttributes);
			// No type metadata is written here, whereas fastJSON by default adds $types and $type
			// entries, so an untyped ToObject of this output gives back a dictionary and not the
			// original class.
			return JsonSerializer.Serialize(obj, obj.GetType(), options);
		}

		/// <summary>Parses json into Dictionary&lt;string, object&gt;, List&lt;object&gt;, string, long, double, bool or null.</summary>
		public static object Parse(string json)
		{
			return JsonSerializer.Deserialize<object>(json, s_Default);
		}

		/// <summary>Without a type, an array comes back as object[] and an object as a dictionary.</summary>
		public static object ToObject(string json)
		{
			object value = Parse(json);
			List<object> list = value as List<object>;
			return list != null ? list.ToArray() : value;
		}

		public static object ToObject(string json, Type type)
		{
			if (type == null)
				return ToObject(json);
			return JsonSerializer.Deserialize(json, type, s_Default);
		}

		public static T ToObject<T>(string json)
		{
			return (T)ToObject(json, typeof(T));
		}

		static JsonSerializerOptions CreateOptions(List<Type> ignoreAttributes)
		{
			Type[] ignored = ignoreAttributes == null ? new Type[0] : ignoreAttributes.ToArray();
			JsonSerializerOptions options = new JsonSerializerOptions
			{
				IncludeFields = true,
				NumberHandling = JsonNumberHandling.AllowReadingFromString | JsonNumberHandling.AllowNamedFloatingPointLiterals,
				ReadCommentHandling = JsonCommentHandling.Skip,
				AllowTrailingCommas = true,
				ReferenceHandler = ReferenceHandler.IgnoreCycles,
				TypeInfoResolver = new DefaultJsonTypeInfoResolver { Modifiers = { info => KeepDataMembers(info, ignored) } },
			};
			options.Converters.Add(new JsonStringEnumConverter());
			options.Converters.Add(new PlainObjectConverter());
			return options;
		}

		/// <summary>Keeps fields and read/write properties, drops those carrying an ignored attribute.</summary>
		static void KeepDataMembers(JsonTypeInfo info, Type[] ignored)
		{
			if (info.Kind != JsonTypeInfoKind.Object)
				return;
			for (int i = info.Properties.Count - 1; i >= 0; --i)
			{
				MemberInfo member = info.Properties[i].AttributeProvider as MemberInfo;
				bool drop = false;
				PropertyInfo propertyInfo = member as PropertyInfo;
				if (propertyInfo != null && (propertyInfo.GetSetMethod() == null || propertyInfo.GetGetMethod() == null || propertyInfo.GetIndexParameters().Length > 0))
					drop = true;
				for (int k = 0; !drop && member != null && k < ignored.Length; ++k)
				{
					if (member.IsDefined(ignored[k], true))
						drop = true;
				}
				if (drop)
					info.Properties.RemoveAt(i);
			}
		}

		/// <summary>Reads untyped JSON as dictionaries, lists and primitives; writes a value as its runtime type.</summary>
		sealed class PlainObjectConverter : JsonConverter<object>
		{
			public override object Read(ref Utf8JsonReader reader, Type typeToConvert, JsonSerializerOptions options)
			{
				switch (reader.TokenType)
				{
					case JsonTokenType.StartObject:
						Dictionary<string, object> dic = new Dictionary<string, object>();
						while (reader.Read() && reader.TokenType != JsonTokenType.EndObject)
						{
							string key = reader.GetString();
							reader.Read();
							dic[key] = Read(ref reader, typeof(object), options);
						}
						return dic;
					case JsonTokenType.StartArray:
						List<object> list = new List<object>();
						while (reader.Read() && reader.TokenType != JsonTokenType.EndArray)
							list.Add(Read(ref reader, typeof(object), options));
						return list;
					case JsonTokenType.String:
						return reader.GetString();
					case JsonTokenType.Number:
						long l;
						if (reader.TryGetInt64(out l))
							return l;
						return reader.GetDouble();
					case JsonTokenType.True:
						return true;
					case JsonTokenType.False:
						return false;
					default:
						return null;
				}
			}

			public override void Write(Utf8JsonWriter writer, object value, JsonSerializerOptions options)
			{
				if (value == null)
				{
					writer.WriteNullValue();
					return;
				}
				Type type = value.GetType();
				if (type == typeof(object))
				{
					writer.WriteStartObject();
					writer.WriteEndObject();
					return;
				}
				JsonSerializer.Serialize(writer, value, type, options);
			}
		}
	}
}
