/*
 * A Unity UI widget that shows and opens the shop for one of three currencies (banana, coin,
 * crystal), chosen by the GameObject's name. Start fills the label from
 * LocalData1ToSky.instance.userData, and Update keeps it in step with later changes. Clicking
 * opens the matching shop2Scene panel. For bananas, five sprites act as slots. Below five, a small
 * state machine asks the SmartFox server for the banana timer and shows a countdown until the next
 * banana.
 */
using Sfs2X.Entities.Data;
using Sfs2X.Requests;
using System;
using UnityEngine;

public class clickToBuyItem : MonoBehaviour
{
    /// <summary>
    /// Every copy sets this in Awake, so with several widgets it holds whichever awoke last;
    /// OnDestroy sets it back to null.
    /// </summary>
    public static clickToBuyItem instance;

    public UILabel txCount;

    /// <summary>
    /// Last amount read for this widget's currency. Start, Update and UpdateBanana share it, and
    /// Update compares against it so the label is only rewritten when the stored value differs.
    /// </summary>
    private long sumItem;

    /// <summary>
    /// Milliseconds left until the next banana, set in state 10. It starts at 0, so the first
    /// SentBananaTimerRequest passes its 6000 check.
    /// </summary>
    private long bananaTimerCountDown;
	/// <summary>
	/// Banana timer states used in Update: 0 sends the request, 5 waits for a positive bananaTimer,
	/// and 10 shows the countdown.
	/// </summary>
	private int stateBananaTimer;

    void Awake()
    {
        instance = this;
    }

    void Start()
    {
        if (this.name == "sp_plusBanana")
        {
            LocalData1ToSky.instance.userData.TryGetValue("banana", out sumItem);

            // Above five, all slots stay as they are and the label shows the surplus, e.g. 7
            // bananas gives "+2".
            if (sumItem > 5)
            {
                this.txCount.text = "+" + facebookHelper.instance.FormatNominal(sumItem - 5);
            }

            UISprite spb = null;

            // At five or fewer, the label is cleared and slots sp_banana0..4 are lit up to the
            // count, e.g. 3 shows sp_banana0..2 and hides 3 and 4.
            if (sumItem <= 5)
            {
                txCount.text = string.Empty;

                int total = (int)sumItem;
                for (int i = 0; i < 5; i++)
                {
                    spb = GameObject.Find("sp_banana" + i).GetComponent<UISprite>();
                    if (i < total)
                    {
                        spb.alpha = 1;
                    }
                    else
                    {
                        spb.alpha = 0;
                    }
                }
            }
        } else if (this.name == "sp_plusCoin")
        {
            LocalData1ToSky.instance.userData.TryGetValue("coin", out sumItem);
            this.txCount.text = facebookHelper.instance.FormatNominal(sumItem);
        } else if (this.name == "sp_plusCrystal")
        {
            LocalData1ToSky.instance.userData.TryGetValue("crystalBanana", out sumItem);
            this.txCount.text = facebookHelper.instance.FormatNominal(sumItem);
        }
    }

    void OnClick()
    {
        // From another scene, the source scene and the panel index (0 banana, 1 coin, 2 crystal)
        // are stored in GlobalDefine before the shop loads. Inside shop2Scene, the panel is
        // switched directly.
        if (UnityEngine.Application.loadedLevelName != "shop2Scene")
        {
            GlobalDefine.Instance.LAST_SCENE_SHOP2SCENE = UnityEngine.Application.loadedLevelName;

            if (this.name.Contains("Banana"))
            {
                GlobalDefine.Instance.PANEL_SHOP2SCENE = 0;
            }
            else if (this.name.Contains("Coin"))
            {
                GlobalDefine.Instance.PANEL_SHOP2SCENE = 1;
            }
            else if (this.name.Contains("Crystal"))
            {
                GlobalDefine.Instance.PANEL_SHOP2SCENE = 2;
            }

            // From RoomCreator or a Loading scene the shop is loaded additively, so the current
            // scene stays, and NEED_TO_BACK_HERE records where to return.
            if (UnityEngine.Application.loadedLevelName == "RoomCreator" || UnityEngine.Application.loadedLevelName.Contains("Loading"))
            {
                GlobalDefine.Instance.NEED_TO_BACK_HERE = "RoomCreator";
                UnityEngine.Application.LoadLevelAdditive("shop2Scene");
                return;
            }
            else
            {
                // FriendProfile is not kept as the return scene; mainMenu takes its place.
                if (GlobalDefine.Instance.LAST_SCENE_SHOP2SCENE == "FriendProfile")
                {
                    GlobalDefine.Instance.LAST_SCENE_SHOP2SCENE = "mainMenu";
                }

                UnityEngine.Application.LoadLevel("shop2Scene");
            }
        }
        else
        {
            if (this.name.Contains("Banana"))
            {
                GameObject.Find("ScriptShop2Scene").GetComponent<shop2Scene>().BringInThisPanel(0);
            } else if (this.name.Contains("Coin"))
            {
                GameObject.Find("ScriptShop2Scene").GetComponent<shop2Scene>().BringInThisPanel(1);
            } else if (this.name.Contains("Crystal"))
            {
                GameObject.Find("ScriptShop2Scene").GetComponent<shop2Scene>().BringInThisPanel(2);
            }
            
        }
        
    }

