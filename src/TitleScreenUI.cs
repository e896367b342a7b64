/*
 * Runs the title-screen login as a state machine polled in Update. The integer state advances
 * either in Update itself after a request is sent, or through the public methods reached via the
 * static instance. A stored login goes 0, 20, 21. The guest button goes 10, 11, 15, 16. The
 * Facebook button goes 200, then 211 or 215, then 216. After OnLogin, every path shares 30 for the
 * version check, 35 for user data, 40 for card data, 45 for the extra check and 50 for the scene
 * load. Values with no case, such as 5, 16, 21, 31, 36, 41, 46, 51 and 216, leave Update idle
 * until a method changes state.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Sfs2X.Core;
using Sfs2X.Entities.Data;
using Sfs2X.Entities;
using Sfs2X.Entities.Variables;
using Sfs2X.Requests;

public class TitleScreenUI : MonoBehaviour {

	/// <summary>
	/// Set in Awake and cleared in OnDestroy, so it is null once this object is gone.
	/// </summary>
	public static TitleScreenUI instance;

	public int state;

	/// <summary>
	/// Seconds spent waiting for a connection in states 15, 20, 215 and 220. It is reset on each
	/// retry.
	/// </summary>
	private float _passedTime = 0f;

	public GameObject backGroundObject;
	public GameObject btnFacebook;
	public GameObject btnGuest;
	public GameObject bgText;

	public UILabel lblInfo;
	public UILabel lblVersion;

	/// <summary>
	/// Starts false and is written to FIRST_LOGIN in Start. Either login button sets it true.
	/// </summary>
	private bool _1stLogin =false;

	void Awake()
	{
		instance= this;
	}

	// Use this for initialization
	void Start () {
		SoundManager.instance.PlayBgm("BGMOpening");
		GlobalDefine.Instance.FIRST_LOGIN = _1stLogin;
		state = 0;
		backGroundObject.collider.enabled = false;
		btnFacebook.SetActive(false);
		btnGuest.SetActive(false);
		lblInfo.text = string.Empty;
		lblVersion.text = LocalData1ToSky.instance.gameVersion;
		bgText.SetActive(false);

	}
	
	// Update is called once per frame
	void Update () {

		switch (state)
		{
		case 0:
			// With loginSatus 0 the two login buttons are shown and Update idles in state 5. Any
			// other value connects and logs in with the saved loginId.
			if( LocalData1ToSky.instance.loginSatus == 0 )
			{
				btnFacebook.SetActive(true);
				btnGuest.SetActive(true);
				bgText.SetActive(false);
				lblInfo.text = string.Empty;
				state = 5; 
			}else{
				bgText.SetActive(true);
				lblInfo.text = "Connecting to server";
				_passedTime = 0f;
				SmartFoxManager.instance.ConnectSmartFox();
				state = 20; //login
			}
			break;
		
			//guest login
		case 10:
			// In the editor no device token is requested and the wait for it is skipped.
			if( Application.isEditor )
			{
				state = 15;
			}else{
				ECPNManager.instance.RequestDeviceToken();
				state = 11;
			}
			break;
		case 11:
			if( ECPNManager.instance.isDeviceTokenReady )
			{
				state = 15; //go ahead connecting
			}
			break;
		case 15:
			if( SmartFoxManager.instance.isConnected )
			{
				ISFSObject initData = new SFSObject();
				
				if( Application.isEditor)
				{
					initData.PutUtfString("type","-");
					initData.PutUtfString("phoneId","-");
				}else{
					
					string tokenId = ECPNManager.instance.GetDevToken();
					
					// Without a token, type and phoneId are both sent as "-". With a token on a
					// platform other than Android or iOS, type is left out.
					if( string.IsNullOrEmpty(tokenId) )
					{
						initData.PutUtfString("type","-");
						initData.PutUtfString("phoneId","-");
					}else{
						if( Application.platform == RuntimePlatform.Android )
						{
							initData.PutUtfString("type","android");
						}else if( Application.platform == RuntimePlatform.IPhonePlayer )
						{
							initData.PutUtfString("type","ios");
						}
						initData.PutUtfString("phoneId",tokenId);
					}
				}
				
				initData.PutBool("isDebug",LocalData1ToSky.instance.isDebug);
				
				SmartFoxManager.instance.smartFox.Send( new LoginRequest("Reg1","1toSkyGuest", "1toSky", initData)); //login as guest
				state = 16;
			}else{
				// Every 10 seconds without a connection a reconnect is attempted and the timer
				// restarts. The flow stays here until connected.
				_passedTime += Time.deltaTime;
				if( _passedTime >= 10f )
				{
					_passedTime = 0f;
					SmartFoxManager.instance.ReconnectSmartFox();
				}
			}
			break;
			
		case 20:
			if( SmartFoxManager.instance.isConnected )
			{
				// A stored non-guest login also starts the Facebook login again, but the server
				// login still uses the stored loginId.
				if( !LocalData1ToSky.instance.isGuest )
				{
					facebookHelper.instance.loginFacebook();
				}
				
				SmartFoxManager.instance.smartFox.Send( new LoginRequest(LocalData1ToSky.instance.loginId,"1toSky", "1toSky") ); //login normally
				state = 21;
				
			}else{
				_passedTime += Time.deltaTime;
				if( _passedTime >= 10f )
				{
					_passedTime = 0f;
					SmartFoxManager.instance.ReconnectSmartFox();
				}
			}
			break;
			
			//general login
		case 30:
			bgText.SetActive(true);
			lblInfo.text = "Checking game version";
			SFSObject data = new SFSObject();
			data.PutUtfString("1","51");
			data.PutUtfString("4","GameVersion");
			// States 31, 36, 41 and 46 are moved on only by CheckGameVersion, AddAllUserData,
			// AddAllMonkeyCard and FinishCheckBanana, which set 35, 40, 45 and 50.
			SmartFoxManager.instance.smartFox.Send( new ExtensionRequest("1",data) );
			state = 31;
			break;
			
		case 35:
			bgText.SetActive(true);
			lblInfo.text = "Loading data from server";
			SFSObject data2 = new SFSObject();
			data2.PutUtfString("1","52");
			SmartFoxManager.instance.smartFox.Send( new ExtensionRequest("1",data2) );
			state = 36;
			break;
			
		case 40:
			SFSObject data3 = new SFSObject();
			data3.PutUtfString("1","53");
			SmartFoxManager.instance.smartFox.Send( new ExtensionRequest("1",data3) );
			state = 41;
			break;
			
		case 45:
			bgText.SetActive(true);
			lblInfo.text = "Logging in";
			SmartFoxManager.instance.CheckBananaInfo();
			state = 46;
			break;
			
		case 50:
			GlobalDefine.Instance.FIRST_COME_FROM_MAINSCENE = true;
			Application.LoadLevel("mainMenu");
			// State 51 has no case, so the level load is issued only once.
			state = 51;
			break;
			
		case 200:
			// A facebookHelper state of 10 continues, in the editor straight to 215 without
			// waiting for a token. A negative state goes back to 0, which checks loginSatus again.
			if( facebookHelper.instance.state == 10 )
			{
				if( Application.isEditor )
				{
					state = 215;
				}else{
					state = 211;
				}
			}else if( facebookHelper.instance.state < 0 )
			{
				lblInfo.text = string.Empty;
				state = 0;
			}
			break;
		case 211:
			if( ECPNManager.instance.isDeviceTokenReady )
			{
				state = 215; //go ahead connecting
			}
			break;
		case 215:
			if( SmartFoxManager.instance.isConnected )
			{
				
				bgText.SetActive(true);
				lblInfo.text = "Connecting to server";
				ISFSObject initData = new SFSObject();
				if( Application.platform == RuntimePlatform.Android )
				{
					initData.PutUtfString("type","android");
				}else if( Application.platform == RuntimePlatform.IPhonePlayer )
				{
					initData.PutUtfString("type","ios");
				}
				
				// This check runs after the platform check, so in the editor type is overwritten
				// with "-".
				if( Application.isEditor){
					initData.PutUtfString("type","-");
					initData.PutUtfString("phoneId","-");
				}else{
					initData.PutUtfString("phoneId",ECPNManager.instance.GetDevToken());
				}
				
				initData.PutBool("isDebug",LocalData1ToSky.instance.isDebug);
				
				string firstName = string.Empty;
				// Uses first_name when present, otherwise the first space-separated word of name.
				// email falls back to "-".
				if( facebookHelper.instance.graphMe.Contains("first_name") )
				{
					firstName = facebookHelper.instance.graphMe["first_name"].ToString();
				}else{
					string[] splitted = facebookHelper.instance.graphMe["name"].ToString().Split(' ');
					firstName = splitted[0]; 
				}
				
				string fbEmail = string.Empty;
				if( facebookHelper.instance.graphMe.Contains("email") )
				{
					fbEmail = facebookHelper.instance.graphMe["email"].ToString();
				}else{
					fbEmail = "-";
				}
				
				initData.PutUtfString("loginName",firstName);
				initData.PutUtfString("loginEmail",fbEmail);
				
				SmartFoxManager.instance.smartFox.Send( new LoginRequest( facebookHelper.instance.graphMe["id"].ToString(),"1toSkyData", "1toSky", initData) ); //login normally
				state = 216;
			}else{
				_passedTime += Time.deltaTime;
				// This path retries after 15 seconds and calls ConnectSmartFox rather than
				// ReconnectSmartFox.
				if( _passedTime >= 15f )
				{
					_passedTime = 0f;
					SmartFoxManager.instance.ConnectSmartFox();
				}
			}
			break;
			
		case 220:
			if( SmartFoxManager.instance.isConnected )
			{
				SmartFoxManager.instance.smartFox.Send( new LoginRequest(LocalData1ToSky.instance.loginId,"1toSky", "1toSky") ); //login normally
				state = 221;
				
			}else{
				_passedTime += Time.deltaTime;
				if( _passedTime >= 15f )
				{
					_passedTime = 0f;
					SmartFoxManager.instance.ConnectSmartFox();
				}
			}
			break;
		}
	}
	
	/// <summary>
	/// Takes the user and userId from the event. showTutorial overrides FIRST_LOGIN only when
	/// FROM_GUEST_TO_FB is false. Then it saves the login, initializes server time and enters the
	/// shared flow at 30.
	/// </summary>
	public void OnLogin( BaseEvent evt)
	{
		SFSObject data = (SFSObject)evt.Params["data"];
		LocalData1ToSky.instance.smartFoxUser = (SFSUser)evt.Params["user"];
		LocalData1ToSky.instance.userId = data.GetInt("userId");
		
		string loginId = LocalData1ToSky.instance.smartFoxUser.Name;
		string loginName = data.GetUtfString("name");
		bool isGuest = data.GetBool("isGuest");
		if( !GlobalDefine.Instance.FROM_GUEST_TO_FB ){
			GlobalDefine.Instance.FIRST_LOGIN = data.GetBool("showTutorial");
		}
		
		LocalData1ToSky.instance.setAndSaveUserLoginData(loginId,loginName,isGuest);
		ServerTimeManager.instance.Init();
		
		state = 30;
	}

	public void OnLoginFailed()
	{
		Debug.Log("login failed event masuk");
		LocalData1ToSky.instance.resetLoginStatus();
		bgText.SetActive(false);
		btnFacebook.SetActive(true);
		btnGuest.SetActive(true);
		lblInfo.text = string.Empty;
		// Clears the stored login and returns to the login buttons in state 5.
		state = 5;
	}
	
	
	public void CheckGameVersion(string version)
	{
		// Both versions are parsed with the invariant culture so the dot separator works on every
		// locale. For example, app 1.2 against server 1.3 loads the older-version pop-up, and
		// state stays at 31.
		float srvVer = float.Parse(version, System.Globalization.CultureInfo.InvariantCulture);
		float appVer = float.Parse(LocalData1ToSky.instance.gameVersion, System.Globalization.CultureInfo.InvariantCulture);
		if( appVer >= srvVer ){
			state = 35;
		}else{
			Application.LoadLevelAdditive("PopUpOlderVersion");
		}
	}
	
	public void AddAllUserData( SFSObject data ){
		// Replaces userData completely, reading every key as a long.
		LocalData1ToSky.instance.userData.Clear();
		
		string[] keys = data.GetKeys();
		foreach(string key in keys){
			LocalData1ToSky.instance.userData.Add(key,data.GetLong(key));
		}
		
		//load from url
		string newMonkey = LocalData1ToSky.instance.newMonkeyString;
		
		// The new-card image is fetched only when newMonkeyString parses to a value greater than
		// userData["viewNewCard"]. Empty, "-", a missing key or a value that is not greater go
		// straight to 40. For example, 7 against 5 loads the image, while 5 against 5 does not.
		if( string.IsNullOrEmpty(newMonkey) )
		{
			state = 40;
		}else{
			if( newMonkey.Equals("-") )
			{
				state = 40;
			}else{
				//check data here
				if( LocalData1ToSky.instance.userData.ContainsKey("viewNewCard") )
				{
					long newMonkeyInt = long.Parse(newMonkey);
					if( newMonkeyInt > LocalData1ToSky.instance.userData["viewNewCard"] ){
						StartCoroutine(loadNewCard());
					}else{
						state = 40;
					}
				}else{
					state = 40;
				}
			}
		}
	}
	
	private IEnumerator loadNewCard()
	{
		WWW webImg = new WWW("http://203.0.113.10/image1tosky/newmonkey" + LocalData1ToSky.instance.newMonkeyString+".png");
		yield return webImg;
		// Even a failed download moves on to 40. Only a loaded texture sets showNewMonkey.
		if( string.IsNullOrEmpty(webImg.error) && webImg.texture != null )
		{
			//load the picture here
			LocalData1ToSky.instance.newMonkeyInfo = webImg.texture;
			LocalData1ToSky.instance.showNewMonkey = true;
		}
		state = 40;
	}
	
	public void AddAllMonkeyCard( SFSObject data ){
		// Replaces monkeyCard completely, reading every value as an int, then moves on to 45.
		LocalData1ToSky.instance.monkeyCard.Clear();
		
		string[] keys = data.GetKeys();
		foreach(string key in keys){
			LocalData1ToSky.instance.monkeyCard.Add(key,data.GetInt(key));
		}
		state = 45;
	}
	
	public void FinishCheckBanana()
	{
		state = 50;
	}
	
	
	
	
	public void FacebookLogin()
	{
		_1stLogin = true;
		GlobalDefine.Instance.FIRST_LOGIN = _1stLogin;
		
		// The device token is requested here so state 211 can wait for it. ConnectSmartFox is
		// called only when not already connected.
		ECPNManager.instance.RequestDeviceToken();
		facebookHelper.instance.loginFacebook();
		
		if( !SmartFoxManager.instance.isConnected )
		{
			SmartFoxManager.instance.ConnectSmartFox();
		}
		btnFacebook.SetActive(false);
		btnGuest.SetActive(false);
		bgText.SetActive(true);
		lblInfo.text = "Syncing with Facebook";
		state = 200;
	}
	
	public void GuestLogin()
	{	
		_1stLogin = true;
		// Clears the timer so the 10-second retry in state 15 counts from the button press.
		_passedTime = 0;
		GlobalDefine.Instance.FIRST_LOGIN = _1stLogin;
		if( !SmartFoxManager.instance.isConnected )
		{
			SmartFoxManager.instance.ConnectSmartFox();
		}
		
		btnFacebook.SetActive(false);
		btnGuest.SetActive(false);
		bgText.SetActive(true);
		lblInfo.text = "Connecting to Server";
		state = 10;
		
	}

	void OnDestroy()
	{
		instance = null;
	}
}
