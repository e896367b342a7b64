// Stand-in for Prime31's FacebookManager (Facebook plug-in for Android): the static events the game
// listens to. The stand-in raises them on the main thread, from Prime31.EventQueue.
using System;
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

	internal static void onSessionOpened()
	{
		if (sessionOpenedEvent != null)
			sessionOpenedEvent();
	}

	internal static void onDialogCompletedWithUrl(string url)
	{
		if (dialogCompletedWithUrlEvent != null)
			dialogCompletedWithUrlEvent(url);
	}

	internal static void onReauthorization(string error)
	{
		if (error == null && reauthorizationSucceededEvent != null)
			reauthorizationSucceededEvent();
		else if (error != null && reauthorizationFailedEvent != null)
			reauthorizationFailedEvent(error);
	}
}
