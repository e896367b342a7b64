/*
 * Runs a paged in-game shop screen built on NGUI widgets, where 22 items are spread over panels
 * that slide in and out and a selection highlight plus description follow the chosen item. Start
 * wires click and drag handlers, fills the price and currency tables and their labels, and selects
 * item 0. It then honours a requested starting panel and a requested item jump from shared game
 * state. Selecting an already selected item, or jumping to an item, starts the buy flow, which
 * loads a popup scene additively. ConfimYesPopUp sends the final purchase request to the server.
 */
using UnityEngine;
using Sfs2X.Requests;
using Sfs2X.Util;
using Sfs2X.Entities.Data;
using System.Collections.Generic;

public class shopScene : MonoBehaviour 
{
	/// <summary>
	/// Set in Awake and cleared in OnDestroy, so it is null whenever no shop scene object is alive.
	/// </summary>
	public static shopScene instance;

	public GameObject btBack;
    public BoxCollider btNext;
    public BoxCollider btPrev;
    /// <summary>
    /// Index into parentTween of the panel currently on screen; it also drives the page label and
    /// which item FinishTransfrom selects.
    /// </summary>
    private	int currentShowParentItem = 0;
    /// <summary>
    /// One tween per panel; the panel count here sets the wrap-around bounds for paging and the
    /// total shown in txPage.
    /// </summary>
    public TweenPosition[] parentTween;
    public BoxCollider[] boxParent;
    public GameObject[] content;
    /// <summary>
    /// Highlight sprites indexed like content; a highlight is hidden by setting its alpha to 0
    /// rather than by deactivating it.
    /// </summary>
    public UISprite[] spChoosen;
    public UILabel[] txPrice;
    /// <summary>
    /// Parallel to typePay: for each item index, priceItem holds the amount and typePay holds the
    /// userData key that is charged.
    /// </summary>
    int[] priceItem = new int[22];
    string[] typePay = new string[22];
    /// <summary>
    /// Index of the selected item, or negative when nothing is selected yet; Start also reuses it
    /// briefly as a loop bound.
    /// </summary>
    public int currentChoose;

    /// <summary>
    /// Public so other code can change it; in this class it starts at 0 and is set to -5 whenever
    /// item 0 or 1 enters the buy flow.
    /// </summary>
    public int currentChooseDay = 0;
    public UILabel txKetItem;

    public BoxCollider btBuy;
    public My2dAnimasi animBuy;
    public GameObject parentDestroy;
    public Camera myCamera;

    public UILabel txPage;

    static Dictionary<string,int> cp;

    bool circular = true;
    
