/*
 * Shows the outcome at the front of LocalData1ToSky.instance.GotTypeMonkeyCard: a positive entry
 * displays the won card and any other value shows a failure message. From there the player can
 * close, share a won card or buy again. Both buying again and closing go through DestroyThis,
 * which drops the front entry of GotTypeMonkeyCard and showOnceMonkeyCard and destroys
 * parentDestroy.
 */
using UnityEngine;
using Sfs2X.Entities.Data;
using Sfs2X.Requests;

public class PopUpBuyMonkeyCard : MonoBehaviour
{
	public static PopUpBuyMonkeyCard instance;

	public GameObject btOk,btShare, btBuyAgain;
	public GameObject parentDestroy;
	
	GameObject monkeyCard;
    public UILabel txLabelKet;
	
	public GameObject bigCardPrefab;
	
	void Awake()
	{
		instance = this;
	}

	// Use this for initialization
	void Start () 
	{
		fillBoard();
		
		UIEventListener.Get(btOk).onClick += DestroyThis;
		UIEventListener.Get(btShare).onClick += ShareThisMonkeyCard;
		UIEventListener.Get(btBuyAgain).onClick += BuyMonkeyCardAgain;
	}	
	
	void fillBoard()
	{
		if(monkeyCard != null) Destroy(monkeyCard);
		
		if(LocalData1ToSky.instance.GotTypeMonkeyCard[0] > 0)
		{
			// Entries are 1-based: a value of 3 instantiates collections[2] of the big card
			// prefab, placed at local z -1 under this object at unit scale.
			GameObject cardPrefab = bigCardPrefab.GetComponent<CardCollections>().collections[LocalData1ToSky.instance.GotTypeMonkeyCard[0]-1];
			monkeyCard = Instantiate(cardPrefab, Vector3.zero, Quaternion.Euler(Vector3.zero)) as GameObject;
	        monkeyCard.transform.parent = transform;
	        monkeyCard.transform.localPosition = new Vector3(0f,0f,-1f);
	        monkeyCard.transform.localScale = new Vector3(1f,1f,1f);
	        
	        txLabelKet.text = "You got new monkey card !!";
		}
		else
		{
	        txLabelKet.text = "You failed combine monkey card!!";
		}
	}
	
	void ShareThisMonkeyCard(GameObject go)
	{
		// Does nothing for a failed combine or a guest user.
		if(LocalData1ToSky.instance.GotTypeMonkeyCard[0] > 0 && LocalData1ToSky.instance.isGuest == false)
		{
			facebookHelper.instance.shareMonkeyCardRequest();
		}
	}
	
	void BuyMonkeyCardAgain(GameObject go)
    {
        long price = 0;
        string typePay = string.Empty;

        // LAST_SHOP_ITEM_INDEX 0 costs 15000 coin and 1 costs 30 crystalBanana.
        switch (GlobalDefine.Instance.LAST_SHOP_ITEM_INDEX)
        {
            case 0:
                price = 15000;
                typePay = "coin";
                break;
            case 1:
                price = 30;
                typePay = "crystalBanana";
                break;
        }

        // With enough balance, the buy request goes to the server as an extension request.
        // Otherwise the matching shop panel index is stored and PopUpMoreCoin opens additively,
        // with shopScene recorded as the last scene.
        if(LocalData1ToSky.instance.userData[typePay] >= price)
        {
		SFSObject data;

			data = new SFSObject();
			data.PutUtfString("1","450");
		    data.PutInt("451", GlobalDefine.Instance.LAST_SHOP_ITEM_INDEX);
		    data.PutInt("638", -5);
		
			SmartFoxManager.instance.smartFox.Send(new ExtensionRequest("1", data));
		}
		else
		{
	        switch(typePay)
	        {
	            case "banana" :
	                GlobalDefine.Instance.PANEL_SHOP2SCENE = 0;
	                break;
	            case "coin" :
	                GlobalDefine.Instance.PANEL_SHOP2SCENE = 1;
	                break;
				case "crystalBanana" :
	                GlobalDefine.Instance.PANEL_SHOP2SCENE = 2;
	                break;
	        }

	        GlobalDefine.Instance.LAST_SCENE_SHOP2SCENE = "shopScene";
	        Application.LoadLevelAdditive("PopUpMoreCoin");
		}
        // Runs in both branches, so the current result is consumed and the popup closes whether or
        // not the purchase was sent.
        DestroyThis(btOk);
	}
	
	void DestroyThis(GameObject go)
	{
		// Both lists are trimmed together so their index 0 entries stay paired for the next popup.
		LocalData1ToSky.instance.GotTypeMonkeyCard.RemoveAt(0);
        LocalData1ToSky.instance.showOnceMonkeyCard.RemoveAt(0);
		
        Destroy(parentDestroy);
		Resources.UnloadUnusedAssets();
	}

	void OnDestroy()
	{
		instance = null;
	}
}
