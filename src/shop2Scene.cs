/*
 * Runs a shop with four sliding panels and 18 buy buttons. Start fills the amount and price
 * tables, sets the labels and wires the buttons, and it can open a panel requested through
 * GlobalDefine. A purchase runs in order: ClickToBuy stores the index and opens a confirm or
 * not-enough-funds popup, and then ConfimYesPopUp sends the stored index to the server. The back
 * button either removes this shop from on top of another scene, returns to a stored scene, or
 * loads the main menu.
 */
using UnityEngine;
using Sfs2X.Entities.Data;
using Sfs2X.Requests;

public class shop2Scene : MonoBehaviour {

	public static shop2Scene instance;
	
	public GameObject btBack;
	
	private int currentPanel;
	/// <summary>
	/// Reused as a loop bound both in Start and in the panel methods.
	/// </summary>
	private int lengthLoop;
	/// <summary>
	/// Kept between ClickToBuy and ConfimYesPopUp, so the confirm sends whichever item was clicked
	/// last.
	/// </summary>
	private int idxBtBuy;

	public GameObject spGlow;
	
	public GameObject parentDestroy;
	public Camera myCamera;

	public BoxCollider[] btClick = new BoxCollider[4];
	public TweenPosition[] parentPanel = new TweenPosition[4];
	
	private int[] sumItem = new int[18];
	private float[] costItem = new float[18];
	
	public GameObject[] btBuy = new GameObject[18];
	public UILabel[] txCostItem = new UILabel[18];
	public UILabel[] txSumItem = new UILabel[18];
	
	private void Awake(){
		instance = this;
	}
	
	// Use this for initialization
	void Start () {
		
		UIEventListener.Get (btBack).onClick += backToMainMenu;
		
		// Removes the CreateRoomBackDown component so that only this script's handler reacts to
		// the back button.
		Destroy(btBack.GetComponent<CreateRoomBackDown>());
		
		
		
		// Items 0 to 5 give bananas and items 6 to 11 give coins; both groups are priced in
		// crystalBanana. Items 12 to 17 have prices in dollars.
		sumItem [0] = 5;
		costItem [0] = 5;
		
		sumItem [1] = 11;
		costItem [1] = 10;
		
		sumItem [2] = 24;
		costItem [2] = 20;
		
		sumItem [3] = 65;
		costItem [3] = 50;
		
		sumItem [4] = 112;
		costItem [4] = 80;
		
		sumItem [5] = 375;
		costItem [5] = 250;
		
		
		
		
		
		sumItem [6] = 5000;
		costItem [6] = 5;
		
		sumItem [7] = 11000;
		costItem [7] = 10;
		
		sumItem [8] = 23000;
		costItem [8] = 20;
		
		sumItem [9] = 60000;
		costItem [9] = 50;
		
		sumItem [10] = 125000;
		costItem [10] = 100;
		
		sumItem [11] = 195000;
		costItem [11] = 150;
		
		
		
		
		sumItem [12] = 10;
		costItem [12] = 0.99f;
		
		sumItem [13] = 60;
		costItem [13] = 4.99f;
		
		sumItem [14] = 115;
		costItem [14] = 9.99f;
		
		sumItem [15] = 240;
		costItem [15] = 19.99f;
		
		sumItem [16] = 375;
		costItem [16] = 29.99f;
		
		sumItem [17] = 650;
		costItem [17] = 49.99f;
		
		
		lengthLoop = btBuy.Length;
		
		int loopButton = btClick.Length;
		
		// The panel buttons are wired inside the same loop over the buy buttons, so this relies on
		// btBuy having at least as many entries as btClick.
		for (int i = 0; i < lengthLoop; i++) {
		
			UIEventListener.Get (btBuy [i]).onClick += ClickToBuy;
		
			
			// Prices for items 0 to 11 are whole numbers and are cast to long for formatting;
			// items 12 to 17 are shown with a "$ " prefix.
			if(i < 12)
				txCostItem [i].text = facebookHelper.instance.FormatNominal ((long)costItem [i]);
			else
				txCostItem [i].text = "$ " + costItem [i];
		
			txSumItem [i].text = facebookHelper.instance.FormatNominal ((long)sumItem [i]);
			
			if(i < loopButton){
				UIEventListener.Get (btClick [i].gameObject).onClick += ClickButtonPanel;
			}
		
		}
		
		// Set before the check below so that ClickButtonPanel slides away from panel 0.
		currentPanel = 0;
		
		if (GlobalDefine.Instance.PANEL_SHOP2SCENE >= 0) {
			ClickButtonPanel(btClick[GlobalDefine.Instance.PANEL_SHOP2SCENE].gameObject);
			// Set to a negative value so the requested panel opens only once.
			GlobalDefine.Instance.PANEL_SHOP2SCENE = -5;
		}
		
		// When this shop is opened on top of another scene, its content is moved forward and its
		// camera drawn above the other scene; the back button then destroys parentDestroy instead
		// of loading a scene.
		if (!string.IsNullOrEmpty (GlobalDefine.Instance.NEED_TO_BACK_HERE)) {
			parentDestroy.transform.localPosition = new Vector3(0,0,-2);
			myCamera.depth = 2;
		}
		
		
		
	}
	

	public void BringInThisPanel(int panelKe){
		ClickButtonPanel(btClick[panelKe].gameObject);
	}
	
