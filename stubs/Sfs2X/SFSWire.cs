// Stand-in for the SmartFox 2X wire protocol, shared by the client stand-in and the server stand-in (stubs/GameServer):
// one message per line, each an SFSObject written as JSON in which every value keeps its type,
// e.g. {"k":{"t":"int","v":3},"o":{"t":"obj","v":{...}},"a":{"t":"long[]","v":[1,2]}}.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Text.Json;
using Sfs2X.Entities.Data;

namespace Sfs2X.Protocol
{
	public static class SFSWire
	{
		static readonly Dictionary<string, Type> types = new Dictionary<string, Type> {
			{ "bool", typeof(bool) }, { "byte", typeof(byte) }, { "short", typeof(short) }, { "int", typeof(int) },
			{ "long", typeof(long) }, { "float", typeof(float) }, { "double", typeof(double) }, { "utf", typeof(string) },
			{ "bool[]", typeof(bool[]) }, { "int[]", typeof(int[]) }, { "long[]", typeof(long[]) }, { "utf[]", typeof(string[]) },
			{ "obj", typeof(SFSObject) },
		};
		static readonly Dictionary<Type, string> names = new Dictionary<Type, string>();

		static SFSWire()
		{
			foreach (KeyValuePair<string, Type> t in types) names[t.Value] = t.Key;
		}

		public static string Encode(ISFSObject obj)
		{
			MemoryStream buffer = new MemoryStream();
			using (Utf8JsonWriter w = new Utf8JsonWriter(buffer)) WriteObject(w, (SFSObject)obj);
			return Encoding.UTF8.GetString(buffer.ToArray());
		}

		public static SFSObject Decode(string json)
		{
			using (JsonDocument doc = JsonDocument.Parse(json)) return ReadObject(doc.RootElement);
		}

		static void WriteObject(Utf8JsonWriter w, SFSObject obj)
		{
			w.WriteStartObject();
			foreach (KeyValuePair<string, object> kv in obj.data)
			{
				w.WriteStartObject(kv.Key);
				w.WriteString("t", kv.Value == null ? "null" : names[kv.Value.GetType()]);
				w.WritePropertyName("v");
				WriteValue(w, kv.Value);
				w.WriteEndObject();
			}
			w.WriteEndObject();
		}

		static void WriteValue(Utf8JsonWriter w, object val)
		{
			if (val is SFSObject)
				WriteObject(w, (SFSObject)val);
			else if (val is Array)
			{
				w.WriteStartArray();
				foreach (object e in (Array)val) WriteValue(w, e);
				w.WriteEndArray();
			}
			else
				JsonSerializer.Serialize(w, val, val == null ? typeof(object) : val.GetType());
		}

		static SFSObject ReadObject(JsonElement e)
		{
			SFSObject obj = new SFSObject();
			foreach (JsonProperty p in e.EnumerateObject())
				obj.data[p.Name] = ReadValue(p.Value.GetProperty("v"), p.Value.GetProperty("t").GetString());
			return obj;
		}

		static object ReadValue(JsonElement e, string type)
		{
			if (e.ValueKind == JsonValueKind.Null) return null;
			if (type == "obj") return ReadObject(e);
			Type t = types[type];
			if (!t.IsArray) return e.Deserialize(t);
			Array arr = Array.CreateInstance(t.GetElementType(), e.GetArrayLength());
			int i = 0;
			foreach (JsonElement item in e.EnumerateArray()) arr.SetValue(ReadValue(item, type.Substring(0, type.Length - 2)), i++);
			return arr;
		}
	}
}