    void Awake()
    {
        instance = this;
    }
	// Use this for initialization
	void Start () 
    {
        // The CreateRoomBackDown component is removed from the back button once backToMainMenu is
        // registered as its click handler.
        UIEventListener.Get(btBack).onClick += new UIEventListener.VoidDelegate(backToMainMenu);
        Destroy(btBack.GetComponent<CreateRoomBackDown>());

        UIEventListener.Get(btNext.gameObject).onClick += new UIEventListener.VoidDelegate(clickNextItem);
        UIEventListener.Get(btPrev.gameObject).onClick += new UIEventListener.VoidDelegate(clickPrevItem);
        
        UIEventListener.Get(btBuy.gameObject).onClick += new UIEventListener.VoidDelegate(clickBuyItem);

        currentChoose = boxParent.Length;
        for (int a = 0; a < currentChoose; a++)
        {
            // Panel backgrounds and the item tiles both forward drags to SwipePanelItem, so a
            // swipe works wherever it starts.
            UIEventListener.Get(boxParent[a].gameObject).onDrag += new UIEventListener.VectorDelegate(SwipePanelItem);
        }

        // spChoosen must have at least as many entries as content, because the same index is used
        // for both arrays.
        currentChoose = content.Length;
        for (int a = 0; a < currentChoose; a++)
        {
            UIEventListener.Get(content[a]).onClick += new UIEventListener.VoidDelegate(ClickToChooseItem);
            UIEventListener.Get(content[a]).onDrag += new UIEventListener.VectorDelegate(SwipePanelItem);
            spChoosen[a].color = new Color(1, 1, 1, 0);
        }

        // Item 0 costs 15000 in coin and item 1 costs 30 in crystalBanana. These two are the only
        // items clickBuyItem checks against the player's balance.
        priceItem[0] = 15000;
        priceItem[1] = 30;
        priceItem[2] = 10;
        priceItem[3] = 1000;
        priceItem[4] = 2;
        priceItem[5] = 800;
        priceItem[6] = 800;
        priceItem[7] = 800;
        priceItem[8] = 800;
        priceItem[9] = 800;
        priceItem[10] = 800;
        priceItem[11] = 800;
        priceItem[12] = 800;
        priceItem[13] = 800;
        priceItem[14] = 800;
        priceItem[15] = 800;
        priceItem[16] = 800;
        priceItem[17] = 800;
        priceItem[18] = 800;
        priceItem[19] = 800;
        priceItem[20] = 800;
        priceItem[21] = 800;

        typePay[0] = "coin";
        typePay[1] = "crystalBanana";
        typePay[2] = "banana";
        typePay[3] = "coin";
        typePay[4] = "crystalBanana";
        typePay[5] = "coin";
        // Indices 0 to 5 are set one by one above, and every remaining index pays in coin.
        for (int a = 6; a < typePay.Length; a++)
        {
            typePay[a] = "coin";
        }

        currentChoose = priceItem.Length;
        // txPrice needs at least 22 labels because this loop runs over every price.
        for (int a = 0; a < currentChoose; a++)
        {
            txPrice[a].text = facebookHelper.instance.FormatNominal(priceItem[a]);
        }

        // A negative value makes the first ClickToChooseItem skip clearing an old highlight. Since
        // -5 can never equal a parsed index, this first selection does not start a purchase.
        currentChoose = -5;
        ClickToChooseItem(content[0]);

        // A requested panel of 1 or more slides in at once. The request is then reset to -5 so the
        // next time the shop opens it does not page again.
        if (GlobalDefine.Instance.PANEL_SHOP_SCENE >= 1)
        {
            DismissCurrentPanelAndShowNextPanel(GlobalDefine.Instance.PANEL_SHOP_SCENE);
            GlobalDefine.Instance.PANEL_SHOP_SCENE = -5;
        }

        // When a return target is set, the shop root is moved to z -1 and its camera gets depth 1.
        // This draws the shop over the scene it was loaded on top of.
        if(!string.IsNullOrEmpty(GlobalDefine.Instance.NEED_TO_BACK_HERE))
        {
            parentDestroy.transform.localPosition = new Vector3(0, 0, -1);
            myCamera.depth = 1;
        }

        // currentShowParentItem was already updated by the panel jump above, so with 4 panels and
        // panel 2 requested this reads "3/4".
        txPage.text = (currentShowParentItem + 1).ToString() + "/" + parentTween.Length;

        // A value of -1 means no jump is pending. The int overload always calls clickBuyItem, so a
        // jump selects the item and starts the buy flow at once, and then the request is cleared.
        if (LocalData1ToSky.instance.shopJump != -1)
        {
            ClickToChooseItem(LocalData1ToSky.instance.shopJump);
            LocalData1ToSky.instance.shopJump = -1;
        }
	}