	/// <summary>
	/// The panel index comes from the button name after "bt_panel_"; if it does not parse, the
	/// index is 0. All panel buttons stay disabled until FinishTransfrom runs, so no second slide
	/// can start during the 0.3 s tween. A higher index enters from x = 500 while the old panel
	/// leaves to -500; a lower index does the reverse. For example, going from 0 to 2 places panel
	/// 2 at 500 and slides panel 0 to -500.
	/// </summary>
	void ClickButtonPanel(GameObject go){
		string stringButton = go.name.Replace("bt_panel_", string.Empty);
		int panelKe = 0;
		int.TryParse(stringButton, out panelKe);
		
		if (panelKe == currentPanel)
			return;
		
		spGlow.transform.localPosition = go.transform.localPosition;
		
		lengthLoop = btClick.Length;
		for(int i = 0; i < lengthLoop; i++){
			btClick[i].enabled = false;
		}
		
		if (panelKe > currentPanel) {
			
			parentPanel[panelKe].transform.localPosition = new Vector3(500, parentPanel[panelKe].transform.localPosition.y, parentPanel[panelKe].transform.localPosition.z);

			TweenPosition.Begin(parentPanel[currentPanel].gameObject, 0.3f, new Vector3(-500, parentPanel[currentPanel].transform.localPosition.y, parentPanel[currentPanel].transform.localPosition.z));
			parentPanel [currentPanel].onFinished = FinishTransfrom;

			TweenPosition.Begin(parentPanel[panelKe].gameObject, 0.3f, new Vector3(0, parentPanel[panelKe].transform.localPosition.y, parentPanel[panelKe].transform.localPosition.z)).method = UITweener.Method.EaseIn;

		} else {

			parentPanel[panelKe].transform.localPosition = new Vector3(-500, parentPanel[panelKe].transform.localPosition.y, parentPanel[panelKe].transform.localPosition.z);
			
			TweenPosition.Begin(parentPanel[currentPanel].gameObject, 0.3f, new Vector3(500, parentPanel[currentPanel].transform.localPosition.y, parentPanel[currentPanel].transform.localPosition.z));
			parentPanel [currentPanel].onFinished = FinishTransfrom;

			TweenPosition.Begin(parentPanel[panelKe].gameObject, 0.3f, new Vector3(0, parentPanel[panelKe].transform.localPosition.y, parentPanel[panelKe].transform.localPosition.z)).method = UITweener.Method.EaseIn;

		}
		
		currentPanel = panelKe;
		
		
	}
	
	/// <summary>
	/// Called when the outgoing panel's tween ends, and re-enables every panel button.
	/// </summary>
	void FinishTransfrom(UITweener tweener){
		
		lengthLoop = btClick.Length;
		for(int i = 0; i < lengthLoop; i++){
			btClick[i].enabled = true;
		}
		
	}
	
	
	/// <summary>
	/// The index comes from the button name after "bt_Buy". For items 0 to 11, the crystalBanana
	/// balance is checked against the price: with enough, a popup reads "Buy " plus the formatted
	/// amount plus " Bananas?" or " Coins?"; otherwise PANEL_SHOP2SCENE is set to 2 so that panel
	/// opens on the next Start, and the more-coin popup is shown.
	/// </summary>
	void ClickToBuy(GameObject go){
		
		string idBtBuy = go.name.Replace ("bt_Buy", string.Empty);
		idxBtBuy = 0;
		int.TryParse (idBtBuy, out idxBtBuy);
		
		if (idxBtBuy < 12) {
			if (LocalData1ToSky.instance.userData ["crystalBanana"] >= costItem [idxBtBuy]) {
				
				GlobalDefine.Instance.POP_UP_CONFIRM_BUY_STRING = "Buy " + facebookHelper.instance.FormatNominal (sumItem [idxBtBuy]);
				if (idxBtBuy <= 5) {
					GlobalDefine.Instance.POP_UP_CONFIRM_BUY_STRING += " Bananas?";
				} else {
					GlobalDefine.Instance.POP_UP_CONFIRM_BUY_STRING += " Coins?";
				}
				
				Application.LoadLevelAdditive ("PopUpConfirmBuy");
				
			} else {
				
				GlobalDefine.Instance.PANEL_SHOP2SCENE = 2;
				
				Application.LoadLevelAdditive ("PopUpMoreCoin");
				
				
			}
		
		} else if (idxBtBuy >= 12 && idxBtBuy < 18) {
			
		}
		
	}
	
	/// <summary>
	/// Sends the stored index plus 30, so item 7 is sent as 37, together with a fixed -5.
	/// </summary>
	public void ConfimYesPopUp(){
		
		SFSObject sfsob = new SFSObject ();
		sfsob.PutUtfString ("1", "450");
		sfsob.PutInt ("451", idxBtBuy + 30);
		sfsob.PutInt("638", -5);
		SmartFoxManager.instance.smartFox.Send (new ExtensionRequest ("1", sfsob));
	}
	
	/// <summary>
	/// If the shop is on top of another scene, it tears down shopScene if one is present, clears
	/// the flag and destroys its own content. Otherwise it loads the stored scene name and clears
	/// it, or loads the main menu if no name is stored.
	/// </summary>
	void backToMainMenu(GameObject go){
		
		
		if (!string.IsNullOrEmpty (GlobalDefine.Instance.NEED_TO_BACK_HERE)) {
			if(shopScene.instance != null){
				shopScene.instance.DestroyShopScene ();
			}
			GlobalDefine.Instance.NEED_TO_BACK_HERE = string.Empty;
			Destroy (parentDestroy);
			Resources.UnloadUnusedAssets();
		}else if (!string.IsNullOrEmpty (GlobalDefine.Instance.LAST_SCENE_SHOP2SCENE)) {
			Application.LoadLevel (GlobalDefine.Instance.LAST_SCENE_SHOP2SCENE);
			GlobalDefine.Instance.LAST_SCENE_SHOP2SCENE = string.Empty;
		}else{
			Application.LoadLevel ("mainMenu");
		}
	}
	
	void OnDestroy(){
		instance = null;
	}
}
