// Stand-in for Sfs2X.Entities.Data.ISFSObject / SFSObject (SmartFoxServer 2X C# client API): a map of typed values.
// A Get unboxes what the Put stored, so reading a key as another type throws InvalidCastException as the real client
// does; a missing key reads as the type's default (0, false, null).
using System.Collections.Generic;

namespace Sfs2X.Entities.Data
{
	public interface ISFSObject
	{
		bool ContainsKey(string key);
		string[] GetKeys();
		bool GetBool(string key);
		byte GetByte(string key);
		short GetShort(string key);
		int GetInt(string key);
		long GetLong(string key);
		float GetFloat(string key);
		double GetDouble(string key);
		string GetUtfString(string key);
		bool[] GetBoolArray(string key);
		int[] GetIntArray(string key);
		long[] GetLongArray(string key);
		string[] GetUtfStringArray(string key);
		ISFSObject GetSFSObject(string key);
		void PutBool(string key, bool val);
		void PutByte(string key, byte val);
		void PutShort(string key, short val);
		void PutInt(string key, int val);
		void PutLong(string key, long val);
		void PutFloat(string key, float val);
		void PutDouble(string key, double val);
		void PutUtfString(string key, string val);
		void PutBoolArray(string key, bool[] val);
		void PutIntArray(string key, int[] val);
		void PutLongArray(string key, long[] val);
		void PutUtfStringArray(string key, string[] val);
		void PutSFSObject(string key, ISFSObject val);
	}

	public class SFSObject : ISFSObject
	{
		internal readonly Dictionary<string, object> data = new Dictionary<string, object>();

		T Get<T>(string key)
		{
			object val;
			return data.TryGetValue(key, out val) && val != null ? (T)val : default(T);
		}

		public bool ContainsKey(string key) { return data.ContainsKey(key); }
		public string[] GetKeys() { return new List<string>(data.Keys).ToArray(); }
		public bool GetBool(string key) { return Get<bool>(key); }
		public byte GetByte(string key) { return Get<byte>(key); }
		public short GetShort(string key) { return Get<short>(key); }
		public int GetInt(string key) { return Get<int>(key); }
		public long GetLong(string key) { return Get<long>(key); }
		public float GetFloat(string key) { return Get<float>(key); }
		public double GetDouble(string key) { return Get<double>(key); }
		public string GetUtfString(string key) { return Get<string>(key); }
		public bool[] GetBoolArray(string key) { return Get<bool[]>(key); }
		public int[] GetIntArray(string key) { return Get<int[]>(key); }
		public long[] GetLongArray(string key) { return Get<long[]>(key); }
		public string[] GetUtfStringArray(string key) { return Get<string[]>(key); }
		/// <summary>
		/// Returns the concrete SFSObject in this stub, while the real SFSObject returns
		/// ISFSObject; the explicit interface method below forwards to it.
		/// </summary>
		public SFSObject GetSFSObject(string key) { return Get<SFSObject>(key); }
		ISFSObject ISFSObject.GetSFSObject(string key) { return GetSFSObject(key); }
		public void PutBool(string key, bool val) { data[key] = val; }
		public void PutByte(string key, byte val) { data[key] = val; }
		public void PutShort(string key, short val) { data[key] = val; }
		public void PutInt(string key, int val) { data[key] = val; }
		public void PutLong(string key, long val) { data[key] = val; }
		public void PutFloat(string key, float val) { data[key] = val; }
		public void PutDouble(string key, double val) { data[key] = val; }
		public void PutUtfString(string key, string val) { data[key] = val; }
		public void PutBoolArray(string key, bool[] val) { data[key] = val; }
		public void PutIntArray(string key, int[] val) { data[key] = val; }
		public void PutLongArray(string key, long[] val) { data[key] = val; }
		public void PutUtfStringArray(string key, string[] val) { data[key] = val; }
		public void PutSFSObject(string key, ISFSObject val) { data[key] = val; }
	}
}
