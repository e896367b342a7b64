/*
 * Options popup: Start wires every button, puts each glow marker over the on or off button that
 * matches SoundManager's mute flag, and shows the login or logout button according to guest
 * status. The mute buttons move the glow and set the SoundManager flag directly. Closing destroys
 * parentDestroy, and OnDestroy clears mainMenu's popup flag and the static instance.
 */
using UnityEngine;

public class optionScene : MonoBehaviour
{
	/// <summary>
	/// Index 0 turns sound on and index 1 turns it off; the glow marks the active choice.
	/// </summary>
	public GameObject[] btBGM = new GameObject[2];
	public GameObject[] btSFX = new GameObject[2];
	public GameObject goGlowBGM;
	public GameObject goGlowSFX;
	/// <summary>
	/// Kept as colliders so disabling them blocks further clicks while the button stays visible.
	/// </summary>
	public BoxCollider btFbLogout;
	public GameObject btWeb;
	public BoxCollider btFbLogin;
	public GameObject btForum;
	public GameObject btFbPage;
	public GameObject btClose;
	public GameObject parentDestroy;
	public UILabel txOption;
	public static optionScene instance;

	void Awake(){
		instance = this;
	}


	// Use this for initialization
	void Start ()
	{
		UIEventListener.Get (btClose).onClick += new UIEventListener.VoidDelegate (DestroyThis);
		UIEventListener.Get (btBGM [0]).onClick += new UIEventListener.VoidDelegate (ChangeBGMOn);
		UIEventListener.Get (btSFX [0]).onClick += new UIEventListener.VoidDelegate (ChangeSFXOn);
		UIEventListener.Get (btBGM [1]).onClick += new UIEventListener.VoidDelegate (ChangeBGMOff);
		UIEventListener.Get (btSFX [1]).onClick += new UIEventListener.VoidDelegate (ChangeSFXOff);

		UIEventListener.Get (btWeb).onClick += new UIEventListener.VoidDelegate (ClickToOpenWeb);
		UIEventListener.Get (btFbLogout.gameObject).onClick += new UIEventListener.VoidDelegate (LogOutFB);
		UIEventListener.Get (btFbPage).onClick += new UIEventListener.VoidDelegate (GoToFacebookPage);
		UIEventListener.Get (btFbLogin.gameObject).onClick += new UIEventListener.VoidDelegate (LoginFB);
		UIEventListener.Get (btForum).onClick += new UIEventListener.VoidDelegate (ClickToOpenForum);

		if (SoundManager.instance.bgmMute) {
			goGlowBGM.transform.localPosition = btBGM [1].transform.localPosition;
		} else {
			goGlowBGM.transform.localPosition = btBGM [0].transform.localPosition;
		}

		if (SoundManager.instance.sfxMute) {
			goGlowSFX.transform.localPosition = btSFX [1].transform.localPosition;
		} else {
			goGlowSFX.transform.localPosition = btSFX [0].transform.localPosition;
		}

		txOption.text = "1 to Sky\n\nGame version : " + LocalData1ToSky.instance.gameVersion;

		if(LocalData1ToSky.instance.isGuest == true){
			btFbLogin.gameObject.SetActive(true);
			btFbLogout.gameObject.SetActive(false);
			btFbLogin.enabled = true;
		}else{
			LoginFBSuccess();
		}
	}

	/// <summary>
	/// Acts only when WARNING_LOGOUT_FIRST is set: it shows the warning scene, swaps to the logout
	/// button and clears the flag, so the warning appears once.
	/// </summary>
	public void ArrangeWarning(){
		if(GlobalDefine.Instance.WARNING_LOGOUT_FIRST){
			LocalData1ToSky.instance.infoWarning = "Your facebook account already registered for this game. You cannot change this guest account to facebook account. Log out first then login again with your facebook account.";
			Application.LoadLevelAdditive("WarningOkScene");
			btFbLogin.gameObject.SetActive(false);
			btFbLogout.gameObject.SetActive(true);
			btFbLogout.enabled = true;
			GlobalDefine.Instance.WARNING_LOGOUT_FIRST = false;
		}
	}

	/// <summary>
	/// Also called from Start for non-guest users to show the logout button.
	/// </summary>
	public void LoginFBSuccess(){
		btFbLogin.gameObject.SetActive(false);
		btFbLogout.gameObject.SetActive(true);
		btFbLogout.enabled = true;
	}

	void LoginFB (GameObject go)
	{
		// The collider is disabled before the relogin popup loads, so a second tap can't load it
		// twice; the options popup then closes.
		btFbLogin.enabled = false;
		Application.LoadLevelAdditive("PopupRelogin");
		DestroyThis(btClose);
	}

	void LogOutFB (GameObject go)
	{
		btFbLogout.enabled = false;

		// Guests skip the Facebook logout, but the SmartFox logout request is sent in both cases.
		if(LocalData1ToSky.instance.isGuest == false){
			facebookHelper.instance.logoutFacebook();
		}
		SmartFoxManager.instance.smartFox.Send( new Sfs2X.Requests.LogoutRequest());

	}


	void ChangeBGMOn (GameObject go)
	{
		// go is the clicked button, so the glow jumps onto it.
		goGlowBGM.transform.localPosition = go.transform.localPosition;
		SoundManager.instance.bgmMute = false;
	}
	
	void ChangeSFXOn (GameObject go)
	{
		goGlowSFX.transform.localPosition = go.transform.localPosition;
		SoundManager.instance.sfxMute = false;
	}
	
	void ChangeBGMOff (GameObject go)
	{
		goGlowBGM.transform.localPosition = go.transform.localPosition;
		SoundManager.instance.bgmMute = true;
	}
	
	void ChangeSFXOff (GameObject go)
	{
		goGlowSFX.transform.localPosition = go.transform.localPosition;
		SoundManager.instance.sfxMute = true;
	}

	void GoToFacebookPage(GameObject go){
		Application.OpenURL ("https://social.example/pages/game-page");
	}

	void ClickToOpenWeb(GameObject go){
		Application.OpenURL ("http://studio.example/");
	}

	void ClickToOpenForum(GameObject go){
		Application.OpenURL ("http://studio.example/forum/");
	}

	void DestroyThis (GameObject go)
	{
		// Destroys the whole popup root, not just this component, then releases unused assets.
		Destroy (parentDestroy);
		Resources.UnloadUnusedAssets ();
	}

	void OnDestroy(){
		// Checked because mainMenu may not be loaded when this popup closes.
		if (mainMenu.instance != null) {
			mainMenu.instance.lagiPopUpScene = false;
		}
		instance = null;
	}
}
