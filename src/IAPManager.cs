/*
 * Runs Google in-app billing for a fixed list of six product ids. Start subscribes handlers to the
 * static GoogleIABManager events and initialises GoogleIAB; OnDestroy removes the same handlers
 * and unbinds the service. Billing support triggers an inventory query, and only a successful
 * query sets canBuyItems, which buyItem needs before it starts a purchase. A successful purchase
 * goes to SmartFoxManager.VerifiedGoogleIAB1 and a successful consume to VerifiedGoogleIAB2, while
 * purchase and consume failures only log.
 */
using UnityEngine;
using System.Collections.Generic;

public class IAPManager : MonoBehaviour {

	/// <summary>
	/// Awake sets this before any Start runs. If several IAPManager objects exist, the last to wake
	/// wins.
	/// </summary>
	public static IAPManager instance;
	
	private string[] productId = {"crystalbanana.10","crystalbanana.115","crystalbanana.240","crystalbanana.375",
						"crystalbanana.60","crystalbanana.650"
	};

	/// <summary>
	/// Stays false until an inventory query succeeds, unless it is set elsewhere. An
	/// unsupported-billing or failed-query result clears it again.
	/// </summary>
	public bool canBuyItems;
	
	
	void Awake ()
	{
		 instance = this;
	}
	
	
	//Start is called before the first frame update
	
	void Start () 
	{
		GoogleIABManager.billingSupportedEvent += billingSupportedEvent;
		GoogleIABManager.billingNotSupportedEvent += billingNotSupportedEvent;
		GoogleIABManager.queryInventorySucceededEvent += queryInventorySucceededEvent;
		GoogleIABManager.queryInventoryFailedEvent += queryInventoryFailedEvent;
		GoogleIABManager.purchaseSucceededEvent += purchaseSucceededEvent;
		GoogleIABManager.purchaseFailedEvent += purchaseFailedEvent;
		GoogleIABManager.consumePurchaseSucceededEvent += consumePurchaseSucceededEvent;
		GoogleIABManager.consumePurchaseFailedEvent += consumePurchaseFailedEvent;
		
		
		string value = "ÇÄÔÄÁÌÔÈÒ®·ä¼âçëìÂýÂñÕÊÄÃ®ËÎÃòéÜïÕñÊëýÃüöæªÿîÌÖªß²ò·òßÖß®ÈãÝîÎóâÌÂÂÔµßàÕ³êéÃ¼ñÆ÷ÐòÆàîõôãõ÷ñëë¶ÇîêÎéîÁ×ÿÐÖËíÌÀôÏÑóßÜèàñÍÇàüòÿÏÔá²²Ê°±ÂÕ®Æ×ÓôóëëßÐÈ²¼ÁÖðéæèàîÑÐÁÓôÎÏ¶¶ÜèÒîÖõèÝ¶××üçìá°àäÜëðç¼²îâàìýÓáñÔ½ÇÎõÔÏâèíÊÊ°ÑÒðÖ×îãÊì±æõ²ÍÕëóî®ôâÏüýÔÜÎàó³àãéÊöÊ±àêðÊêÉÔªÍ¼òÐßÁâÓª¼ÄñçÆëÃ÷ÆæÇÂ¼Çæ±ðÐ¶ÁâÑÒËòîÝ±òöççªàÑÜªÓæîÏÂÑÝÖßüâÜÁàñÜÈààË·Âñ×ÓÎÈöÖ·Ñªæ®ÄËâÔáÒÇôñßáâÀöÄÀÔÄÆÎâÆÇÌÌÈÄ½ÔÄÆÊÄÄÃÀÔÄÇµò¼ÂìîíôîâÇËÄïÌÇÌÌÈ";
		// The handlers are subscribed above before init, so the billing-support result has a
		// handler waiting.
		GoogleIAB.init(ReturnKey(value));
	}

