/*
 * Shows queued reward notices one at a time from five parallel lists on LocalData1ToSky.instance:
 * CongratTypeMessage, CongratTypeReward, CongratAmountReward, CongratTotalAmount and
 * CongratIsSuperMonkeyCard, always reading index 0. FillBoard sets the message text from the
 * message type and the reward line and icon from the reward type. ClickOK applies the current
 * reward to userData and removes index 0 from all five lists. It then refills for the next entry,
 * or destroys parentDestroy when none remain. The lists must stay the same length, since each
 * front entry is removed from every list at once.
 */
using UnityEngine;

public class PopUpCongrat : MonoBehaviour
{
    /// <summary>
    /// Set in Awake and cleared in OnDestroy, so other code can find the open popup.
    /// </summary>
    public static PopUpCongrat instance;

    public UILabel txGotReward, txRewardAmount;
    public My2dAnimasi animReward;
    public BoxCollider btOK;

    public GameObject parentDestroy;
    //tutorial
    public GameObject goTutorial, backScene, frontScene, spCongrat, backReward;
    
    void Awake()
    {
        instance = this;
    }

    // Use this for initialization
    void Start()
    {
        // FillBoard turns the tutorial extras back on only when the front message type is
        // "Tutorial".
        goTutorial.SetActive(false);

        UIEventListener.Get(btOK.gameObject).onClick += ClickOK;
        FillBoard();
    }

    void FillBoard()
    {
        switch(LocalData1ToSky.instance.CongratTypeMessage[0])
        {
            // The tutorial layout enlarges the panel and moves the texts, the button and the
            // reward icon.
            case "Tutorial":
                txGotReward.text = "You just received reward.\nKeep playing for better time record, bigger numbers and new awesome monkeys!";
                txGotReward.transform.localPosition = new Vector3(0,105,-1);
				spCongrat.transform.localPosition = new Vector3(0,195,-2);
                frontScene.transform.localScale = new Vector3(409,440,1);
                backScene.transform.localScale = new Vector3(443,510,1);
                btOK.transform.localPosition = new Vector3(0,-245,-1);
                txRewardAmount.transform.localPosition = new Vector3(-5,-75,-3);
                animReward.transform.localPosition = new Vector3(-36,-70,-2);
                backReward.transform.localPosition = new Vector3(0,-70,-2);
                goTutorial.SetActive(true);
                break;
            case "Invite":
                txGotReward.text = "You just received invitation bonus!\n\nKeep inviting more for huge presents!";
                break;
            case "Mission":
                txGotReward.text = "You just received mission rewards!\n\nKeep up the great work!";
                break;
            case "Buy":
                txGotReward.text = "You've success buy this item.\n\nKeep shopping.";
                break;
            case "Redeem":
                txGotReward.text = "You just received coupon rewards!\n\nEnjoy 1toSky!";
                break;
        }
        
        txRewardAmount.text = "[FFD801]";  //untuk warna nama item di label game object
        // The amount from FormatNominal, or the card or type name, is appended after the colour
        // prefix already in the label.
        switch(LocalData1ToSky.instance.CongratTypeReward[0])
        {
            case "coin":
                txRewardAmount.text += facebookHelper.instance.FormatNominal(LocalData1ToSky.instance.CongratAmountReward[0]);
                animReward.gameObject.SetActive(true);
                animReward.PlayAnimasi(LocalData1ToSky.instance.CongratTypeReward[0]);
                animReward.transform.localPosition = new Vector3(-36, -90, -2);
                
                break;
            case "banana":
                txRewardAmount.text += facebookHelper.instance.FormatNominal(LocalData1ToSky.instance.CongratAmountReward[0]);
                animReward.gameObject.SetActive(true);
                animReward.PlayAnimasi(LocalData1ToSky.instance.CongratTypeReward[0]);
                // Only banana keeps the tutorial icon position (-36, -70); coin and crystalBanana
                // always move it to (-36, -90).
                if(LocalData1ToSky.instance.CongratTypeMessage[0] != "Tutorial")
                {
                	animReward.transform.localPosition = new Vector3(-36, -90, -2);
				}
                animReward.transform.localScale = new Vector3(1, 1, 1);
                break;
            case "crystalBanana":
                txRewardAmount.text += facebookHelper.instance.FormatNominal(LocalData1ToSky.instance.CongratAmountReward[0]);
                animReward.gameObject.SetActive(true);
                animReward.PlayAnimasi(LocalData1ToSky.instance.CongratTypeReward[0]);
                animReward.transform.localPosition = new Vector3(-36, -90, -2);
                break;
            default:
                // Reward types containing "Monkey" show a card name, shifted further left for the
                // longer "Super Monkey Card" text. Any other type prints the type string itself,
                // and no icon is shown in this branch.
                if (LocalData1ToSky.instance.CongratTypeReward[0].Contains("Monkey"))
                {
                    if (LocalData1ToSky.instance.CongratIsSuperMonkeyCard[0])
                    {
                        txRewardAmount.transform.localPosition = new Vector3(-90, txRewardAmount.transform.localPosition.y, txRewardAmount.transform.localPosition.z);
                        txRewardAmount.text += "Super Monkey Card";
                    }
                    else
                    {
                        txRewardAmount.transform.localPosition = new Vector3(-60, txRewardAmount.transform.localPosition.y, txRewardAmount.transform.localPosition.z);
                        txRewardAmount.text += "Monkey Card";
                    }
                }
                else txRewardAmount.text += ""+LocalData1ToSky.instance.CongratTypeReward[0];
                animReward.gameObject.SetActive(false);
                break;
        }
    }
    