    /// <summary>
    /// A drag to the right pages back and a drag to the left pages forward. Both buttons are
    /// disabled while a slide runs, so the many drag events of one swipe start only one transition.
    /// </summary>
    void SwipePanelItem(GameObject go, Vector2 vec)
    {
        if (vec.x > 0)
        {
            if(btPrev.enabled)
                clickPrevItem(btPrev.gameObject);
        }
        else if (vec.x < 0)
        {
            if (btNext.enabled)
                clickNextItem(btNext.gameObject);
        }
    }
    /// <summary>
    /// Slides the current panel out to the right and brings the target in from the left, the same
    /// direction as clickPrevItem. It updates the index but not txPage, so the caller must refresh
    /// the label.
    /// </summary>
    void DismissCurrentPanelAndShowNextPanel(int showThisPanel)
    {
        btNext.enabled = false;
        btPrev.enabled = false;

        TweenPosition.Begin(parentTween[currentShowParentItem].gameObject, 0.2f, new Vector3(500, parentTween[currentShowParentItem].transform.localPosition.y, parentTween[currentShowParentItem].transform.localPosition.z));
        // Only the outgoing panel's tween gets the finish callback, so FinishTransfrom runs once
        // per transition and receives the panel that left.
        parentTween[currentShowParentItem].onFinished = FinishTransfrom;

        parentTween[showThisPanel].transform.localPosition = new Vector3(-500, parentTween[showThisPanel].transform.localPosition.y, parentTween[showThisPanel].transform.localPosition.z);
        TweenPosition.Begin(parentTween[showThisPanel].gameObject, 0.2f, new Vector3(0, parentTween[showThisPanel].transform.localPosition.y, parentTween[showThisPanel].transform.localPosition.z)).method = UITweener.Method.EaseIn;

        currentShowParentItem = showThisPanel;
    }

    /// <summary>
    /// With circular set, paging past the last panel wraps to 0. Otherwise the call does nothing at
    /// the end. The outgoing panel goes to x -500 and the incoming one starts at x 500, both over
    /// 0.2 seconds.
    /// </summary>
    void clickNextItem(GameObject go)
    {
        int nextPanelShow = currentShowParentItem + 1;
        bool isContinue = true;
        if (circular)
        {
            if (nextPanelShow >= parentTween.Length)
            {
                nextPanelShow = 0;
            }
        }
        else
        {
            if (nextPanelShow >= parentTween.Length)
            {
                isContinue = false;
            }
        }

        if (isContinue)
        {
            // Both buttons stay disabled until FinishTransfrom, which blocks a second transition
            // from starting while two panels are still moving.
            btNext.enabled = false;
            btPrev.enabled = false;

            TweenPosition.Begin(parentTween[currentShowParentItem].gameObject, 0.2f, new Vector3(-500, parentTween[currentShowParentItem].transform.localPosition.y, parentTween[currentShowParentItem].transform.localPosition.z));
            parentTween[currentShowParentItem].onFinished = FinishTransfrom;

            // The incoming panel is placed off screen first so the tween always starts from the
            // right side, whatever its last position was.
            parentTween[nextPanelShow].transform.localPosition = new Vector3(500, parentTween[nextPanelShow].transform.localPosition.y, parentTween[nextPanelShow].transform.localPosition.z);
            TweenPosition.Begin(parentTween[nextPanelShow].gameObject, 0.2f, new Vector3(0, parentTween[nextPanelShow].transform.localPosition.y, parentTween[nextPanelShow].transform.localPosition.z)).method = UITweener.Method.EaseIn;

            currentShowParentItem = nextPanelShow;
        }
    }
    /// <summary>
    /// Mirrors clickNextItem in the other direction: below 0 it wraps to the last panel, for
    /// example from 0 to parentTween.Length - 1. The outgoing panel exits to x 500 and the new one
    /// enters from x -500.
    /// </summary>
    void clickPrevItem(GameObject go)
    {
        int nextPanelShow = currentShowParentItem - 1;
        bool isContinue = true;
        if (circular)
        {
            if (nextPanelShow < 0)
            {
                nextPanelShow = parentTween.Length - 1;
            }
        }
        else
        {
            if (nextPanelShow < 0 )
            {
                isContinue = false;
            }
        }
        
        if (isContinue)
        {
            btNext.enabled = false;
            btPrev.enabled = false;

            TweenPosition.Begin(parentTween[currentShowParentItem].gameObject, 0.2f, new Vector3(500, parentTween[currentShowParentItem].transform.localPosition.y, parentTween[currentShowParentItem].transform.localPosition.z));
            parentTween[currentShowParentItem].onFinished = FinishTransfrom;

            parentTween[nextPanelShow].transform.localPosition = new Vector3(-500, parentTween[nextPanelShow].transform.localPosition.y, parentTween[nextPanelShow].transform.localPosition.z);
            TweenPosition.Begin(parentTween[nextPanelShow].gameObject, 0.2f, new Vector3(0, parentTween[nextPanelShow].transform.localPosition.y, parentTween[nextPanelShow].transform.localPosition.z)).method = UITweener.Method.EaseIn;

            currentShowParentItem = nextPanelShow;
        }
    }
    /// <summary>
    /// Runs when the outgoing panel's tween ends. It re-enables paging, parks that panel far off
    /// screen at x -5000, selects the new panel's first item and updates the page label.
    /// </summary>
    void FinishTransfrom(UITweener tweener)
    {
        btNext.enabled = true;
        btPrev.enabled = true;

        tweener.gameObject.transform.localPosition = new Vector3(-5000, tweener.gameObject.transform.localPosition.y, tweener.gameObject.transform.localPosition.z);

        // Panels are assumed to hold six items each in content order, so panel 2 selects
        // content[12]. If that item is already selected, ClickToChooseItem treats it as a second
        // click and starts the buy flow.
        int itemChoosen = currentShowParentItem * 6;
        ClickToChooseItem(content[itemChoosen]);

        txPage.text = (currentShowParentItem + 1).ToString() + "/" + parentTween.Length;
    }

