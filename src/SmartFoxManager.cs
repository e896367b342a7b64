/*
 * Owns the game's single SmartFox client and turns server traffic into changes on the shared
 * LocalData1ToSky store, plus calls into whichever scene singletons are loaded at that moment.
 * ConnectSmartFox fetches host and ports from a config download, or uses fixed fallbacks, and
 * connects. The listeners registered in Awake then feed OnExtensionResponse, which routes each
 * reply by its command string to a per-area handler. Each handler switches again on a response
 * code inside the payload and reads fields by string keys. Events are only delivered while
 * FixedUpdate pumps ProcessEvents, and the public Request and Verified methods send the other way
 * by wrapping a sub-command under key "1".
 */
using System.Collections;
using System;
using System.Collections.Generic;
using UnityEngine;
using Sfs2X;
using Sfs2X.Core;
using Sfs2X.Entities;
using Sfs2X.Requests;
using Sfs2X.Entities.Data;
using Sfs2X.Util;
using Sfs2X.Logging;

/// <summary>
/// A MonoBehaviour singleton. Awake stores the component in instance, and other scripts reach the
/// client through SmartFoxManager.instance. A second copy would overwrite that reference and
/// register the handlers on its own, separate client.
/// </summary>
public class SmartFoxManager : MonoBehaviour
{
	/// <summary>
	/// Set in Awake. OnDestroy does not clear it, so a destroyed manager stays referenced until
	/// another Awake replaces it.
	/// </summary>
	public static SmartFoxManager instance;
	/// <summary>
	/// ReconnectSmartFox replaces this object with a new client, so callers should read it through
	/// the manager each time instead of keeping their own reference.
	/// </summary>
	public SmartFox smartFox;
	/// <summary>
	/// Set true by a successful CONNECTION event and false by CONNECTION_LOST. RequestServerTime
	/// checks it before sending; ReconnectSmartFox does not reset it.
	/// </summary>
	public bool isConnected;
	/// <summary>
	/// Set true at the end of OnLogin. OnConnectionLost reads it to decide whether a dropped
	/// connection should bring up the reconnect popup; nothing in this class sets it back to false.
	/// </summary>
	public bool isLogined;

	/// <summary>
	/// Creates the client and registers the seven event handlers. ReconnectSmartFox repeats exactly
	/// the same registrations on a fresh client, so any handler added here must also be added
	/// there.
	/// </summary>
	void Awake ()
	{
		instance = this;
		// No connection is opened here; the client stays idle until something calls
		// ConnectSmartFox.
		smartFox = new SmartFox ();
		smartFox.AddEventListener (SFSEvent.CONNECTION, OnConnection);
		smartFox.AddEventListener (SFSEvent.CONNECTION_LOST, OnConnectionLost);
		smartFox.AddEventListener (SFSEvent.LOGIN, OnLogin);
		smartFox.AddEventListener (SFSEvent.LOGOUT, OnLogOut);
		smartFox.AddEventListener (SFSEvent.LOGIN_ERROR, OnLoginFailed);
		smartFox.AddEventListener (SFSEvent.EXTENSION_RESPONSE, OnExtensionResponse);
		smartFox.AddEventListener (SFSEvent.ROOM_JOIN, onJoinRoom);
	}

	/// <summary>
	/// The SmartFox client queues incoming events and only hands them to listeners when
	/// ProcessEvents runs. Because this happens in FixedUpdate, every handler below runs on Unity's
	/// main loop at the physics timestep rate, and stops while that loop is paused.
	/// </summary>
	void FixedUpdate ()
	{
		smartFox.ProcessEvents ();
	}

	/// <summary>
	/// Returns at once. The connection attempt happens inside the coroutine, and its outcome
	/// arrives later through OnConnection.
	/// </summary>
	public void ConnectSmartFox ()
	{
		StartCoroutine(loadServerData());
	}

	/// <summary>
	/// Downloads the server address, then connects. A successful download must be a
	/// semicolon-separated text "host;port;httpPort"; for example "h;9933;8080" gives Host h, Port
	/// 9933 and HttpPort 8080.
	/// </summary>
	IEnumerator loadServerData(){
		WWW web = new WWW("http://www.game-config.example/1toSkyFB/hosttosky.php");
		// Suspends the coroutine until the request has either finished or failed.
		yield return web;
		if(string.IsNullOrEmpty(web.error)){
			// Fewer than three parts throw IndexOutOfRangeException, and a non-numeric port throws
			// FormatException from int.Parse. Either way the coroutine ends and Connect is never
			// called, so no OnConnection event follows.
			string[] split = web.text.Split(';');
			ConfigData cfg = new ConfigData();
			cfg.Host = split[0];
			cfg.Port = int.Parse(split[1]);
			cfg.Debug = false;
			cfg.HttpPort = int.Parse(split[2]);
			// UseBlueBox lets the library fall back to HTTP tunnelling on HttpPort when the socket
			// connection cannot be made; BlueBoxPollingRate sets how often that tunnel polls.
			cfg.UseBlueBox = true;
			cfg.Zone = "1toSky";
			cfg.BlueBoxPollingRate = 300;
			smartFox.Connect (cfg);
		}else{
			ConfigData cfg = new ConfigData();
			cfg.Host = "203.0.113.10";
			cfg.Port = 9933;
			cfg.Debug = false;
			cfg.HttpPort = 80;
			cfg.UseBlueBox = true;
			cfg.Zone = "1toSky";
			cfg.BlueBoxPollingRate = 300;
			smartFox.Connect (cfg);
		}
	}

	/// <summary>
	/// Tears down the current client and connects a brand-new one. Callers get no result here;
	/// success is reported later through OnConnection and OnLogin on the new client.
	/// </summary>
	public void ReconnectSmartFox ()
	{
		// Disconnect is only called when a socket exists or is opening, so calling this while
		// already offline just skips to building the new client.
		if (smartFox.IsConnected || smartFox.IsConnecting) {
			smartFox.Disconnect ();
		}
		// Detaches the handlers from the old client so that any late events it still produces
		// cannot reach this manager once it has been replaced.
		smartFox.RemoveAllEventListeners ();
		smartFox = null;
		smartFox = new SmartFox ();
		// This handler list must match the one in Awake. A handler missing here would silently
		// stop working after the first reconnect.
		smartFox.AddEventListener (SFSEvent.CONNECTION, OnConnection);
		smartFox.AddEventListener (SFSEvent.CONNECTION_LOST, OnConnectionLost);
		smartFox.AddEventListener (SFSEvent.LOGIN, OnLogin);
		smartFox.AddEventListener (SFSEvent.LOGOUT, OnLogOut);
		smartFox.AddEventListener (SFSEvent.LOGIN_ERROR, OnLoginFailed);
		smartFox.AddEventListener (SFSEvent.EXTENSION_RESPONSE, OnExtensionResponse);
		smartFox.AddEventListener (SFSEvent.ROOM_JOIN, onJoinRoom);
		// Runs the whole address download again instead of reusing the previous host, so a changed
		// config is picked up on every reconnect.
		ConnectSmartFox ();
	}

	/// <summary>
	/// Reads the "success" flag from the event. A failure only logs a message: isConnected keeps
	/// its old value and nothing here retries the connection.
	/// </summary>
	void OnConnection (BaseEvent evt)
	{
		bool success = (bool)evt.Params ["success"];
		if (success) {
			isConnected = true;
			// Sets the reconnection window for this session to zero seconds as soon as the socket
			// is up; OnLogin sets it again after login.
			smartFox.SetReconnectionSeconds (0);
		} else {
			Debug.Log ("Can't connect to server!");
		}
	}

	/// <summary>
	/// Always marks the client as disconnected, but only reacts on screen after a login has
	/// happened. A drop before login produces no popup at all.
	/// </summary>
	void OnConnectionLost (BaseEvent evt)
	{
		isConnected = false;
		if (isLogined) {
			// The reconnect scene is loaded additively only when it is not already present. If it
			// is, its flow is restarted instead, so repeated drops never stack several popups.
			if (ReconnectUI.instance == null) {
				Application.LoadLevelAdditive ("PopupReconnect");
			} else {
				ReconnectUI.instance.RestartReconnect ();
			}
		}
	}

	/// <summary>
	/// Forwards the login event to every listening screen that is currently alive. More than one of
	/// them may receive the same event.
	/// </summary>
	void OnLogin (BaseEvent evt)
	{
		smartFox.SetReconnectionSeconds (0);

		if(TitleScreenUI.instance!=null){
			TitleScreenUI.instance.OnLogin (evt);
		}

		if(ReconnectUI.instance!=null){
			ReconnectUI.instance.OnLogin (evt);
		}

		if(ChangAccountToFB.instance!=null){
			ChangAccountToFB.instance.OnLogin (evt);
		}

		// Set only after the screens have been notified, so during the very first login those
		// screen handlers still see isLogined as false.
		isLogined = true;
	}

	/// <summary>
	/// Clears all local user data and the login status before deciding where to go next.
	/// </summary>
	void OnLogOut (BaseEvent evt)
	{ 
		LocalData1ToSky.instance.resetAllData ();
		LocalData1ToSky.instance.resetLoginStatus ();
		// Without the account-change screen, the login status is zeroed and the title scene is
		// loaded. With it present, that screen takes over the rest of the logout and no scene is
		// loaded here.
		if (ChangAccountToFB.instance == null) {
			LocalData1ToSky.instance.loginSatus = 0;
			Application.LoadLevel ("TitleScreen");
		} else {
			ChangAccountToFB.instance.LogOutCurrentAccount ();
		}
	}

	/// <summary>
	/// Reads the "error" text and prints it, then tells the title and reconnect screens if they
	/// exist. The account-change screen is not notified of login failures.
	/// </summary>
	void OnLoginFailed (BaseEvent evt)
    {
		string failMsg = (string) evt.Params["error"];
		print ("failed login = " + failMsg);
		if(TitleScreenUI.instance!=null){
			TitleScreenUI.instance.OnLoginFailed ();
		}

		if(ReconnectUI.instance!=null){
			ReconnectUI.instance.OnLoginFailed ();
		}
    }

	/// <summary>
	/// Entry point for every extension reply. The command string picks a handler, and the payload
	/// under "params" is passed to it unchanged.
	/// </summary>
	void OnExtensionResponse (BaseEvent evt)
	{
		string cmd = (string)evt.Params ["cmd"];
		ISFSObject data = (SFSObject)evt.Params ["params"];

		// These are separate if statements rather than an else chain, but the command strings are
		// all different, so at most one branch runs for each event.
		if (cmd.Equals("2")) {
			HandleZoneResponse (data);
		}
		if (cmd.Equals("16")) {
			HandleCreateRoomResponse (data);
		}
		if (cmd.Equals("80")) {
			HandleTeamRoomResponse(data);
		}
		if(cmd.Equals("6")){
			// Command "6" is the reply to RequestServerTime. The server time read from key "5"
			// goes straight to ServerTimeManager.Synchronize, which the banana timer below depends
			// on through NetworkTime.
			long time = data.GetLong("5");
			ServerTimeManager.instance.Synchronize(time);
		}
		if(cmd.Equals("8")){
			HandleClassicGameResponse(data);
		}
		if(cmd.Equals("10")){
			HandleInfiniteGameResponse(data);
		}
		if(cmd.Equals("12")){
			HandleBattleGameResponse(data);
		}
		// The comparison string must match this command text character for character;
		// HandleTeamGameResponse then reads its sub-code using the same string as a key.
		if(cmd.Equals(" 272")){
			HandleTeamGameResponse(data);
		}
	}

