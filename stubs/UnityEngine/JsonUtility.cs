// Stand-in for the game engine (UnityEngine): JsonUtility over serialized fields, parsed by System.Text.Json.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Text;
using System.Text.Encodings.Web;
using System.Text.Json;

namespace UnityEngine
{
	/// <summary>
	/// Reads and writes the fields the engine serializes: public or [SerializeField], not static,
	/// readonly or [NonSerialized]; of primitive, string, enum (as its number), [Serializable]
	/// class/struct, or a T[] / List&lt;T&gt; of those. Properties, dictionaries and references to
	/// engine objects are not serialized here.
	/// </summary>
	public static class JsonUtility
	{
		const int MaxDepth = 10;

		public static string ToJson(object obj) => ToJson(obj, false);

		public static string ToJson(object obj, bool prettyPrint)
		{
			if (obj == null)
			{
				return "";
			}
			using (MemoryStream stream = new MemoryStream())
			{
				using (Utf8JsonWriter writer = new Utf8JsonWriter(stream, new JsonWriterOptions { Indented = prettyPrint, Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping }))
				{
					WriteObject(writer, obj, 0);
				}
				return Encoding.UTF8.GetString(stream.ToArray());
			}
		}

		public static T FromJson<T>(string json) => (T)FromJson(json, typeof(T));

		public static object FromJson(string json, Type type)
		{
			if (string.IsNullOrEmpty(json))
			{
				return type.IsValueType ? Activator.CreateInstance(type) : null;
			}
			if (typeof(Object).IsAssignableFrom(type))
			{
				throw new ArgumentException("Cannot deserialize JSON to new instances of type '" + type.Name + ".'");
			}
			object result = Activator.CreateInstance(type, true);
			Overwrite(json, ref result);
			return result;
		}

		/// <summary>Sets the fields present in the JSON; every other field keeps its value.</summary>
		public static void FromJsonOverwrite(string json, object objectToOverwrite)
		{
			if (objectToOverwrite == null)
			{
				throw new ArgumentNullException(nameof(objectToOverwrite));
			}
			if (string.IsNullOrEmpty(json))
			{
				return;
			}
			Overwrite(json, ref objectToOverwrite);
		}

		static void Overwrite(string json, ref object target)
		{
			try
			{
				using (JsonDocument doc = JsonDocument.Parse(json))
				{
					if (doc.RootElement.ValueKind != JsonValueKind.Object)
					{
						throw new ArgumentException("JSON must represent an object type.");
					}
					target = ReadInto(doc.RootElement, target);
				}
			}
			catch (JsonException e)
			{
				throw new ArgumentException("JSON parse error: " + e.Message, e);
			}
		}

		#region Fields

		static readonly Dictionary<Type, FieldInfo[]> s_Fields = new Dictionary<Type, FieldInfo[]>();

		static FieldInfo[] SerializedFields(Type type)
		{
			if (s_Fields.TryGetValue(type, out FieldInfo[] cached))
			{
				return cached;
			}
			List<Type> chain = new List<Type>();
			for (Type t = type; t != null && t != typeof(object) && !IsEngineObjectClass(t); t = t.BaseType)
			{
				chain.Insert(0, t);
			}
			List<FieldInfo> fields = new List<FieldInfo>();
			foreach (Type t in chain)
			{
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (IsSerializedField(f) && IsSerializable(f.FieldType, true))
					{
						fields.Add(f);
					}
				}
			}
			return s_Fields[type] = fields.ToArray();
		}

		/// <summary>Public or [SerializeField], and not readonly or [NonSerialized] (its type decides the rest; Instantiate uses it too).</summary>
		internal static bool IsSerializedField(FieldInfo f) =>
			(f.IsPublic || f.IsDefined(typeof(SerializeField), false)) && !f.IsInitOnly && !f.IsDefined(typeof(NonSerializedAttribute), false);

		// The engine's own classes (Object, Component, MonoBehaviour ...) hold no serialized script fields.
		static bool IsEngineObjectClass(Type t) => t.Assembly == typeof(Object).Assembly && typeof(Object).IsAssignableFrom(t);

		/// <summary>The element type of a T[] (one dimension) or a List&lt;T&gt;, else null.</summary>
		internal static Type ElementType(Type type)
		{
			if (type.IsArray && type.GetArrayRank() == 1)
			{
				return type.GetElementType();
			}
			if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
			{
				return type.GetGenericArguments()[0];
			}
			return null;
		}

		static bool IsLeaf(Type type) => type.IsPrimitive || type.IsEnum || type == typeof(string);

