/*
 * Reconnects to the SmartFox server and replays the login sequence, driven by reconnectState in
 * Update. Update sends the request for each even state and moves to a waiting state; public
 * callbacks store replies in LocalData1ToSky and set the next state: OnLogin sets 200,
 * CheckGameVersion 5, AddAllUserData 10, AddAllMonkeyCard 15 and FinishCheckBanana 20, after which
 * mainMenu loads. While disconnected, a fresh connection is tried every 15 s and the sequence
 * restarts from 0.
 */
using UnityEngine;
using Sfs2X.Entities.Data;
using Sfs2X.Requests;
using Sfs2X.Core;
using Sfs2X.Entities;
using System.Globalization;

public class ReconnectUI : MonoBehaviour {
	
	public static ReconnectUI instance;
	
	public GameObject loadImg;
	
	/// <summary>
	/// Seconds since the last connect attempt or failed login, shared by the disconnected retry and
	/// state 3.
	/// </summary>
	private float timeToReconnect;
	
	/// <summary>
	/// Even states send the next request; odd or large states (1, 6, 11, 16, 21, 205) wait for a
	/// callback that sets the next even state; state 3 waits out the retry delay after a failed login.
	/// </summary>
	private int reconnectState;
	
	void Awake()
	{
		instance = this;
	}
	
	void OnDestroy()
	{
		instance = null;
	}

	// Use this for initialization
	void Start () {
		loadImg.GetComponent<JalderaNguiSpriteAnimation>().AnimateSprite("0,1,0,1,2,3,2,3", true, 4);
		
		SmartFoxManager.instance.ReconnectSmartFox();
		timeToReconnect = 0f;
		reconnectState = 0;
	}
	
	// Update is called once per frame
	void Update () {
		timeToReconnect += Time.deltaTime;
		
		// States with no case, such as 1 or 205, do nothing here until a callback moves them on.
		if(SmartFoxManager.instance.isConnected)
		{
			switch(reconnectState)
			{
				case 0:
					SmartFoxManager.instance.smartFox.Send(new LoginRequest(LocalData1ToSky.instance.loginId, "1toSky", "1toSky"));
					reconnectState = 1;
					break;
					
				case 3:
					if(timeToReconnect >= 15f)
					{
						reconnectState = 0;
					}
					break;
					
				case 200:
					ISFSObject paramsObject = new SFSObject();
			        paramsObject.PutUtfString("1", "51");
			        paramsObject.PutUtfString("4", "GameVersion");
			        SmartFoxManager.instance.smartFox.Send(new ExtensionRequest("1", paramsObject));
					reconnectState = 205;
					break;
				
				case 5:
					ISFSObject paramsObject1 = new SFSObject();
			        paramsObject1.PutUtfString("1", "52");
			        SmartFoxManager.instance.smartFox.Send(new ExtensionRequest("1", paramsObject1));
					reconnectState = 6;
					break;
					
				case 10:
					ISFSObject paramsObject2 = new SFSObject();
			        paramsObject2.PutUtfString("1", "53");
			        SmartFoxManager.instance.smartFox.Send(new ExtensionRequest("1", paramsObject2));
					reconnectState = 11;
					break;
					
				case 15:
					SmartFoxManager.instance.CheckBananaInfo();
					reconnectState = 16;
					break;
					
				case 20:
					if(GlobalDefine.Instance.FIRST_LOGIN) {
						// Rolls tutorial progress back to a step start: up to 200 becomes 0, 201
						// to 209 becomes 200, 210 to 299 becomes 300, and 300 or more is kept.
						// Example: 205 resumes at 200.
						if(GlobalDefine.Instance.CURRENT_TUTORIAL <= 200) {
							GlobalDefine.Instance.CURRENT_TUTORIAL = 0;
						} else if(GlobalDefine.Instance.CURRENT_TUTORIAL > 200 && GlobalDefine.Instance.CURRENT_TUTORIAL < 210) {
							GlobalDefine.Instance.CURRENT_TUTORIAL = 200;
						} else if(GlobalDefine.Instance.CURRENT_TUTORIAL >= 210 && GlobalDefine.Instance.CURRENT_TUTORIAL < 300) {
							GlobalDefine.Instance.CURRENT_TUTORIAL = 300;
						}
					}
					
					Application.LoadLevel("mainMenu");
					SoundManager.instance.StopBgm();
					SoundManager.instance.PlayBgm("BGMOpening");
					// State 21 has no case, so mainMenu loads only once.
					reconnectState = 21;
					break;
			}
		} else {
			if(timeToReconnect >= 15f)
			{
				SmartFoxManager.instance.ReconnectSmartFox();
				timeToReconnect = 0f;
				reconnectState = 0;
			}
		}
	}
	
	public void OnLogin(BaseEvent evt)
	{
		ISFSObject data = (SFSObject) evt.Params["data"];
		LocalData1ToSky.instance.smartFoxUser = (SFSUser) evt.Params["user"];
		
		int id = data.GetInt("userId");
		LocalData1ToSky.instance.userId = id;
		string loginId = LocalData1ToSky.instance.smartFoxUser.Name;
		string loginName = data.GetUtfString("name");
		bool isGuest = data.GetBool("isGuest");
		
		LocalData1ToSky.instance.setAndSaveUserLoginData(loginId, loginName, isGuest);
		
		ServerTimeManager.instance.Init();
		
		// Login data is saved and server time initialised before state 200 sends the next request.
		reconnectState = 200;
	}
	
	public void AddAllUserData(SFSObject data)
	{
		// Cleared first so a repeated sequence rebuilds the data rather than adding to old
		// entries; values here are read as longs, while monkey cards below are read as ints.
		LocalData1ToSky.instance.userData.Clear();
		string[] keys = data.GetKeys();
		
		foreach(string key in keys)
		{
			LocalData1ToSky.instance.userData.Add(key, data.GetLong(key));
		}
		
		reconnectState = 10;
	}
	
	public void AddAllMonkeyCard(SFSObject data)
	{
		LocalData1ToSky.instance.monkeyCard.Clear();
		string[] keys = data.GetKeys();
		foreach(string key in keys)
		{
			LocalData1ToSky.instance.monkeyCard.Add(key, data.GetInt(key));
		}
		
		reconnectState = 15;
	}
	
	public void FinishCheckBanana()
	{
		reconnectState = 20;
	}
	
	public void OnLoginFailed()
	{
		// Retries with the same credentials after the reconnect delay.
		timeToReconnect = 0f;
		reconnectState = 3;
	}
	
	public void RestartReconnect()
	{
		// Same as the disconnected retry in Update, but immediate.
		SmartFoxManager.instance.ReconnectSmartFox();
		timeToReconnect = 0f;
		reconnectState = 0;
	}
	
	public void CheckGameVersion(string version)
	{
		// Invariant culture parses a dot decimal such as "1.2" the same on every device. An equal
		// or newer local version continues at state 5; an older one loads PopUpOlderVersion and
		// leaves the state unchanged, halting the sequence. Example: local 1.2 against server 1.3
		// loads the popup.
		float newGameVersion = float.Parse(version, CultureInfo.InvariantCulture);
		float currGameVersion = float.Parse(LocalData1ToSky.instance.gameVersion, CultureInfo.InvariantCulture);
		
		if(currGameVersion >= newGameVersion) {
			reconnectState = 5;
		} else {
			Application.LoadLevelAdditive("PopUpOlderVersion");
		}
	}
}
