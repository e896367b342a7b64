/*
 * Shows the new monkey image from local data, calls UpdateViewNewMonkey on SmartFoxManager, and
 * offers OK or a move to the shop scene.
 */
using UnityEngine;

public class newMonkeyUI : MonoBehaviour {
	public GameObject btnOk;
	public GameObject btnShop;
	public UITexture info;
	// Use this for initialization
	void Start () {
		UIEventListener.Get (btnOk).onClick += OkDown;
		UIEventListener.Get (btnShop).onClick += ShopDown;
		// Without stored info, the texture already set on the object stays.
		if(LocalData1ToSky.instance.newMonkeyInfo!=null)
		{
			info.mainTexture = LocalData1ToSky.instance.newMonkeyInfo;
		}
		SmartFoxManager.instance.UpdateViewNewMonkey();
	}
	
	void OkDown(GameObject go)
	{
		Destroy(gameObject);
	}
	
	void ShopDown(GameObject go)
	{
		GlobalDefine.Instance.LAST_SCENE = "mainMenu";
		Application.LoadLevel("shopScene");
	}
}
