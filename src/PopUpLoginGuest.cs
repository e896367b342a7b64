/*
 * Asks the player to confirm a guest login, which uses TitleScreenUI when it is present.
 */
using UnityEngine;

public class PopUpLoginGuest : MonoBehaviour {
	
	public UILabel txKet;
	public BoxCollider btYes, btNo;

	// Use this for initialization
	void Start () {
		UIEventListener.Get(btYes.gameObject).onClick+=ConfirmYes;
		UIEventListener.Get(btNo.gameObject).onClick+=ConfirmNo;
		
		txKet.text= "Guest data will be reset from time to time.\nAre you sure want to continue?";
	}
	
	void ConfirmNo(GameObject go)
	{
		Destroy(gameObject);
		Resources.UnloadUnusedAssets();
	}
	
	void ConfirmYes(GameObject go)
	{
		// Disabling Yes blocks a second login call before the popup is gone.
		btYes.enabled = false;
		
		if(TitleScreenUI.instance!=null)
		{
			TitleScreenUI.instance.GuestLogin();
		}
		ConfirmNo(btNo.gameObject);
	}
}