	/// <summary>
	/// Dispatches zone replies on the request code stored under key "2". Each branch reads its
	/// fields, writes them into LocalData1ToSky and notifies whichever screens are loaded. Codes
	/// that match no branch are ignored without any effect.
	/// </summary>
	void HandleZoneResponse (ISFSObject data)
	{
		string requestType = data.GetUtfString ("2");
		if (requestType.Equals ("51")) {
			string responseType = data.GetUtfString ("4");
			// The newMonkey string is stored for every "51" reply, whatever key "4" contains.
			// UpdateViewNewMonkey later parses this value as an integer.
			LocalData1ToSky.instance.newMonkeyString = data.GetUtfString("newMonkey");
			if (responseType.Equals ("GameVersion")) {
				string result = data.GetUtfString ("5");
				// The version result is passed to both screens when both exist; each screen does
				// its own version check.
				if (TitleScreenUI.instance != null) {
					TitleScreenUI.instance.CheckGameVersion (result);
				}

				if (ReconnectUI.instance != null) {
					ReconnectUI.instance.CheckGameVersion (result);
				}
			}
		} else if (requestType.Equals ("52")) {
			// Each loaded screen receives the same object read from key "5". A screen that is not
			// loaded simply misses the data.
			if (TitleScreenUI.instance != null) {
				SFSObject dtUsers = (SFSObject)data.GetSFSObject ("5");
				TitleScreenUI.instance.AddAllUserData (dtUsers);
			}
			if (ReconnectUI.instance != null) {
				SFSObject dtUsers = (SFSObject)data.GetSFSObject ("5");
				ReconnectUI.instance.AddAllUserData (dtUsers);
			}
			if (ChangAccountToFB.instance != null) {
				SFSObject dtUsers = (SFSObject)data.GetSFSObject ("5");
				ChangAccountToFB.instance.AddAllUserData (dtUsers);
			}
		} else if (requestType.Equals ("53")) {
			if (TitleScreenUI.instance != null) {
				SFSObject dtUsers = (SFSObject)data.GetSFSObject ("5");
				TitleScreenUI.instance.AddAllMonkeyCard (dtUsers);
			}
			if (ReconnectUI.instance != null) {
				SFSObject dtUsers = (SFSObject)data.GetSFSObject ("5");
				ReconnectUI.instance.AddAllMonkeyCard (dtUsers);
			}
			if (ChangAccountToFB.instance != null) {
				SFSObject dtUsers = (SFSObject)data.GetSFSObject ("5");
				ChangAccountToFB.instance.AddAllMonkeyCard (dtUsers);
			}
		} else if (requestType.Equals ("56")) {
			// The banana count and the time of the last regeneration tick are stored before any
			// timer logic runs.
			long userBanana = data.GetLong ("banana");
			long timeStamp = data.GetLong ("bananaTimer");
			LocalData1ToSky.instance.userData ["banana"] = userBanana;
			LocalData1ToSky.instance.userData ["bananaTimer"] = timeStamp;
			// The countdown only starts while the count is below 5. At 5 or more, no timer is
			// started here.
			if (userBanana < 5) {
				// The next banana is due 300000 ms (five minutes) after the stored timestamp.
				// Example: timestamp 1,000,000 and network time 1,120,000 give 180,000 ms, which
				// is 180 seconds.
				long theTime = timeStamp + 300000 - (long)ServerTimeManager.instance.NetworkTime ;
				// Clamped to at least one second, so a timestamp already more than five minutes
				// old starts a 1-second countdown instead of a negative one.
				float second = Mathf.Max(1f,theTime/1000f);
				BananaTimer.instance.StartCountDown (second);
			}
			// The finish callbacks run after the timer has been set, so screens that react to them
			// already see the updated banana values.
			if (TitleScreenUI.instance != null) {
				TitleScreenUI.instance.FinishCheckBanana ();
			}
			if (ReconnectUI.instance != null) {
				ReconnectUI.instance.FinishCheckBanana ();
			}
			if (ChangAccountToFB.instance != null) {
				ChangAccountToFB.instance.FinishCheckBanana ();
			}
		} else if (requestType.Equals ("54")) {
			// Replaces the finished-mission table with the contents of key "5", one int per
			// mission key.
			SFSObject dtMission = (SFSObject)data.GetSFSObject ("5");
			// Cleared first so that any mission missing from this reply is dropped locally rather
			// than kept from an earlier reply.
			LocalData1ToSky.instance.finishMission.Clear ();
			foreach (string key in dtMission.GetKeys ()) {
				LocalData1ToSky.instance.finishMission.Add (key, dtMission.GetInt (key));
			}

			// The mission button, the main menu and the tournament result screen are each told
			// about the new data only if they are loaded.
			if (missionButtonLoopScale.instance != null) {
				missionButtonLoopScale.instance.CheckEveryMission ();
			}

			if(mainMenu.instance!=null){
				mainMenu.instance.FinishGetMission ();
			}

			if(tournamentResult.instance!=null){
				tournamentResult.instance.FinishGetMission ();
			}
		} else if (requestType.Equals ("7")) {
			// Result "14" stores the friend ranking snapshot and opens the game scene; result "13"
			// shows the no-banana warning. Any other result does nothing.
			string result = data.GetUtfString ("5");
			if (result.Equals ("14")) {
				LocalData1ToSky.instance.userData ["dailySingle"] = data.GetInt ("544");
				LocalData1ToSky.instance.userData ["weeklySingle"] = data.GetInt ("545");
				int totalUser = data.GetInt ("totalFriend");
				int[] rtUserId = data.GetIntArray ("friendIds");
				int[] rtLeague = data.GetIntArray ("leagues");
				long[] rtScore = data.GetLongArray ("scores");
				long[] rtSubmit = data.GetLongArray ("submits");
				string[] rtFacebookId = data.GetUtfStringArray ("loginIds");
				string[] rtName = data.GetUtfStringArray ("loginNames");
				// rankUpType records which mode the snapshot belongs to: 1 here and 2 in the "9"
				// branch, which open gameClassic and GameInfinite, 3 for a created battle room and
				// 4 for a team room.
				LocalData1ToSky.instance.rankUpType = 1;
				LocalData1ToSky.instance.rankUpTotalFriend = totalUser;
				// The lists are cleared before refilling. Each of the six arrays must hold at
				// least totalFriend entries, or the loop below throws IndexOutOfRangeException
				// part-way through the refill.
				LocalData1ToSky.instance.rankUpUserId1.Clear ();
				LocalData1ToSky.instance.rankUpLeague1.Clear ();
				LocalData1ToSky.instance.rankUpScore.Clear ();
				LocalData1ToSky.instance.rankUpSubmit.Clear ();
				LocalData1ToSky.instance.rankUpFacebookId1.Clear ();
				LocalData1ToSky.instance.rankUpName1.Clear ();
				for (int cekLoop = 0; cekLoop < totalUser; cekLoop++) {
					LocalData1ToSky.instance.rankUpUserId1.Add (rtUserId [cekLoop]);
					LocalData1ToSky.instance.rankUpLeague1.Add (rtLeague [cekLoop]);
					LocalData1ToSky.instance.rankUpScore.Add (rtScore [cekLoop]);
					LocalData1ToSky.instance.rankUpFacebookId1.Add (rtFacebookId [cekLoop]);
					LocalData1ToSky.instance.rankUpName1.Add (rtName [cekLoop]);
					LocalData1ToSky.instance.rankUpSubmit.Add (rtSubmit [cekLoop]);
				}
				// Portrait loading starts only when the snapshot contains more than one user.
				if (totalUser > 1) {
					LocalData1ToSky.instance.StartRankUpFacebookImage1 ();
				}
				// Loaded additively, so the current scene stays underneath the game scene.
				Application.LoadLevelAdditive ("gameClassic");
			} else if (result.Equals ("13")) {
				// The warning scene shows whatever text is in infoWarning, so the text must be set
				// before the scene is loaded.
				LocalData1ToSky.instance.infoWarning = "You don't have banana to play the game\nAsk your friends to send you a banana or wait for the banana to regenerate";
				Application.LoadLevelAdditive ("WarningOkScene");
			}
		} else if (requestType.Equals ("9")) {
			// Same handling as code "7", except that rankUpType is 2 and GameInfinite is loaded
			// instead of gameClassic; a change to one branch should be mirrored in the other.
			string result = data.GetUtfString ("5");
			if (result.Equals ("14")) {
				LocalData1ToSky.instance.userData ["dailySingle"] = data.GetInt ("544");
				LocalData1ToSky.instance.userData ["weeklySingle"] = data.GetInt ("545");
				int totalUser = data.GetInt ("totalFriend");
				int[] rtUserId = data.GetIntArray ("friendIds");
				int[] rtLeague = data.GetIntArray ("leagues");
				long[] rtScore = data.GetLongArray ("scores");
				long[] rtSubmit = data.GetLongArray ("submits");
				string[] rtFacebookId = data.GetUtfStringArray ("loginIds");
				string[] rtName = data.GetUtfStringArray ("loginNames");
				LocalData1ToSky.instance.rankUpType = 2;
				LocalData1ToSky.instance.rankUpTotalFriend = totalUser;
				LocalData1ToSky.instance.rankUpUserId1.Clear ();
				LocalData1ToSky.instance.rankUpLeague1.Clear ();
				LocalData1ToSky.instance.rankUpScore.Clear ();
				LocalData1ToSky.instance.rankUpSubmit.Clear ();
				LocalData1ToSky.instance.rankUpFacebookId1.Clear ();
				LocalData1ToSky.instance.rankUpName1.Clear ();
				for (int cekLoop = 0; cekLoop < totalUser; cekLoop++) {
					LocalData1ToSky.instance.rankUpUserId1.Add (rtUserId [cekLoop]);
					LocalData1ToSky.instance.rankUpLeague1.Add (rtLeague [cekLoop]);
					LocalData1ToSky.instance.rankUpScore.Add (rtScore [cekLoop]);
					LocalData1ToSky.instance.rankUpFacebookId1.Add (rtFacebookId [cekLoop]);
					LocalData1ToSky.instance.rankUpName1.Add (rtName [cekLoop]);
					LocalData1ToSky.instance.rankUpSubmit.Add (rtSubmit [cekLoop]);
				}
				if (totalUser > 1) {
					LocalData1ToSky.instance.StartRankUpFacebookImage1 ();
				}
				Application.LoadLevelAdditive ("GameInfinite");
			} else if (result.Equals ("13")) {
				LocalData1ToSky.instance.infoWarning = "You don't have banana to play the game\nAsk your friends to send you a banana or wait for the banana to regenerate";
				Application.LoadLevelAdditive ("WarningOkScene");
			}
		} else if (requestType.Equals ("78")) {
			// Only sets a flag; nothing here loads a scene.
			LocalData1ToSky.instance.isGameToLobby = true;
		} else if (requestType.Equals ("39")) {
			// The coupon result code is read from key "39". Only "41" counts as success, and every
			// other value takes the failure branch.
			string responseType = data.GetUtfString ("39");
			if (responseType.Equals ("41")) {
				int reward = data.GetInt ("5");
				// The five Congrat lists are parallel: one index across all five describes one
				// reward entry. Every branch that adds to them must add to all five, or later
				// entries pair up with the wrong data.
				LocalData1ToSky.instance.CongratTypeMessage.Add ("Redeem");
				LocalData1ToSky.instance.CongratTypeReward.Add ("crystalBanana");
				LocalData1ToSky.instance.CongratAmountReward.Add (reward);
				LocalData1ToSky.instance.CongratIsSuperMonkeyCard.Add (false);
				// The total shown is the current crystalBanana count plus the reward, for example
				// 20 + 5 = 25. userData itself is not changed in this branch.
				LocalData1ToSky.instance.CongratTotalAmount.Add (LocalData1ToSky.instance.userData ["crystalBanana"] + reward);
				// The congratulation popup is loaded only if it is not already open; an open popup
				// is expected to pick up the new list entries itself.
				if (PopUpCongrat.instance == null) {
					Application.LoadLevelAdditive ("PopUpCongrat");
				}
				// On success the coupon text box is cleared, and the coupon component is
				// re-enabled by running EnableBox as a coroutine on that component.
				if (RedeemCouponDown.instance != null) {
					RedeemCouponDown.instance.txtCoupon.text = string.Empty;
					RedeemCouponDown.instance.StartCoroutine (RedeemCouponDown.instance.EnableBox ());
				}
			} else {
				// Any code other than "41" shows the generic failure warning. The coupon box is
				// re-enabled without clearing the text, so the user can correct the code.
				LocalData1ToSky.instance.infoWarning = "Unable to redeem coupon\nPlease check the coupon code again.";
				Application.LoadLevelAdditive ("WarningOkScene");
				if (RedeemCouponDown.instance != null) {
					RedeemCouponDown.instance.StartCoroutine (RedeemCouponDown.instance.EnableBox ());
				}
			}
		} else if (requestType.Equals ("28")) {
			string response = data.GetUtfString ("5");
			// The server's reply string from key "5" is handed to IAPManager.ConsumeProduct.
			IAPManager.instance.ConsumeProduct (response);
		} else if (requestType.Equals ("34")) {
			// Each product id adds a fixed number of crystal bananas and picks the popup id. An id
			// not in this table changes nothing and opens no popup.
			string item = data.GetUtfString ("5");
			if (item.Equals ("crystalbanana.10")) {
				// Example: with 30 crystal bananas, "crystalbanana.115" leaves 145 and sets
				// POP_UP_BUY_ITEM to 44 before the popup scene loads.
				LocalData1ToSky.instance.userData ["crystalBanana"] = LocalData1ToSky.instance.userData ["crystalBanana"] + 10;
				GlobalDefine.Instance.POP_UP_BUY_ITEM = 42;
				Application.LoadLevelAdditive ("PopUpBuyItem");
			} else if (item.Equals ("crystalbanana.115")) {
				LocalData1ToSky.instance.userData ["crystalBanana"] = LocalData1ToSky.instance.userData ["crystalBanana"] + 115;
				GlobalDefine.Instance.POP_UP_BUY_ITEM = 44;
				Application.LoadLevelAdditive ("PopUpBuyItem");
			} else if (item.Equals ("crystalbanana.240")) {
				LocalData1ToSky.instance.userData ["crystalBanana"] = LocalData1ToSky.instance.userData ["crystalBanana"] + 240;
				GlobalDefine.Instance.POP_UP_BUY_ITEM = 45;
				Application.LoadLevelAdditive ("PopUpBuyItem");
			} else if (item.Equals ("crystalbanana.375")) {
				LocalData1ToSky.instance.userData ["crystalBanana"] = LocalData1ToSky.instance.userData ["crystalBanana"] + 375;
				GlobalDefine.Instance.POP_UP_BUY_ITEM = 46;
				Application.LoadLevelAdditive ("PopUpBuyItem");
			} else if (item.Equals ("crystalbanana.60")) {
				LocalData1ToSky.instance.userData ["crystalBanana"] = LocalData1ToSky.instance.userData ["crystalBanana"] + 60;
				GlobalDefine.Instance.POP_UP_BUY_ITEM = 43;
				Application.LoadLevelAdditive ("PopUpBuyItem");
			} else if (item.Equals ("crystalbanana.650")) {
				LocalData1ToSky.instance.userData ["crystalBanana"] = LocalData1ToSky.instance.userData ["crystalBanana"] + 650;
				GlobalDefine.Instance.POP_UP_BUY_ITEM = 47;
				Application.LoadLevelAdditive ("PopUpBuyItem");
			}
		} else if (requestType.Equals ("29")) {
			// Identical product table to code "34", which is answered on the VerifiedGoogleIAB2
			// path while this one answers VerifiedAppleIAP; amounts and popup ids must stay the
			// same in both.
			string item = data.GetUtfString ("5");
			if (item.Equals ("crystalbanana.10")) {
				LocalData1ToSky.instance.userData ["crystalBanana"] = LocalData1ToSky.instance.userData ["crystalBanana"] + 10;
				GlobalDefine.Instance.POP_UP_BUY_ITEM = 42;
				Application.LoadLevelAdditive ("PopUpBuyItem");
			} else if (item.Equals ("crystalbanana.115")) {
				LocalData1ToSky.instance.userData ["crystalBanana"] = LocalData1ToSky.instance.userData ["crystalBanana"] + 115;
				GlobalDefine.Instance.POP_UP_BUY_ITEM = 44;
				Application.LoadLevelAdditive ("PopUpBuyItem");
			} else if (item.Equals ("crystalbanana.240")) {
				LocalData1ToSky.instance.userData ["crystalBanana"] = LocalData1ToSky.instance.userData ["crystalBanana"] + 240;
				GlobalDefine.Instance.POP_UP_BUY_ITEM = 45;
				Application.LoadLevelAdditive ("PopUpBuyItem");
			} else if (item.Equals ("crystalbanana.375")) {
				LocalData1ToSky.instance.userData ["crystalBanana"] = LocalData1ToSky.instance.userData ["crystalBanana"] + 375;
				GlobalDefine.Instance.POP_UP_BUY_ITEM = 46;
				Application.LoadLevelAdditive ("PopUpBuyItem");
			} else if (item.Equals ("crystalbanana.60")) {
				LocalData1ToSky.instance.userData ["crystalBanana"] = LocalData1ToSky.instance.userData ["crystalBanana"] + 60;
				GlobalDefine.Instance.POP_UP_BUY_ITEM = 43;
				Application.LoadLevelAdditive ("PopUpBuyItem");
			} else if (item.Equals ("crystalbanana.650")) {
				LocalData1ToSky.instance.userData ["crystalBanana"] = LocalData1ToSky.instance.userData ["crystalBanana"] + 650;
				GlobalDefine.Instance.POP_UP_BUY_ITEM = 47;
				Application.LoadLevelAdditive ("PopUpBuyItem");
			}
		} else if (requestType.Equals ("updateUserData")) {
			// A generic setter: the key named by "dataType" receives the long value from "value".
			string type = data.GetUtfString ("dataType");
			long value = data.GetLong ("value");
			LocalData1ToSky.instance.userData [type] = value;
		} else if (requestType.Equals("77")) {
			// Loads the main menu and queues the warning in ArrangePopUpMainMenu, the list of
			// popups the menu opens in turn.
			LocalData1ToSky.instance.infoWarning = "The room is not available anymore";
			LocalData1ToSky.instance.ArrangePopUpMainMenu.Add ("WarningOkScene");
			Application.LoadLevel ("mainMenu");
		} else if (requestType.Equals("71")) {
			// Inside either room-creation screen, a kick returns to the main menu and queues the
			// warning. Anywhere else, only isGameToLobby is set and the warning is queued, with no
			// scene load here.
			if (RoomCreatorUI.instance != null) {
				Application.LoadLevel ("mainMenu");
				LocalData1ToSky.instance.infoWarning = "You've been kicked out";
				LocalData1ToSky.instance.ArrangePopUpMainMenu.Add ("WarningOkScene");
			} else if (DuetCreateRoomUI.instance != null) {
				Application.LoadLevel ("mainMenu");
				LocalData1ToSky.instance.infoWarning = "You've been kicked out";
				LocalData1ToSky.instance.ArrangePopUpMainMenu.Add ("WarningOkScene");
			} else {
				LocalData1ToSky.instance.isGameToLobby = true;
				LocalData1ToSky.instance.infoWarning = "You've been kicked out";
				LocalData1ToSky.instance.ArrangePopUpMainMenu.Add ("WarningOkScene");
			}
		}
		else if (requestType.Equals("419"))
		{
			// Handles one mission reward. The progress value is written under the mission's data
			// key, and the mission's status under its id turned into a string.
			string missionKeyAward = data.GetUtfString("420");
			long missionAmountTotalAward = data.GetLong("421");
			long missionAmountAward = data.GetLong("422");
			int missionId = data.GetInt("423");
			string missionKeyMission = data.GetUtfString("424");
			LocalData1ToSky.instance.userData[missionKeyMission] = missionAmountAward;
			LocalData1ToSky.instance.finishMission[missionId.ToString()] = data.GetInt("425");
			bool existTheReward = false;
			// Looks for an existing "Mission" entry with the same reward key and merges into it. i
			// holds the list count, captured once. Example: an entry "Mission"/"coin" with amount
			// 50 and a new value 30 under key "576" gives 80.
			for(int i = LocalData1ToSky.instance.CongratTypeMessage.Count,j=0;j<i;j++){
				if(LocalData1ToSky.instance.CongratTypeMessage[j] == "Mission" && LocalData1ToSky.instance.CongratTypeReward[j] == missionKeyAward){
					LocalData1ToSky.instance.CongratAmountReward[j] = LocalData1ToSky.instance.CongratAmountReward[j] + data.GetInt("576");
					// The stored total is only ever raised, never lowered, so an older message
					// carrying a smaller total cannot overwrite a newer one.
					if(LocalData1ToSky.instance.CongratTotalAmount[j] <missionAmountTotalAward){
						LocalData1ToSky.instance.CongratTotalAmount[j] = missionAmountTotalAward;
					}
					existTheReward = true;
					break;
				}
			}
			// A reward with no matching entry is appended to four lists here. Its entry in the
			// fifth list, CongratIsSuperMonkeyCard, is added just below.
			if(!existTheReward){
				LocalData1ToSky.instance.CongratTypeMessage.Add ("Mission");
				LocalData1ToSky.instance.CongratTypeReward.Add(missionKeyAward);
				LocalData1ToSky.instance.CongratAmountReward.Add(data.GetInt("576"));
				LocalData1ToSky.instance.CongratTotalAmount.Add(missionAmountTotalAward);
			}

			// A reward whose key contains "SMonkey" always adds a super-card flag from "579" and
			// records the card from "510" and "511". Any other reward adds false, but only for a
			// newly appended entry.
			if(missionKeyAward.Contains("SMonkey")){
				LocalData1ToSky.instance.CongratIsSuperMonkeyCard.Add(data.GetBool("579"));
				PopCongratThenGotMonkeyCard(data.GetInt("510").ToString(),data.GetInt("511"),true);	
			}else if(!existTheReward){
				LocalData1ToSky.instance.CongratIsSuperMonkeyCard.Add(false);
			}

			// The first time, the popup is loaded and the flag is set so it is not loaded again.
			// If the popup is already open, it is asked to merge the new rewards instead.
			if (PopUpCongrat.instance == null &&  !GlobalDefine.Instance.SHOW_POP_UP_CONGRAT_MISSION) {
				GlobalDefine.Instance.SHOW_POP_UP_CONGRAT_MISSION = true;
				Application.LoadLevelAdditive ("PopUpCongrat");
			}else if(PopUpCongrat.instance != null){
				PopUpCongrat.instance.JustMissionAddAllSameReward ();
			}
			LocalData1ToSky.instance.userData["nMonkeyType"] = data.GetLong("426");
			// Copies the first five values into userData keys n1SMonkey to n5SMonkey. The array
			// under "528" must have at least five entries.
			long[] n1ToSky = data.GetLongArray("528");
			for(int i =5,j=0;j<i;j++){
				LocalData1ToSky.instance.userData["n"+(j+1)+"SMonkey"] = n1ToSky[j];
			}

			if(missionsScene.instance!=null){
				missionsScene.instance.UpdateThisMission (missionId);
				// Missions with an id of 30101 or higher also refresh the displayed nMonkeyType
				// value and the reward key's value.
				if(missionId >= 30101){
					missionsScene.instance.JustUpdateValue("nMonkeyType");
					missionsScene.instance.JustUpdateValue(missionKeyAward);
				}
			}

			if(missionButtonLoopScale.instance!=null){
				missionButtonLoopScale.instance.CheckEveryMission();
			}
		}
		else if(requestType.Equals("452")){
			// Handles a purchase reply: what was bought ("453"), its amount, its total or
			// duration, the spent currency's new balance and key, and the purchase time.
			string type = data.GetUtfString("453");
			int amount = data.GetInt("454");
			long totalAmount = data.GetLong("455");
			long amountSpend = data.GetLong("456");
			string typeSpend = data.GetUtfString("457");
			long timeBuy = data.GetLong("458");
			// The first switch stores the purchased item according to its type. The second switch,
			// further down, updates the currency that was spent.
			switch (type) {
			// For the three boosts, the type key stores the amount, the matching Time key stores
			// the total and the Start key stores the purchase time. Only the profile screen is
			// refreshed.
			case "coinBoostType":
				LocalData1ToSky.instance.userData [type] = amount;
				LocalData1ToSky.instance.userData ["coinBoostTime"] = totalAmount;
				LocalData1ToSky.instance.userData ["coinBoostStart"] = timeBuy;
				if (profileScene.instance != null) {
					profileScene.instance.updateDataFromLocalData ();
				}
				break;
			case "scoreBoostType":
				LocalData1ToSky.instance.userData [type] = amount;
				LocalData1ToSky.instance.userData ["scoreBoostTime"] = totalAmount;
				LocalData1ToSky.instance.userData ["scoreBoostStart"] = timeBuy;
				if (profileScene.instance != null) {
					profileScene.instance.updateDataFromLocalData ();
				}
				break;
			case "helperType":
				LocalData1ToSky.instance.userData [type] = amount;
				LocalData1ToSky.instance.userData ["helperTime"] = totalAmount;
				LocalData1ToSky.instance.userData ["helperStart"] = timeBuy;
				if (profileScene.instance != null) {
					profileScene.instance.updateDataFromLocalData ();
				}
				break;
			// The card socket uses the same three-key pattern, but refreshes the card-select
			// screen instead of the profile screen.
			case "cardSocket":
				LocalData1ToSky.instance.userData [type] = amount;
				LocalData1ToSky.instance.userData ["cardSocketTime"] = totalAmount;
				LocalData1ToSky.instance.userData ["cardSocketStart"] = timeBuy;
				if (cardSelect.instance != null) {
					cardSelect.instance.forSimulasi ();
				}
				break;
			case "skinUse":
				// The skin key is the value of "459" minus 4; for example 6 marks skin "2" as
				// owned, with its duration and start time stored under the same key.
				int skinNumber = data.GetInt("459")-4;
				LocalData1ToSky.instance.userSkin[skinNumber.ToString()] = 1;
				LocalData1ToSky.instance.userSkinTime[skinNumber.ToString()] = totalAmount;
				LocalData1ToSky.instance.userSkinStart[skinNumber.ToString()] = timeBuy;
				if(inventoryScene.instance != null){
					inventoryScene.instance.ArrangeBoardScroll();
				}
				break;
			default:
				// A type that does not contain "skinUse" stores totalAmount under its own key. A
				// type that contains it but is not exactly "skinUse" marks the skin named by
				// amount as owned.
				if(!type.Contains ("skinUse")){
					LocalData1ToSky.instance.userData [type] = totalAmount;
				}else{
					LocalData1ToSky.instance.userSkin[amount.ToString()] = 1;
					if(inventoryScene.instance != null){
						inventoryScene.instance.ArrangeBoardScroll();
					}
				}			
				// For card purchases, amount is the card id and totalAmount becomes the card's
				// count. Example: amount 3 and totalAmount 2 set monkeyCard["3"] to 2, and the
				// buy-card popup opens if it is not already open.
				if(type.Contains("SMonkey")){
					PopCongratThenGotMonkeyCard(amount.ToString(),(int)totalAmount,false);
					LocalData1ToSky.instance.userData ["nMonkeyType"] = data.GetLong("426");
					if(PopUpBuyMonkeyCard.instance == null){
				        Application.LoadLevelAdditive ("PopUpBuyMonkeyCard");
			        }
				}else{
					LocalData1ToSky.instance.userData [type] = totalAmount;
				}
				break;
			}

			// A "Dollar" purchase leaves every balance untouched. Any other purchase stores
			// amountSpend, the remaining balance, under typeSpend; for example a typeSpend of
			// "coin" with 120 sets userData["coin"] to 120.
			switch(type){
			case "Dollar":
				break;
			default:
				LocalData1ToSky.instance.userData[typeSpend] = amountSpend;
				break;
			}

			// Card purchases use their own popup above, so only other items set the buy-popup id
			// and day count and load PopUpBuyItem.
			if(!type.Contains("SMonkey")){
				GlobalDefine.Instance.POP_UP_BUY_ITEM = data.GetInt("459");
				GlobalDefine.Instance.POP_UP_BUY_ITEM_DAY= data.GetInt("638");
				Application.LoadLevelAdditive ("PopUpBuyItem");
			}

		}else if(requestType.Equals("480")){
			// Applies invite rewards. The invited-friend counter is stored, then one
			// congratulation entry is added for each reward.
			LocalData1ToSky.instance.userData["nInvitedFriend"] = data.GetLong("484");
			string[] friendFBIDArray = data.GetUtfStringArray("482");
			int[] rewardArray = data.GetIntArray("576");
			long[] totalRewardArray = data.GetLongArray("577");
			string[] rewardTypeArray = data.GetUtfStringArray("578");
			bool[] isSuperArray = data.GetBoolArray("579");
			int[] monkeyArray = data.GetIntArray("510");
			int[] monkeyAmountArray = data.GetIntArray("511");
			// The number of rewards sets the loop count. The type, total, flag, card and
			// card-amount arrays must each hold at least that many entries.
			int len = rewardArray.Length;
			for(int i =0;i<len;i++){
				LocalData1ToSky.instance.CongratTypeMessage.Add ("Invite");
				LocalData1ToSky.instance.CongratTypeReward.Add (rewardTypeArray[i]);
				LocalData1ToSky.instance.CongratAmountReward.Add (rewardArray[i]);
				LocalData1ToSky.instance.CongratTotalAmount.Add(totalRewardArray[i]);
				// A card reward also stores the card and refreshes nCombineMokey, nMonkeyType and
				// n1SMonkey to n5SMonkey. These are read again on every such iteration, with the
				// same values each time.
				if (rewardTypeArray [i].Contains ("SMonkey")) {
					LocalData1ToSky.instance.CongratIsSuperMonkeyCard.Add(isSuperArray[i]);
					PopCongratThenGotMonkeyCard (monkeyArray[i].ToString(), monkeyAmountArray[i], true);
					long n2ToSky = data.GetLong("527");
					LocalData1ToSky.instance.userData ["nCombineMokey"] = n2ToSky;
					LocalData1ToSky.instance.userData ["nMonkeyType"] = data.GetLong("426");
					long[] n1ToSky = data.GetLongArray("528");
					for (int k = 5, l = 0; l < k; l++) {
						LocalData1ToSky.instance.userData ["n" + (l + 1) + "SMonkey"] = n1ToSky [l];
					}
				} else {
					LocalData1ToSky.instance.CongratIsSuperMonkeyCard.Add(false);
				}
			}
			// The popup opens only when at least one reward was added and it is not already open.
			if(len>0 && PopUpCongrat.instance == null){
				Application.LoadLevelAdditive ("PopUpCongrat");
			}
			for(int i = friendFBIDArray.Length, j = 0;j<i;j++){
				// Entries equal to the literal text "null" are skipped. Everything else is
				// appended, so ids already in the list are added again.
				if(friendFBIDArray[j] != "null"){
					LocalData1ToSky.instance.invitedFriend.Add(friendFBIDArray[j]);
				}
			}

			if(inviteFriendScene.instance != null){
				inviteFriendScene.instance.ReceivedResponFromServer ();
			}

			if(facebookHelper.instance != null){
				facebookHelper.instance.ReArrangeInvitedFriend ();
			}

			if(missionButtonLoopScale.instance!=null){
				missionButtonLoopScale.instance.CheckEveryMission();
			}
		}else if(requestType.Equals("483")){			
			// Unlike code "480", this replaces the invited-friend list entirely and keeps every
			// entry, including "null" text.
			string[] friendFBIDArray = data.GetUtfStringArray("482");
			LocalData1ToSky.instance.invitedFriend.Clear();
			for(int i = friendFBIDArray.Length, j = 0;j<i;j++){
				LocalData1ToSky.instance.invitedFriend.Add(friendFBIDArray[j]);
			}

			if(facebookHelper.instance != null){
				facebookHelper.instance.FilterInviteFriend ("483");
			}
		}
		else if (requestType.Equals("55")) {
			// Five parallel arrays are passed to SaveMessage as they are; keeping them the same
			// length is left to that method and the server.
			string[] messageText = data.GetUtfStringArray ("491");
			long[] messageIndex = data.GetLongArray ("490");
			string[] senderID = data.GetUtfStringArray("492");
			bool[] isGuest = data.GetBoolArray("493");
			string[] rewardAward = data.GetUtfStringArray("494");
			LocalData1ToSky.instance.SaveMessage (messageText,messageIndex,senderID,isGuest,rewardAward);

			if(mainMenu.instance!=null){
				mainMenu.instance.FinishGetMessage ();
				mainMenu.instance.UpdateAlertMessage ();
			}

			if(tournamentResult.instance!=null){
				tournamentResult.instance.FinishGetMessage ();
			}
		}else if (requestType.Equals("500")) {
			// Key "501" holds the index of a message to delete, not a count. Only the first
			// message with that index is removed, from all four message lists at the same
			// position.
			long totalMessage = data.GetLong ("501");
			long totalAward = data.GetLong ("502");
			string keyAward = data.GetUtfString("503");
			for(int i=LocalData1ToSky.instance.MessageIndex.Count,j=0;j<i;j++){
				if(LocalData1ToSky.instance.MessageIndex[j] == totalMessage){
					LocalData1ToSky.instance.MessageIndex.RemoveAt(j);
					LocalData1ToSky.instance.MessageText.RemoveAt(j);
					LocalData1ToSky.instance.MessageSenderID.RemoveAt(j);
					LocalData1ToSky.instance.MessageIsSenderGuest.RemoveAt(j);
					break;
				}
			}
			// The message total is recounted from the list after the removal, so it stays right
			// even when no message matched.
			LocalData1ToSky.instance.totalMessage = LocalData1ToSky.instance.MessageIndex.Count;
			if(mainMenu.instance!=null){
				mainMenu.instance.UpdateAlertMessage ();
			}

			if(messageScene.instance!=null){
				messageScene.instance.UpdateTheMessageFromServer(totalMessage);
			}

			// The reward total is written under the award key. A key containing "SMonkey" also
			// stores the card and opens the got-card popup.
			LocalData1ToSky.instance.userData[keyAward] = totalAward;
			if(keyAward.Contains("SMonkey")){
				int cardType = data.GetInt("510");
				string cardTypeString = cardType.ToString();
				int amount = data.GetInt("511");
				GotMonkeyCardFunction(cardTypeString,amount);
			}
		} else if (requestType.Equals("520")) {
			// A positive card type is recorded as won. For zero or less, -5 and true are added
			// straight to the two card lists, so those lists still get one entry per reply.
			int type = data.GetInt ("510");
			if (type > 0) {
				int amount = data.GetInt ("511");
				PopCongratThenGotMonkeyCard (type.ToString (), amount,true);
			} else {
				LocalData1ToSky.instance.GotTypeMonkeyCard.Add (-5);
				LocalData1ToSky.instance.showOnceMonkeyCard.Add (true);
			}
			// The coin balance is stored before coin is reused as the loop bound; from here on
			// coin holds 5, the number of n1SMonkey to n5SMonkey keys filled from "528".
			int coin = data.GetInt ("524");
			LocalData1ToSky.instance.userData ["coin"] = coin;
			long n2ToSky = data.GetLong ("527");
			LocalData1ToSky.instance.userData ["nCombineMokey"] = n2ToSky;
			LocalData1ToSky.instance.userData ["nMonkeyType"] = data.GetLong("426");
			long[] n1ToSky = data.GetLongArray ("528");
			coin = 5;
			for(int i =0;i<coin;i++){
				LocalData1ToSky.instance.userData ["n" + (i + 1) + "SMonkey"] = n1ToSky [i];
			}
			string cardKey = data.GetUtfString ("522");
			int cardAmount = data.GetInt ("523");
			LocalData1ToSky.instance.userData [cardKey] = cardAmount;
			// The whole card table is rebuilt from keys "525" and "526" paired by index.
			// valueCards must hold at least as many entries as keyCards.
			int[] keyCards = data.GetIntArray ("525");
			int[] valueCards = data.GetIntArray ("526");
			LocalData1ToSky.instance.monkeyCard.Clear ();
			for (int i = keyCards.Length, j = 0; j < i; j++) {
				LocalData1ToSky.instance.monkeyCard.Add (keyCards[j].ToString(), valueCards[j]);
			}
			if (cardCombiner.instance != null) {
				cardCombiner.instance.ReceiveResultFromServer ();
			}
			if (inventoryScene.instance != null) {
				inventoryScene.instance.RestartArrangePanelCard ();
			}
			int cekSlotCard1 = data.GetInt("581");
			int cekSlotCard2 = data.GetInt("582");
			// The slot-1 card screens are refreshed only when the value actually changes. Slot 2
			// is written at the end of the branch with no refresh.
			if(cekSlotCard1 != LocalData1ToSky.instance.userData["slotCard1"]){
				LocalData1ToSky.instance.userData["slotCard1"] = cekSlotCard1;
				if(profileScene.instance!=null){
					profileScene.instance.ChangeMonkeyCard();
				}
				if(mainMenu.instance!=null){
					mainMenu.instance.UpdateMonkeyCard();
				}
				if(inventoryScene.instance !=null){
					inventoryScene.instance.CallCorotineChooseCard();
				}
			}

			if(missionButtonLoopScale.instance!=null){
				missionButtonLoopScale.instance.CheckEveryMission();
			}
			LocalData1ToSky.instance.userData["slotCard2"] = cekSlotCard2;
		} else if (requestType.Equals("530")) {
			// ambil semua rank
			int[] allID = data.GetIntArray ("531");
			string[] allName = data.GetUtfStringArray ("532");
			int[] allIDBananaNeedReceive = data.GetIntArray ("533");
			int[] allPlay = data.GetIntArray ("546");
			long[] allBestScore = data.GetLongArray ("534");
			long[] allCurrentScore = data.GetLongArray ("535");
			long[] allBestInfinite = data.GetLongArray ("536");
			long[] allCurrentInfinite = data.GetLongArray ("537");
			long[] allBestClassic = data.GetLongArray ("538");
			long[] allCurrentClassic = data.GetLongArray ("539");
			string[] allFBID = data.GetUtfStringArray ("552");
			bool[] allIsGuest = data.GetBoolArray ("570");
			long[] allRatingLeague = data.GetLongArray ("571");
			bool[] allUserActive = data.GetBoolArray ("554");
			long[] all1st = data.GetLongArray ("555");
			long[] all2nd = data.GetLongArray ("556");
			long[] all3rd = data.GetLongArray ("557");
			long[] all1stSlot = data.GetLongArray ("558");
			long[] allRankLeague = data.GetLongArray ("620");
			long[] allRankStatus = data.GetLongArray ("621");
			string[] allStatus = data.GetUtfStringArray ("559");
			long[] allSubmitCurrentClassic = data.GetLongArray ("658");
			long[] allSubmitBestClassic = data.GetLongArray ("659");
			long[] allSubmitCurrentScore = data.GetLongArray ("656");
			long[] allSubmitBestScore = data.GetLongArray ("657");
			long[] allSubmitCurrentInfinite = data.GetLongArray ("660");
			long[] allSubmitBestInfinite = data.GetLongArray ("661");
			SFSObject myData = (SFSObject)data.GetSFSObject ("5");
			long[] teamId = data.GetLongArray("641");
			int[] user1Id = data.GetIntArray("642");
			int[] user2Id = data.GetIntArray("643");
			string[] user1Name = data.GetUtfStringArray("644");
			string[] user2Name = data.GetUtfStringArray("645");
			string[] user1Login = data.GetUtfStringArray("646");
			string[] user2Login = data.GetUtfStringArray("647");
			int[] totalScoreType = data.GetIntArray("648");
			int[] totalScore = data.GetIntArray("649");
			long[] teamSubmit = data.GetLongArray("662");
			int[] idBananaRequest = data.GetIntArray ("650");
			int[] cekInvite = data.GetIntArray ("482");
			string[] cekInvitationType = data.GetUtfStringArray("type");
			string[] cekRoomName = data.GetUtfStringArray("room");
			// All leaderboard lists are emptied before refilling, so each reply replaces the
			// previous snapshot.
			LocalData1ToSky.instance.ClearAllLeaderBoardData ();
			int totalUserRank = allID.Length;
			for (int i = 0; i < totalUserRank; i++) {
				LocalData1ToSky.instance.allIDLeaderBoard.Add (allID [i]);
				LocalData1ToSky.instance.allNameLeaderBoard.Add (allName [i]);
				LocalData1ToSky.instance.allIsGuestLeaderBoard.Add (allIsGuest[i]);
				LocalData1ToSky.instance.allFBIDLeaderBoard.Add (allFBID[i]);
				LocalData1ToSky.instance.allLeagueLeaderBoard.Add (allRatingLeague[i]);
				LocalData1ToSky.instance.allIsUserActive.Add (allUserActive[i]);
				LocalData1ToSky.instance.all1stScore.Add (all1st[i]);
				LocalData1ToSky.instance.all2ndScore.Add (all2nd[i]);
				LocalData1ToSky.instance.all3rdScore.Add (all3rd[i]);
				LocalData1ToSky.instance.allSlot1.Add (all1stSlot[i]);
				LocalData1ToSky.instance.allRankLeague.Add (allRankLeague[i]);
				LocalData1ToSky.instance.allRankStatus.Add (allRankStatus[i]);
				LocalData1ToSky.instance.submitClassicCurrent.Add (allSubmitCurrentClassic[i]);
				LocalData1ToSky.instance.submitClassicBest.Add (allSubmitBestClassic[i]);
				LocalData1ToSky.instance.submitScoreCurrent.Add (allSubmitCurrentScore[i]);
				LocalData1ToSky.instance.submitScoreBest.Add (allSubmitBestScore[i]);
				LocalData1ToSky.instance.submitInfiniteCurrent.Add (allSubmitCurrentInfinite[i]);
				LocalData1ToSky.instance.submitInfiniteBest.Add (allSubmitBestInfinite[i]);
				LocalData1ToSky.instance.allUserStatus.Add (allStatus[i]);
				LocalData1ToSky.instance.scoreBest.Add (allBestScore [i]);
				LocalData1ToSky.instance.scoreCurrent.Add (allCurrentScore [i]);
				LocalData1ToSky.instance.infiniteBest.Add (allBestInfinite [i]);
				LocalData1ToSky.instance.infiniteCurrent.Add (allCurrentInfinite [i]);
				LocalData1ToSky.instance.classicBest.Add (allBestClassic [i]);
				LocalData1ToSky.instance.classicCurrent.Add (allCurrentClassic [i]);
				// The local user's own row is also copied into userData, keeping the profile
				// values in line with the leaderboard.
				if (allID[i] == LocalData1ToSky.instance.userId) {
					LocalData1ToSky.instance.userData ["league"] = allRatingLeague [i];
					LocalData1ToSky.instance.userData ["n1st"] = all1st [i];
					LocalData1ToSky.instance.userData ["n2nd"] = all2nd [i];
					LocalData1ToSky.instance.userData ["n3rd"] = all3rd [i];
					LocalData1ToSky.instance.userData ["slotCard1"] = all1stSlot [i];
					LocalData1ToSky.instance.userData ["scoreBest"] = allBestScore [i];
					LocalData1ToSky.instance.userData ["scoreCurrent"] = allCurrentScore [i];
					LocalData1ToSky.instance.userData ["infiniteBest"] = allBestInfinite [i];
					LocalData1ToSky.instance.userData ["infiniteCurrent"] = allCurrentInfinite [i];
					LocalData1ToSky.instance.userData ["classicBest"] = allBestClassic [i];
					LocalData1ToSky.instance.userData ["classicCurrent"] = allCurrentClassic [i];
				}

				// Only the last entry of the invite arrays is used. For example, with cekInvite
				// [12, 40] only the row with id 40 fills in the invite name, inviter, type and
				// room.
				if(cekInvite.Length>0){
					if(allID[i] == cekInvite[cekInvite.Length-1]){
						GlobalDefine.Instance.INVITE_BATTLE_NAME = LocalData1ToSky.instance.allNameLeaderBoard[i];
						LocalData1ToSky.instance.inviteerId = LocalData1ToSky.instance.allFBIDLeaderBoard[i];
						LocalData1ToSky.instance.inviteType = cekInvitationType[cekInvitationType.Length-1];
						LocalData1ToSky.instance.inviteRoomName = cekRoomName[cekRoomName.Length-1];
					}
				}
			}
			// With the main menu loaded, the invite popup is queued for the menu to show; without
			// it, the popup is loaded straight away.
			if(cekInvite.Length>0 && PopUpInviteBattle.instance ==null){
				if(mainMenu.instance==null){
					Application.LoadLevelAdditive("PopupInviteBattle");
				}else{
					LocalData1ToSky.instance.ArrangePopUpMainMenu.Add("PopupInviteBattle");
				}
			}

			// Team data is a separate set of parallel arrays, sized by teamId. totalUserRank is
			// reused as its length.
			totalUserRank = teamId.Length;
			for(int i = 0;i<totalUserRank;i++){
				LocalData1ToSky.instance.allTeamID.Add(teamId[i]);
				LocalData1ToSky.instance.allTeamUser1.Add(user1Id[i]);
				LocalData1ToSky.instance.allTeamUser2.Add(user2Id[i]);
				LocalData1ToSky.instance.allTeamUserName1.Add(user1Name[i]);
				LocalData1ToSky.instance.allTeamUserName2.Add(user2Name[i]);
				LocalData1ToSky.instance.allTeamUserLogin1.Add(user1Login[i]);
				LocalData1ToSky.instance.allTeamUserLogin2.Add(user2Login[i]);
				LocalData1ToSky.instance.allTeamScoreType.Add(totalScoreType[i]);
				LocalData1ToSky.instance.allTeamScore.Add(totalScore[i]);
				LocalData1ToSky.instance.allTeamSubmit.Add(teamSubmit[i]);
			}

			// Every key in the user object under "5" is copied into userData as a long,
			// overwriting any value of the same name.
			foreach (string key in myData.GetKeys()) {
				LocalData1ToSky.instance.userData [key] = myData.GetLong (key);
			}
			// allPlay is read at the same index as allIDBananaNeedReceive, so it needs at least as
			// many entries.
			totalUserRank = allIDBananaNeedReceive.Length;
			for (int i = 0; i < totalUserRank; i++) {
				LocalData1ToSky.instance.UserReceivedBanana.Add (allIDBananaNeedReceive [i]);
				LocalData1ToSky.instance.UserReceivedBananaAnim.Add(allPlay[i]);
			}
			totalUserRank = idBananaRequest.Length;
			for (int i = 0; i < totalUserRank; i++) {
				LocalData1ToSky.instance.IdFBBananaRequest.Add (idBananaRequest [i]);
			}
			if(mainMenu.instance !=null){
				mainMenu.instance.FinishGetFriendLeaderBoard();
				mainMenu.instance.UpdateWorldBattle ();
				mainMenu.instance.UpdateAllTimeBattle ();
				mainMenu.instance.UpdateWorldClassic ();
				mainMenu.instance.UpdateAlltimeClassic ();
				mainMenu.instance.UpdateWorldInfinite ();
				mainMenu.instance.UpdateAlltimeInfinite ();
				mainMenu.instance.UpdateWorldBattleTeam ();
				mainMenu.instance.UpdateAllTimeBattleTeam ();
			}

			if(inviteBattlePlayer.instance != null){
				inviteBattlePlayer.instance.FinishGetFriendLeaderBoard();
			}
			if (tournamentResult.instance != null) {
				tournamentResult.instance.FinishGetFriendLeaderBoard ();
			}
			if(missionButtonLoopScale.instance!=null){
				missionButtonLoopScale.instance.CheckEveryMission();
			}
		} else if (requestType.Equals ("540")) {
			// Records one friend who received a banana, together with its animation flag, then
			// stores the daily and weekly banana counters.
			int bananaUserId = data.GetInt ("541");
			LocalData1ToSky.instance.UserReceivedBanana.Add (bananaUserId);
			LocalData1ToSky.instance.UserReceivedBananaAnim.Add(data.GetInt("546"));
			if(mainMenu.instance !=null){
				mainMenu.instance.MarkThisFriendHasReceivedBanana ();
			}
			long dailyAmount = data.GetLong("544");
			long weeklyAmount = data.GetLong("545");
			LocalData1ToSky.instance.userData["dailyBanana"] = dailyAmount;
			LocalData1ToSky.instance.userData["weeklyBanana"] = weeklyAmount;
			if(missionsScene.instance!=null){
				// Both mission ids are refreshed because they read the banana counters that were
				// just updated.
				missionsScene.instance.UpdateThisMission(20103);
				missionsScene.instance.UpdateThisMission(30103);
			}
			if(missionButtonLoopScale.instance!=null){
				missionButtonLoopScale.instance.CheckEveryMission();
			}
		}else if (requestType.Equals ("654")) {
			// Removes every stored request whose id appears in the reply. After a removal, j is
			// stepped back and the count reduced, so the element that slid into slot j is checked
			// too. Example: [5,7,5] with ids [5] leaves [7].
			int[] bananaUserId = data.GetIntArray("541");
			int totalAllUserId = bananaUserId.Length;
			int totalAllFBRequest = LocalData1ToSky.instance.IdFBBananaRequest.Count;
			for (int i = 0; i < totalAllUserId; i++) {
				totalAllFBRequest = LocalData1ToSky.instance.IdFBBananaRequest.Count;
				for (int j = 0; j < totalAllFBRequest; j++) {
					if(bananaUserId[i] == LocalData1ToSky.instance.IdFBBananaRequest[j]){
						LocalData1ToSky.instance.IdFBBananaRequest.RemoveAt(j);
						j--;
						totalAllFBRequest--;
					}
				}
			}
			if(bananaRequest.instance!=null){
				bananaRequest.instance.ArrangeScrollItem();
			}
			long dailyAmount = data.GetLong("544");
			long weeklyAmount = data.GetLong("545");
			LocalData1ToSky.instance.userData["dailyBanana"] = dailyAmount;
			LocalData1ToSky.instance.userData["weeklyBanana"] = weeklyAmount;
			if(missionsScene.instance!=null){
				missionsScene.instance.UpdateThisMission(20103);
				missionsScene.instance.UpdateThisMission(30103);
			}
			if(missionButtonLoopScale.instance!=null){
				missionButtonLoopScale.instance.CheckEveryMission();
			}
		}else if (requestType.Equals ("632")) {
			// Sets the animation flag of the first received-banana entry with this id to 1. Later
			// duplicates of the same id are left unchanged.
			int bananaId = data.GetInt("531");
			for(int j =LocalData1ToSky.instance.UserReceivedBanana.Count,k=0;k<j;k++){
				if(LocalData1ToSky.instance.UserReceivedBanana[k]==bananaId){
					LocalData1ToSky.instance.UserReceivedBananaAnim[k]=1;
					break;
				}
			}
			if(mainMenu.instance !=null){
				mainMenu.instance.MarkThisFriendHasReceivedBanana ();
			}
		} else if (requestType.Equals ("650")) {
			// Adds the new request. If the request screen is open it is refreshed; otherwise, when
			// the main menu is loaded, the tournament result has been viewed, this is not the
			// first login and the flag is unset, the screen is queued once.
			int bananaUserId = data.GetInt ("541");
			LocalData1ToSky.instance.IdFBBananaRequest.Add (bananaUserId);
			if(bananaRequest.instance!=null){
				bananaRequest.instance.ArrangeScrollItem();
			}else if(bananaRequest.instance==null && mainMenu.instance!=null
			   && LocalData1ToSky.instance.userData["viewTournamentResult"] >0 
			   && !GlobalDefine.Instance.FIRST_LOGIN 
			   && !GlobalDefine.Instance.LOAD_LEVEL_BANANA_REQUEST){
				// Setting the flag before queuing means later requests cannot queue a second copy
				// of the screen while the flag stays set.
				GlobalDefine.Instance.LOAD_LEVEL_BANANA_REQUEST = true;
				LocalData1ToSky.instance.ArrangePopUpMainMenu.Add("bananaRequest");
			}
		} else if (requestType.Equals ("543")) {
			// Saves messages the same way as code "55". The main-menu alert is then switched on
			// only if at least one message exists and the alert is not already active.
			string[] messageText = data.GetUtfStringArray ("491");
			long[] messageIndex = data.GetLongArray ("490");
			string[] senderID = data.GetUtfStringArray("492");
			bool[] isGuest = data.GetBoolArray("493");
			string[] rewardAward = data.GetUtfStringArray("494");
			LocalData1ToSky.instance.SaveMessage (messageText,messageIndex,senderID,isGuest,rewardAward);
			int countMessage = LocalData1ToSky.instance.MessageIndex.Count;
			if(countMessage>0 && mainMenu.instance !=null && !mainMenu.instance.goAlertMessage.activeSelf){
				mainMenu.instance.goAlertMessage.SetActive(true);
			}

			if(messageScene.instance !=null){
				messageScene.instance.UpdateMessageContentReceivedBanana();
			}
		} else if (requestType.Equals ("550")) {
			// Maps friend ids to their row positions in the leaderboard, so code "530" must
			// already have filled allIDLeaderBoard. Ids not found are skipped; for example 3
			// friend ids with 1 unknown give 2 entries.
			int[] refFriendFirstScore = data.GetIntArray("531");
			long[] bestBattle = data.GetLongArray ("535");
			long[] bestInfinite = data.GetLongArray ("537");
			long[] bestClassic = data.GetLongArray ("539");
			long[] teamId = data.GetLongArray("641");
			int[] teamScore = data.GetIntArray("649");
			LocalData1ToSky.instance.FriendScoreClassic.Clear ();
			LocalData1ToSky.instance.FriendScoreInfinite.Clear ();
			LocalData1ToSky.instance.FriendScoreBattle.Clear ();
			LocalData1ToSky.instance.FriendRefToMain.Clear ();
			LocalData1ToSky.instance.refFriendScoreClassic.Clear ();
			LocalData1ToSky.instance.refFriendScoreInfinite.Clear ();
			LocalData1ToSky.instance.refFriendScoreBattle.Clear ();

			int totalData = refFriendFirstScore.Length;
			int totalAll = LocalData1ToSky.instance.allIDLeaderBoard.Count;
			for(int i = 0;i<totalData;i++){
				for(int j = 0 ; j<totalAll;j++){
					if(refFriendFirstScore[i] == LocalData1ToSky.instance.allIDLeaderBoard[j]){
						LocalData1ToSky.instance.FriendRefToMain.Add(j);
						break;
					}
				}
			}

			// Team ids are mapped to their positions in allTeamID the same way, with the first
			// match taken and unknown ids skipped.
			totalData = teamId.Length;
			totalAll = LocalData1ToSky.instance.allTeamID.Count;
			for(int i = 0;i<totalData;i++){
				for(int j = 0 ; j<totalAll;j++){
					if(teamId[i] == LocalData1ToSky.instance.allTeamID[j]){
						LocalData1ToSky.instance.refTeamFB.Add(j);
						break;
					}
				}
			}

			totalData = teamScore.Length;
			for(int i = 0;i<totalData;i++){
				LocalData1ToSky.instance.scoreTeamFB.Add(teamScore[i]);
			}

			// bestBattle sets the loop count; bestClassic and bestInfinite must have at least as
			// many entries.
			totalData = bestBattle.Length;
			for (int i = 0; i < totalData; i++) {
				LocalData1ToSky.instance.FriendScoreClassic.Add (bestClassic [i]);
				LocalData1ToSky.instance.FriendScoreInfinite.Add (bestInfinite [i]);
				LocalData1ToSky.instance.FriendScoreBattle.Add (bestBattle [i]);
			}
			if(mainMenu.instance !=null){
				mainMenu.instance.UpdateFriendBattle ();
				mainMenu.instance.UpdateFriendClassic ();
				mainMenu.instance.UpdateFriendInfinite ();
				mainMenu.instance.UpdateFriendBattleTeam ();
				mainMenu.instance.FinishSendFriendInstalledApp();
			}

			if(tournamentResult.instance != null){
				tournamentResult.instance.FinishSendFriendInstalledApp ();
			}

			if(inviteBattlePlayer.instance !=null){
				inviteBattlePlayer.instance.GetResponFromServer();
			}

			int countFriendInstalled = data.GetInt("553");
			LocalData1ToSky.instance.userData["totalFriend"] = countFriendInstalled;

			if(facebookHelper.instance != null){
				facebookHelper.instance.FilterInviteFriend("550");
			}

			if(missionButtonLoopScale.instance!=null){
				missionButtonLoopScale.instance.CheckEveryMission();
			}
		} else if (requestType.Equals ("560")) {
			string nameForChange = data.GetUtfString("561");
			string fbIDForChange = data.GetUtfString("562");
			bool resultChange = data.GetBool("563");
			// This update runs only when the flag under "563" is false: the login data is saved,
			// the user's own leaderboard row is renamed and marked non-guest, and the menu and
			// options are told. The account-change screen receives the flag either way.
			if(!resultChange){
				LocalData1ToSky.instance.setAndSaveUserLoginData(fbIDForChange,nameForChange,false);
				int totalUser= LocalData1ToSky.instance.allIDLeaderBoard.Count;
				for(int i=0 ; i<totalUser ; i++){
					if(LocalData1ToSky.instance.allIDLeaderBoard[i] == LocalData1ToSky.instance.userId){
						LocalData1ToSky.instance.allNameLeaderBoard[i] = nameForChange;
						LocalData1ToSky.instance.allFBIDLeaderBoard[i] = fbIDForChange;
						LocalData1ToSky.instance.allIsGuestLeaderBoard[i] = false;
						break;
					}
				}
				if(mainMenu.instance!=null){
					mainMenu.instance.ThisUserChangeFromGuestToFB();
				}

				if(optionScene.instance!=null){
					optionScene.instance.LoginFBSuccess();
				}
			}

			if(ChangAccountToFB.instance!=null){
				ChangAccountToFB.instance.ReceivedServerCheck (resultChange);
			}
		} else if (requestType.Equals ("575")) {
			// Adds one tutorial reward entry to all five Congrat lists, then opens the popup if it
			// is not already open.
			LocalData1ToSky.instance.CongratTypeMessage.Add ("Tutorial");
			LocalData1ToSky.instance.CongratTypeReward.Add (data.GetUtfString("636"));
			LocalData1ToSky.instance.CongratAmountReward.Add (data.GetInt("637"));
			LocalData1ToSky.instance.CongratTotalAmount.Add (data.GetLong("542"));
			LocalData1ToSky.instance.CongratIsSuperMonkeyCard.Add (false);
			if (PopUpCongrat.instance == null) {
				Application.LoadLevelAdditive ("PopUpCongrat");
			}
		} else if (requestType.Equals ("580")) {
			// A changed slot-1 card refreshes the profile and main-menu card views; slot 2 is
			// stored with no refresh.
			if (data.GetInt ("581") != LocalData1ToSky.instance.userData ["slotCard1"]) {
				LocalData1ToSky.instance.userData ["slotCard1"] = data.GetInt("581");
				if(profileScene.instance!=null){
					profileScene.instance.ChangeMonkeyCard();
				}
				if(mainMenu.instance!=null){
					mainMenu.instance.UpdateMonkeyCard();
				}
			}
			LocalData1ToSky.instance.userData ["slotCard2"] = data.GetInt("582");
		} else if (requestType.Equals ("594")) {
			// Stores a single battle invitation. Those stored values are what
			// RequestAcceptBattleInvitation later sends back.
			GlobalDefine.Instance.INVITE_BATTLE_NAME = data.GetUtfString("592");
			LocalData1ToSky.instance.inviteerId = data.GetUtfString("5");
			LocalData1ToSky.instance.inviteType = data.GetUtfString("type");
			LocalData1ToSky.instance.inviteRoomName = data.GetUtfString("room");

			if(PopUpInviteBattle.instance ==null){
				if(mainMenu.instance==null){
					Application.LoadLevelAdditive("PopupInviteBattle");
				}else{
					LocalData1ToSky.instance.ArrangePopUpMainMenu.Add("PopupInviteBattle");
				}
			}
		}else if(requestType.Equals ("590")) {
			// The invite status lists are appended to, not cleared, and both arrays are read at
			// the same index.
			int[] playerId = data.GetIntArray("482");
			string[] playerStatus = data.GetUtfStringArray("5");
			for(int i=playerId.Length,j=0;j<i;j++){
				LocalData1ToSky.instance.invitePlayerID.Add(playerId[j]);
				LocalData1ToSky.instance.invitePlayerStatus.Add(playerStatus[j]);
			}
			if(inviteBattlePlayer.instance != null){
				inviteBattlePlayer.instance.UpdateInviteBattleList();
			}
		}else if (requestType.Equals ("600")) {
			// Each slot holding a positive card id sets that card's count to 1 through
			// JustAddMonkeyCardToLocalData.
			int slotCard1 = data.GetInt ("581");
			int slotCard2 = data.GetInt ("582");
			if (slotCard1 > 0) {
				JustAddMonkeyCardToLocalData (slotCard1.ToString (), 1);
			}
			if (slotCard2 > 0) {
				JustAddMonkeyCardToLocalData (slotCard2.ToString (), 1);
			}
			LocalData1ToSky.instance.userData ["nMonkeyType"] = data.GetLong("426");
			LocalData1ToSky.instance.userData ["n1SMonkey"] = data.GetLong("528");
		} else if (requestType.Equals ("605")) {
			// All three skin tables (ownership, start time and duration) are cleared and rebuilt
			// from their own objects, so the reply fully replaces any earlier skin data.
			SFSObject allSkin = (SFSObject)data.GetSFSObject ("5");
			SFSObject skinStart = (SFSObject)data.GetSFSObject ("639");
			SFSObject skinTime = (SFSObject)data.GetSFSObject ("640");
			LocalData1ToSky.instance.userSkin.Clear ();
			LocalData1ToSky.instance.userSkinStart.Clear ();
			LocalData1ToSky.instance.userSkinTime.Clear ();
			foreach (string key in allSkin.GetKeys ()) {
				LocalData1ToSky.instance.userSkin.Add (key, allSkin.GetInt (key));
			}
			foreach (string key in skinStart.GetKeys ()) {
				LocalData1ToSky.instance.userSkinStart.Add (key, skinStart.GetLong (key));
			}
			foreach (string key in skinTime.GetKeys ()) {
				LocalData1ToSky.instance.userSkinTime.Add (key, skinTime.GetLong (key));
			}
			if(inventoryScene.instance != null){
				inventoryScene.instance.ArrangeBoardScroll();
			}
			if(mainMenu.instance != null){
				mainMenu.instance.FinishGetSkin();
			}
			if (tournamentResult.instance != null) {
				tournamentResult.instance.FinishGetSkin ();
			}
		} else if (requestType.Equals ("606")) {
			// Only stores the skin currently in use; no screen is refreshed.
			LocalData1ToSky.instance.userData ["skinUse"] = data.GetInt ("607");
		} else if (requestType.Equals ("610")) {
			// "610" stores the joker text and tells the menu and the result screen. "612" stores
			// it and closes the joker popup.
			LocalData1ToSky.instance.jokerChar = data.GetUtfString ("611");
			if(mainMenu.instance != null){
				mainMenu.instance.FinishGetJokerChar();
			}
			if (tournamentResult.instance != null) {
				tournamentResult.instance.FinishGetJokerChar ();
			}
		} else if (requestType.Equals ("612")) {
			LocalData1ToSky.instance.jokerChar = data.GetUtfString ("611");
			if(PopUpJokerSaid.instance!=null){
				PopUpJokerSaid.instance.DestroyPopUp ();
			}
		} else if (requestType.Equals ("42")) {
			// Appends world tournament rankings as pairs of id and score; team entries hold two
			// user ids per score. The first array of each group sets that group's loop count.
			int[] allIDClassic = data.GetIntArray ("43");
			int[] allIDInfinite = data.GetIntArray ("44");
			int[] allIDBattle = data.GetIntArray ("45");
			int[] allIDTeamBattle1 = data.GetIntArray ("651");
			int[] allIDTeamBattle2 = data.GetIntArray ("652");
			int[] allScoreClassic = data.GetIntArray ("46");
			int[] allScoreInfinite = data.GetIntArray ("47");
			int[] allScoreBattle = data.GetIntArray ("48");
			int[] allScoreTeamBattle = data.GetIntArray ("653");
			int total = allIDClassic.Length;
			for (int i = 0; i < total; i++) {
				LocalData1ToSky.instance.idWorldClassicTournament.Add(allIDClassic[i]);
				LocalData1ToSky.instance.ScoreWorldClassicTournament.Add(allScoreClassic[i]);
			}
			total = allIDInfinite.Length;
			for (int i = 0; i < total; i++) {
				LocalData1ToSky.instance.idWorldInfiniteTournament.Add(allIDInfinite[i]);
				LocalData1ToSky.instance.ScoreWorldInfiniteTournament.Add(allScoreInfinite[i]);
			}
			total = allIDBattle.Length;
			for (int i = 0; i < total; i++) {
				LocalData1ToSky.instance.idWorldBattleTournament.Add(allIDBattle[i]);
				LocalData1ToSky.instance.ScoreWorldBattleTournament.Add(allScoreBattle[i]);
			}
			total = allIDTeamBattle1.Length;
			for (int i = 0; i < total; i++) {
				LocalData1ToSky.instance.idWorldBattleTeam1Tournament.Add(allIDTeamBattle1[i]);
				LocalData1ToSky.instance.idWorldBattleTeam2Tournament.Add(allIDTeamBattle2[i]);
				LocalData1ToSky.instance.ScoreWorldBattleTeamTournament.Add(allScoreTeamBattle[i]);
			}
			// All six team prize-claim flags are reset to 0 whenever rankings arrive.
			LocalData1ToSky.instance.userData ["hasClaimTeamWorldPrize1"] = 0;
			LocalData1ToSky.instance.userData ["hasClaimTeamWorldPrize2"] = 0;
			LocalData1ToSky.instance.userData ["hasClaimTeamWorldPrize3"] = 0;
			LocalData1ToSky.instance.userData ["hasClaimTeamFriendPrize1"] = 0;
			LocalData1ToSky.instance.userData ["hasClaimTeamFriendPrize2"] = 0;
			LocalData1ToSky.instance.userData ["hasClaimTeamFriendPrize3"] = 0;
			if (tournamentResult.instance != null) {
				tournamentResult.instance.FinishGetWorldRanking ();
			}
		} else if (requestType.Equals ("616")) {
			// The key named in "617" gets the value from "653", and the crystal-banana count grows
			// by the value in "577".
			LocalData1ToSky.instance.userData [data.GetUtfString ("617")] = data.GetInt ("653");
			LocalData1ToSky.instance.userData ["crystalBanana"] += data.GetLong ("577");
			if (winningTournament.instance != null) {
				winningTournament.instance.ArrangePanel ();
			}
		} else if (requestType.Equals ("625")) {
			LocalData1ToSky.instance.MainMenuResetTime = data.GetLong ("626");
			if (mainMenu.instance != null) {
				mainMenu.instance.FinishGetResetTime ();
				mainMenu.instance.UpdateTextResetTime ();
			}
			if (tournamentResult.instance != null) {
				tournamentResult.instance.FinishGetResetTime ();
			}
		} else if (requestType.Equals ("627")) {
			// The current slot-1 card is saved first, so that after the update the profile card
			// view is refreshed only if it changed.
			long cek1stSlot = LocalData1ToSky.instance.userData ["slotCard1"];
			SFSObject allItems = (SFSObject)data.GetSFSObject ("5");
			foreach (string key in allItems.GetKeys ()) {
				// Keys containing "slotCard" are only written when the new value is zero or less.
				// Any other key is always written.
				if (key.Contains ("slotCard")) {
					if (allItems.GetLong (key) <= 0) {
						LocalData1ToSky.instance.userData [key] = allItems.GetLong (key);
					}
				} else {
					LocalData1ToSky.instance.userData [key] = allItems.GetLong (key);
				}
			}

			// An item whose start time is zero or less has its type reset to 0. The same rule is
			// applied to four items.
			if (LocalData1ToSky.instance.userData ["cardSocketStart"] <= 0) {
				LocalData1ToSky.instance.userData ["cardSocket"] = 0;
			}

			if (LocalData1ToSky.instance.userData ["coinBoostStart"] <= 0) {
				LocalData1ToSky.instance.userData ["coinBoostType"] = 0;
			}

			if (LocalData1ToSky.instance.userData ["scoreBoostStart"] <= 0) {
				LocalData1ToSky.instance.userData ["scoreBoostType"] = 0;
			}

			if (LocalData1ToSky.instance.userData ["helperStart"] <= 0) {
				LocalData1ToSky.instance.userData ["helperType"] = 0;
			}

			if(profileScene.instance!=null){
				if(cek1stSlot != LocalData1ToSky.instance.userData ["slotCard1"]){
					profileScene.instance.ChangeMonkeyCard();
				}
				profileScene.instance.updateDataFromLocalData();
			}
		} else if (requestType.Equals ("628")) {
			// Overwrites userData from "5" and mission states from "425" key by key. Missions
			// absent from the reply keep their old state.
			SFSObject allItems = (SFSObject)data.GetSFSObject ("5");
			foreach (string key in allItems.GetKeys ()) {
				LocalData1ToSky.instance.userData [key] = allItems.GetLong (key);
			}
			SFSObject tempMission = (SFSObject)data.GetSFSObject ("425");
			foreach (string key in tempMission.GetKeys ()) {
				LocalData1ToSky.instance.finishMission [key] = tempMission.GetInt (key);
			}
			if (missionsScene.instance != null) {
				missionsScene.instance.WaitUpdateDataThenLoadDailyAndWeeklyMission ();
				missionsScene.instance.JustUpdateValue ("nMonkeyType");
				missionsScene.instance.JustUpdateValue ("n1SMonkey");
			}
			if(missionButtonLoopScale.instance!=null){
				missionButtonLoopScale.instance.CheckEveryMission();
			}
		} else if (requestType.Equals ("629")) {			
			// Same replacement as code "483", but the filter is told "629".
			string[] friendFBIDArray = data.GetUtfStringArray("482");
			LocalData1ToSky.instance.invitedFriend.Clear();
			for(int i = friendFBIDArray.Length, j = 0;j<i;j++){
				LocalData1ToSky.instance.invitedFriend.Add(friendFBIDArray[j]);
			}

			if(facebookHelper.instance != null){
				facebookHelper.instance.FilterInviteFriend ("629");
			}
		} else if (requestType.Equals ("630")) {
			// The reward reason from "631" is reset to 0 in userData and also used as the message
			// type. The reward type is always coin, and the card is recorded with show false.
			string whyClaim = data.GetUtfString("631");
			LocalData1ToSky.instance.userData [whyClaim] = 0;
			LocalData1ToSky.instance.CongratTypeMessage.Add (whyClaim);
			LocalData1ToSky.instance.CongratTypeReward.Add ("coin");
			LocalData1ToSky.instance.CongratIsSuperMonkeyCard.Add (data.GetBool ("579"));
			LocalData1ToSky.instance.CongratAmountReward.Add (data.GetInt ("576"));
			LocalData1ToSky.instance.CongratTotalAmount.Add (data.GetLong ("577"));
			PopCongratThenGotMonkeyCard (data.GetInt ("510").ToString (), data.GetInt ("511"), false);
			LocalData1ToSky.instance.userData ["nMonkeyType"] = data.GetLong ("426");
			long[] n1ToSky = data.GetLongArray ("528");
			for(int i =5,j=0;j<i;j++){
				LocalData1ToSky.instance.userData["n"+(j+1)+"SMonkey"] = n1ToSky[j];
			}
			// The welcome-back popup is queued for the main menu instead of being loaded here.
			LocalData1ToSky.instance.ArrangePopUpMainMenu.Add ("PopUpWelcomeBack");
			if(missionButtonLoopScale.instance!=null){
				missionButtonLoopScale.instance.CheckEveryMission();
			}
			if(mainMenu.instance !=null){
				mainMenu.instance.FinishClaimWelcomeBack();
			}
		} else if (requestType.Equals ("635")) {
			// Updates the status text of the first leaderboard row with this user id, then
			// refreshes the menu and the friend profile if it shows that same user.
			string whatTheStatus = data.GetUtfString("611");
			int whoChangeStatus = data.GetInt("531");
			int totalRank= LocalData1ToSky.instance.allIDLeaderBoard.Count;
			for(int i=0;i<totalRank;i++){
				if(LocalData1ToSky.instance.allIDLeaderBoard[i] == whoChangeStatus){
					LocalData1ToSky.instance.allUserStatus[i] = whatTheStatus;
					break;
				}
			}
			if(mainMenu.instance!=null){
				mainMenu.instance.UpdateValueUser(whoChangeStatus);
			}
			if(FriendProfile.instance !=null && FriendProfile.instance.currentFriendUserID == whoChangeStatus){
				FriendProfile.instance.UpdateStatus(whatTheStatus);
			}
		}else if(requestType.Equals("VTR")){
			// Fills the first three slots of both progress arrays, then sets updateProgress, which
			// RequestTournamentProgress cleared when it sent the request.
			LocalData1ToSky.instance.progressWd[0] = data.GetInt("worldBattle");
			LocalData1ToSky.instance.progressWd[1] = data.GetInt("worldClassic");
			LocalData1ToSky.instance.progressWd[2] = data.GetInt("worldInfinite");
			LocalData1ToSky.instance.progressFb[0] = data.GetInt("facebookBattle");
			LocalData1ToSky.instance.progressFb[1] = data.GetInt("facebookClassic");
			LocalData1ToSky.instance.progressFb[2] = data.GetInt("facebookInfinite");
			LocalData1ToSky.instance.updateProgress = true;
		}else if(requestType.Equals("655")){
			// Passes the friend-profile object from "5" and the command text from "559" to the
			// profile screen, if it is open.
			SFSObject dataFriendProfile = (SFSObject)data.GetSFSObject("5");
			string cekCommand = data.GetUtfString("559");
			if(FriendProfile.instance!=null){
				FriendProfile.instance.GetValueFromServer(dataFriendProfile,cekCommand);
			}
		}
	}