	public void buyItem(string id)
	{
		if(canBuyItems && ContainsId(id))
		{
			// The payload joins userId, loginId and the product id with colons. For ids 12 and 34
			// buying crystalbanana.10, it is "12:34:crystalbanana.10".
			GoogleIAB.purchaseProduct(id,LocalData1ToSky.instance.userId+":"+LocalData1ToSky.instance.loginId+":"+id);
		}
		else
		{
			Debug.Log("Can't Buy Crystal Banana, no iap supported or wrong id");
		}
	}


	/// <summary>
	/// Builds the output from the last character to the first and XORs each one with 133, so
	/// output[0] comes from input[n-1]. An empty input gives an empty string.
	/// </summary>
	string ReturnKey(string tempKey)
	{
		int strLength  = tempKey.Length ;
		int count = 0;
		char[] inputT =tempKey.ToCharArray();
		char[] outputT= new char[strLength];
		for( int i= (strLength-1); i >= 0; i--)
		{
			outputT[count]= (char)(inputT[i] ^ 133);
			count++;
		}
		string output =new string(outputT) ;
		return output;
	}
	
	
	/// <summary>
	/// Uses an exact, case-sensitive match against productId. A null id equals no item, so the
	/// result is false.
	/// </summary>
	private bool ContainsId(string id)
	{
		bool contains = false;
		foreach(string item in productId)
		{
			if(item.Equals(id))
			{
				contains = true;
				break;
			}
		}
		return contains;
	}
	
	/// <summary>
	/// Unlike buyItem, this does not check canBuyItems. An id outside productId is ignored without
	/// a log.
	/// </summary>
	public void ConsumeProduct(string id)
	{
		if(ContainsId(id))
		{
			GoogleIAB.consumeProduct(id);
		}
	}
	
	/// <summary>
	/// Removing the handlers keeps the static events from holding this destroyed object.
	/// </summary>
	void OnDestroy()
	{
		GoogleIABManager.billingSupportedEvent -= billingSupportedEvent;
		GoogleIABManager.billingNotSupportedEvent -= billingNotSupportedEvent;
		GoogleIABManager.queryInventorySucceededEvent -= queryInventorySucceededEvent;
		GoogleIABManager.queryInventoryFailedEvent -= queryInventoryFailedEvent;
		GoogleIABManager.purchaseSucceededEvent -= purchaseSucceededEvent;
		GoogleIABManager.purchaseFailedEvent -= purchaseFailedEvent;
		GoogleIABManager.consumePurchaseSucceededEvent -= consumePurchaseSucceededEvent;
		GoogleIABManager.consumePurchaseFailedEvent -= consumePurchaseFailedEvent;
		
		GoogleIAB.unbindService();
		
	}
	//================================
	//Billing Method Handler
	
	private void billingSupportedEvent()
	{
		GoogleIAB.queryInventory(productId);
	}
	
	private void billingNotSupportedEvent(string error)
	{
		canBuyItems = false;
		Debug.Log( "Google IAB Failed : " + error );
	}
	
	private void queryInventorySucceededEvent(List<GooglePurchase> purchases, List<GoogleSkuInfo> skus)
	{
		canBuyItems = true;
	}
	
	private void queryInventoryFailedEvent(string error)
	{
		canBuyItems = false;
		Debug.Log("Google IAB Failed : " + error );
	}
	
	private void purchaseSucceededEvent(GooglePurchase purchase)
	{
		SmartFoxManager.instance.VerifiedGoogleIAB1(purchase.orderId,purchase.productId,purchase.purchaseTime,purchase.developerPayload);
	}
	
	private void purchaseFailedEvent(string error)
	{
		Debug.Log("Google IAB Failed : " + error );
	}
	
	private void consumePurchaseSucceededEvent(GooglePurchase purchase)
	{
		SmartFoxManager.instance.VerifiedGoogleIAB2(purchase.orderId);
	}
	
	private void consumePurchaseFailedEvent(string error)
	{
		Debug.Log("Google IAB Failed : " + error );
	}
}