    /// <summary>
    /// Click handler for item tiles. It takes the item index from the tile's name, moves the
    /// highlight, and updates the description and confirm text. Clicking the item that is already
    /// selected starts the purchase.
    /// </summary>
    private void ClickToChooseItem(GameObject go)
    {
        if (currentChoose >= 0)
            spChoosen[currentChoose].color = new Color(1, 1, 1, 0f);

        int itemLama = currentChoose;
        // Tiles are expected to be named "content" followed by their index, so "content7" gives
        // "7".
        string str = go.name.Replace("content", string.Empty);

        // If the remainder is not a number, TryParse sets currentChoose to 0, so item 0 becomes
        // selected.
        int.TryParse(str, out currentChoose);

        spChoosen[currentChoose].color = new Color(1, 1, 1, 1f);
        // The highlight is pushed to z -1 so it draws in front of its tile.
        spChoosen[currentChoose].transform.localPosition = new Vector3(0f, 0f, -1);

        // The confirm text is stored in shared state for the confirm popup. Any index outside 0 to
        // 21 blanks both texts.
        switch (currentChoose)
        {
            default:
                txKetItem.text = string.Empty;
                GlobalDefine.Instance.POP_UP_CONFIRM_BUY_STRING = string.Empty;
                break;
            case 0:
                txKetItem.text = "Monkey Card\n\nCollect new monkeys!";
                GlobalDefine.Instance.POP_UP_CONFIRM_BUY_STRING = "Buy Monkey Card?";
                break;
            case 1:
                txKetItem.text = "Super Monkey Card\n\nCollect super monkeys!";
                GlobalDefine.Instance.POP_UP_CONFIRM_BUY_STRING = "Buy Super Monkey Card?";
                break;
            case 2:
                txKetItem.text = "Coin Booster\n\nEarn more coins";
                GlobalDefine.Instance.POP_UP_CONFIRM_BUY_STRING = "Buy Coin Booster?";
                break;
            case 3:
                txKetItem.text = "Score Booster\n\nEarn more score";
                GlobalDefine.Instance.POP_UP_CONFIRM_BUY_STRING = "Buy Score Booster?";
                break;
            case 4:
                txKetItem.text = "Extra Socket\n\nUnlock the second monkey socket";
                GlobalDefine.Instance.POP_UP_CONFIRM_BUY_STRING = "Buy Extra Socket?";
                break;
            case 5:
                txKetItem.text = "Marker\n\nUse marking and find next number easier";
                GlobalDefine.Instance.POP_UP_CONFIRM_BUY_STRING = "Buy Marker?";
                break;
            case 6:
                txKetItem.text = "Black Skin";
                GlobalDefine.Instance.POP_UP_CONFIRM_BUY_STRING = "Buy Black Skin?";
                break;
            case 7:
                txKetItem.text = "Blue Skin";
                GlobalDefine.Instance.POP_UP_CONFIRM_BUY_STRING = "Buy Blue Skin?";
                break;
            case 8:
                txKetItem.text = "Green Skin";
                GlobalDefine.Instance.POP_UP_CONFIRM_BUY_STRING = "Buy Green Skin?";
                break;
            case 9:
                txKetItem.text = "Pink Skin";
                GlobalDefine.Instance.POP_UP_CONFIRM_BUY_STRING = "Buy Pink Skin?";
                break;
            case 10:
                txKetItem.text = "Beach Skin";
                GlobalDefine.Instance.POP_UP_CONFIRM_BUY_STRING = "Buy Beach Skin?";
                break;
            case 11:
                txKetItem.text = "Bubble Skin";
                GlobalDefine.Instance.POP_UP_CONFIRM_BUY_STRING = "Buy Bubble Skin?";
                break;
            case 12:
                txKetItem.text = "Burger Skin";
                GlobalDefine.Instance.POP_UP_CONFIRM_BUY_STRING = "Buy Burger Skin?";
                break;
            case 13:
                txKetItem.text = "Coffee Skin";
                GlobalDefine.Instance.POP_UP_CONFIRM_BUY_STRING = "Buy Coffee Skin?";
                break;
            case 14:
                txKetItem.text = "Fire Skin";
                GlobalDefine.Instance.POP_UP_CONFIRM_BUY_STRING = "Buy Fire Skin?";
                break;
            case 15:
                txKetItem.text = "Ice Cream Skin";
                GlobalDefine.Instance.POP_UP_CONFIRM_BUY_STRING = "Buy Ice Cream Skin?";
                break;
            case 16:
                txKetItem.text = "Jelly Skin";
                GlobalDefine.Instance.POP_UP_CONFIRM_BUY_STRING = "Buy Jelly Skin?";
                break;
            case 17:
                txKetItem.text = "Ocean Skin";
                GlobalDefine.Instance.POP_UP_CONFIRM_BUY_STRING = "Buy Ocean Skin?";
                break;
            case 18:
                txKetItem.text = "Pirate Skin";
                GlobalDefine.Instance.POP_UP_CONFIRM_BUY_STRING = "Buy Pirate Skin?";
                break;
            case 19:
                txKetItem.text = "Tosca Skin";
                GlobalDefine.Instance.POP_UP_CONFIRM_BUY_STRING = "Buy Tosca Skin?";
                break;
            case 20:
                txKetItem.text = "Heart Skin";
                GlobalDefine.Instance.POP_UP_CONFIRM_BUY_STRING = "Buy Heart Skin?";
                break;
            case 21:
                txKetItem.text = "Aqua Skin";
                GlobalDefine.Instance.POP_UP_CONFIRM_BUY_STRING = "Buy Aqua Skin?";
                break;
        }

        // A second click on the same tile means buy. A fresh selection only shows the description.
        if(itemLama == currentChoose)
        {
            clickBuyItem(btBuy.gameObject);
        }
    }