	/// <summary>
	/// Handles created-room replies, but only while RoomCreatorUI is loaded; otherwise the reply is
	/// logged and dropped. The sub-code is read from key "16", and each if matches a different
	/// code.
	/// </summary>
	void HandleCreateRoomResponse (ISFSObject data)
	{
		if (RoomCreatorUI.instance != null) {
			string responseType = data.GetUtfString ("16");
			if (responseType.Equals ("61")) {
				int userId = data.GetInt ("62");
				SFSObject userData = (SFSObject)data.GetSFSObject ("5");
				RoomCreatorUI.instance.AddUsers (userId, userData);
			}
			if (responseType.Equals ("65")) {
				int userId = data.GetInt ("5");
				RoomCreatorUI.instance.UserLeave (userId);
			}
			if (responseType.Equals ("63")) {
				int userId = data.GetInt ("5");
				RoomCreatorUI.instance.UserReady (userId);
			}
			// Keys "58" and "59" are read into cardType and handType, and SetUserCard takes them
			// in that order after the user id.
			if (responseType.Equals ("57")) {
				int userId = data.GetInt ("5");
				int handType = data.GetInt ("59");
				int cardType = data.GetInt ("58");
				RoomCreatorUI.instance.SetUserCard (userId, cardType, handType);
			}
			if (responseType.Equals ("73")) {
				int userId = data.GetInt ("74");
				string message = data.GetUtfString ("5");
				RoomCreatorUI.instance.ReceiveChat (userId, message);
			}
			// The host leaving returns everyone to the main menu with a queued warning.
			if (responseType.Equals ("67")) {
				Application.LoadLevel ("mainMenu");
				LocalData1ToSky.instance.infoWarning = "Host has left the room";
				LocalData1ToSky.instance.ArrangePopUpMainMenu.Add("WarningOkScene");
			}
			// Starting a game spends one banana locally. Going from 5 to 4 starts the 300-second
			// timer; any other count leaves the timer alone.
			if (responseType.Equals ("64")) {
				long userBanana = LocalData1ToSky.instance.userData ["banana"];
				userBanana -= 1;
				if (userBanana == 4) {
					BananaTimer.instance.StartCountDown (5 * 60);
				}
				LocalData1ToSky.instance.userData ["banana"] = userBanana;
				int totalUser = data.GetInt ("totalFriend");
				int[] rtUserId = data.GetIntArray ("friendIds");
				int[] rtLeague = data.GetIntArray ("leagues");
				long[] rtScore = data.GetLongArray ("scores");
				long[] rtSubmit = data.GetLongArray ("submits");
				string[] rtFacebookId = data.GetUtfStringArray ("loginIds");
				string[] rtName = data.GetUtfStringArray ("loginNames");
				// Same ranking-snapshot layout as the single-player codes, tagged with type 3.
				LocalData1ToSky.instance.rankUpType = 3;
				LocalData1ToSky.instance.rankUpTotalFriend = totalUser;
				LocalData1ToSky.instance.rankUpUserId1.Clear ();
				LocalData1ToSky.instance.rankUpLeague1.Clear ();
				LocalData1ToSky.instance.rankUpFacebookId1.Clear ();
				LocalData1ToSky.instance.rankUpName1.Clear ();
				LocalData1ToSky.instance.rankUpScore.Clear ();
				LocalData1ToSky.instance.rankUpSubmit.Clear ();
				for (int cekLoop = 0; cekLoop < totalUser; cekLoop++) {
					LocalData1ToSky.instance.rankUpUserId1.Add (rtUserId [cekLoop]);
					LocalData1ToSky.instance.rankUpLeague1.Add (rtLeague [cekLoop]);
					LocalData1ToSky.instance.rankUpScore.Add (rtScore [cekLoop]);
					LocalData1ToSky.instance.rankUpFacebookId1.Add (rtFacebookId [cekLoop]);
					LocalData1ToSky.instance.rankUpName1.Add (rtName [cekLoop]);
					LocalData1ToSky.instance.rankUpSubmit.Add (rtSubmit [cekLoop]);
				}
				if (totalUser > 1) {
					LocalData1ToSky.instance.StartRankUpFacebookImage1 ();
				}
				// NewLoading replaces all loaded scenes, and the battle scene is then added on top
				// of it.
				Application.LoadLevel ("NewLoading");
				Application.LoadLevelAdditive ("GameBattle");
			}
			if (responseType.Equals ("76")) {
				int userId = data.GetInt ("62");
				SFSObject userData = (SFSObject)data.GetSFSObject ("5");
				RoomCreatorUI.instance.SetAllData (userId, userData);
			}
			if(responseType.Equals ("cancelReady")){
				int userId = data.GetInt("5");
				RoomCreatorUI.instance.UserCancelReady(userId);
			}
			if(responseType.Equals("cekCard")){
				int idPlayer = data.GetInt("74");
				int handType = data.GetInt("5");
				RoomCreatorUI.instance.ShowCheckCard(idPlayer,handType);
			}
		} else {
			Debug.Log ("required scene position : RoomCreator");
		}
	}

