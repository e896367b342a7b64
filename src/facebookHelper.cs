/*
 * Wraps the Android Facebook plugin for the game: it logs the player in, loads the player's own
 * profile and friend lists, opens feed and request dialogs, downloads friend pictures, and reports
 * some results to the SmartFox server. A single instance, set in Awake, receives the plugin events
 * and tracks login progress in the integer state, which graphMeHandler raises to 10 once the
 * profile is loaded. Share and invite calls made before that point set a pending flag and start
 * login, and Update opens the matching dialog once state reaches 10. Picture downloads run one at
 * a time from queues, and their results land in parallel id and texture lists that other scenes
 * read by index. The class also holds number, time and card-text formatting helpers.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using Sfs2X.Entities.Data;

public class facebookHelper : MonoBehaviour
{
    /// <summary>
    /// Assigned in Awake and set back to null in OnDestroy, so callers must check it for null once
    /// this object is gone.
    /// </summary>
    public static facebookHelper instance;
    /// <summary>
    /// Friend ids still waiting for a battle invite dialog; sendInviteBattleNumerator consumes the
    /// head each time and dialogCompletedEvent starts the next one.
    /// </summary>
    private List<string> IDInviteBattle = new List<string>();

    /// <summary>
    /// Profile returned by the "me" Graph request; the feed coroutines read its "id" and "name"
    /// keys, so it must be filled before they run.
    /// </summary>
    public IDictionary graphMe;

    /// <summary>
    /// Target of the last banana request dialog; it is non-empty only between
    /// sendBananaRequestNumerator and the next dialog completion, which reports a successful post
    /// to the server and then clears it.
    /// </summary>
    private string successPostBananaRequestToThisUser = string.Empty;

	/// <summary>
	/// Login progress: 0 after Start, 5 while logging in, -5 on failure, 10 once the profile is
	/// loaded and 20 after publish reauthorization succeeds; every deferred action waits for a
	/// value of at least 10.
	/// </summary>
	public int state;

	/// <summary>
	/// Each has* flag marks an action requested before login finished; Update performs it once
	/// state is 10 or more and then clears the flag.
	/// </summary>
	private bool hasMessage;
    /// <summary>
    /// Set by inviteFriends so that the next dialog completion is parsed as an app request result;
    /// cleared there and by ReArrangeInvitedFriend.
    /// </summary>
    private bool hasInvited;
    private bool hasInviteBattlePlayer;
    /// <summary>
    /// Set after a battle invite dialog is shown, so that dialogCompletedEvent can open the dialog
    /// for the next queued id.
    /// </summary>
    private bool successInviteBattlePlayer;

    private string strShareMonkeyCard;
    private bool hasShareMonkeyCard;

    private string shareRankUp = string.Empty;
    private bool hasShareRankUp;

	private bool hasFeed;
	private string targetFeed;

	/// <summary>
	/// Access token, filled by CallFromMainMenu or getTokenString; both friend coroutines poll
	/// until it is non-empty.
	/// </summary>
	public string tokenFB = string.Empty;
	/// <summary>
	/// Player's own Facebook id, copied from graphMe the first time a friend coroutine needs it.
	/// </summary>
	public string idUserFB = string.Empty;

    /// <summary>
    /// Friend ids and names parsed from the latest invitable-friends response, paired by index
    /// until they are filtered into the invite lists.
    /// </summary>
    private List<string> tempFriendId = new List<string>();
    private List<string> tempFriendName = new List<string>();

    /// <summary>
    /// Invitable friends shown by the invite scene; the two lists stay parallel, so every removal
    /// must hit the same index in both.
    /// </summary>
    public List<string> inviteFriendId = new List<string>();
    public List<string> inviteFriendName = new List<string>();

    /// <summary>
    /// Leaderboard picture cache: ids wait in the queue, and each finished download appends the id
    /// to alreadyDownloadLeaderboardID and its texture to PhotoLeaderboardID at the same index.
    /// </summary>
    public List<string> QueueLeaderboardID = new List<string>();
	public List<Texture> PhotoLeaderboardID = new List<Texture>();
	public List<string> alreadyDownloadLeaderboardID = new List<string>();

    /// <summary>
    /// Invite-scene picture cache, built the same way as the leaderboard one, with the same index
    /// pairing between ids and photos.
    /// </summary>
    public List<string> QueueInviteID = new List<string>();
    public List<Texture> PhotoInviteID = new List<Texture>();
    public List<string> alreadyDownloadInviteID = new List<string>();

    /// <summary>
    /// True while an invite picture download chain is running, so that AddInviteFBIDToQueue does
    /// not start a second one.
    /// </summary>
    private bool udCallCorotine = false;
    public Texture defaultTexture;

    /// <summary>
    /// Set false when CallFromMainMenu restarts the lookup and set true when
    /// GetFriendWhoInstalledApp finishes, whether the request failed or not.
    /// </summary>
    public bool hasGetFriendWhoInstalledApp = false;
    public List<string> IDFriendInstalledGame = new List<string>();

	void Awake()
	{
		// Assigned in Awake, so other components can already reach the helper from their own
		// Start.
		instance = this;
	}

	void Start()
	{
        // Clears any profile entries still present before listening for a new login.
        if (graphMe != null)
            graphMe.Clear();

		// Every subscription made here is matched by a removal in OnDestroy except
		// preLoginSucceededEvent; the handlers move state and drive the pending dialogs.
		FacebookManager.sessionOpenedEvent += sessionOpenedEvent;
		FacebookManager.loginFailedEvent += loginFailedEvent;
		FacebookManager.preLoginSucceededEvent += preLoginSucceededEvent;

		FacebookManager.dialogCompletedWithUrlEvent += dialogCompletedEvent;
		FacebookManager.dialogFailedEvent += dialogFailedEvent;

		FacebookManager.graphRequestCompletedEvent += graphRequestCompletedEvent;
        FacebookManager.graphRequestFailedEvent += facebookCustomRequestFailed;

        FacebookManager.restRequestCompletedEvent += restRequestCompletedEvent;
        FacebookManager.restRequestFailedEvent += restRequestFailedEvent;

        FacebookManager.facebookComposerCompletedEvent += facebookComposerCompletedEvent;

		FacebookManager.reauthorizationFailedEvent += reauthorizationFailedEvent;
		FacebookManager.reauthorizationSucceededEvent += reauthorizationSucceededEvent;
        hasMessage = false;
        hasInvited = false;
        hasInviteBattlePlayer = false;
        successInviteBattlePlayer = false;
        IDInviteBattle.Clear();
        strShareMonkeyCard = string.Empty;
        hasShareMonkeyCard = false;
        shareRankUp = string.Empty;
        hasShareRankUp = false;

        // Initialises the plugin, then resets state to 0, which keeps every deferred share waiting
        // until a login completes.
        initialzeFacebook();
        state = 0;
	}

	void OnDestroy()
	{
		FacebookManager.sessionOpenedEvent -= sessionOpenedEvent;
		FacebookManager.loginFailedEvent -= loginFailedEvent;

		FacebookManager.dialogCompletedWithUrlEvent -= dialogCompletedEvent;
		FacebookManager.dialogFailedEvent -= dialogFailedEvent;

		FacebookManager.graphRequestCompletedEvent -= graphRequestCompletedEvent;
        FacebookManager.graphRequestFailedEvent -= facebookCustomRequestFailed;

        FacebookManager.restRequestCompletedEvent -= restRequestCompletedEvent;
        FacebookManager.restRequestFailedEvent -= restRequestFailedEvent;

        FacebookManager.facebookComposerCompletedEvent -= facebookComposerCompletedEvent;

		FacebookManager.reauthorizationFailedEvent -= reauthorizationFailedEvent;
		FacebookManager.reauthorizationSucceededEvent -= reauthorizationSucceededEvent;

		instance = null;
	}

	void initialzeFacebook()
	{
		bool enableFrictionlessRequests = true;
		FacebookAndroid.init(enableFrictionlessRequests);
	}

	/// <summary>
	/// When loginSatus is 0, always logs in asking for the "email" read permission; otherwise logs
	/// in only if the session is invalid, and with a valid session requests the profile directly.
	/// In every case state becomes 5 until graphMeHandler or loginFailedEvent moves it.
	/// </summary>
	public void loginFacebook()
	{
        if (LocalData1ToSky.instance.loginSatus == 0)
        {
            FacebookAndroid.loginWithReadPermissions(new string[] { "email" });
        }
        else
        {
            if (!FacebookAndroid.isSessionValid())
                FacebookAndroid.loginWithReadPermissions(new string[] { "email" });
            else
                Facebook.instance.graphRequest("me", graphMeHandler);
        }

        state = 5;
	}

	public void logoutFacebook()
	{
		FacebookAndroid.logout();
	}

	void preLoginSucceededEvent()
	{
	}

	/// <summary>
	/// Session is open: fetching the profile lets graphMeHandler set state to 10, which releases
	/// the pending actions in Update.
	/// </summary>
	void sessionOpenedEvent()
	{
		state = 5;
        Facebook.instance.graphRequest("me", graphMeHandler);
	}

	void loginFailedEvent(string error)
	{
		// A value of -5 keeps Update from running any pending share; a later loginFacebook call
		// sets state to 5 again.
		state = -5;
        Debug.Log("Facebook login failed: " + error);
	}

    /// <summary>
    /// Handles every dialog completion; which branches act depends on the flags set by the method
    /// that opened the dialog, and more than one branch can act on the same URL.
    /// </summary>
    void dialogCompletedEvent(string url)
    {
        if (hasInvited)
        {
            // The prefix makes sure index 0 of the split holds only the text before the first
            // "to%", which the loop skips. For "...?request=9&to%5B0%5D=111&to%5B1%5D=222" the
            // segments after index 0 are "5B0%5D=111&" and "5B1%5D=222".
            string strTest = "coba" + url;
            string[] splitString = System.Text.RegularExpressions.Regex.Split(strTest, "to%");
            int LengthSplit = splitString.Length;
            string[] tempIDFriend = new string[3];
            string finalIDFriendInvite = string.Empty;

            for (int i = 1; i < LengthSplit; i++)
            {
                tempIDFriend = null;

                // Field 1 of the "=" split is the value after the recipient key, e.g. "111&" or,
                // when a request parameter follows, "111&request".
                tempIDFriend = System.Text.RegularExpressions.Regex.Split(splitString[i], "=");

                strTest = tempIDFriend[1].Replace("&", string.Empty);

                // Removing "&" and then "request" turns both "111&" and "111&request" into the
                // bare id "111".
                strTest = strTest.Replace("request", string.Empty);

                finalIDFriendInvite = finalIDFriendInvite + strTest + ",";
            }

            // Nothing is sent when no recipient was parsed, e.g. for a URL with no "to%" in it.
            if (finalIDFriendInvite.Length > 0)
            {
                // Drops the trailing comma, so "111,222," becomes "111,222".
                finalIDFriendInvite = finalIDFriendInvite.Substring(0, finalIDFriendInvite.Length - 1);

                SFSObject temp = new SFSObject();
                temp.PutUtfString("1", "480");
                temp.PutUtfString("481", finalIDFriendInvite);
                // Reports all invited ids to the server in one extension request, with the
                // comma-separated list under key "481".
                SmartFoxManager.instance.smartFox.Send(new Sfs2X.Requests.ExtensionRequest("1", temp));
            }

            hasInvited = false;
        }
        if (!string.IsNullOrEmpty(successPostBananaRequestToThisUser))
        {
            // A banana post counts as sent only when the returned URL carries post_id; the target
            // is cleared either way, so a later dialog is not taken for this one.
            if (url.Contains("post_id"))
            {
                SFSObject temp = new SFSObject();
                temp.PutUtfString("1", "632");

                temp.PutUtfString("481", successPostBananaRequestToThisUser);

                SmartFoxManager.instance.smartFox.Send(new Sfs2X.Requests.ExtensionRequest("1", temp));
            }

            successPostBananaRequestToThisUser = string.Empty;
        }

        // Chains battle invites: each completed dialog opens the next one until IDInviteBattle is
        // empty, so a list [A, B, C] gives three dialogs in turn.
        if (successInviteBattlePlayer)
        {
            if (IDInviteBattle.Count > 0)
                StartCoroutine("sendInviteBattleNumerator");

            successInviteBattlePlayer = false;
        }
    }

	void dialogFailedEvent(string error)
	{
		Debug.Log("dialogFailedEvent: " + error);
	}

    void facebokDialogCompleted()
    {
    }

	void graphRequestCompletedEvent(object obj)
	{
	}

	void facebookCustomRequestFailed(string error)
	{
        Debug.Log("facebookCustomRequestFailed failed: " + error);
	}

	void restRequestCompletedEvent(object obj)
	{
		Debug.Log("state = " + state + " restRequestCompletedEvent");
	}

	void restRequestFailedEvent(string error)
	{
        Debug.Log("restRequestFailedEvent failed: " + error);
	}

	void facebookComposerCompletedEvent(bool didSucceed)
	{
		Debug.Log("state = " + state + " facebookComposerCompletedEvent did succeed: " + didSucceed);
	}

	void reauthorizationSucceededEvent()
	{
		// 20 still passes every state >= 10 check, so deferred shares keep running after
		// reauthorization.
		state = 20;
		Debug.Log("state = " + state + " reauthorizationSucceededEvent");
	}

	void reauthorizationFailedEvent(string error)
	{
        Debug.Log("reauthorizationFailedEvent: " + error);
	}

	/// <summary>
	/// Logs the error when there is one, otherwise dumps the result object.
	/// </summary>
	void completionHandler(string error, object result)
	{
		if (error != null)
		{
            Debug.LogError(error);
		}
		else
		{
			Prime31.Utils.logObject(result);
		}
	}

	/// <summary>
	/// Result of the "me" Graph request: on error state drops to -5; on success the profile is
	/// stored and state becomes 10.
	/// </summary>
	void graphMeHandler(string error, object result)
	{
		if (error != null)
		{
			state = -5;
            Debug.LogError(error);
		}
		else
		{
            // Stored before state becomes 10, so coroutines released by Update can already read
            // "id" and "name".
            graphMe = (IDictionary)result;
            state = 10;

            // Only when a guest account is being moved to Facebook: sends the Facebook id, first
            // name and email to the server once, then clears the flag.
            if (GlobalDefine.Instance.FROM_GUEST_TO_FB)
            {
                SFSObject temp = new SFSObject();
                temp.PutUtfString("1", "560");

                temp.PutUtfString("561", graphMe["id"].ToString());

                string ftName = string.Empty;
                // Falls back to the first word of "name" when "first_name" is absent, e.g. "Ann
                // Lee" gives "Ann".
                if (graphMe.Contains("first_name"))
                    ftName = graphMe["first_name"].ToString();
                else
                {
                    string[] splitName = graphMe["name"].ToString().Split(' ');
                    ftName = splitName[0];
                }

                temp.PutUtfString("562", ftName);

                string emailFB = string.Empty;
                // "-" is sent when the profile has no email entry.
                if (graphMe.Contains("email"))
                    emailFB = graphMe["email"].ToString();
                else
                    emailFB = "-";

                temp.PutUtfString("664", emailFB);

                SmartFoxManager.instance.smartFox.Send(new Sfs2X.Requests.ExtensionRequest("1", temp));

                GlobalDefine.Instance.FROM_GUEST_TO_FB = false;
            }
		}
	}

	public void CallFromMainMenu()
	{
        // The token is read first, because both coroutines poll tokenFB before doing anything
        // else.
        tokenFB = getSession();
        hasGetFriendWhoInstalledApp = false;
        StartCoroutine(GetFriendWhoInstalledApp());
        StartCoroutine(GetFriendToInvite());
	}

    public void CallFromInviteFriendScene()
    {
        // Reuses the tokenFB already stored; if it is still empty the coroutine waits for it.
        StartCoroutine(GetFriendToInvite());
    }

    /// <summary>
    /// Removes friends from the invite lists according to the command: "629" drops every id in
    /// invitedFriend, "550" drops every leaderboard friend id; any other value changes nothing.
    /// </summary>
    public void FilterInviteFriend(string commandList)
    {
        switch (commandList)
        {
            case "629":
                // temp follows the shrinking list length; breaking after the first match is enough
                // because CheckInviteFriendArrayBeforeAdd keeps the ids unique.
                int temp = inviteFriendId.Count;
                int LengthLoop = LocalData1ToSky.instance.invitedFriend.Count;
                for (int i = 0; i < LengthLoop; i++)
                {
                    for (int j = 0; j < temp; j++)
                    {
                        if (LocalData1ToSky.instance.invitedFriend[i] == inviteFriendId[j])
                        {
                            inviteFriendName.RemoveAt(j);
                            inviteFriendId.RemoveAt(j);
                            temp = inviteFriendId.Count;
                            break;
                        }
                    }
                }
                if (inviteFriendScene.instance != null)
                    inviteFriendScene.instance.ReArrangeFriendList();
                break;
            case "550":
                int temp2 = inviteFriendId.Count;
                // FriendRefToMain holds indexes into allFBIDLeaderBoard, so each entry is first
                // turned into an id before it is compared.
                int LengthLoop2 = LocalData1ToSky.instance.FriendRefToMain.Count;
                for (int i = 0; i < LengthLoop2; i++)
                {
                    for (int j = 0; j < temp2; j++)
                    {
                        if (LocalData1ToSky.instance.allFBIDLeaderBoard[LocalData1ToSky.instance.FriendRefToMain[i]] == inviteFriendId[j])
                        {
                            inviteFriendName.RemoveAt(j);
                            inviteFriendId.RemoveAt(j);
                            temp2 = inviteFriendId.Count;
                            break;
                        }
                    }
                }
                break;
        }

        
    }

    /// <summary>
    /// Builds IDFriendInstalledGame from the friends endpoint without the installed filter, after
    /// waiting for a token and for the player's own id.
    /// </summary>
    IEnumerator GetFriendWhoInstalledApp()
    {
        // Polls once a second until a token is present.
        while (string.IsNullOrEmpty(tokenFB))
        {
            yield return new WaitForSeconds(1.0f);
        }

        if (string.IsNullOrEmpty(idUserFB))
        {
            // Requests the profile only when none is cached, then polls each second until
            // graphMeHandler has stored it.
            if (graphMe == null)
            {
                Facebook.instance.graphRequest("me", graphMeHandler);
            }

            while (graphMe == null)
            {
                yield return new WaitForSeconds(1.0f);
            }

            IDictionary ht = graphMe as IDictionary;
            if (ht != null)
            {
                idUserFB = ht["id"].ToString();
            }
        }

        int lengthLoop = 0;

        // One request with limit=5000 is expected to return the whole list, so no further pages
        // are fetched.
        string strURL = Uri.EscapeUriString("https://graph.facebook.com/" + idUserFB + "/friends?access_token=" + tokenFB + "&limit=5000");

        WWW web = new WWW(strURL);

        yield return web;

        // Cleared before the error check, so a failed request leaves the list empty but still
        // marks the lookup as finished.
        IDFriendInstalledGame.Clear();

        if (string.IsNullOrEmpty(web.error))
        {
            // The JSON is split on braces rather than parsed: each friend object becomes one chunk
            // of text, and only chunks containing "name" are kept in splitByName, whose first
            // lengthLoop slots are filled.
            var seperator = new string[] { "{", "}" };
            string[] splitString = web.text.Split(seperator, StringSplitOptions.RemoveEmptyEntries);
            string[] splitByName = new string[splitString.Length];

            lengthLoop = 0;

            for (int i = 0; i < splitString.Length; i++)
            {
                if (splitString[i].Contains("name"))
                {
                    splitByName[lengthLoop] = splitString[i];
                    lengthLoop++;
                }
            }

            seperator = null;
            seperator = new string[] { "," };
            string substr = string.Empty;
            bool isNumber = false;

            for (int i = 0; i < lengthLoop; i++)
            {
                splitString = null;
                splitString = splitByName[i].Split(seperator, StringSplitOptions.RemoveEmptyEntries);

                for (int j = 0; j < splitString.Length; j++)
                {
                    // Fields are split on commas; for a field "id":"12345" of 12 characters,
                    // Substring(6, 5) skips the key and both quotes and yields 12345.
                    if (splitString[j].Contains("id"))
                    {
                        substr = splitString[j].Substring(6, splitString[j].Length - 7);

                        // Only all-digit values are kept, so other fields whose text merely
                        // contains "id" are dropped.
                        isNumber = System.Text.RegularExpressions.Regex.IsMatch(substr, @"^[0-9]+$");

                        if (isNumber)
                        {
                            IDFriendInstalledGame.Add(splitString[j].Substring(6, splitString[j].Length - 7));
                        }
                    }
                }
            }

        }
        hasGetFriendWhoInstalledApp = true;
    }

	/// <summary>
	/// Fetches friends with installed=false, parses names and ids into the temp lists, filters them
	/// into the invite lists, then queues the first 20 pictures.
	/// </summary>
	IEnumerator GetFriendToInvite()
	{
		while (string.IsNullOrEmpty(tokenFB))
		{
			yield return new WaitForSeconds(1.0f);
		}

		if (string.IsNullOrEmpty(idUserFB))
		{
			if (graphMe == null)
			{
				Facebook.instance.graphRequest("me", graphMeHandler);
			}

			while (graphMe == null)
			{
				yield return new WaitForSeconds(1.0f);
			}

			IDictionary ht = graphMe as IDictionary;
			if (ht != null)
			{
				idUserFB = ht["id"].ToString();
			}
		}

		int lengthLoop = 0;

		string strURL = Uri.EscapeUriString("https://graph.facebook.com/" + idUserFB + "/friends?installed=false&access_token=" + tokenFB + "&limit=5000");

		WWW web = new WWW(strURL);

		yield return web;

		if (string.IsNullOrEmpty(web.error))
		{
			var seperator = new string[] { "{", "}" };
			string[] splitString = web.text.Split(seperator, StringSplitOptions.RemoveEmptyEntries);
			string[] splitByName = new string[splitString.Length];

			lengthLoop = 0;

			for (int i = 0; i < splitString.Length; i++)
			{
                if (splitString[i].Contains("name"))
				{
					splitByName[lengthLoop] = splitString[i];
					lengthLoop ++;
				}
			}

			seperator = null;
			seperator = new string[] { "," };
			string substr = string.Empty;
			bool isNumber = false;

            // Cleared only on a successful response; after a failed request the temp lists keep
            // the previous result.
            tempFriendId.Clear();
            tempFriendName.Clear();

			for (int i = 0; i < lengthLoop; i ++)
			{
				splitString = null;
				splitString = splitByName[i].Split(seperator, StringSplitOptions.RemoveEmptyEntries);

				for (int j = 0; j < splitString.Length; j ++)
				{
                    // The name test comes first, so a field containing both words is read as a
                    // name; names and ids go into parallel lists paired by index.
                    if (splitString[j].Contains("name"))
					{

                        // For "name":"Ann" of 12 characters, Substring(8, 3) skips the key and
                        // both quotes and yields Ann.
                        tempFriendName.Add(splitString[j].Substring(8, splitString[j].Length - 9));
					}
                    else if (splitString[j].Contains("id"))
					{
						substr = splitString[j].Substring(6, splitString[j].Length - 7);

						isNumber = System.Text.RegularExpressions.Regex.IsMatch(substr, @"^[0-9]+$");

						if (isNumber)
						{
                            tempFriendId.Add(splitString[j].Substring(6, splitString[j].Length - 7));
						}
					}
				}
			}

		}

        // Runs whether or not the request succeeded.
        FilterFriendIdAndName();

        addTwentyFirst();
	}

    /// <summary>
    /// Copies each temp friend into the invite lists unless its id is already in invitedFriend;
    /// duplicates are blocked by CheckInviteFriendArrayBeforeAdd.
    /// </summary>
    void FilterFriendIdAndName()
    {
        int lengthLoop = tempFriendId.Count;
        int lengthWhile = LocalData1ToSky.instance.invitedFriend.Count;

        if (lengthWhile > 0)
        {
            bool SamePlayerInRijidBodyList = false;

            for (int i = 0; i < lengthLoop; i++)
            {
                SamePlayerInRijidBodyList = false;
                for (int j = 0; j < lengthWhile; j ++)
                {
                    if (tempFriendId[i] == LocalData1ToSky.instance.invitedFriend[j])
                    {
                        SamePlayerInRijidBodyList = true;
                        break;
                    }
                }

                if (!SamePlayerInRijidBodyList)
                {
                    CheckInviteFriendArrayBeforeAdd(tempFriendId[i], tempFriendName[i]);
                }
            }
        }
        else
        {
            // With no invited friends recorded, every temp friend goes straight to the duplicate
            // check.
            for (int i = 0; i < lengthLoop; i++)
            {
                CheckInviteFriendArrayBeforeAdd(tempFriendId[i], tempFriendName[i]);
            }
        }
        
    }

    /// <summary>
    /// Appends the pair only when IDCheck is not already listed; the name count doubles as the id
    /// count because the lists are kept parallel.
    /// </summary>
    void CheckInviteFriendArrayBeforeAdd(string IDCheck, string nameCheck)
    {
        int lengthLoop = inviteFriendName.Count;
        bool canAdd = true;

        for (int i = 0; i < lengthLoop; i ++)
        {
            if (inviteFriendId[i] == IDCheck)
            {
                canAdd = false;
                break;
            }
        }

        if (canAdd)
        {
            inviteFriendName.Add(nameCheck);
            inviteFriendId.Add(IDCheck);
        }
    }

    /// <summary>
    /// Removes every already invited friend from the invite lists, refreshes the invite scene, and
    /// clears hasInvited.
    /// </summary>
    public void ReArrangeInvitedFriend()
    {
        int LengthLoop = inviteFriendName.Count;
        int LengthWhile = LocalData1ToSky.instance.invitedFriend.Count;
        for (int i = 0; i < LengthWhile; i++)
        {
            // Recomputed on each pass because earlier removals shortened the lists.
            LengthLoop = inviteFriendName.Count;
            for (int j = 0; j < LengthLoop; j++)
            {
                if (LocalData1ToSky.instance.invitedFriend[i] == inviteFriendId[j])
                {
                    inviteFriendName.RemoveAt(j);
                    inviteFriendId.RemoveAt(j);
                    break;
                }
            }
        }
        if (inviteFriendScene.instance != null)
            inviteFriendScene.instance.ReArrangeFriendList();
        
        hasInvited = false;
    }

    /// <summary>
    /// Returns the index of fbID in alreadyDownloadLeaderboardID, which is also its index in
    /// PhotoLeaderboardID, or -5 when the picture is not downloaded yet; in that case the id is
    /// queued once.
    /// </summary>
    public int AddFBIDToQueue(string fbID)
    {
		int returnValue = -5;
		bool SameString = false;
		int lengthLoop = 0;
        lengthLoop = alreadyDownloadLeaderboardID.Count;
		for (int i = 0; i < lengthLoop; i ++)
		{
			if (fbID == alreadyDownloadLeaderboardID[i])
			{
				returnValue = i;
				break;
			}
		}


		if (returnValue < 0)
		{
			lengthLoop = QueueLeaderboardID.Count;
			for (int i = 0; i < lengthLoop; i ++)
			{
				if (fbID == QueueLeaderboardID[i])
				{
					SameString = true;
					break;
				}
			}
			if (!SameString)
			{
				QueueLeaderboardID.Add(fbID);

				// Only the first queued id starts the downloader; it restarts itself while the
				// queue is non-empty, so at most one leaderboard download chain runs.
				if (QueueLeaderboardID.Count == 1)
				{
					StartCoroutine(StartCorotineDownloadPicLeaderboard());
				}
			}
		}
        return returnValue;
    }

	/// <summary>
	/// Downloads the picture for the head of the queue, caches it, tells every open scene, then
	/// moves on to the next id.
	/// </summary>
	IEnumerator StartCorotineDownloadPicLeaderboard()
	{
		string strURL = Uri.EscapeUriString("http://graph.facebook.com/" + QueueLeaderboardID[0] + "/picture?width=80&height=80");

		// Ids containing "Bot" are fetched from the game's own image host instead of Graph.
		if (QueueLeaderboardID[0].Contains("Bot"))
		{
			strURL = "http://203.0.113.10/bot1tosky/" + QueueLeaderboardID[0] + ".png";
		}

		WWW webImage = new WWW(strURL);

		yield return webImage;
		
		// Errors and images shorter than 9 pixels fall back to defaultTexture, so every processed
		// id still gets a photo at its index.
		if (string.IsNullOrEmpty(webImage.error) && webImage.texture.height >= 9)
		{
			PhotoLeaderboardID.Add(webImage.texture);
		}
		else
		{
            PhotoLeaderboardID.Add(defaultTexture);
		}
        
		alreadyDownloadLeaderboardID.Add(QueueLeaderboardID[0]);

		// Index of the photo just added, passed on to messageScene.
		int count = alreadyDownloadLeaderboardID.Count - 1;
		
		if (mainMenu.instance != null)
		{
			mainMenu.instance.SetPhotoForThisUser(QueueLeaderboardID[0]);
		}
		if (tournamentResult.instance != null)
		{
			tournamentResult.instance.CallContentToUpdatePhoto(QueueLeaderboardID[0]);
		}
        if (bananaRequest.instance != null)
        {
            bananaRequest.instance.CallUpdatePhoto(QueueLeaderboardID[0]);
        }
		if (messageScene.instance != null)
		{
			messageScene.instance.ApplyFriendPhoto(QueueLeaderboardID[0], PhotoLeaderboardID[count]);
		}
		if (inviteBattlePlayer.instance != null)
		{
			inviteBattlePlayer.instance.UpdatePhoto(QueueLeaderboardID[0]);
		}
        if (divisionLeaderboard.instance != null)
        {
            divisionLeaderboard.instance.UpdateContentPhoto(QueueLeaderboardID[0]);
        }
		if (FriendProfile.instance != null)
		{
			if (FriendProfile.instance.fbID == QueueLeaderboardID[0])
			{
				FriendProfile.instance.UpdatePhoto();
			}
		}
		
		// Removing the head last keeps QueueLeaderboardID[0] valid for every notification above.
		QueueLeaderboardID.RemoveAt(0);

		if (QueueLeaderboardID.Count > 0)
		{
			StartCoroutine(StartCorotineDownloadPicLeaderboard());
		}
	}

	/// <summary>
	/// When fewer than 20 invite photos are cached, queues the first 20 invitable ids that are
	/// neither downloaded nor already queued; the download itself starts on the next
	/// AddInviteFBIDToQueue call.
	/// </summary>
	public void addTwentyFirst()
	{
		if (PhotoInviteID.Count < 20)
		{
			int lengthLoop = inviteFriendId.Count;

			if (lengthLoop > 20)
				lengthLoop = 20;

			bool SameString = false;
			bool SameString2 = false;
			int lengthLoop2 = alreadyDownloadInviteID.Count;

			for (int i = 0; i < lengthLoop; i ++)
			{
				SameString = false;
				lengthLoop2 = alreadyDownloadInviteID.Count;
				for (int j = 0; j < lengthLoop2; j ++)
				{
					if (inviteFriendId[i] == alreadyDownloadInviteID[j])
					{
						SameString = true;
						break;
					}
				}
				if (!SameString)
				{
					SameString2 = false;
					lengthLoop2 = QueueInviteID.Count;
					for (int j = 0; j < lengthLoop2; j++)
					{
						if (inviteFriendId[i] == QueueInviteID[j])
						{
							SameString2 = true;
							break;
						}
					}
					if (!SameString2)
					{
						QueueInviteID.Add(inviteFriendId[i]);
					}
				}
			}
		}
	}

    /// <summary>
    /// Same lookup as AddFBIDToQueue, against the invite cache: returns the cached index or -5, and
    /// queues unknown ids once.
    /// </summary>
    public int AddInviteFBIDToQueue(string fbID)
    {
        int returnValue = -5;
        bool SameString = false;
        int lengthLoop = 0;
        lengthLoop = alreadyDownloadInviteID.Count;
        for (int i = 0; i < lengthLoop; i++)
        {
            if (fbID == alreadyDownloadInviteID[i])
            {
                returnValue = i;
                break;
            }
        }


        if (returnValue < 0)
        {
            lengthLoop = QueueInviteID.Count;

            for (int i = 0; i < lengthLoop; i++)
            {
                if (fbID == QueueInviteID[i])
                {
                    SameString = true;
                    break;
                }
            }
            if (!SameString)
            {
                QueueInviteID.Add(fbID);
            }
        }
        // The downloader starts whenever the queue is non-empty and no chain is running, and it is
        // started by name so that OutFromInviteFriend can stop it.
        if (QueueInviteID.Count >= 1 && !udCallCorotine)
        {
            udCallCorotine = true;
            StartCoroutine("StartCorotineDownloadPicInvite");
        }
        return returnValue;
    }

    /// <summary>
    /// Downloads one invite picture per run and starts a new run for the rest, keeping
    /// udCallCorotine set while the chain lasts.
    /// </summary>
    IEnumerator StartCorotineDownloadPicInvite()
    {
        if (QueueInviteID.Count > 0)
        {
            // Skips the head if that friend has already been invited; at most one id is dropped
            // per run.
            if (LocalData1ToSky.instance.invitedFriend.Count > 0)
            {
                int loopAgain = LocalData1ToSky.instance.invitedFriend.Count;
                for (int i = 0; i < loopAgain; i++)
                {
                    if (QueueInviteID[0] == LocalData1ToSky.instance.invitedFriend[i])
                    {
                        QueueInviteID.RemoveAt(0);
                        break;
                    }
                }
            }
        }
        if (QueueInviteID.Count > 0)
        {
            string strURL = Uri.EscapeUriString("http://graph.facebook.com/" + QueueInviteID[0] + "/picture?width=80&height=80");

            WWW webImage = new WWW(strURL);
            yield return webImage;

            // The queue may have been emptied while the request was waiting, so the result is
            // stored only if an id is still there.
            if (QueueInviteID.Count > 0)
            {
                if (string.IsNullOrEmpty(webImage.error) && webImage.texture.height >= 9)
                {
                    PhotoInviteID.Add(webImage.texture);
                }
                else
                {
                    PhotoInviteID.Add(defaultTexture);
                }
                alreadyDownloadInviteID.Add(QueueInviteID[0]);

                if (inviteFriendScene.instance != null)
                {
                    inviteFriendScene.instance.UpdateThisPhoto(QueueInviteID[0]);
                }

                QueueInviteID.RemoveAt(0);
            }

            // Starts the successor before this run ends, so the flag check below leaves
            // udCallCorotine set for it.
            if (QueueInviteID.Count > 0)
            {
                StartCoroutine("StartCorotineDownloadPicInvite");
            }
        }
        else
        {
            // Nothing to download: waits one frame, then the check below clears the running flag.
            yield return new WaitForEndOfFrame();
        }
        if (QueueInviteID.Count <= 0)
        {
            udCallCorotine = false;
        }
    }

    /// <summary>
    /// Leaving the invite scene: stops the downloader, empties the queue, drops photos of friends
    /// already invited, and keeps at most 20 cached photos.
    /// </summary>
    public void OutFromInviteFriend()
    {
        StopCoroutine("StartCorotineDownloadPicInvite");
        QueueInviteID.Clear();
        udCallCorotine = false;
        int lengthOut = PhotoInviteID.Count;
        int lengthIn = LocalData1ToSky.instance.invitedFriend.Count;
        for (int i = 0; i < lengthOut; i++)
        {
            for (int j = 0; j < lengthIn; j ++)
            {
                if (alreadyDownloadInviteID[i] == LocalData1ToSky.instance.invitedFriend[j])
                {
                    PhotoInviteID.RemoveAt(i);
                    alreadyDownloadInviteID.RemoveAt(i);
                    lengthOut = PhotoInviteID.Count;
                    // Steps back so the element shifted into slot i is checked next.
                    i--;
                    break;
                }
            }
        }

        // Every removal at index 20 shifts the next photo into that slot and i-- retries it, so 23
        // photos shrink to 20.
        lengthOut = PhotoInviteID.Count;
        for (int i = 0; i < lengthOut; i++)
        {
            if (i >= 20)
            {
                PhotoInviteID.RemoveAt(i);
                alreadyDownloadInviteID.RemoveAt(i);
                i--;
            }
            lengthOut = PhotoInviteID.Count;
        }
    }

	/// <summary>
	/// Stores rank and score, then shows the result dialog now if logged in, or defers it to Update
	/// after starting login and asking for publish_actions.
	/// </summary>
	public void ShareMessage(int rank, string score)
	{
        rankMessage = rank;
		scoreMessage = score;

		if (state >= 10)
		{
			showFeedResult(rank, score);
			hasMessage = false;
		}
		else
		{
			hasMessage = true;
			loginFacebook();
			FacebookAndroid.reauthorizeWithPublishPermissions(new string[] {"publish_actions"}, FacebookSessionDefaultAudience.EVERYONE);
		}
	}

    /// <summary>
    /// Opens the app request dialog for toUser and sets hasInvited, so dialogCompletedEvent parses
    /// the returned URL for the invited ids.
    /// </summary>
    public void inviteFriends(string toUser)
    {
        Dictionary<string, string> parameters2 = new Dictionary<string, string>();
        parameters2.Add("message", "come and play 1toSky with me!");
        parameters2.Add("title", "1 to Sky");
        parameters2.Add("to", toUser);
        Dictionary<string, string> parameters = parameters2;
        FacebookAndroid.showDialog("apprequests", parameters);

        hasInvited = true;
    }

    /// <summary>
    /// Loads the request dialog URL directly and, if the request did not fail, reports toUser to
    /// the server with the same keys as dialogCompletedEvent.
    /// </summary>
    IEnumerator DesktopInviteFriend(string toUser)
    {
        #region yieldingWWW for check API FB
        string strURL = Uri.EscapeUriString("https://www.facebook.com/dialog/apprequests?app_id=YOUR_FACEBOOK_APP_ID&message=Try this application&redirect_uri=http://game-studio.example/&to=" + toUser);
        WWW web = new WWW(strURL);

        yield return web;
        #endregion


        if (string.IsNullOrEmpty(web.error))
        {
            #region update to SmartFox server
            SFSObject outData = new SFSObject();
            outData.PutUtfString("1", "480");
            outData.PutUtfString("481", toUser);
            SmartFoxManager.instance.smartFox.Send(new Sfs2X.Requests.ExtensionRequest("1", outData));
            #endregion
        }
    }


    /// <summary>
    /// Runs deferred actions once login has reached state 10 or more; each flag is cleared right
    /// after its action starts, so it runs once per request.
    /// </summary>
    void Update()
    {
		if (state >= 10 && hasMessage)
		{
            showFeedResult(rankMessage, scoreMessage);
			hasMessage = false;
		}


		if (state >= 10 && hasFeed)
		{
			StartCoroutine("sendBananaRequestNumerator");

			hasFeed = false;
		}

        if (state >= 10 && hasInviteBattlePlayer)
        {
            StartCoroutine("sendInviteBattleNumerator");

            hasInviteBattlePlayer = false;
        }

        if (state >= 10 && hasShareMonkeyCard)
        {
            StartCoroutine("shareMonkeyCardNumerator");

            hasShareMonkeyCard = false;
        }

        if (state >= 10 && hasShareRankUp)
        {
            StartCoroutine("ShareRankUpNumerator");

            hasShareRankUp = false;
        }
    }
	
	/// <summary>
	/// Returns the plugin's current access token.
	/// </summary>
	public string getSession()
	{
		
        string tempCurrentToken = string.Empty;

        tempCurrentToken = FacebookAndroid.getAccessToken();

        return tempCurrentToken;
		
    }
	
	/// <summary>
	/// Stores a token given by the caller for the friend coroutines to use.
	/// </summary>
	void getTokenString(string token)
	{
		tokenFB = token;
	}

    /// <summary>
    /// Rank and score saved by ShareMessage for the deferred dialog in Update.
    /// </summary>
    int rankMessage = 0;
	string scoreMessage = string.Empty;

    /// <summary>
    /// Picks image and text by rank: 1 and 4 use the winner image with their own text, 2, 3, 5 and
    /// 6 use the result image; any other rank leaves both empty and the dialog is still shown.
    /// </summary>
    void showFeedResult(int rank, string score)
    {
        string image = string.Empty;
        string description = string.Empty;

        if (rank >= 1 && rank <= 3)
        {
            if (rank == 1)
            {
                image = "http://www.game-studio.example/1toSkyFB/iconFb_shareWinner.png";
                description = "I'm a PRO!!!! Who wants to challenge me, haha!";
            }
            else
            {
                image = "http://www.game-studio.example/1toSkyFB/iconFb_shareResult.png";
                description = "Join my battle now hehe!";
            }
        }
        else if (rank >= 4 && rank <= 6)
        {
            if (rank == 4)
            {
                image = "http://www.game-studio.example/1toSkyFB/iconFb_shareWinner.png";
                description = "Yay! New high score haha! Try if you can beat me!";
            }
            else
            {
                image = "http://www.game-studio.example/1toSkyFB/iconFb_shareResult.png";
                description = "Join my battle now hehe!";
            }
        }


        Dictionary<string, string> parameters2 = new Dictionary<string, string>();
        parameters2.Add("picture", image);
        parameters2.Add("name", "1 to Sky");
        parameters2.Add("caption", "Share result game.");
        parameters2.Add("description", description);
        Dictionary<string, string> parameters = parameters2;
        FacebookAndroid.showDialog("feed", parameters);


    }

    /// <summary>
    /// Shows the banana request feed dialog at once when logged in; otherwise stores the target,
    /// sets hasFeed and starts login so Update opens it later.
    /// </summary>
    public void sendBananaRequest(string target)
	{
		targetFeed = target;

        if (state >= 10)
        {
            StartCoroutine("sendBananaRequestNumerator");
            hasFeed = false;
        }
        else
        {
            if (state == 10)
            {
                hasFeed = true;
                FacebookAndroid.reauthorizeWithPublishPermissions(new string[] { "publish_actions" }, FacebookSessionDefaultAudience.EVERYONE);
            }
            else
            {
                hasFeed = true;
                loginFacebook();
            }
        }
	}

    /// <summary>
    /// Builds the feed dialog from graphMe's id and name, then records the target in
    /// successPostBananaRequestToThisUser so the dialog completion can report it.
    /// </summary>
    IEnumerator sendBananaRequestNumerator()
	{
        Dictionary<string, string> parameters2 = new Dictionary<string, string>();
        parameters2.Add("picture", "http://www.game-studio.example/1toSkyFB/iconFb_bananaRequest.png");
        parameters2.Add("name", "1 to Sky");
        parameters2.Add("from", graphMe["id"].ToString());
        parameters2.Add("to", targetFeed);
        parameters2.Add("caption", "Banana request 1 to Sky.");
        parameters2.Add("description", graphMe["name"].ToString() + " needs a banana! Would you send one :D");
        Dictionary<string, string> parameters = parameters2;
        FacebookAndroid.showDialog("feed", parameters);
		successPostBananaRequestToThisUser = targetFeed;
        
		// Cleared after the dialog opens, so a later request needs a fresh target.
		targetFeed = string.Empty;

        yield return null;
	}

    /// <summary>
    /// Copies the given ids into IDInviteBattle, then sends or defers the first invite like the
    /// other share calls; later ids are chained by dialogCompletedEvent.
    /// </summary>
    public void sendInviteBattleRequest(List<string> tempIDInvite)
    {
        int count = tempIDInvite.Count;

        IDInviteBattle.Clear();

        for (int i = 0; i < count; i ++)
        {
            IDInviteBattle.Add(tempIDInvite[i]);
        }

        if (state >= 10)
        {
            StartCoroutine("sendInviteBattleNumerator");
            hasInviteBattlePlayer = false;
        }
        else
        {
            if (state == 10)
            {
                hasInviteBattlePlayer = true;
                FacebookAndroid.reauthorizeWithPublishPermissions(new string[] { "publish_actions" }, FacebookSessionDefaultAudience.EVERYONE);
            }
            else
            {
                hasInviteBattlePlayer = true;
                loginFacebook();
            }
        }
    }

    /// <summary>
    /// Opens a battle invite dialog for the head id, removes it, and sets successInviteBattlePlayer
    /// so the dialog completion starts the next one.
    /// </summary>
    IEnumerator sendInviteBattleNumerator()
    {
        Dictionary<string, string> parameters2 = new Dictionary<string, string>();
        parameters2.Add("picture", "http://www.game-studio.example/1toSkyFB/iconFb_challenge.png");
        parameters2.Add("name", "1 to Sky");
        parameters2.Add("from", graphMe["id"].ToString());
        parameters2.Add("to", IDInviteBattle[0]);
        parameters2.Add("caption", "Let's battle with me!");
        parameters2.Add("description", graphMe["name"].ToString() + " is inviting you to battle NOW!");
        Dictionary<string, string> parameters = parameters2;
        FacebookAndroid.showDialog("feed", parameters);

        IDInviteBattle.RemoveAt(0);

        hasInviteBattlePlayer = false;

        successInviteBattlePlayer = true;

        yield return null;
    }

    /// <summary>
    /// Stores the rank-up text, then opens the dialog now or defers it to Update after starting
    /// login.
    /// </summary>
    public void ShareRankUp(string tempstr)
    {
        shareRankUp = tempstr;
        if (state >= 10)
        {
            StartCoroutine("ShareRankUpNumerator");
            hasShareRankUp = false;
        }
        else
        {
            if (state == 10)
            {
                hasShareRankUp = true;
                FacebookAndroid.reauthorizeWithPublishPermissions(new string[] { "publish_actions" }, FacebookSessionDefaultAudience.EVERYONE);
            }
            else
            {
                hasShareRankUp = true;
                loginFacebook();
            }
        }
    }

    /// <summary>
    /// Posts the stored rank-up text with the winner image and the studio page as target_url.
    /// </summary>
    IEnumerator ShareRankUpNumerator()
    {
        Dictionary<string, string> parameters2 = new Dictionary<string, string>();
        parameters2.Add("picture", "http://www.game-studio.example/1toSkyFB/iconFb_shareWinner.png");
        parameters2.Add("name", "1 to Sky");
        parameters2.Add("caption", "Rank Up");
        parameters2.Add("description", shareRankUp);
        parameters2.Add("target_url", "http://game-studio.example/");
        Dictionary<string, string> parameters = parameters2;
        FacebookAndroid.showDialog("feed", parameters);

        hasShareRankUp = false;

        yield return null;
    }

    /// <summary>
    /// Uses a fixed message, then opens the dialog now or defers it to Update after starting login.
    /// </summary>
    public void shareMonkeyCardRequest()
    {
        strShareMonkeyCard = "Holy yes! I got a new Monkey Card!!!";

        if (state >= 10)
        {
            StartCoroutine("shareMonkeyCardNumerator");
            hasShareMonkeyCard = false;
        }
        else
        {
            if (state == 10)
            {
                hasShareMonkeyCard = true;
                FacebookAndroid.reauthorizeWithPublishPermissions(new string[] { "publish_actions" }, FacebookSessionDefaultAudience.EVERYONE);
            }
            else
            {
                hasShareMonkeyCard = true;
                loginFacebook();
            }
        }
    }

    IEnumerator shareMonkeyCardNumerator()
    {
        Dictionary<string, string> parameters2 = new Dictionary<string, string>();
        parameters2.Add("picture", "http://www.game-studio.example/1toSkyFB/iconFb_shareResult.png");
        parameters2.Add("name", "1 to Sky");
        parameters2.Add("caption", "Got new Monkey Card!");
        parameters2.Add("description", strShareMonkeyCard);
        Dictionary<string, string> parameters = parameters2;
        FacebookAndroid.showDialog("feed", parameters);

        hasShareMonkeyCard = false;

        yield return null;
    }

    /// <summary>
    /// Puts defaultTexture on the UI texture at size by size, then for bot ids and ordinary ids
    /// downloads the real picture and swaps in a blend material with the mask and blend textures.
    /// Guest ids without "Bot", and ids containing "akao" or "tant", keep the default.
    /// </summary>
    public IEnumerator SetFacebookProfilePicture(UITexture texture, string facebookId, int size,Texture2D defaultTexture)
    {
        if (facebookId.Contains("Guest"))
        {
            
            if (facebookId.Contains("Bot"))
            {
                texture.mainTexture = null;
                texture.material = new Material(UnlitAlphaColor);
                
                texture.mainTexture = defaultTexture;
                texture.gameObject.transform.localScale = new Vector3(size, size, 1);
                WWW webImg = new WWW("http://203.0.113.10/bot1tosky/" + facebookId + ".png");

                yield return webImg;

                if (string.IsNullOrEmpty(webImg.error))
                {
                    if (webImg.texture != null)
                    {
                        // The widget may have been destroyed during the download, so it is checked
                        // before being touched.
                        if (texture != null)
                        {
                            texture.mainTexture = null;
                            texture.material = new Material(blendShader);
                            texture.mainTexture = webImg.texture;
                            texture.material.SetTexture("_MainTex", webImg.texture);
                            texture.material.SetTexture("_AlphaTex", maskTexture);
                            texture.material.SetTexture("_BlendTex", blendTexture);
                            texture.gameObject.transform.localScale = new Vector3(size, size, 1);
                        }
                    }
                }
            }
            else
            {
                if (texture != null)
                {
                    texture.mainTexture = null;
                    texture.material = new Material(UnlitAlphaColor);

                    texture.mainTexture = defaultTexture;
                    texture.gameObject.transform.localScale = new Vector3(size, size, 1);
                }
            }
        }
        else if (facebookId.Contains("akao") || facebookId.Contains("tant"))
        {
            if (texture != null)
            {
                texture.mainTexture = null;
                texture.material = new Material(UnlitAlphaColor);
                texture.mainTexture = defaultTexture;
                texture.gameObject.transform.localScale = new Vector3(size, size, 1);
            }
        }
        else
        {
           
            
            
            texture.mainTexture = null;
            texture.material = new Material(UnlitAlphaColor);
            texture.mainTexture = defaultTexture;
            texture.gameObject.transform.localScale = new Vector3(size, size, 1);
            // The Graph picture is requested at the same size the widget is scaled to.
            WWW webImg = new WWW("https://graph.facebook.com/" + facebookId + "/picture?width=" + size + "&height=" + size);

            yield return webImg;

            if (string.IsNullOrEmpty(webImg.error))
            {
                if (webImg.texture != null)
                {
                    if (texture != null)
                    {
                        texture.mainTexture = null;
                        texture.material = new Material(blendShader);
                        texture.mainTexture = webImg.texture;
                        texture.material.SetTexture("_MainTex", webImg.texture);
                        texture.material.SetTexture("_AlphaTex", maskTexture);
                        texture.material.SetTexture("_BlendTex", blendTexture);
                        texture.gameObject.transform.localScale = new Vector3(size, size, 1);
                    }
                }
            }
        }
    }

    /// <summary>
    /// UnlitAlphaColor draws the default picture; blendShader, maskTexture and blendTexture style
    /// downloaded pictures.
    /// </summary>
    public Shader UnlitAlphaColor;
    public Shader UnlitMaskAlpha;

    public Shader blendShader;
    public Texture2D maskTexture;
    public Texture2D blendTexture;

    /// <summary>
    /// Adds thousands separators by peeling off the last three digits per pass: 1234567 gives
    /// ",567", then ",234,567", then "1,234,567"; zero padding is kept, so 1005 gives "1,005".
    /// </summary>
    public string FormatNominal(long number)
    {
        string final = string.Empty;
        long minusRule = number / 1000;
        long num = number;
        string specNum = string.Empty;

        // minusRule is positive only for 1000 and above, so smaller and negative values are
        // returned as plain ToString().
        if (minusRule > 0)
        {
            while (num >= 1000)
            {
                specNum = num.ToString().Substring(num.ToString().Length - 3, 3);
                num = num / 1000;
                final = "," + specNum + final;
            }

            final = num.ToString() + final;
        }
        else
        {
            final = number.ToString();
        }
        
        return final;
    }

    /// <summary>
    /// Takes milliseconds despite the parameter name and prints days, hours and minutes, leaving
    /// out zero parts: 93784000 ms is 1563 min, giving 1 day, 2 hours and 3 minutes, "1 d 2 h 3 m".
    /// </summary>
    public string ChangeTimeToDayHourMin(long minute)
    {
        minute = minute / 1000 / 60; // ms to min
        int numberOfMinuteOneDay = 60 * 24; // 1440
        int numberOfMinuteOneHour = 60;

        int day = 0;
        int hour = 0;
        int min = 0;

        if (minute >= numberOfMinuteOneDay)
        {
            day = Mathf.FloorToInt(minute / numberOfMinuteOneDay);
        }
        if (minute >= numberOfMinuteOneHour)
        {
            hour = Mathf.FloorToInt((minute - (day * numberOfMinuteOneDay)) / numberOfMinuteOneHour);
        }
        min = (int)minute - (day * numberOfMinuteOneDay) - (hour * numberOfMinuteOneHour);

        string final = string.Empty;
        if (day > 0)
        {
            final = day.ToString() + " d";
            final += " ";
        }
        if (hour > 0)
        {
            final = final + hour.ToString() + " h";
            final += " ";
        }
        if (min > 0)
        {
            final = final + min.ToString() + " m";
            final += " ";
        }
        // Drops the trailing space left by the last part.
        final = final.Substring(0, final.Length - 1);

        return final;
    }

    /// <summary>
    /// Splits milliseconds into minutes, seconds and hundredths, folding hours into minutes:
    /// 3725450 gives 1 h, 2 min, 5 s and 450 ms, shown as "62:05:45".
    /// </summary>
    public string changeMiliSecondToMinSecMsSeparateByColon(long time)
    {
        string ff = string.Empty;
        long second = time / 1000;
        int minRule = 60;
        int hourRule = minRule * 60;
        int hour = 0;
        int min = 0;
        long ms = 0;

        if (second >= hourRule)
        {
            hour = Mathf.FloorToInt(second / hourRule);
            second -= hour * hourRule;
        }

        if (second >= minRule)
        {
            min = Mathf.FloorToInt(second / minRule);
            second -= min * minRule;
        }

        ms = time - (hour * 60 * 60 * 1000) - (min * 60 * 1000) - (second * 1000);
        
        if (hour > 0)
            min += (hour * 60);

        // Adding 100 and taking characters 1 and 2 pads to two digits, e.g. 5 becomes "105" and
        // then "05".
        string ss = (min + 100).ToString().Substring(1, 2);
        ff = ss + ":";

        ss = (second + 100).ToString().Substring(1, 2);
        ff += ss + ":";

        // Adding 1000 and taking characters 1 and 2 keeps the first two digits of the
        // milliseconds, so 450 becomes "45" and 7 becomes "00".
        ss = (ms + 1000).ToString().Substring(1, 2);
        ff += ss;

        return ff;
    }

    /// <summary>
    /// Same split as the colon version, written with unit letters: 62050 ms gives "01m 02s 05ms".
    /// </summary>
    public string changeMiliSecondToMinSecMsSeparateByWord(long time)
    {
        string ff = string.Empty;
        long second = time / 1000;
        int minRule = 60;
        int hourRule = minRule * 60;
        int hour = 0;
        int min = 0;
        long ms = 0;

        if (second >= hourRule)
        {
            hour = Mathf.FloorToInt(second / hourRule);
            second -= hour * hourRule;
        }

        if (second >= minRule)
        {
            min = Mathf.FloorToInt(second / minRule);
            second -= min * minRule;
        }

        ms = time - (hour * 60 * 60 * 1000) - (min * 60 * 1000) - (second * 1000);

        if (hour > 0)
            min += (hour * 60);

        string ss = (min + 100).ToString().Substring(1, 2);
        ff = ss + "m ";
        // The minutes part is left out when it is zero, so 5450 ms gives "05s 45ms".
        if (min <= 0)
            ff = string.Empty;

        ss = (second + 100).ToString().Substring(1, 2);
        ff += ss + "s ";

        ss = (ms + 1000).ToString().Substring(1, 2);
        ff += ss + "ms";

        return ff;
    }

    /// <summary>
    /// Returns the two- or three-line description for card ids 1 to 61; any other id returns an
    /// empty string.
    /// </summary>
    public string returnStringMonkeyCard(int cardID)
    {
        string returnText = string.Empty;
        switch (cardID)
        {
            case 1:
                returnText = "Back item\nbonus -1 number";
                break;
            case 2:
                returnText = "Banana bomb item\nbonus +1S";
                break;
            case 3:
                returnText = "Mix item bonus +1S";
                break;
            case 4:
                returnText = "Flip item bonus +1S";
                break;
            case 5:
                returnText = "Forward item\nbonus +1 number";
                break;
            case 6:
                returnText = "Hint item\nbonus +1 number";
                break;
            case 7:
                returnText = "Light Item bonus effect\n+1 number";
                break;
            case 8:
                returnText = "Shield item bonus +1S";
                break;
            case 9:
                returnText = "Super shield item\nbonus +2S after usage";
                break;
            case 10:
                returnText = "+100% score bonus\nin 1st win of the day";
                break;
            case 11:
                returnText = "+100% coin bonus\nin 1st win of the day";
                break;
            case 12:
                returnText = "Hide numbers with\nany 5 letters for 1S";
                break;
            case 13:
                returnText = "Back item\nbonus -2 numbers";
                break;
            case 14:
                returnText = "Banana bomb item\nbonus +2S";
                break;
            case 15:
                returnText = "Mix item bonus +2S";
                break;
            case 16:
                returnText = "Flip item bonus +2S";
                break;
            case 17:
                returnText = "Forward item\nbonus +2 numbers";
                break;
            case 18:
                returnText = "Hint item\nbonus +2 numbers";
                break;
            case 19:
                returnText = "Light Item bonus effect\n+2 numbers";
                break;
            case 20:
                returnText = "Shield item bonus +2S";
                break;
            case 21:
                returnText = "Super shield item\nbonus +4S after usage";
                break;
            case 22:
                returnText = "+200% score bonus\nin 1st win, +100% in 2nd\nwin of the day";
                break;
            case 23:
                returnText = "+200% coin bonus\nin 1st win, +100% in 2nd\nwin of the day";
                break;
            case 24:
                returnText = "Hide numbers with\nany 6 letters for 1.5S";
                break;
            case 25:
                returnText = "Shoot and disable\nnext number for 3s";
                break;
            case 26:
                returnText = "Reflect attack\nby 20% chance";
                break;
            case 27:
                returnText = "Attack gets 20%\nchance to target all";
                break;
            case 28:
                returnText = "Clear 2 numbers at\nonce by 20% chance";
                break;
            case 29:
                returnText = "Reduce others'\nfinal rush by 0.5S";
                break;
            case 30:
                returnText = "Silence one\nopponent for 7S";
                break;
            case 31:
                returnText = "Super shield item\nbonus +6S after usage";
                break;
            case 32:
                returnText = "+300% score bonus in\n1st win, down to +100%\nin 3rd win of the day";
                break;
            case 33:
                returnText = "+300% coin bonus in\n1st win, down to +100%\nin 3rd win of the day";
                break;
            case 34:
                returnText = "Hide numbers with\nany 7 letters for 2S";
                break;
            case 35:
                returnText = "Shoot and disable\nnext 2 numbers for 5s";
                break;
            case 36:
                returnText = "Reflect attack\nby 30% chance";
                break;
            case 37:
                returnText = "Attack gets 30%\nchance to target all";
                break;
            case 38:
                returnText = "Clear 2 numbers at\nonce by 30% chance";
                break;
            case 39:
                returnText = "Increase final rush\nby 1S";
                break;
            case 40:
                returnText = "Silence all opponents\nfor 7S";
                break;
            case 41:
                returnText = "Super shield item\nbonus +8S after usage";
                break;
            case 42:
                returnText = "+400% score bonus in\n1st win, down to +100%\nin 4th win of the day";
                break;
            case 43:
                returnText = "+400% coin bonus in\n1st win, down to +100%\nin 4th win of the day";
                break;
            case 44:
                returnText = "Hide numbers with\nany 8 letters for 2.5S";
                break;
            case 45:
                returnText = "Launch fire attack\nand burn for 4S";
                break;
            case 46:
                returnText = "Attack gets 40%\nchance to target all";
                break;
            case 47:
                returnText = "Paint every\n10 number";
                break;
            case 48:
                returnText = "Start from random\nnumber between 2 to 5";
                break;
            case 49:
                returnText = "Increase final rush\nby 2s";
                break;
            case 50:
                returnText = "Silence all opponents\nfor 14S";
                break;
            case 51:
                returnText = "Super shield item\nbonus +10S after usage";
                break;
            case 52:
                returnText = "+500% score bonus in\n1st win, down to +100%\nin 5th win of the day";
                break;
            case 53:
                returnText = "+500% coin bonus in\n1st win, down to +100%\nin 5th win of the day";
                break;
            case 54:
                returnText = "Hide numbers with\nany 10 letters for 3S";
                break;
            case 55:
                returnText = "Paint every 8 number";
                break;
            case 56:
                returnText = "Start from random\nnumber between 6 to 10";
                break;
            case 57:
                returnText = "Super shield item 2 more\nguaranteed defence in\n10S after usage";
                break;
            case 58:
                returnText = "+600% score bonus in\n1st win, down to +100%\nin 6th win of the day";
                break;
            case 59:
                returnText = "+600% coin bonus in\n1st win, down to +100%\nin 6th win of the day";
                break;
            case 60:
                returnText = "Obtain double\nleader bonus";
                break;
            case 61:
                returnText = "No time limit for\none joke combo loop +\nprotection from one loop";
                break;
        }
        return returnText;
    }
}