    private void Update()
    {
        // Coin and crystal only update their label here. Banana also runs the timer below.
        if (this.name == "sp_plusCrystal")
        {
            if (LocalData1ToSky.instance.userData.ContainsKey("crystalBanana"))
            {
                if (sumItem != LocalData1ToSky.instance.userData["crystalBanana"])
                {
                    sumItem = LocalData1ToSky.instance.userData["crystalBanana"];
                    this.txCount.text = facebookHelper.instance.FormatNominal(sumItem);
                }
            }
        }
        else if (this.name == "sp_plusCoin")
        {
            if (LocalData1ToSky.instance.userData.ContainsKey("coin"))
            {
                if (sumItem != LocalData1ToSky.instance.userData["coin"])
                {
                    sumItem = LocalData1ToSky.instance.userData["coin"];
                    this.txCount.text = facebookHelper.instance.FormatNominal(sumItem);
                }
            }
        }
        else if (this.name == "sp_plusBanana")
        {
            if (LocalData1ToSky.instance.userData.ContainsKey("banana"))
            {
                if (sumItem != LocalData1ToSky.instance.userData["banana"])
                    UpdateBanana();

                // The timer only runs while fewer than five bananas are held. At five or more the
                // state drops back to 0, so a fresh request is sent when the count falls again.
                if (sumItem < 5)
                {
                    switch (stateBananaTimer)
                    {
                        case 0:
                            SentBananaTimerRequest();
                            stateBananaTimer = 5;
                            break;
                        case 5:
                            if (LocalData1ToSky.instance.userData["bananaTimer"] > 0)
                            {
                                stateBananaTimer = 10;
                            }
                            break;
                        case 10:
                            // Countdown is bananaTimer plus 300000 ms minus server time. For
                            // example, bananaTimer 1000000 and NetworkTime 1180000 give 120000 ms,
                            // shown as "02:00". Once it reaches zero, the count is read again
                            // through UpdateBanana.
                            bananaTimerCountDown = LocalData1ToSky.instance.userData["bananaTimer"] + 300000 - (long)ServerTimeManager.instance.NetworkTime;
                            if (bananaTimerCountDown > 0)
                            {
                                this.txCount.text = toHourMinuteSecondText(bananaTimerCountDown);
                            }
                            else if (bananaTimerCountDown <= 0)
                            {
                                UpdateBanana();
                            }

                            // Reaching five bananas ends the countdown and resets the state.
                            if (sumItem >= 5)
                            {
                                stateBananaTimer = 0;
                            }

                            break;
                        case 15:
                            if (LocalData1ToSky.instance.userData["bananaTimer"] <= 0)
                            {
                                stateBananaTimer = 0;
                            }
                            break;
                    }
                }
                else
                {
                    stateBananaTimer = 0;
                }
            }
        }
    }

    void UpdateBanana()
    {
        UISprite spb = null;

        sumItem = LocalData1ToSky.instance.userData["banana"];

        // Same slot rules as in Start, except above five every slot is also made visible.
        if (sumItem > 5)
        {
            this.txCount.text = "+" + facebookHelper.instance.FormatNominal(sumItem - 5);

            for (int i = 0; i < 5; i++)
            {
                spb = GameObject.Find("sp_banana" + i).GetComponent<UISprite>();
                spb.alpha = 1;
            }
        }

        if (sumItem <= 5)
        {
            this.txCount.text = string.Empty;
            for (int i = 0; i < 5; i++)
            {
                spb = GameObject.Find("sp_banana" + i).GetComponent<UISprite>();
                if (i < sumItem)
                {
                    spb.alpha = 1;
                }
                else
                {
                    spb.alpha = 0;
                }
            }
        }
    }

    void SentBananaTimerRequest()
    {
        // The request is sent only while bananas are below five and the countdown is at most 6000
        // ms.
        if (LocalData1ToSky.instance.userData["banana"] < 5 && bananaTimerCountDown <= 6000)
        {
            SFSObject obj = new SFSObject();
            obj.PutUtfString("1", "56");
            SmartFoxManager.instance.smartFox.Send(new ExtensionRequest("1", obj));
        }
    }

    /// <summary>
    /// Turns milliseconds into a "MM:SS" string. Whole hours are taken out first and are not part
    /// of the result.
    /// </summary>
    string toHourMinuteSecondText(long time)
    {
        string t = string.Empty;
        long tempCC = time / 1000;
        int secCC = 60;
        int minCC = secCC * secCC;
        int hourCC = 0;
        int minuteCC = 0;
        int secondCC = 0;
        if (tempCC >= minCC)
        {
            hourCC = Mathf.FloorToInt(tempCC / minCC);
            tempCC -= hourCC * minCC;
        }
        if (tempCC >= secCC)
        {
            minuteCC = Mathf.FloorToInt(tempCC / secCC);
            tempCC -= minuteCC * secCC;
        }
        secondCC = (int)tempCC;
        // Adding 100 and taking two characters pads to two digits. For example, 125000 ms is 125
        // s, which gives minute 2 and second 5: 102 becomes "02" and 105 becomes "05", so the
        // result is "02:05".
        string hourCCs = (minuteCC + 100).ToString().Substring(1, 2);
        t = t + hourCCs + ":";
        string minuteCCs = (secondCC + 100).ToString().Substring(1, 2);
        t += minuteCCs;
        return t;
    }

    void OnDestroy()
    {
        instance = null;
    }
}