	/// <summary>
	/// Team-room version of the created-room handler. It is active only while DuetCreateRoomUI is
	/// loaded, and the sub-code comes from key "80".
	/// </summary>
	void HandleTeamRoomResponse (ISFSObject data)
	{
		if (DuetCreateRoomUI.instance != null) {
			string responseType = data.GetUtfString ("80");
			if (responseType.Equals ("61")) {
				int userId = data.GetInt ("62");
				SFSObject userData = (SFSObject)data.GetSFSObject ("5");
				DuetCreateRoomUI.instance.AddUsers (userId, userData);
			}
			if (responseType.Equals ("65")) {
				int userId = data.GetInt ("5");
				DuetCreateRoomUI.instance.UserLeave (userId);
			}
			if (responseType.Equals ("63")) {
				int userId = data.GetInt ("5");
				DuetCreateRoomUI.instance.UserReady (userId);
			}
			if (responseType.Equals ("57")) {
				int userId = data.GetInt ("5");
				int handType = data.GetInt ("59");
				int cardType = data.GetInt ("58");
				DuetCreateRoomUI.instance.SetUserCard (userId, cardType, handType);
			}
			if (responseType.Equals ("73")) {
				int userId = data.GetInt ("74");
				string message = data.GetUtfString ("5");
				DuetCreateRoomUI.instance.ReceiveChat (userId, message);
			}
			if (responseType.Equals ("67")) {
				Application.LoadLevel ("mainMenu");
				LocalData1ToSky.instance.infoWarning = "Host has left the room";
				LocalData1ToSky.instance.ArrangePopUpMainMenu.Add("WarningOkScene");
			}
			// Each snapshot entry describes a pair of users, so every user field comes in a 1 and
			// a 2 array. All of them need at least totalFriend entries, and the type is set to 4.
			if (responseType.Equals ("64")) {
				long userBanana = LocalData1ToSky.instance.userData ["banana"];
				userBanana -= 1;
				if (userBanana == 4) {
					BananaTimer.instance.StartCountDown (5 * 60);
				}
				LocalData1ToSky.instance.userData ["banana"] = userBanana;
				int totalUser = data.GetInt ("totalFriend");
				int[] rtUserId1 = data.GetIntArray ("user1s");
				int[] rtUserId2 = data.GetIntArray ("user2s");
				int[] rtLeague1 = data.GetIntArray ("league1s");
				int[] rtLeague2 = data.GetIntArray ("league2s");
				string[] rtFacebookId1 = data.GetUtfStringArray ("loginId1s");
				string[] rtFacebookId2 = data.GetUtfStringArray ("loginId2s");
				string[] rtName1 = data.GetUtfStringArray ("name1s");
				string[] rtName2 = data.GetUtfStringArray ("name2s");
				long[] rtScore = data.GetLongArray ("scores");
				long[] rtSubmit = data.GetLongArray ("submits");
				LocalData1ToSky.instance.rankUpType = 4;
				LocalData1ToSky.instance.rankUpTotalFriend = totalUser;
				LocalData1ToSky.instance.rankUpUserId1.Clear ();
				LocalData1ToSky.instance.rankUpUserId2.Clear ();
				LocalData1ToSky.instance.rankUpLeague1.Clear ();
				LocalData1ToSky.instance.rankUpLeague2.Clear ();
				LocalData1ToSky.instance.rankUpFacebookId1.Clear ();
				LocalData1ToSky.instance.rankUpFacebookId2.Clear ();
				LocalData1ToSky.instance.rankUpName1.Clear ();
				LocalData1ToSky.instance.rankUpName2.Clear ();
				LocalData1ToSky.instance.rankUpScore.Clear ();
				LocalData1ToSky.instance.rankUpSubmit.Clear ();
				for (int cekLoop = 0; cekLoop < totalUser; cekLoop++) {
					LocalData1ToSky.instance.rankUpUserId1.Add (rtUserId1 [cekLoop]);
					LocalData1ToSky.instance.rankUpUserId2.Add (rtUserId2 [cekLoop]);
					LocalData1ToSky.instance.rankUpLeague1.Add (rtLeague1 [cekLoop]);
					LocalData1ToSky.instance.rankUpLeague2.Add (rtLeague2 [cekLoop]);
					LocalData1ToSky.instance.rankUpFacebookId1.Add (rtFacebookId1 [cekLoop]);
					LocalData1ToSky.instance.rankUpFacebookId2.Add (rtFacebookId2 [cekLoop]);
					LocalData1ToSky.instance.rankUpName1.Add (rtName1 [cekLoop]);
					LocalData1ToSky.instance.rankUpName2.Add (rtName2 [cekLoop]);
					LocalData1ToSky.instance.rankUpScore.Add (rtScore [cekLoop]);
					LocalData1ToSky.instance.rankUpSubmit.Add (rtSubmit [cekLoop]);
				}
				if (totalUser > 1) {
					LocalData1ToSky.instance.StartRankUpFacebookImage2 ();
				}
				Application.LoadLevel ("NewLoading");
				Application.LoadLevelAdditive ("DuetGameBattle");
			}
			if (responseType.Equals ("76")) {
				int userId = data.GetInt ("62");
				SFSObject userData = (SFSObject)data.GetSFSObject ("5");
				DuetCreateRoomUI.instance.SetAllData (userId, userData);
			}
			// "swap" only exists in team rooms; the new seat arrangement from "5" goes straight to
			// the room screen.
			if(responseType.Equals("swap")){
				SFSObject reArrange = (SFSObject)data.GetSFSObject("5");
				DuetCreateRoomUI.instance.SwapUser(reArrange);
			}
			if(responseType.Equals ("cancelReady")){
				int userId = data.GetInt("5");
				DuetCreateRoomUI.instance.UserCancelReady(userId);
			}
			if(responseType.Equals("cekCard")){
				int idPlayer = data.GetInt("74");
				int handType = data.GetInt("5");
				DuetCreateRoomUI.instance.ShowCheckCard(idPlayer,handType);
			}
		} else {
			Debug.Log ("required scene position : DuetCreateRoomUI");
		}
	}

