// Stand-in for Prime31's Facebook REST helper (Facebook : Prime31.P31RestKit, Prime31.Utils): a graph
// request for "me" answers on the next frame with the test identity. (The game fetches the friends lists
// itself, over WWW from graph.facebook.com, which GAME_HOSTS points at the server stand-in.)
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Prime31;

namespace Prime31
{
	public class P31RestKit
	{
	}

	public static class Utils
	{
		public static void logObject(object obj)
		{
			Debug.Log(describe(obj));
		}

		static string describe(object obj)
		{
			if (obj == null || obj is string)
				return obj == null ? "null" : (string)obj;
			List<string> parts = new List<string>();
			IDictionary dict = obj as IDictionary;
			if (dict != null)
			{
				foreach (DictionaryEntry e in dict)
					parts.Add(e.Key + ": " + describe(e.Value));
				return "{ " + string.Join(", ", parts.ToArray()) + " }";
			}
			IEnumerable list = obj as IEnumerable;
			if (list == null)
				return obj.ToString();
			foreach (object o in list)
				parts.Add(describe(o));
			return "[ " + string.Join(", ", parts.ToArray()) + " ]";
		}
	}
}

public class Facebook : P31RestKit
{
	static Facebook _instance;

	public static Facebook instance
	{
		get
		{
			if (_instance == null)
				_instance = new Facebook();
			return _instance;
		}
	}

	public void graphRequest(string graphPath, Action<string, object> completionHandler)
	{
		string error = null;
		object result = null;
		if (!FacebookAndroid.sessionOpen)
			error = "no open session";
		else if (graphPath == "me")
			result = FacebookAndroid.me();
		else
			error = "unknown graph path: " + graphPath;
		EventQueue.Post(delegate { completionHandler(error, result); });
	}
}
