/*
 * Tells the player they lack a currency and offers to open the shop.
 */
using UnityEngine;

public class PopUpMoreCoin : MonoBehaviour {
	
	public UILabel txKet;
	public BoxCollider btYes, btNo;

	// Use this for initialization
	void Start () {
		string TempText= string.Empty;
		// Values 0, 1 and 2 pick banana, coin or crystal banana. Any other value leaves the word
		// empty.
		switch(GlobalDefine.Instance.PANEL_SHOP2SCENE)
		{
		case 0: TempText= "banana"; break;
		case 1: TempText= "coin"; break;
		case 2: TempText= "crystal banana"; break;
		}
		txKet.text= "Not enough "+TempText+".\nBuy more "+TempText+"?";
		UIEventListener.Get(btYes.gameObject).onClick+=BuyMoreCoin;
		UIEventListener.Get(btNo.gameObject).onClick+=ClosePopUp;
	}
	
	void ClosePopUp(GameObject go)
	{
		GlobalDefine.Instance.PANEL_SHOP2SCENE = -5;
		Destroy(gameObject);
		Resources.UnloadUnusedAssets();
	}
	
	void BuyMoreCoin(GameObject go)
	{
		// A non-empty NEED_TO_BACK_HERE adds the shop on top of the current scene after removing
		// any open shop. Otherwise the current scene name is stored in LAST_SCENE_SHOP2SCENE and
		// the shop replaces the scene.
		if(!string.IsNullOrEmpty(GlobalDefine.Instance.NEED_TO_BACK_HERE)){
		
		if(shopScene.instance!=null){
			shopScene.instance.DestroyShopScene();
		}
		
		Destroy(gameObject);
		Resources.UnloadUnusedAssets();
		
		Application.LoadLevelAdditive("shop2Scene");
		
		}else
		{			
			GlobalDefine.Instance.LAST_SCENE_SHOP2SCENE= Application.loadedLevelName;
			Application.LoadLevel("shop2Scene");
			Destroy(gameObject);
			Resources.UnloadUnusedAssets();
		}
	}
}