	/// <summary>
	/// Only response "106" is handled. Results are stored only while the classic game manager
	/// exists; otherwise they are logged and lost.
	/// </summary>
	void HandleClassicGameResponse (ISFSObject data)
	{
		string responseType = data.GetUtfString ("8");
		if (responseType.Equals ("106")) {
			long totalPoint = data.GetLong ("5");
			int rewardCoin = data.GetInt ("18");
			int rewardCard = data.GetInt ("19");
			bool isPassBest = data.GetBool ("38");
			if (GameClassicManager.instance != null) {
				LocalData1ToSky.instance.singleResult = totalPoint;
				LocalData1ToSky.instance.singleRewardCoin = rewardCoin;
				LocalData1ToSky.instance.singleRewardCard = rewardCard;
				LocalData1ToSky.instance.singlePassBest = isPassBest;
				LocalData1ToSky.instance.singleGameType = 1;
				if (isPassBest) {
					// Invoke finds the method by its name as text, so renaming
					// ShowSingleResultHighScore or ShowSingleResultNormal breaks this without a
					// compile error. The 3-second delay gives the classic game time before the
					// result scene replaces it.
					Invoke ("ShowSingleResultHighScore", 3);
				} else {
					Invoke ("ShowSingleResultNormal", 3);
				}
			} else {
				Debug.Log ("required scene position : GameClassic");
			}
		}
	}

