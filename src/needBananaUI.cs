/*
 * Popup offering ways to get bananas: close, invite friends, request bananas or open the shop.
 * Each handler destroys the popup, and the last three first load another scene additively.
 */
using UnityEngine;

public class needBananaUI : MonoBehaviour {
	public GameObject btnClose;
	public GameObject btnInvite;
	public GameObject btnRequest;
	public GameObject btnShop;

	// Use this for initialization
	void Start () {
		UIEventListener.Get (btnClose).onClick += CloseDown;
		// Guests get the invite and request buttons greyed out with OFF sprites and no click
		// handlers; the shop button stays open to everyone.
		if(LocalData1ToSky.instance.isGuest)
		{
			btnInvite.collider.enabled = false;
			btnRequest.collider.enabled = false;
			btnInvite.GetComponentInChildren<UISprite>().spriteName = "btn_inviteFriendB_OFF";
			btnRequest.GetComponentInChildren<UISprite>().spriteName = "btn_requestBananaB_OFF";
		}
		else
		{
			UIEventListener.Get (btnInvite).onClick += InviteDown;
			UIEventListener.Get (btnRequest).onClick += RequestDown;
		}
		UIEventListener.Get (btnShop).onClick += ShopDown;

	}
	
	void CloseDown(GameObject go)
	{
		Destroy(gameObject);
	}

	void InviteDown(GameObject go)
	{
		Application.LoadLevelAdditive("inviteFriendScene");
		Destroy(gameObject);
	}

	void RequestDown(GameObject go)
	{
		Application.LoadLevelAdditive("requestScene");
		Destroy(gameObject);
	}
	
	void ShopDown(GameObject go)
	{
		// Sets two shared values before loading the shop over this scene.
		GlobalDefine.Instance.PANEL_SHOP2SCENE = 0;
		GlobalDefine.Instance.NEED_TO_BACK_HERE = "needBanana";
		Application.LoadLevelAdditive("shop2Scene");
		Destroy(gameObject);
	}
}
