// Stand-in for Prime31's Facebook plug-in for Android (FacebookAndroid, FacebookSessionDefaultAudience):
// a sign-in stand-in. Login opens a session, on the next frame, for the test identity of the settings
// FB_TEST_ID / FB_TEST_NAME / FB_TEST_EMAIL, or, when FB_TEST_REFUSE is set, fails as a login the user
// cancelled; dialogs succeed and print what they would send.
using System;
using System.Collections.Generic;
using UnityEngine;
using Prime31;

public enum FacebookSessionDefaultAudience
{
	NONE,
	ONLY_ME,
	FRIENDS,
	EVERYONE
}

public class FacebookAndroid
{
	internal static bool sessionOpen;
	static int dialogs;

	internal static string setting(string name, string fallback)
	{
		string value = Environment.GetEnvironmentVariable(name);
		return string.IsNullOrEmpty(value) ? fallback : value;
	}

	internal static Dictionary<string, object> me()
	{
		string name = setting("FB_TEST_NAME", "Test User");
		Dictionary<string, object> result = new Dictionary<string, object>();
		result["id"] = setting("FB_TEST_ID", "100000000000001");
		result["name"] = name;
		result["first_name"] = name.Split(' ')[0];
		result["email"] = setting("FB_TEST_EMAIL", "test.user@example.com");
		return result;
	}

	/// <summary>
	/// init does nothing in this stub, while the plug-in starts the Facebook SDK on the Java side.
	/// </summary>
	public static void init(bool enableFrictionlessRequests)
	{
	}

	/// <summary>
	/// The permissions are ignored here; the plug-in asks Facebook for them during login.
	/// </summary>
	public static void loginWithReadPermissions(string[] permissions)
	{
		bool refuse = setting("FB_TEST_REFUSE", null) != null;
		EventQueue.Post(delegate
		{
			sessionOpen = !refuse;
			if (refuse)
				FacebookManager.onLoginFailed("the user cancelled the login");
			else
				FacebookManager.onSessionOpened();
		});
	}

	public static bool isSessionValid()
	{
		return sessionOpen;
	}

	/// <summary>
	/// The token is made up from the test id, not issued by Facebook.
	/// </summary>
	public static string getAccessToken()
	{
		return sessionOpen ? "token-" + me()["id"] : string.Empty;
	}

	public static void logout()
	{
		sessionOpen = false;
	}

	public static void reauthorizeWithPublishPermissions(string[] permissions, FacebookSessionDefaultAudience defaultAudience)
	{
		bool open = sessionOpen;
		EventQueue.Post(delegate { FacebookManager.onReauthorization(open ? null : "no open session"); });
	}

	public static void showDialog(string dialogType, Dictionary<string, string> parameters)
	{
		List<string> sent = new List<string>();
		foreach (KeyValuePair<string, string> p in parameters)
			sent.Add(p.Key + "=" + p.Value);
		Debug.Log("Facebook dialog " + dialogType + ": " + string.Join(", ", sent.ToArray()));

		dialogs++;
		string url = "fbconnect://success?post_id=" + me()["id"] + "_" + dialogs;
		if (dialogType == "apprequests")
		{
			url = "fbconnect://success?request=" + dialogs;
			string to;
			if (parameters.TryGetValue("to", out to))
			{
				string[] ids = to.Split(',');
				for (int i = 0; i < ids.Length; i++)
					url += "&to%5B" + i + "%5D=" + ids[i];
			}
		}
		EventQueue.Post(delegate { FacebookManager.onDialogCompletedWithUrl(url); });
	}
}
