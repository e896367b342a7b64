// Stand-in for Prime31's FacebookManager (Facebook plug-in for Android): the static events the game
// listens to. The stand-in raises them on the main thread, from Prime31.EventQueue.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class FacebookManager : MonoBehaviour
{
	public static event Action preLoginSucceededEvent;
	public static event Action sessionOpenedEvent;
	public static event Action<string> loginFailedEvent;
	public static event Action<string> dialogCompletedWithUrlEvent;
	public static event Action<string> dialogFailedEvent;
	public static event Action<object> graphRequestCompletedEvent;
	public static event Action<string> graphRequestFailedEvent;
	public static event Action<object> restRequestCompletedEvent;
	public static event Action<string> restRequestFailedEvent;
	public static event Action<bool> facebookComposerCompletedEvent;
	public static event Action reauthorizationSucceededEvent;
	public static event Action<string> reauthorizationFailedEvent;

	// A handler whose object is gone is skipped: one left by an earlier start of the game in this process,
	// whose objects were dropped without OnDestroy.
	static IEnumerable<T> live<T>(T handlers) where T : Delegate
	{
		if (handlers == null)
			return new T[0];
		return handlers.GetInvocationList().Where(d => !(d.Target is UnityEngine.Object) || (UnityEngine.Object)d.Target != null).Cast<T>();
	}

	internal static void onSessionOpened()
	{
		foreach (Action h in live(sessionOpenedEvent))
			h();
	}

	internal static void onLoginFailed(string error)
	{
		foreach (Action<string> h in live(loginFailedEvent))
			h(error);
	}

	internal static void onDialogCompletedWithUrl(string url)
	{
		foreach (Action<string> h in live(dialogCompletedWithUrlEvent))
			h(url);
	}

	internal static void onReauthorization(string error)
	{
		if (error == null)
			foreach (Action h in live(reauthorizationSucceededEvent))
				h();
		else
			foreach (Action<string> h in live(reauthorizationFailedEvent))
				h(error);
	}
}