		static bool IsSerializable(Type type, bool allowCollection)
		{
			if (IsLeaf(type))
			{
				return true;
			}
			// Fields that hold engine objects are dropped in this stub, whereas Unity's
			// JsonUtility writes such a reference as an object holding its instance ID.
			if (typeof(Object).IsAssignableFrom(type))
			{
				return false;
			}
			Type element = ElementType(type);
			if (element != null)
			{
				return allowCollection && IsSerializable(element, false);
			}
			// The framework's own [Serializable] types (dictionaries, DateTime ...) are not serialized by the engine.
			bool framework = type.Namespace != null && type.Namespace.StartsWith("System", StringComparison.Ordinal);
			return !type.IsAbstract && !type.IsGenericType && !framework && type.IsDefined(typeof(SerializableAttribute), false);
		}

		#endregion

		#region Writing

		static void WriteObject(Utf8JsonWriter writer, object obj, int depth)
		{
			writer.WriteStartObject();
			if (depth <= MaxDepth)
			{
				foreach (FieldInfo f in SerializedFields(obj.GetType()))
				{
					writer.WritePropertyName(f.Name);
					WriteValue(writer, f.FieldType, f.GetValue(obj), depth + 1);
				}
			}
			writer.WriteEndObject();
		}

		static void WriteValue(Utf8JsonWriter writer, Type type, object value, int depth)
		{
			if (type == typeof(string))
			{
				writer.WriteStringValue((string)value ?? "");
			}
			else if (type == typeof(bool))
			{
				writer.WriteBooleanValue((bool)value);
			}
			else if (type == typeof(float))
			{
				writer.WriteNumberValue((float)value);
			}
			else if (type == typeof(double))
			{
				writer.WriteNumberValue((double)value);
			}
			else if (type == typeof(ulong))
			{
				writer.WriteNumberValue((ulong)value);
			}
			else if (type.IsPrimitive || type.IsEnum)
			{
				writer.WriteNumberValue(Convert.ToInt64(value));
			}
			else if (ElementType(type) is Type element)
			{
				writer.WriteStartArray();
				if (value != null)
				{
					foreach (object item in (IEnumerable)value)
					{
						WriteValue(writer, element, item, depth);
					}
				}
				writer.WriteEndArray();
			}
			else
			{
				// The engine has no null for serialized classes: it writes a fresh instance.
				WriteObject(writer, value ?? Activator.CreateInstance(type, true), depth);
			}
		}

		#endregion

		#region Reading

		static object ReadInto(JsonElement element, object target)
		{
			Dictionary<string, FieldInfo> byName = new Dictionary<string, FieldInfo>();
			foreach (FieldInfo f in SerializedFields(target.GetType()))
			{
				byName[f.Name] = f;
			}
			foreach (JsonProperty property in element.EnumerateObject())
			{
				if (byName.TryGetValue(property.Name, out FieldInfo f) && TryRead(property.Value, f.FieldType, f.GetValue(target), out object value))
				{
					f.SetValue(target, value);
				}
			}
			return target;
		}

		static bool TryRead(JsonElement element, Type type, object existing, out object value)
		{
			value = null;
			switch (element.ValueKind)
			{
			case JsonValueKind.String when type == typeof(string):
				value = element.GetString();
				return true;
			case JsonValueKind.Null when type == typeof(string):
				value = "";
				return true;
			case JsonValueKind.True when type == typeof(bool):
			case JsonValueKind.False when type == typeof(bool):
				value = element.GetBoolean();
				return true;
			case JsonValueKind.Number when type == typeof(float) || type == typeof(double):
				value = Convert.ChangeType(element.GetDouble(), type);
				return true;
			case JsonValueKind.Number when type.IsEnum || (type.IsPrimitive && type != typeof(bool)):
				long number = element.TryGetInt64(out long whole) ? whole : (long)element.GetDouble();
				value = type.IsEnum ? Enum.ToObject(type, number) : Convert.ChangeType(number, type);
				return true;
			case JsonValueKind.Array when ElementType(type) != null:
				Type elementType = ElementType(type);
				IList list = (IList)Activator.CreateInstance(typeof(List<>).MakeGenericType(elementType));
				foreach (JsonElement item in element.EnumerateArray())
				{
					object fresh = elementType == typeof(string) ? "" : Activator.CreateInstance(elementType, true);
					list.Add(TryRead(item, elementType, fresh, out object read) ? read : fresh);
				}
				if (type.IsArray)
				{
					Array array = Array.CreateInstance(elementType, list.Count);
					list.CopyTo(array, 0);
					value = array;
				}
				else
				{
					value = list;
				}
				return true;
			case JsonValueKind.Object when !IsLeaf(type) && ElementType(type) == null:
				value = ReadInto(element, existing ?? Activator.CreateInstance(type, true));
				return true;
			default:
				return false;
			}
		}

		#endregion
	}
}