    /// <summary>
    /// Selects an item by index for code-driven jumps. It mirrors the GameObject overload, and the
    /// two switches must stay in step, but this one always calls clickBuyItem instead of waiting
    /// for a second click.
    /// </summary>
    private void ClickToChooseItem(int choose)
    {
        if(currentChoose >= 0 )
            spChoosen[currentChoose].color = new Color(1, 1, 1, 0f);

        int itemLama = currentChoose;
        // The index is not range-checked. It must be a valid spChoosen index or the next line
        // throws.
        currentChoose = choose;

        spChoosen[currentChoose].color = new Color(1, 1, 1, 1f);
        spChoosen[currentChoose].transform.localPosition = new Vector3(0f, 0f, -1);

        switch (currentChoose)
        {
            default:
                txKetItem.text = string.Empty;
                GlobalDefine.Instance.POP_UP_CONFIRM_BUY_STRING = string.Empty;
                break;
            case 0:
                txKetItem.text = "Monkey Card\n\nCollect new monkeys!";
                GlobalDefine.Instance.POP_UP_CONFIRM_BUY_STRING = "Buy Monkey Card?";
                break;
            case 1:
                txKetItem.text = "Super Monkey Card\n\nCollect super monkeys!";
                GlobalDefine.Instance.POP_UP_CONFIRM_BUY_STRING = "Buy Super Monkey Card?";
                break;
            case 2:
                txKetItem.text = "Coin Booster\n\nEarn more coins";
                GlobalDefine.Instance.POP_UP_CONFIRM_BUY_STRING = "Buy Coin Booster?";
                break;
            case 3:
                txKetItem.text = "Score Booster\n\nEarn more score";
                GlobalDefine.Instance.POP_UP_CONFIRM_BUY_STRING = "Buy Score Booster?";
                break;
            case 4:
                txKetItem.text = "Extra Socket\n\nUnlock the second monkey socket";
                GlobalDefine.Instance.POP_UP_CONFIRM_BUY_STRING = "Buy Extra Socket?";
                break;
            case 5:
                txKetItem.text = "Marker\n\nUse marking and find next number easier";
                GlobalDefine.Instance.POP_UP_CONFIRM_BUY_STRING = "Buy Marker?";
                break;
            case 6:
                txKetItem.text = "Black Skin";
                GlobalDefine.Instance.POP_UP_CONFIRM_BUY_STRING = "Buy Black Skin?";
                break;
            case 7:
                txKetItem.text = "Blue Skin";
                GlobalDefine.Instance.POP_UP_CONFIRM_BUY_STRING = "Buy Blue Skin?";
                break;
            case 8:
                txKetItem.text = "Green Skin";
                GlobalDefine.Instance.POP_UP_CONFIRM_BUY_STRING = "Buy Green Skin?";
                break;
            case 9:
                txKetItem.text = "Pink Skin";
                GlobalDefine.Instance.POP_UP_CONFIRM_BUY_STRING = "Buy Pink Skin?";
                break;
            case 10:
                txKetItem.text = "Beach Skin";
                GlobalDefine.Instance.POP_UP_CONFIRM_BUY_STRING = "Buy Beach Skin?";
                break;
            case 11:
                txKetItem.text = "Bubble Skin";
                GlobalDefine.Instance.POP_UP_CONFIRM_BUY_STRING = "Buy Bubble Skin?";
                break;
            case 12:
                txKetItem.text = "Burger Skin";
                GlobalDefine.Instance.POP_UP_CONFIRM_BUY_STRING = "Buy Burger Skin?";
                break;
            case 13:
                txKetItem.text = "Coffee Skin";
                GlobalDefine.Instance.POP_UP_CONFIRM_BUY_STRING = "Buy Coffee Skin?";
                break;
            case 14:
                txKetItem.text = "Fire Skin";
                GlobalDefine.Instance.POP_UP_CONFIRM_BUY_STRING = "Buy Fire Skin?";
                break;
            case 15:
                txKetItem.text = "Ice Cream Skin";
                GlobalDefine.Instance.POP_UP_CONFIRM_BUY_STRING = "Buy Ice Cream Skin?";
                break;
            case 16:
                txKetItem.text = "Jelly Skin";
                GlobalDefine.Instance.POP_UP_CONFIRM_BUY_STRING = "Buy Jelly Skin?";
                break;
            case 17:
                txKetItem.text = "Ocean Skin";
                GlobalDefine.Instance.POP_UP_CONFIRM_BUY_STRING = "Buy Ocean Skin?";
                break;
            case 18:
                txKetItem.text = "Pirate Skin";
                GlobalDefine.Instance.POP_UP_CONFIRM_BUY_STRING = "Buy Pirate Skin?";
                break;
            case 19:
                txKetItem.text = "Tosca Skin";
                GlobalDefine.Instance.POP_UP_CONFIRM_BUY_STRING = "Buy Tosca Skin?";
                break;
            case 20:
                txKetItem.text = "Heart Skin";
                GlobalDefine.Instance.POP_UP_CONFIRM_BUY_STRING = "Buy Heart Skin?";
                break;
            case 21:
                txKetItem.text = "Aqua Skin";
                GlobalDefine.Instance.POP_UP_CONFIRM_BUY_STRING = "Buy Aqua Skin?";
                break;
        }

        clickBuyItem(btBuy.gameObject);
    }