	/// <summary>
	/// Same as the classic handler, but with response "205", game type 2 and a 1-second delay
	/// before the result scene.
	/// </summary>
	void HandleInfiniteGameResponse (ISFSObject data)
	{
		string responseType = data.GetUtfString ("10");
		if (responseType.Equals ("205")) {
			long totalPoint = data.GetLong ("5");
			int rewardCoin = data.GetInt ("18");
			int rewardCard = data.GetInt ("19");
			bool isPassBest = data.GetBool ("38");
			if (GameInfiniteManager.instance != null) {
				LocalData1ToSky.instance.singleResult = totalPoint;
				LocalData1ToSky.instance.singleRewardCoin = rewardCoin;
				LocalData1ToSky.instance.singleRewardCard = rewardCard;
				LocalData1ToSky.instance.singlePassBest = isPassBest;
				LocalData1ToSky.instance.singleGameType = 2;
				if (isPassBest) {
					Invoke ("ShowSingleResultHighScore", 1);
				} else {
					Invoke ("ShowSingleResultNormal", 1);
				}
			} else {
				Debug.Log ("required scene position : GameInfinite");
			}
		}
	}

	/// <summary>
	/// Forwards battle events to GameBattleManager, only while it exists. The sub-code comes from
	/// key "12", and most branches just read their fields and pass them on.
	/// </summary>
	void HandleBattleGameResponse (ISFSObject data)
	{
		string responseType = data.GetUtfString ("12");
		if (GameBattleManager.instance != null) {
			if (responseType.Equals ("302")) {
				int[] anArray = data.GetIntArray ("5");
				SFSObject eachData = (SFSObject)data.GetSFSObject ("303");
				GameBattleManager.instance.SetNumberData (anArray, eachData);
			} else if (responseType.Equals ("304")) {
				GameBattleManager.instance.StartGame ();
			} else if (responseType.Equals ("321")) {
				// A single opponent move: tap and switch arrive as single ints, together with a
				// wait time.
				int userId = data.GetInt ("314");
				int tapArray = data.GetInt ("322");
				int switchArray = data.GetInt ("323");
				int waitTime = data.GetInt("wait");
				GameBattleManager.instance.ProcessOtherClick (userId, tapArray, switchArray, waitTime);
			} else if (responseType.Equals ("375")) {
				// Forward ("375") and backward ("371") moves carry arrays of taps and switches,
				// plus a shuffle number.
				int userId = data.GetInt ("314");
				int shuffleNumber = data.GetInt ("313");
				int[] tapArray = data.GetIntArray ("322");
				int[] switchArray = data.GetIntArray ("323");
				GameBattleManager.instance.ProcessOtherForward (userId, shuffleNumber, tapArray, switchArray);
			} else if (responseType.Equals ("347")) {
				// The attack codes 347, 346, 345 and 344 all read the same four keys and differ
				// only in the manager method they call.
				int numberClicked = data.GetInt ("312");
				int pColIndex = data.GetInt ("315");
				int initPosTargetRow = data.GetInt ("396");
				int initPosTargetCol = data.GetInt ("397");
				GameBattleManager.instance.GetBackAttack (numberClicked, pColIndex, initPosTargetRow, initPosTargetCol);
			} else if (responseType.Equals ("371")) {
				int userId = data.GetInt ("314");
				int shuffleNumber = data.GetInt ("313");
				int[] tapArray = data.GetIntArray ("322");
				int[] switchArray = data.GetIntArray ("323");
				GameBattleManager.instance.ProcessOtherBackward (userId, shuffleNumber, tapArray, switchArray);
			} else if (responseType.Equals ("346")) {
				int numberClicked = data.GetInt ("312");
				int pColIndex = data.GetInt ("315");
				int initPosTargetRow = data.GetInt ("396");
				int initPosTargetCol = data.GetInt ("397");
				GameBattleManager.instance.GetBananaBombAttack (numberClicked, pColIndex, initPosTargetRow, initPosTargetCol);
			} else if (responseType.Equals ("345")) {
				int numberClicked = data.GetInt ("312");
				int pColIndex = data.GetInt ("315");
				int initPosTargetRow = data.GetInt ("396");
				int initPosTargetCol = data.GetInt ("397");
				GameBattleManager.instance.GetMixAttack (numberClicked, pColIndex, initPosTargetRow, initPosTargetCol);
			} else if (responseType.Equals ("344")) {
				int numberClicked = data.GetInt ("312");
				int pColIndex = data.GetInt ("315");
				int initPosTargetRow = data.GetInt ("396");
				int initPosTargetCol = data.GetInt ("397");
				GameBattleManager.instance.GetFlipAttack (numberClicked, pColIndex, initPosTargetRow, initPosTargetCol);
			} else if (responseType.Equals ("373")) {
				int userId = data.GetInt ("314");
				int[] switchArray = data.GetIntArray ("323");
				GameBattleManager.instance.ProcessOtherMix (userId, switchArray);
			} else if (responseType.Equals ("377")) {
				int userId = data.GetInt ("314");
				int columnIndex = data.GetInt ("315");
				GameBattleManager.instance.ProcessOtherFlip (userId, columnIndex);
			} else if (responseType.Equals ("378")) {
				int userId = data.GetInt ("314");
				int columnIndex = data.GetInt ("315");
				GameBattleManager.instance.ProcessOtherBananaBomb (userId, columnIndex);
			} else if (responseType.Equals ("291")) {
				int userId = data.GetInt ("314");
				GameBattleManager.instance.ProcessOtherBananaJoke (userId);
			} else if (responseType.Equals ("293")) {
				int userId = data.GetInt ("314");
				GameBattleManager.instance.ProcessOtherIceJoke (userId);
			} else if (responseType.Equals ("282")) {
				int userId = data.GetInt ("314");
				int[] allPanoramaNumber = data.GetIntArray ("5");
				GameBattleManager.instance.ProcessOtherPanoramaJoke (userId, allPanoramaNumber);
			} else if (responseType.Equals ("294")) {
				int userId = data.GetInt ("314");
				int column = data.GetInt ("315");
				int number = data.GetInt("5");
				GameBattleManager.instance.ProcessOtherShoot (userId, column, number);
			} else if (responseType.Equals ("296")) {
				int userId = data.GetInt ("314");
				int cominTime = data.GetInt ("393");
				string kind = data.GetUtfString ("394");
				float time = data.GetFloat ("395");
				GameBattleManager.instance.ProcessOtherJokerChar (userId, cominTime, time, kind);
			} else if (responseType.Equals ("297")) {
				int userId = data.GetInt ("314");
				GameBattleManager.instance.ProcessOtherBurning (userId);
			} else if (responseType.Equals ("298")) {
				int userId = data.GetInt ("314");
				int targetUserId = data.GetInt ("315");
				GameBattleManager.instance.ProcessOtherSilence (userId, targetUserId);
			} else if (responseType.Equals ("380")) {
				int userId = data.GetInt ("312");
				GameBattleManager.instance.OnBananaJoke (userId);
			} else if (responseType.Equals ("381")) {
				int userId = data.GetInt ("312");
				GameBattleManager.instance.OnIceJoke (userId);
			} else if (responseType.Equals ("382")) {
				int userId = data.GetInt ("312");
				GameBattleManager.instance.OnPanoramaJoke (userId);
			} else if (responseType.Equals ("383")) {
				int userId = data.GetInt ("312");
				GameBattleManager.instance.OnRealJoke (userId);
			} else if (responseType.Equals ("390")) {
				int userId = data.GetInt ("312");
				int playerType = data.GetInt ("391");
				GameBattleManager.instance.OnLeaderBonus (userId, playerType);
			} else if (responseType.Equals ("389")) {
				int userId = data.GetInt ("312");
				int targetId = data.GetInt ("315");
				int initPosTargetRow = data.GetInt ("396");
				int initPosTargetCol = data.GetInt ("397");
				GameBattleManager.instance.GetSilenceAttack (userId, targetId, initPosTargetRow, initPosTargetCol);
			} else if (responseType.Equals ("342")) {
				int userId = data.GetInt ("312");
				int colIndex = data.GetInt ("315");
				int initPosTargetRow = data.GetInt ("396");
				int initPosTargetCol = data.GetInt ("397");
				GameBattleManager.instance.GetFlameAttack (userId, colIndex, initPosTargetRow, initPosTargetCol);
			} else if (responseType.Equals ("388")) {
				int userId = data.GetInt ("312");
				int numberClicked = data.GetInt ("385");
				int colIndex = data.GetInt ("386");
				int initPosTargetRow = data.GetInt ("396");
				int initPosTargetCol = data.GetInt ("397");
				GameBattleManager.instance.GetShootAttack (userId, numberClicked, colIndex, initPosTargetRow, initPosTargetCol);
			} else if (responseType.Equals ("295")) {
				// This joker attack carries no user id, only its timing, kind and count.
				int cominTime = data.GetInt ("393");
				string kind = data.GetUtfString ("394");
				float count = data.GetFloat ("395");
				GameBattleManager.instance.GetJokerCharAttack (cominTime, count, kind);
			} else if (responseType.Equals ("306")) {
				int theColIndex = data.GetInt ("315");
				GameBattleManager.instance.StartFinalRush (theColIndex);
			}else if (responseType.Equals ("283")) {
				// passType picks the GetBattleInfo overload: 0 takes no column, 1 one column from
				// "287" and 2 an array from "287". Any other value is ignored.
				int userId = data.GetInt ("285");
				int passNumber = data.GetInt ("284");
				int passType = data.GetInt ("286");
				if (passType == 0) {
					GameBattleManager.instance.GetBattleInfo (userId, passNumber);
				} else if (passType == 1) {
					int passColumn = data.GetInt ("287");
					GameBattleManager.instance.GetBattleInfo (userId, passNumber, passColumn);
				} else if (passType == 2) {
					int[] column = data.GetIntArray ("287");
					GameBattleManager.instance.GetBattleInfo (userId, passNumber, column);
				}
			}else if(responseType.Equals("getShield")){
				int player = data.GetInt("314");
				GameBattleManager.instance.ProcessOtherGetShield(player);
			}else if(responseType.Equals("getSuperShield")){
				int player = data.GetInt("314");
				GameBattleManager.instance.ProcessOtherGetSuperShield(player);
			}else if(responseType.Equals("useShield")){
				int player = data.GetInt("314");
				GameBattleManager.instance.ProcessOtherUseShield(player);
			}else if(responseType.Equals("useSuperShield")){
				int player = data.GetInt("314");
				GameBattleManager.instance.ProcessOtherUseSuperShield(player);
			}else if(responseType.Equals("userLeave")){
				int player = data.GetInt("314");
				GameBattleManager.instance.UserLeave(player);
			}else if(responseType.Equals("forceWin")){
				int[] userBattle = data.GetIntArray ("330");
				int[] totalPointBattle = data.GetIntArray ("332");
				int[] amountCoinBattle = data.GetIntArray ("331");
				int[] totalNumberBattle = data.GetIntArray ("335");
				int[] totalEmblemBattle = data.GetIntArray ("336");
				int[] cardBattle = data.GetIntArray ("337");
				string[] nameBattle = data.GetUtfStringArray ("333");
				string[] idBattle = data.GetUtfStringArray ("334");
				int totalUser = data.GetInt("5");
				LocalData1ToSky.instance.battleWinners.Clear ();
				LocalData1ToSky.instance.battleScores.Clear ();
				LocalData1ToSky.instance.battleCoins.Clear ();
				LocalData1ToSky.instance.battleNumbers.Clear ();
				LocalData1ToSky.instance.battleEmblems.Clear ();
				LocalData1ToSky.instance.battleCards.Clear ();
				LocalData1ToSky.instance.battleNames.Clear ();
				LocalData1ToSky.instance.battleIds.Clear ();
				// battleTotal comes from key "5", and each result array needs at least that many
				// entries.
				LocalData1ToSky.instance.battleTotal = totalUser;
				string displayScene = "ResultBattle";
				for (int cekLoop = 0; cekLoop < totalUser; cekLoop++) {
					// The winner scene is chosen only when the first entry is the local user.
					// Example: ids [7, 3] with userId 7 load ResultBattleWinner.
					if(cekLoop ==0 && userBattle[cekLoop] == LocalData1ToSky.instance.userId){
						displayScene = "ResultBattleWinner";
					}
					LocalData1ToSky.instance.battleWinners.Add (userBattle [cekLoop]);
					LocalData1ToSky.instance.battleScores.Add (totalPointBattle [cekLoop]);
					LocalData1ToSky.instance.battleCoins.Add (amountCoinBattle [cekLoop]);
					LocalData1ToSky.instance.battleNumbers.Add (totalNumberBattle [cekLoop]);
					LocalData1ToSky.instance.battleEmblems.Add (totalEmblemBattle [cekLoop]);
					LocalData1ToSky.instance.battleCards.Add (cardBattle [cekLoop]);
					LocalData1ToSky.instance.battleNames.Add (nameBattle [cekLoop]);
					LocalData1ToSky.instance.battleIds.Add (idBattle [cekLoop]);

				}
				// LoadLevel replaces the battle scene with the chosen result scene.
				Application.LoadLevel (displayScene);
			}else if(responseType.Equals("305")){
				int[] userBattle = data.GetIntArray ("330");
				int[] totalPointBattle = data.GetIntArray ("332");
				int[] amountCoinBattle = data.GetIntArray ("331");
				int[] totalNumberBattle = data.GetIntArray ("335");
				int[] totalEmblemBattle = data.GetIntArray ("336");
				int[] cardBattle = data.GetIntArray ("337");
				string[] nameBattle = data.GetUtfStringArray ("333");
				string[] idBattle = data.GetUtfStringArray ("334");
				int totalUser = data.GetInt("5");
				LocalData1ToSky.instance.battleWinners.Clear ();
				LocalData1ToSky.instance.battleScores.Clear ();
				LocalData1ToSky.instance.battleCoins.Clear ();
				LocalData1ToSky.instance.battleNumbers.Clear ();
				LocalData1ToSky.instance.battleEmblems.Clear ();
				LocalData1ToSky.instance.battleCards.Clear ();
				LocalData1ToSky.instance.battleNames.Clear ();
				LocalData1ToSky.instance.battleIds.Clear ();
				LocalData1ToSky.instance.battleTotal = totalUser;
				string displayScene = "ResultBattle";
				for (int cekLoop = 0; cekLoop < totalUser; cekLoop++) {
					if(cekLoop ==0 && userBattle[cekLoop] == LocalData1ToSky.instance.userId){
						displayScene = "ResultBattleWinner";
					}
					LocalData1ToSky.instance.battleWinners.Add (userBattle [cekLoop]);
					LocalData1ToSky.instance.battleScores.Add (totalPointBattle [cekLoop]);
					LocalData1ToSky.instance.battleCoins.Add (amountCoinBattle [cekLoop]);
					LocalData1ToSky.instance.battleNumbers.Add (totalNumberBattle [cekLoop]);
					LocalData1ToSky.instance.battleEmblems.Add (totalEmblemBattle [cekLoop]);
					LocalData1ToSky.instance.battleCards.Add (cardBattle [cekLoop]);
					LocalData1ToSky.instance.battleNames.Add (nameBattle [cekLoop]);
					LocalData1ToSky.instance.battleIds.Add (idBattle [cekLoop]);

				}
				Application.LoadLevel (displayScene);
			}
		} else {
			Debug.Log ("required scene position : GameBattle");
		}
	}

