/*
 * Facebook login popup whose layout depends on GlobalDefine.Instance.WARNING_LOGOUT_FIRST. When
 * the flag is set, it shows a long log-out-first warning and a log out button. Otherwise it shows
 * a login invitation and the Facebook login button. Closing it, either directly or by starting a
 * login, destroys parentDestroy.
 */
using UnityEngine;

public class PopUpLoginFB : MonoBehaviour {

	public static PopUpLoginFB instance;
	public GameObject btClose, parentDestroy;
	public BoxCollider btLoginFB, btLogOut;
	public UILabel txWarning;
	
	void Awake()
	{
		instance= this;
	}
	
	// Use this for initialization
	void Start () {
		UIEventListener.Get(btClose).onClick+=DestroyThis;
		UIEventListener.Get(btLoginFB.gameObject).onClick+=LoginFB;
		UIEventListener.Get(btLogOut.gameObject).onClick+=LogOut;
		
		ArrangeWarning();
	}
	
	/// <summary>
	/// Public, so it can be called again to refresh the layout.
	/// </summary>
	public void ArrangeWarning()
	{
		if(GlobalDefine.Instance.WARNING_LOGOUT_FIRST)
		{
			txWarning.text="Your facebook account already registered for this game. You cannot change this guest account to facebook account. Log out first then login again with your facebook account.";
			// The long warning text uses a scale of 24 instead of 32.
			txWarning.transform.localScale= new Vector3(24,24,1);
			btLoginFB.gameObject.SetActive(false);
			btLogOut.gameObject.SetActive(true);
			// The flag is cleared after it is shown, so the next call shows the login layout.
			GlobalDefine.Instance.WARNING_LOGOUT_FIRST=false;
		}else
		{
			txWarning.text="Log in with facebook account to invite your friends :D";
			txWarning.transform.localScale= new Vector3(32,32,1);
			btLogOut.gameObject.SetActive(false);
			btLoginFB.gameObject.SetActive(true);
		}
	}
	
	void LogOut(GameObject go)
	{
		btLogOut.enabled = false;
		if(!LocalData1ToSky.instance.isGuest)
		{
			// Facebook logout runs only for non-guest users. The SmartFox logout is always sent.
			facebookHelper.instance.logoutFacebook();
		}
		SmartFoxManager.instance.smartFox.Send( new Sfs2X.Requests.LogoutRequest());
	}
	
	void LoginFB(GameObject go)
	{
		btLoginFB.enabled =false;
		// PopupRelogin is added first, and then this popup closes.
		Application.LoadLevelAdditive("PopupRelogin");
		DestroyThis(btClose);
	}
	
	void DestroyThis(GameObject go)
	{
		Destroy(parentDestroy);
		Resources.UnloadUnusedAssets();
	}
	
	public void UnloadThisPopUp()
	{
		DestroyThis(btClose);
	}
	
	void OnDestroy()
	{
		if(mainMenu.instance!=null)
		{
		mainMenu.instance.lagiPopUpScene=false;
		}
		instance= null;
	}
	
}