    /// <summary>
    /// Items 0 and 1 are bought directly after a balance check. Every other item opens the
    /// PopUpChooseItem scene additively on top of the shop.
    /// </summary>
    void clickBuyItem(GameObject go)
    {
        if (currentChoose <= 1) //pilih day, coin or crystalBanana
        {
            currentChooseDay = -5;
            // Reads the player's balance under the item's currency key. For example, item 0 needs
            // userData["coin"] of at least 15000 before the confirm popup loads.
            if (LocalData1ToSky.instance.userData[typePay[currentChoose]] >= priceItem[currentChoose]) //cek if possible to buy
            {
                //yes
                Application.LoadLevelAdditive("PopUpConfirmBuy");
            }
            else
            {
                //no
                switch(typePay[currentChoose])
                {
                    // Tells the top-up popup which currency panel to open, using 0 for banana, 1
                    // for coin and 2 for crystalBanana. LAST_SCENE_SHOP2SCENE records the shop as
                    // the scene that asked.
                    case "banana":
                        GlobalDefine.Instance.PANEL_SHOP2SCENE = 0;
                        break;
                    case "coin":
                        GlobalDefine.Instance.PANEL_SHOP2SCENE = 1;
                        break;
                    case "crystalBanana":
                        GlobalDefine.Instance.PANEL_SHOP2SCENE = 2;
                        break;
                }
                GlobalDefine.Instance.LAST_SCENE_SHOP2SCENE = "shopScene";
                Application.LoadLevelAdditive("PopUpMoreCoin");
            }
        }
        else
        {
            Application.LoadLevelAdditive("PopUpChooseItem");
        }
        
    }
    /// <summary>
    /// Public so code outside this class can call it once the purchase is confirmed. It saves the
    /// selected index to shared state and sends the item index and currentChooseDay to the server
    /// as an extension request, using the keys exactly as written.
    /// </summary>
    public void ConfimYesPopUp()
    {
        GlobalDefine.Instance.LAST_SHOP_ITEM_INDEX = currentChoose;
        //confirm buy
        ISFSObject req = new SFSObject();
        req.PutUtfString("1", "450");
        req.PutInt("451", currentChoose);
        req.PutInt("638", currentChooseDay);
        SmartFoxManager.instance.smartFox.Send(new ExtensionRequest("1", req));
    }
	/// <summary>
	/// The collider is disabled first so repeated taps cannot start several scene loads. There are
	/// three ways back: reload a remembered scene other than "Loading", close an overlaid shop, or
	/// fall back to mainMenu.
	/// </summary>
	private void backToMainMenu(GameObject go)
	{
		btBack.GetComponent<BoxCollider>().enabled = false;
        if (!string.IsNullOrEmpty(GlobalDefine.Instance.LAST_SCENE) && GlobalDefine.Instance.LAST_SCENE != "Loading")
        {
            Application.LoadLevel(GlobalDefine.Instance.LAST_SCENE);
            GlobalDefine.Instance.LAST_SCENE = string.Empty;
        }
        else if (!string.IsNullOrEmpty(GlobalDefine.Instance.NEED_TO_BACK_HERE))
        {
            // In the overlay case only the shop's root object is destroyed, which leaves the scene
            // underneath running. Both markers are cleared so a later shop visit starts fresh.
            GlobalDefine.Instance.LAST_SCENE = string.Empty;
            GlobalDefine.Instance.NEED_TO_BACK_HERE = string.Empty;
            Destroy(parentDestroy);
            Resources.UnloadUnusedAssets();
        }
        else
        {
            Application.LoadLevel("mainMenu");
        }
	}
    /// <summary>
    /// Public teardown for the overlay case. It removes the shop root and frees assets without
    /// changing any navigation state.
    /// </summary>
    public void DestroyShopScene()
    {
        Destroy(parentDestroy);
        Resources.UnloadUnusedAssets();
    }
    void OnDestroy()
    {
        instance = null;
    }
}