    /// <summary>
    /// Public entry that redraws the current front entry after the lists change; OK is disabled
    /// only while FillBoard runs.
    /// </summary>
    public void JustMissionAddAllSameReward()
    {
        btOK.enabled = false;
        FillBoard();
        btOK.enabled = true;
    }

    public void ClickOK(GameObject go)
    {
        switch (LocalData1ToSky.instance.CongratTypeReward[0])
        {
			case "coin":
                // Currency rewards overwrite the balance with CongratTotalAmount rather than
                // adding CongratAmountReward, so the stored total must already include the reward.
                LocalData1ToSky.instance.userData[LocalData1ToSky.instance.CongratTypeReward[0]] = LocalData1ToSky.instance.CongratTotalAmount[0];
                break;
            case "banana":
                LocalData1ToSky.instance.userData[LocalData1ToSky.instance.CongratTypeReward[0]] = LocalData1ToSky.instance.CongratTotalAmount[0];
                // A tutorial banana reward also adds 1000 coin to the local balance.
                if(LocalData1ToSky.instance.CongratTypeMessage[0] == "Tutorial") LocalData1ToSky.instance.userData["coin"] += 1000;
                break;
            case "crystalBanana":
                LocalData1ToSky.instance.userData[LocalData1ToSky.instance.CongratTypeReward[0]] = LocalData1ToSky.instance.CongratTotalAmount[0];
                break;
            default:
                if (LocalData1ToSky.instance.CongratTypeReward[0].Contains("Monkey"))
                {
                    // Loads the monkey card popup only if one is not already open, so no second
                    // copy appears.
                    if (PopUpGotMonkeyCard.instance == null)
                    {
                        Application.LoadLevelAdditive("PopUpGotMonkeyCard");
                    }
                }
                break;
        }
        // All five lists lose their front entry together, which keeps the next entry's fields
        // aligned.
        LocalData1ToSky.instance.CongratTypeMessage.RemoveAt(0);
        LocalData1ToSky.instance.CongratTypeReward.RemoveAt(0);
        LocalData1ToSky.instance.CongratAmountReward.RemoveAt(0);
        LocalData1ToSky.instance.CongratTotalAmount.RemoveAt(0);
        LocalData1ToSky.instance.CongratIsSuperMonkeyCard.RemoveAt(0);

        // While entries remain, the same popup is refilled instead of reopened.
        if (LocalData1ToSky.instance.CongratTypeMessage.Count > 0)
        {
            FillBoard();
        }
        else
        {
            Destroy(parentDestroy);
            Resources.UnloadUnusedAssets();
        }
    }

    void OnDestroy()
    {
        // Clears the mission popup flag whenever this popup goes away, including when a scene
        // change destroys it.
        GlobalDefine.Instance.SHOW_POP_UP_CONGRAT_MISSION = false;
        instance = null;
    }
}
