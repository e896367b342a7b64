/*
 * Lets the player pick one of three durations and pay for the shop item chosen in
 * shopScene.instance.currentChoose. Start fills priceItem and typePay for that item and picks
 * design 0 (items 2 to 4) or design 1 (item 5 and every other number, including the skins 6 to
 * 21). It fills that panel and moves the other panel off to x 5000. Tapping the selected slot
 * again, or OK, runs ClickToBuy. ClickToBuy stores the slot in shopScene.instance.currentChooseDay
 * and opens PopUpConfirmBuy or PopUpMoreCoin before this popup destroys itself.
 */
using UnityEngine;

public class PopUpChooseItem : MonoBehaviour
{
    public GameObject btClose;
    public BoxCollider btOK;

    /// <summary>
    /// Either 0 or 1; it indexes panelDesign, spGlow and nameItem.
    /// </summary>
    int design;
    int ItemBuy;
    
    public GameObject[] panelDesign;
    public GameObject[] spGlow;
    public UILabel[] nameItem;
    
    int chooseItem; //0 : 1 hari, 1 : 1 minggu, 2 : 1 bulan
    public My2dAnimasi animItem1;
    
    //design normal
    public BoxCollider[] btItem0 = new BoxCollider[3];
    public My2dAnimasi[] animItem0 = new My2dAnimasi[3];
    public UILabel[] txPrice0 = new UILabel[3];
    public My2dAnimasi[] animCost0 = new My2dAnimasi[3];
    
    //monkeycard and Board Skin
    int[] priceItem = new int[3];
    /// <summary>
    /// typePay[s] is the key in LocalData1ToSky.instance.userData whose balance pays priceItem[s]
    /// for slot s.
    /// </summary>
    string[] typePay = new string[3];
    
    public BoxCollider[] btItem1 = new BoxCollider[3];
    public UILabel[] txPrice1 = new UILabel[3];
    public My2dAnimasi[] animCost1 = new My2dAnimasi[3];

