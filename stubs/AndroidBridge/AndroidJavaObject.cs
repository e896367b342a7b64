// Stand-in for Unity's Android bridge (UnityEngine.AndroidJavaObject, AndroidJavaClass): a device
// whose installed apps are the packages the setting ANDROID_APPS lists (comma-separated; none by default,
// so no Kakao apps). IsAppInstalled answers from it, the current activity is an object, and every other
// call is printed.
using System;

namespace UnityEngine
{
	public class AndroidJavaObject : IDisposable
	{
		string className;

		public AndroidJavaObject(string className, params object[] args)
		{
			this.className = className;
		}

		public ReturnType CallStatic<ReturnType>(string methodName, params object[] args)
		{
			if (methodName == "IsAppInstalled")
				return (ReturnType)(object)(Array.IndexOf((Environment.GetEnvironmentVariable("ANDROID_APPS") ?? "").Split(','), args[1]) >= 0);
			CallStatic(methodName, args);
			return default(ReturnType);
		}

		public void CallStatic(string methodName, params object[] args)
		{
			Debug.Log("Android " + className + "." + methodName + "(" + string.Join(", ", Array.ConvertAll(args, a => a == null ? "null" : a.ToString())) + ")");
		}

		public FieldType GetStatic<FieldType>(string fieldName)
		{
			if (fieldName == "currentActivity")
				return (FieldType)(object)new AndroidJavaObject("android.app.Activity");
			Debug.Log("Android " + className + "." + fieldName);
			return default(FieldType);
		}

		public override string ToString()
		{
			return className;
		}

		public void Dispose()
		{
		}
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) : base(className)
		{
		}
	}
}