	/// <summary>
	/// Team version of the battle handler. It needs DuetBattleManager, and most messages also carry
	/// the partner id under "pair".
	/// </summary>
	void HandleTeamGameResponse (ISFSObject data)
	{
		string responseType = data.GetUtfString (" 272");
		if (DuetBattleManager.instance != null) {
			if (responseType.Equals ("302")) {
				int[] anArray = data.GetIntArray ("5");
				SFSObject eachData = (SFSObject)data.GetSFSObject ("303");
				DuetBattleManager.instance.SetNumberData (anArray, eachData);
			} else if (responseType.Equals ("304")) {
				DuetBattleManager.instance.StartGame ();
			} else if (responseType.Equals ("321")) {
				int userId = data.GetInt ("314");
				int tapArray = data.GetInt ("322");
				int switchArray = data.GetInt ("323");
				int waitTime = data.GetInt("wait");
				int cekSum = data.GetInt("sum");
				int cekPair = data.GetInt("pair");
				// The team click passes sum and pair before the wait time, which is a different
				// argument order from the battle handler.
				DuetBattleManager.instance.ProcessOtherClick (userId, tapArray, switchArray,cekSum,cekPair, waitTime);
			} else if (responseType.Equals ("375")) {
				int userId = data.GetInt ("314");
				int shuffleNumber = data.GetInt ("313");
				int[] tapArray = data.GetIntArray ("322");
				int[] switchArray = data.GetIntArray ("323");
				int waitTime = data.GetInt("wait");
				int cekSum = data.GetInt("sum");
				int cekPair = data.GetInt("pair");
				DuetBattleManager.instance.ProcessOtherForward (userId, shuffleNumber, tapArray, switchArray,cekSum,cekPair,waitTime);
			} else if (responseType.Equals ("347")) {
				int numberClicked = data.GetInt ("312");
				int pColIndex = data.GetInt ("315");
				int initPosTargetRow = data.GetInt ("396");
				int initPosTargetCol = data.GetInt ("397");
				DuetBattleManager.instance.GetBackAttack (numberClicked, pColIndex, initPosTargetRow, initPosTargetCol);
			} else if (responseType.Equals ("371")) {
				int userId = data.GetInt ("314");
				int shuffleNumber = data.GetInt ("313");
				int[] tapArray = data.GetIntArray ("322");
				int[] switchArray = data.GetIntArray ("323");
				int waitTime = data.GetInt("wait");
				int cekSum = data.GetInt("sum");
				int cekPair = data.GetInt("pair");
				DuetBattleManager.instance.ProcessOtherBackward (userId, shuffleNumber, tapArray, switchArray,cekSum,cekPair,waitTime);
			} else if (responseType.Equals ("346")) {
				int numberClicked = data.GetInt ("312");
				int pColIndex = data.GetInt ("315");
				int initPosTargetRow = data.GetInt ("396");
				int initPosTargetCol = data.GetInt ("397");
				DuetBattleManager.instance.GetBananaBombAttack (numberClicked, pColIndex, initPosTargetRow, initPosTargetCol);
			} else if (responseType.Equals ("345")) {
				int numberClicked = data.GetInt ("312");
				int pColIndex = data.GetInt ("315");
				int initPosTargetRow = data.GetInt ("396");
				int initPosTargetCol = data.GetInt ("397");
				DuetBattleManager.instance.GetMixAttack (numberClicked, pColIndex, initPosTargetRow, initPosTargetCol);
			} else if (responseType.Equals ("344")) {
				int numberClicked = data.GetInt ("312");
				int pColIndex = data.GetInt ("315");
				int initPosTargetRow = data.GetInt ("396");
				int initPosTargetCol = data.GetInt ("397");
				DuetBattleManager.instance.GetFlipAttack (numberClicked, pColIndex, initPosTargetRow, initPosTargetCol);
			} else if (responseType.Equals ("373")) {
				int userId = data.GetInt ("314");
				int[] switchArray = data.GetIntArray ("323");
				DuetBattleManager.instance.ProcessOtherMix (userId, switchArray);
			} else if (responseType.Equals ("377")) {
				int userId = data.GetInt ("314");
				int columnIndex = data.GetInt ("315");
				DuetBattleManager.instance.ProcessOtherFlip (userId, columnIndex);
			} else if (responseType.Equals ("378")) {
				int userId = data.GetInt ("314");
				int columnIndex = data.GetInt ("315");
				DuetBattleManager.instance.ProcessOtherBananaBomb (userId, columnIndex);
			} else if (responseType.Equals ("291")) {
				int userId = data.GetInt ("314");
				int cekPair = data.GetInt ("pair");
				DuetBattleManager.instance.ProcessOtherBananaJoke (userId,cekPair);
			} else if (responseType.Equals ("293")) {
				int userId = data.GetInt ("314");
				int cekPair = data.GetInt ("pair");
				DuetBattleManager.instance.ProcessOtherIceJoke (userId,cekPair);
			} else if (responseType.Equals ("282")) {
				int userId = data.GetInt ("314");
				int[] allPanoramaNumber = data.GetIntArray ("5");
				int cekPair = data.GetInt ("pair");
				DuetBattleManager.instance.ProcessOtherPanoramaJoke (userId, allPanoramaNumber,cekPair);
			} else if (responseType.Equals ("294")) {
				int userId = data.GetInt ("314");
				int column = data.GetInt ("315");
				int destaClicked = data.GetInt("5");
				int cekPair = data.GetInt ("pair");
				DuetBattleManager.instance.ProcessOtherShoot (userId, column,destaClicked, cekPair);
			} else if (responseType.Equals ("296")) {
				int userId = data.GetInt ("314");
				int cominTime = data.GetInt ("393");
				string kind = data.GetUtfString ("394");
				float time = data.GetFloat ("395");
				int cekPair = data.GetInt ("pair");
				DuetBattleManager.instance.ProcessOtherJokerChar (userId, cominTime, time, kind,cekPair);
			} else if (responseType.Equals ("297")) {
				int userId = data.GetInt ("314");
				int cekPair = data.GetInt ("pair");
				DuetBattleManager.instance.ProcessOtherBurning (userId,cekPair);
			} else if (responseType.Equals ("298")) {
				int userId = data.GetInt ("314");
				int targetUserId = data.GetInt ("315");
				int cekPair = data.GetInt ("pair");
				DuetBattleManager.instance.ProcessOtherSilence (userId, targetUserId,cekPair);
			} else if (responseType.Equals ("380")) {
				// The team joke effects add a pair id and a side read from "side"; the real joke
				// ("383") carries only the pair.
				int userId = data.GetInt ("312");
				int pairUser = data.GetInt("pair");
				int side = data.GetInt("side");
				DuetBattleManager.instance.OnBananaJoke (userId, pairUser,side);
			} else if (responseType.Equals ("381")) {
				int userId = data.GetInt ("312");
				int pairUser = data.GetInt ("pair");
				int side = data.GetInt("side");
				DuetBattleManager.instance.OnIceJoke (userId, pairUser,side);
			} else if (responseType.Equals ("382")) {
				int userId = data.GetInt ("312");
				int pairUser = data.GetInt ("pair");
				int side = data.GetInt("side");
				DuetBattleManager.instance.OnPanoramaJoke (userId, pairUser,side);
			} else if (responseType.Equals ("383")) {
				int userId = data.GetInt ("312");
				int pairUser = data.GetInt ("pair");
				DuetBattleManager.instance.OnRealJoke (userId, pairUser);
			} else if (responseType.Equals ("389")) {
				int userId = data.GetInt ("312");
				int targetId = data.GetInt ("315");
				int initPosTargetRow = data.GetInt ("396");
				int initPosTargetCol = data.GetInt ("397");
				DuetBattleManager.instance.GetSilenceAttack (userId, targetId, initPosTargetRow, initPosTargetCol);
			} else if (responseType.Equals ("342")) {
				int userId = data.GetInt ("312");
				int colIndex = data.GetInt ("315");
				int initPosTargetRow = data.GetInt ("396");
				int initPosTargetCol = data.GetInt ("397");
				DuetBattleManager.instance.GetFlameAttack (userId, colIndex, initPosTargetRow, initPosTargetCol);
			} else if (responseType.Equals ("388")) {
				int userId = data.GetInt ("312");
				int numberClicked = data.GetInt ("385");
				int pPos = data.GetInt ("386");
				int initPosTargetRow = data.GetInt ("396");
				int initPosTargetCol = data.GetInt ("397");
				DuetBattleManager.instance.GetShootAttack (userId, numberClicked, pPos, initPosTargetRow, initPosTargetCol);
			} else if (responseType.Equals ("295")) {
				int cominTime = data.GetInt ("393");
				string kind = data.GetUtfString ("394");
				float count = data.GetFloat ("395");
				DuetBattleManager.instance.GetJokerCharAttack (cominTime, count, kind);
			} else if (responseType.Equals ("306")) {
				int theColIndex = data.GetInt ("315");
				DuetBattleManager.instance.StartFinalRush (theColIndex);
			}else if (responseType.Equals ("283")) {
				int userId = data.GetInt ("285");
				int passNumber = data.GetInt ("284");
				int passType = data.GetInt ("286");
				if (passType == 0) {
					DuetBattleManager.instance.GetBattleInfo (userId, passNumber);
				} else if (passType == 1) {
					int passColumn = data.GetInt ("287");
					DuetBattleManager.instance.GetBattleInfo (userId, passNumber, passColumn);
				} else if (passType == 2) {
					int[] column = data.GetIntArray ("287");
					DuetBattleManager.instance.GetBattleInfo (userId, passNumber, column);
				}
			}else if(responseType.Equals("358")){
				// Passes the index from "313" telling which card the teammate used.
				int pIndex = data.GetInt("313");
				DuetBattleManager.instance.OnFriendUseCard(pIndex);
			}else if(responseType.Equals("getShield")){
				int player = data.GetInt("314");
				int pair = data.GetInt("pair");
				DuetBattleManager.instance.ProcessOtherGetShield(player,pair);
			}else if(responseType.Equals("getSuperShield")){
				int player = data.GetInt("314");
				int pair = data.GetInt("pair");
				DuetBattleManager.instance.ProcessOtherGetSuperShield(player,pair);
			}else if(responseType.Equals("useShield")){
				int player = data.GetInt("314");
				int pair = data.GetInt("pair");
				DuetBattleManager.instance.ProcessOtherUseShield(player,pair);
			}else if(responseType.Equals("useSuperShield")){
				int player = data.GetInt("314");
				int pair = data.GetInt("pair");
				DuetBattleManager.instance.ProcessOtherUseSuperShield(player,pair);
			}else if(responseType.Equals("MagicForward")){
				DuetBattleManager.instance.FriendGetMagicForward();
			}else if(responseType.Equals("userLeave")){
				int player = data.GetInt("314");
				DuetBattleManager.instance.UserLeave(player);
			}else if(responseType.Equals("pairLeave")){
				int player = data.GetInt("314");
				DuetBattleManager.instance.PairLeave(player);
			}else if(responseType.Equals("forceWin")){
				int[] userBattle = data.GetIntArray ("330");
				int[] totalPointBattle = data.GetIntArray ("332");
				int[] amountCoinBattle = data.GetIntArray ("331");
				int[] totalNumberBattle = data.GetIntArray ("335");
				int[] totalEmblemBattle = data.GetIntArray ("336");
				int[] cardBattle = data.GetIntArray ("337");
				string[] nameBattle = data.GetUtfStringArray ("333");
				string[] idBattle = data.GetUtfStringArray ("334");
				int totalUser = data.GetInt("5");
				LocalData1ToSky.instance.battleWinners.Clear ()  ;
				LocalData1ToSky.instance.battleScores.Clear ();
				LocalData1ToSky.instance.battleCoins.Clear ();
				LocalData1ToSky.instance.battleNumbers.Clear ();
				LocalData1ToSky.instance.battleEmblems.Clear ();
				LocalData1ToSky.instance.battleCards.Clear ();
				LocalData1ToSky.instance.battleNames.Clear ();
				LocalData1ToSky.instance.battleIds.Clear ();
				LocalData1ToSky.instance.battleTotal = totalUser;
				// Here totalUser counts teams. The player arrays hold two entries per team, at 2k
				// and 2k+1, while totalNumberBattle holds one per team. Example: totalUser 2 reads
				// players 0 to 3 and numbers 0 to 1, so battleWinners gets 4 entries while
				// battleTotal is 2.
				string displayScene = "ResultTeamBattle";
				for(int cekLoop=0;cekLoop<totalUser;cekLoop++){
					if(cekLoop == 0){
						// The winner scene is picked when the local user is either member of the
						// first team, which is entry 0 or 1.
						if(userBattle[1] == LocalData1ToSky.instance.userId || userBattle[0] == LocalData1ToSky.instance.userId){
							displayScene = "ResultTeamBattleWinner";
						}
					}
					LocalData1ToSky.instance.battleWinners.Add (userBattle [cekLoop*2]);
					LocalData1ToSky.instance.battleNames.Add (nameBattle [cekLoop*2]);
					LocalData1ToSky.instance.battleIds.Add (idBattle [cekLoop*2]);
					LocalData1ToSky.instance.battleScores.Add (totalPointBattle [cekLoop*2]);
					LocalData1ToSky.instance.battleCoins.Add (amountCoinBattle [cekLoop*2]);
					LocalData1ToSky.instance.battleEmblems.Add (totalEmblemBattle [cekLoop*2]);
					LocalData1ToSky.instance.battleCards.Add (cardBattle [cekLoop*2]);

					LocalData1ToSky.instance.battleWinners.Add (userBattle [cekLoop*2+1]);
					LocalData1ToSky.instance.battleNames.Add (nameBattle [cekLoop*2+1]);
					LocalData1ToSky.instance.battleIds.Add (idBattle [cekLoop*2+1]);
					LocalData1ToSky.instance.battleScores.Add (totalPointBattle [cekLoop*2+1]);
					LocalData1ToSky.instance.battleCoins.Add (amountCoinBattle [cekLoop*2+1]);
					LocalData1ToSky.instance.battleEmblems.Add (totalEmblemBattle [cekLoop*2+1]);
					LocalData1ToSky.instance.battleCards.Add (cardBattle [cekLoop*2+1]);
					LocalData1ToSky.instance.battleNumbers.Add (totalNumberBattle [cekLoop]);
				}
				Application.LoadLevel (displayScene);
			}else if(responseType.Equals("305")){
				int[] userBattle = data.GetIntArray ("330");
				int[] totalPointBattle = data.GetIntArray ("332");
				int[] amountCoinBattle = data.GetIntArray ("331");
				int[] totalNumberBattle = data.GetIntArray ("335");
				int[] totalEmblemBattle = data.GetIntArray ("336");
				int[] cardBattle = data.GetIntArray ("337");
				string[] nameBattle = data.GetUtfStringArray ("333");
				string[] idBattle = data.GetUtfStringArray ("334");
				int totalUser = data.GetInt("5");
				LocalData1ToSky.instance.battleWinners.Clear ();
				LocalData1ToSky.instance.battleScores.Clear ();
				LocalData1ToSky.instance.battleCoins.Clear ();
				LocalData1ToSky.instance.battleNumbers.Clear ();
				LocalData1ToSky.instance.battleEmblems.Clear ();
				LocalData1ToSky.instance.battleCards.Clear ();
				LocalData1ToSky.instance.battleNames.Clear ();
				LocalData1ToSky.instance.battleIds.Clear ();
				LocalData1ToSky.instance.battleTotal = totalUser;
				string displayScene = "ResultTeamBattle";
				for (int cekLoop = 0; cekLoop < totalUser; cekLoop++) {
					if(cekLoop == 0){
						if(userBattle[1] == LocalData1ToSky.instance.userId || userBattle[0] == LocalData1ToSky.instance.userId){
							displayScene = "ResultTeamBattleWinner";
						}
					}
					LocalData1ToSky.instance.battleWinners.Add (userBattle [cekLoop*2]);
					LocalData1ToSky.instance.battleNames.Add (nameBattle [cekLoop*2]);
					LocalData1ToSky.instance.battleIds.Add (idBattle [cekLoop*2]);
					LocalData1ToSky.instance.battleScores.Add (totalPointBattle [cekLoop*2]);
					LocalData1ToSky.instance.battleCoins.Add (amountCoinBattle [cekLoop*2]);
					LocalData1ToSky.instance.battleEmblems.Add (totalEmblemBattle [cekLoop*2]);
					LocalData1ToSky.instance.battleCards.Add (cardBattle [cekLoop*2]);

					LocalData1ToSky.instance.battleWinners.Add (userBattle [cekLoop*2+1]);
					LocalData1ToSky.instance.battleNames.Add (nameBattle [cekLoop*2+1]);
					LocalData1ToSky.instance.battleIds.Add (idBattle [cekLoop*2+1]);
					LocalData1ToSky.instance.battleScores.Add (totalPointBattle [cekLoop*2+1]);
					LocalData1ToSky.instance.battleCoins.Add (amountCoinBattle [cekLoop*2+1]);
					LocalData1ToSky.instance.battleEmblems.Add (totalEmblemBattle [cekLoop*2+1]);
					LocalData1ToSky.instance.battleCards.Add (cardBattle [cekLoop*2+1]);
					LocalData1ToSky.instance.battleNumbers.Add (totalNumberBattle [cekLoop]);
				}
				Application.LoadLevel (displayScene);
			}
		} else {
			Debug.Log ("required scene position : DuetGameBattle");
		}
	}