    void Start()
    {
        UIEventListener.Get(btClose).onClick += DestroyThis;
        UIEventListener.Get(btOK.gameObject).onClick += ClickToBuy;
        // The item number drives both the price table and the animation clip name played in the
        // panel.
        ItemBuy = shopScene.instance.currentChoose;

        switch (ItemBuy)
        {
            case 2: //coin booster
                priceItem[0] = 10;
                priceItem[1] = 63;
                priceItem[2] = 240;

                typePay[0] = "banana";
                typePay[1] = "banana";
                typePay[2] = "banana";
                design = 0;
                nameItem[design].text = "COIN BOOSTER\nSelect the duration";
                break;
            case 3:
                priceItem[0] = 1000;
                priceItem[1] = 6650;
                priceItem[2] = 25500;

                typePay[0] = "coin";
                typePay[1] = "coin";
                typePay[2] = "coin";
                design = 0;
                nameItem[design].text = "SCORE BOOSTER\nSelect the duration";
                break;
            case 4:
                priceItem[0] = 2;
                priceItem[1] = 12;
                priceItem[2] = 48;

                typePay[0] = "crystalBanana";
                typePay[1] = "crystalBanana";
                typePay[2] = "crystalBanana";
                
                design = 0;
                nameItem[design].text = "EXTRA SOCKET\nSelect the duration";
                break;
            case 5:
                priceItem[0] = 800;
                priceItem[1] = 5320;
                priceItem[2] = 20400;

                typePay[0] = "coin";
                typePay[1] = "coin";
                typePay[2] = "coin";
                
                design = 1;
                nameItem[design].text = "MARKER\nSelect the duration";
                break;
                
            
            // Items 6 to 21 get a colour or theme name before the " SKIN" suffix; any other number
            // appends the suffix to whatever text the label already holds.
            default:
                priceItem[0] = 800;
                priceItem[1] = 5320;
                priceItem[2] = 20400;

                typePay[0] = "coin";
                typePay[1] = "coin";
                typePay[2] = "coin";
                
                design = 1;
				switch (ItemBuy)
        		{
					case 6: nameItem[design].text = "BLACK"; break;
					case 7: nameItem[design].text = "BLUE"; break;
					case 8: nameItem[design].text = "GREEN"; break;
					case 9: nameItem[design].text = "PINK"; break;
					case 10: nameItem[design].text = "BEACH"; break;
					case 11: nameItem[design].text = "BUBBLE"; break;
					case 12: nameItem[design].text = "BURGER"; break;
					case 13: nameItem[design].text = "COFFEE"; break;
					case 14: nameItem[design].text = "FIRE"; break;
					case 15: nameItem[design].text = "ICE CREAM"; break;
					case 16: nameItem[design].text = "JELLY"; break;
					case 17: nameItem[design].text = "OCEAN"; break;
					case 18: nameItem[design].text = "PIRATE"; break;
					case 19: nameItem[design].text = "TOSCA"; break;
					case 20: nameItem[design].text = "HEART"; break;
					case 21: nameItem[design].text = "AQUA"; break;
				}
				nameItem[design].text += " SKIN\nSelect the duration";
                break;
        }

        int i; 

        switch (design)
        {
            case 0 : //item buatan sendiri
                i = animItem0.Length;
                // The loop bound is animItem0.Length while priceItem and typePay hold three
                // entries, so these slot arrays must not be longer than three.
                for (int s = 0; s < i; s++)
                {
                    animItem0[s].PlayAnimasi(ItemBuy.ToString());
                    txPrice0[s].text = facebookHelper.instance.FormatNominal(priceItem[s]);

                    animCost0[s].PlayAnimasi(typePay[s]);
                    // Banana icons scale to 0.8, and coin and crystalBanana icons to 0.5.
                    if(typePay[s] == "banana") animCost0[s].transform.localScale = new Vector3(0.8f,0.8f,1);
                    else animCost0[s].transform.localScale = new Vector3(0.5f,0.5f,1);
                    UIEventListener.Get(btItem0[s].gameObject).onClick += ClickToBuyItem;
                }
                // The unused panel is moved far off to the side rather than deactivated; the
                // chosen panel is placed at the origin after the switch.
                panelDesign[1].transform.localPosition = new Vector3(5000, 0, -2);
                break;
            case 1 :
                animItem1.PlayAnimasi(ItemBuy.ToString());
                i = txPrice1.Length;
                for (int s = 0; s < i; s++)
                {
                    txPrice1[s].text = facebookHelper.instance.FormatNominal(priceItem[s]);

                    animCost1[s].PlayAnimasi(typePay[s]);
                    if (typePay[s] == "banana") animCost1[s].transform.localScale = new Vector3(0.8f, 0.8f, 1);
                    else animCost1[s].transform.localScale = new Vector3(0.5f, 0.5f, 1);
                	UIEventListener.Get(btItem1[s].gameObject).onClick += ClickToBuyItem;
                }
                panelDesign[0].transform.localPosition = new Vector3(5000, 0, -2);
                break;
        }

        panelDesign[design].transform.localPosition = new Vector3(0, 0, -2);
        // Slot 0 starts selected, so a first tap on slot 0 goes straight to ClickToBuy.
        chooseItem = 0;
    }

    void ClickToBuyItem(GameObject go)
    {
		// The glow moves onto the tapped slot, one unit lower in z.
		spGlow[design].transform.localPosition = new Vector3(go.transform.localPosition.x,
		go.transform.localPosition.y,go.transform.localPosition.z-1);

        int nomor = 0;
        // Slot buttons are named "content" plus their index, so "content2" parses to 2; a name
        // that does not parse leaves nomor at 0.
        string name = go.name.Replace("content", string.Empty);
        int.TryParse(name, out nomor);

        // Example: with slot 0 selected, tapping content1 only selects slot 1, and tapping
        // content1 again calls ClickToBuy with chooseItem 1.
        if (nomor == chooseItem)
        {
            ClickToBuy(btOK.gameObject);
        }
        else
        {
            chooseItem = nomor;
        }
    }

    void ClickToBuy(GameObject go)
    {
        // Disabling the OK collider stops another tap from starting a second purchase.
        btOK.enabled = false;
        shopScene.instance.currentChooseDay = chooseItem;
        // Compares the balance in the selected slot's currency with its price; for example, slot 1
        // of item 3 needs 6650 coin.
        if(LocalData1ToSky.instance.userData[typePay[chooseItem]] >= priceItem[chooseItem])
        {
            Application.LoadLevelAdditive("PopUpConfirmBuy");
        }
        else
        {
            // Records which currency was short (0 banana, 1 coin, 2 crystalBanana) before
            // PopUpMoreCoin opens.
            switch(typePay[chooseItem])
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
            Application.LoadLevelAdditive("PopUpMoreCoin");
        }
        DestroyFunction();
    }

    void DestroyThis(GameObject go)
    {
        // Closing without buying writes -5 instead of a slot index from 0 to 2 into
        // currentChooseDay.
        shopScene.instance.currentChooseDay = -5;
        DestroyFunction();
    }

    void DestroyFunction()
    {
        Destroy(gameObject);
    }
}