	/// <summary>
	/// Invoke targets, called by name after the delay; each loads the result scene as a
	/// replacement.
	/// </summary>
	void ShowSingleResultNormal ()
	{
		Application.LoadLevel ("ResultSingle");
	}

	void ShowSingleResultHighScore ()
	{
		Application.LoadLevel ("ResultSingleHighScore");
	}

	/// <summary>
	/// ROOM_JOIN events are received and discarded with no effect.
	/// </summary>
	void onJoinRoom (BaseEvent evt)
	{
	}

	/// <summary>
	/// Detaches the handlers so a destroyed manager is never called back. The connection itself is
	/// left open.
	/// </summary>
	public void OnDestroy ()
	{
		smartFox.RemoveAllEventListeners ();
	}

	/// <summary>
	/// Closes the connection when the application quits.
	/// </summary>
	public void OnApplicationQuit ()
	{
		smartFox.Disconnect ();
	}

	//send request
	public void RequestServerTime(){
		// Sends only while connected and otherwise does nothing. The reply arrives as command "6"
		// and is passed to ServerTimeManager.Synchronize.
		if (isConnected) {
			ExtensionRequest requestServerTime = new ExtensionRequest ("6",new SFSObject ());
			smartFox.Send (requestServerTime);
		}
	}

	/// <summary>
	/// Sends purchase details under sub-command "28". The reply with the same code makes
	/// HandleZoneResponse call IAPManager.ConsumeProduct.
	/// </summary>
	public void VerifiedGoogleIAB1(string orderId,string productId,long purchaseTime,string developerPayload){
		SFSObject sendData = new SFSObject ();
		sendData.PutUtfString ("1", "28");
		sendData.PutUtfString ("30", orderId);
		sendData.PutUtfString ("31",productId);
		sendData.PutUtfString ("33",developerPayload);
		sendData.PutLong("32",purchaseTime);
		smartFox.Send (new ExtensionRequest ("1", sendData));
	}

	/// <summary>
	/// Sends only the order id, under "34". The reply with the same code credits crystal bananas
	/// from the product table.
	/// </summary>
	public void VerifiedGoogleIAB2(string orderId){
		SFSObject sendData = new SFSObject ();
		sendData.PutUtfString ("1", "34");
		sendData.PutUtfString ("30", orderId);
		smartFox.Send (new ExtensionRequest ("1", sendData));
	}

	/// <summary>
	/// Sends the receipt and product under "29", with LocalData1ToSky.isDebug under key "37". The
	/// reply with the same code uses the same product table as "34".
	/// </summary>
	public void VerifiedAppleIAP(string receipt,string productId){
		SFSObject sendData = new SFSObject ();
		sendData.PutUtfString ("1", "29");
		sendData.PutUtfString ("35", receipt);
		sendData.PutUtfString ("36",productId);
		sendData.PutBool ("37", LocalData1ToSky.instance.isDebug);
		smartFox.Send (new ExtensionRequest ("1", sendData));
	}

	/// <summary>
	/// The reply with the same code ("56") stores bananas and may start the regeneration countdown.
	/// </summary>
	public void CheckBananaInfo ()
	{
		SFSObject sendData = new SFSObject ();
		sendData.PutUtfString ("1", "56");
		smartFox.Send (new ExtensionRequest ("1", sendData));
	}

	/// <summary>
	/// Each request below wraps its sub-command under key "1" in an ExtensionRequest named "1"; the
	/// payload holds only what is put in it here.
	/// </summary>
	public void RequestPlayClassicGame ()
	{
		SFSObject sendData = new SFSObject ();
		sendData.PutUtfString ("1", "21");
		smartFox.Send (new ExtensionRequest ("1", sendData));
	}

	public void RequestPlayInfiniteGame ()
	{
		SFSObject sendData = new SFSObject ();
		sendData.PutUtfString ("1", "22");
		smartFox.Send (new ExtensionRequest ("1", sendData));
	}

	/// <summary>
	/// The battle type string goes under "60"; RequestPlayGameCreate sends it the same way under
	/// sub-command "24".
	/// </summary>
	public void RequestPlayQuickBattle (string type)
	{
		SFSObject sendData = new SFSObject ();
		sendData.PutUtfString ("1", "23");
		sendData.PutUtfString ("60", type);
		smartFox.Send (new ExtensionRequest ("1", sendData));
	}

	public void RequestCancelWaiting ()
	{
		SFSObject sendData = new SFSObject ();
		sendData.PutUtfString ("1", "27");
		smartFox.Send (new ExtensionRequest ("1", sendData));
	}

	public void RequestPlayGameCreate (string type)
	{
		SFSObject sendData = new SFSObject ();
		sendData.PutUtfString ("1", "24");
		sendData.PutUtfString ("60", type);
		smartFox.Send (new ExtensionRequest ("1", sendData));
	}

	/// <summary>
	/// Sends back the inviter id, type and room name stored by the most recent invitation from code
	/// "594" or "530".
	/// </summary>
	public void RequestAcceptBattleInvitation ()
	{
		SFSObject sendData = new SFSObject ();
		sendData.PutUtfString ("1", "25");
		sendData.PutUtfString ("4", LocalData1ToSky.instance.inviteerId);
		sendData.PutUtfString ("type",LocalData1ToSky.instance.inviteType);
		sendData.PutUtfString ("room",LocalData1ToSky.instance.inviteRoomName);
		smartFox.Send (new ExtensionRequest ("1", sendData));
	}

	/// <summary>
	/// The reply with the same code ("39") shows either the coupon reward or the failure warning.
	/// </summary>
	public void RequestRedeemCoupon (string coupon)
	{
		SFSObject sendData = new SFSObject ();
		sendData.PutUtfString ("1", "39");
		sendData.PutUtfString ("4", coupon);
		smartFox.Send (new ExtensionRequest ("1", sendData));
	}

	/// <summary>
	/// Records the card, then opens the got-card popup only if it is not already open.
	/// </summary>
	public void GotMonkeyCardFunction (string type, int amount)
	{
		PopCongratThenGotMonkeyCard (type, amount,false);
		if(PopUpGotMonkeyCard.instance == null){
			Application.LoadLevelAdditive ("PopUpGotMonkeyCard");
		}
	}

	/// <summary>
	/// Stores the card count and adds one entry to each of the two parallel lists read by the card
	/// popups. The show flag and the card type share an index.
	/// </summary>
	void PopCongratThenGotMonkeyCard (string type, int amount, bool show)
	{
		JustAddMonkeyCardToLocalData (type, amount);
		LocalData1ToSky.instance.showOnceMonkeyCard.Add (show);
		int cekMonkeyNumber = -5;
		// On a type that is not a number, TryParse writes 0 to its out value, so 0 is what gets
		// added to the list.
		int.TryParse (type, out cekMonkeyNumber);
		LocalData1ToSky.instance.GotTypeMonkeyCard.Add (cekMonkeyNumber);
	}

	/// <summary>
	/// Sets the card's count to amount, replacing any existing value instead of adding to it; for
	/// example an existing 3 with amount 1 becomes 1.
	/// </summary>
	void JustAddMonkeyCardToLocalData (string type, int amount)
	{
		if (LocalData1ToSky.instance.monkeyCard.ContainsKey (type)) {
			LocalData1ToSky.instance.monkeyCard [type] = amount;
		} else {
			LocalData1ToSky.instance.monkeyCard.Add (type, amount);
		}
	}

	public void RequestTournamentProgress(){
		SFSObject dataProgress = new SFSObject();
		dataProgress.PutUtfString("1","VTR");
		smartFox.Send(new ExtensionRequest("1", dataProgress));
		// Cleared right after sending, so a screen polling updateProgress waits until the "VTR"
		// reply sets it true again.
		LocalData1ToSky.instance.updateProgress = false;
	}

	public void UpdateViewNewMonkey(){
		// newMonkeyString must hold an integer, which is set by code "51". int.Parse throws
		// FormatException otherwise, including on the "-" this method stores below.
		int cekValueMonkey = int.Parse(LocalData1ToSky.instance.newMonkeyString);
		SFSObject dataCekRequest = new SFSObject();
		dataCekRequest.PutUtfString("1","UNM");
		dataCekRequest.PutInt("NVM",cekValueMonkey);
		smartFox.Send(new ExtensionRequest("1", dataCekRequest));
		// After sending, the new-card state is reset: the info is cleared, the string is set to
		// "-" and showNewMonkey is turned off, and updateProgress is cleared as well.
		LocalData1ToSky.instance.updateProgress = false;
		LocalData1ToSky.instance.newMonkeyInfo = null;
		LocalData1ToSky.instance.newMonkeyString = "-";
		LocalData1ToSky.instance.showNewMonkey = false;
	}
}
