/*
 * Runs the card selection popup. It lists the player's owned cards in a scroll grid and lets up to
 * jumlahSlot of them be placed into slots: one slot, or two while a timed second slot is open.
 * Start builds the list from LocalData1ToSky.monkeyCard, sets the slot count in forSimulasi and
 * restores the saved slot cards. AddToSlotCard fills the next free slot or, once every slot is
 * full, replaces the slots in turn; BoleAddToCardSlot and specialCheckForCard refuse a duplicate
 * card or two cards of one group. goCardAtSlot and idCardSelected stay parallel by slot index, and
 * RemoveThisItemScroll lowers the shown counts to match them.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class cardSelect : MonoBehaviour
{
    /// <summary>
    /// Set in Awake and cleared in OnDestroy, so other code can reach the open popup or see null.
    /// </summary>
    public static cardSelect instance = null;
    public GameObject btCancel;
    public BoxCollider btConfirm;
    public GameObject parentDestroy;

    int totalCard = 0;
    public UIGrid gridParent;
    public GameObject prefabMonkeyCard;

    /// <summary>
    /// Kept in the same index order as monkeyCardID and monkeyCardAmount; RemoveThisItemScroll
    /// relies on that match.
    /// </summary>
    private List<cardSelect_scrollItem> goScrollItem = new List<cardSelect_scrollItem>();

    private List<int> monkeyCardID = new List<int>();
    private List<int> monkeyCardAmount = new List<int>();

    public GameObject spLock;
    public BoxCollider btUnlock;
    public UILabel txTimerSlotCard;
    /// <summary>
    /// Milliseconds left before the second slot locks, recomputed by forSimulasi.
    /// </summary>
    private long SelisihTimerSlot = 0L;

    /// <summary>
    /// Number of usable slots, 1 or 2 once forSimulasi has run.
    /// </summary>
    private int jumlahSlot = 1;
    /// <summary>
    /// Entry i matches idCardSelected[i] and carries the GameObject name "cardSlot_i".
    /// </summary>
    public List<GameObject> goCardAtSlot = new List<GameObject>();
    public List<int> idCardSelected = new List<int>();
    /// <summary>
    /// True while an UpdatePerMinute wait is pending, so only one timer runs at a time.
    /// </summary>
    private bool hasStartCorotine = false;
    public GameObject prefabScrollItem;

    /// <summary>
    /// The slot the next card replaces once every slot is full. With two slots it cycles 0, 1, 0.
    /// </summary>
    int cardUpdateKe = 0;
    /// <summary>
    /// Slot cards are placed at these placeholders' positions, and the collider of index 1 is
    /// switched on and off with the second slot.
    /// </summary>
    public BoxCollider[] cardEmpty;

    private const string warningCardsTogether = "You can not use these cards together";

    private static readonly int[] jokerCards = { 12, 24, 34, 44, 54 };

    /// <summary>
    /// Only one card from each group may be used across the slots. Index i matches
    /// cardGroupNames[i] in the warning text, and no id appears in two groups.
    /// </summary>
    private static readonly int[][] cardGroups =
    {
        jokerCards,
        new int[] { 30, 40, 50 },
        new int[] { 10, 22, 32, 42, 52, 58 },
        new int[] { 11, 23, 33, 43, 53, 59 },
        new int[] { 48, 56 },
        new int[] { 47, 55 },
        new int[] { 9, 21, 31, 41, 51, 57 }
    };

    private static readonly string[] cardGroupNames =
    {
        "joker card",
        "silence card",
        "bonus score card",
        "bonus coin card",
        "start boost card",
        "paint card",
        "super shield card"
    };

    private void Awake()
    {
        instance = this;
    }

    // Use this for initialization
    void Start()
    {
        UIEventListener.Get(btCancel).onClick += DestroyThis;
        UIEventListener.Get(btUnlock.gameObject).onClick += UnlockSlotCard;
        UIEventListener.Get(btConfirm.gameObject).onClick += ClickConfirmCard;

        // Reset to 0 so that forSimulasi raises it to 2 when the second slot is open; otherwise
        // forSimulasi sets 1.
        jumlahSlot = 0;
        // The scroll list must exist before saved cards are restored, because placing a card
        // updates scroll items by index. forSimulasi must run first so that the second saved card
        // is restored only when two slots are open.
        AddScrollItem();
        forSimulasi();

        if (LocalData1ToSky.instance.userData["slotCard1"] > 0)
        {
            // fromStart true keeps a restored joker from opening the joker popup.
            AddToSlotCard((int)LocalData1ToSky.instance.userData["slotCard1"], true);
        }
        if (jumlahSlot > 1 && LocalData1ToSky.instance.userData["slotCard2"] > 0)
        {
            AddToSlotCard((int)LocalData1ToSky.instance.userData["slotCard2"], true);
        }
    }

    void AddScrollItem()
    {
        monkeyCardID.Clear();
        monkeyCardAmount.Clear();
        foreach (KeyValuePair<string, int> pair in LocalData1ToSky.instance.monkeyCard) 
        {
            if (pair.Value > 0)
            {
                // totalCard is reused as the parse target; a key that does not parse adds id 0.
                int.TryParse(pair.Key, out totalCard);
                monkeyCardID.Add(totalCard);
                monkeyCardAmount.Add(pair.Value);
            }
        }

        // The ids are sorted before the items are built, so item i shows monkeyCardID[i].
        UrutkanDariKecilKeBesar();
        totalCard = monkeyCardID.Count;
        for (int i = 0; i < totalCard; i++)
        {
            goScrollItem.Add(NGUITools.AddChild(gridParent.gameObject, prefabScrollItem)
                                .GetComponent<cardSelect_scrollItem>());
            goScrollItem[i].name = "card_" + i;
            goScrollItem[i].transform.localPosition = new Vector3(i * gridParent.cellWidth, 0f, 0f);
            goScrollItem[i].ApplyValue(monkeyCardID[i],monkeyCardAmount[i]);
        }
    }

    void UrutkanDariKecilKeBesar()
    {
        totalCard = monkeyCardID.Count;
        int zTampungKeyID = 0, zTampungValue = 0, zSS = 0;

        // Swaps any later, larger id forward, so the list ends largest first, and each amount
        // moves with its id. Example: ids 3,7,5 become 7,3,5, then 7,5,3.
        for (int AA = 0; AA < totalCard; AA++)
        {
            zSS = AA + 1;
            if (zSS < totalCard)
            {
                for (int jj = zSS; jj < totalCard; jj++)
                {
                    if (monkeyCardID[AA] < monkeyCardID[jj])
                    {
                        zTampungKeyID = monkeyCardID[AA];
                        zTampungValue = monkeyCardAmount[AA];
                        monkeyCardID[AA] = monkeyCardID[jj];
                        monkeyCardAmount[AA] = monkeyCardAmount[jj];
                        monkeyCardID[jj] = zTampungKeyID;
                        monkeyCardAmount[jj] = zTampungValue;
                    }
                }
            }
        }
    }

    public void forSimulasi()
    {
        // Unlock start plus duration, minus server time, gives the milliseconds left for the
        // second slot.
        SelisihTimerSlot = LocalData1ToSky.instance.userData["cardSocketStart"] + LocalData1ToSky.instance.userData["cardSocketTime"] - (long)ServerTimeManager.instance.NetworkTime;
        // Less than one minute left counts as locked: the lock and unlock button show, one slot is
        // usable and the second placeholder stops taking clicks.
        if (SelisihTimerSlot < 60000L)
        {
            txTimerSlotCard.text = string.Empty;
            spLock.SetActive(true);
            btUnlock.gameObject.SetActive(true);
            jumlahSlot = 1;
            cardEmpty[1].enabled = false;
        }
        else
        {
            txTimerSlotCard.text = ChangeMinuteToString(SelisihTimerSlot);
            spLock.SetActive(false);
            btUnlock.gameObject.SetActive(false); 
            // Only raises the count, so repeated calls while unlocked leave it at 2.
            if (jumlahSlot < 2)
            {
                jumlahSlot = 2;
                cardEmpty[1].enabled = true;
            }
        }

        // Schedules the next one-minute refresh while time remains.
        if (!hasStartCorotine && SelisihTimerSlot > 0L)
        {
            StartCoroutine(UpdatePerMinute());
            hasStartCorotine = true;
        }
    }

    IEnumerator UpdatePerMinute()
    {
        if (SelisihTimerSlot > 0L)
        {
            yield return new WaitForSeconds(60f);
            // Cleared before forSimulasi runs, so forSimulasi can start the next tick while time
            // remains. Each coroutine runs only one step.
            hasStartCorotine = false;
            forSimulasi();
        }
    }

    string ChangeMinuteToString(long minute)
    {
        minute /= 60000;// convert ms to minutes
        int isneed_day = 24 * 60;
        int isneed_hour = 60;

        int _day = 0;
        int _hour = 0;
        int _minute = 0;

        // Example: 93,720,000 ms is 1562 minutes, which gives 1 day, (1562 - 1440) / 60 = 2 hours
        // and 1562 - 1440 - 120 = 2 minutes, so the result is "1 d 2 h 2 m".
        if (minute >= isneed_day)
        {
            _day = Mathf.FloorToInt(minute / isneed_day);
        }

        if (minute >= isneed_hour)
        {
            _hour = Mathf.FloorToInt((minute - (_day * isneed_day)) / isneed_hour);
        }

        _minute = (int)minute - (_day * isneed_day) - (_hour * isneed_hour);

        string combinedStr = string.Empty;

        if (_day > 0)
        {
            combinedStr = _day.ToString() + " d";
            combinedStr += " ";
        }
        if (_hour > 0)
        {
            combinedStr += _hour.ToString() + " h";
            combinedStr += " ";
        }
        if (_minute > 0)
        {
            combinedStr += _minute.ToString() + " m";
            combinedStr += " ";
        }

        // Drops the trailing space. forSimulasi only calls this with at least 60000 ms, so at
        // least one part is positive and the string is not empty.
        combinedStr = combinedStr.Substring(0, combinedStr.Length - 1);

        return combinedStr;
    }

    void RemoveCardFromSlot(GameObject go)
    {
        int idCard = 0;
        // The slot index comes from the name, so "cardSlot_1" gives 1.
        int.TryParse(go.name.Replace("cardSlot_",string.Empty), out idCard);
        Destroy(goCardAtSlot[idCard]);
        goCardAtSlot.RemoveAt(idCard);
        idCardSelected.RemoveAt(idCard);
        Resources.UnloadUnusedAssets();

        // The remaining cards are renamed and moved so that names and positions match their new
        // indexes. With slots A and B, removing slot 0 makes B "cardSlot_0" at the first
        // placeholder.
        idCard = goCardAtSlot.Count;
        for (int i = 0; i < idCard; i++)
        {
            goCardAtSlot[i].name = "cardSlot_" + i.ToString();
            goCardAtSlot[i].transform.localPosition = new Vector3(cardEmpty[i].transform.localPosition.x, cardEmpty[i].transform.localPosition.y, -3f);
        }

        // Update Card item yang di dalam scrollView

        RemoveThisItemScroll();
    }

    // Update Card yang udah ada atau menambahkannya :
    public void AddToSlotCard(int typeMonkeyCard, bool fromStart)
    {
        // Checked against the slot that would be filled next, or the slot that would be replaced.
        bool canAddCard = BoleAddToCardSlot(typeMonkeyCard, goCardAtSlot.Count < jumlahSlot ? goCardAtSlot.Count : cardUpdateKe);
        // There is a free slot and the card passed the checks, so a new slot card is built at
        // index goCardAtSlot.Count.
        if (goCardAtSlot.Count < jumlahSlot && canAddCard)
        {
            GameObject bigCard = prefabMonkeyCard.GetComponent<CardCollections>().collections[typeMonkeyCard - 1];
            goCardAtSlot.Add(NGUITools.AddChild(gameObject, bigCard) as GameObject);
            int tmpCountCard = goCardAtSlot.Count - 1;
            goCardAtSlot[tmpCountCard].name = "cardSlot_" + tmpCountCard.ToString();
            goCardAtSlot[tmpCountCard].transform.localPosition = new Vector3(cardEmpty[tmpCountCard].transform.localPosition.x, cardEmpty[tmpCountCard].transform.localPosition.y, -2f);
            goCardAtSlot[tmpCountCard].transform.localScale = new Vector3(0.8f, 0.8f, 1);
            // The collider lets a click on the slot card remove it through RemoveCardFromSlot.
            goCardAtSlot[tmpCountCard].AddComponent<BoxCollider>().size = new Vector3(210, 325, 0);
            goCardAtSlot[tmpCountCard].AddComponent<DragDropContainer>();
            idCardSelected.Add(typeMonkeyCard);

            UIEventListener.Get(goCardAtSlot[tmpCountCard]).onClick += RemoveCardFromSlot;

            if (IsInGroup(jokerCards, typeMonkeyCard) && !fromStart)
            {
                ShowJokerPopUp(typeMonkeyCard);
            }

            RemoveThisItemScroll();
        }
        else if (!canAddCard)
        {
            // The group check may already have warned. A non-empty infoWarning means a warning is
            // showing, so a second one is not stacked.
            if (jumlahSlot > 1 && LocalData1ToSky.instance.infoWarning == string.Empty)
            {
                ShowWarning(warningCardsTogether);
            }
        }
        else if (goCardAtSlot.Count >= jumlahSlot)
        {
            // Every slot is full, so the slot at cardUpdateKe is replaced and the index moves on
            // modulo the slot count. With two slots, successive picks replace slot 0, then 1, then
            // 0.
            UpdateCardSlotMonkeyCard(typeMonkeyCard, "cardSlot_" + cardUpdateKe);
            cardUpdateKe++;
            cardUpdateKe = cardUpdateKe % jumlahSlot;
        }
    }

    void RemoveThisItemScroll()
    {
        int tmpjumlahData = goScrollItem.Count;
        int tmpjumlahData2 = idCardSelected.Count;
        bool needToShow = false;
        // An id that sits in a slot shows one copy fewer, and an item with a single copy is
        // hidden. Other ids get their full count back or are shown again. Example: 3 copies with
        // one placed shows 2.
        for (int i = 0; i < tmpjumlahData; i++)
        {
            needToShow = false;
            for (int j = 0; j < tmpjumlahData2; j++)
            {
                if (monkeyCardID[i] == idCardSelected[j])
                {
                    needToShow = true;
                    break;
                }
            }

            if (needToShow)
            {
                if (monkeyCardAmount[i] >= 2)
                {
                    goScrollItem[i].txSum.text = (monkeyCardAmount[i] - 1).ToString();
                }
                else
                {
                    goScrollItem[i].gameObject.SetActive(false);
                }
            }
            else
            {
                if (monkeyCardAmount[i] >= 2)
                {
                    goScrollItem[i].txSum.text = monkeyCardAmount[i].ToString();
                }
                else
                {
                    goScrollItem[i].gameObject.SetActive(true);
                }
            }
        }

        StartCoroutine(WaitAwhileToArrangeScroll());
    }

    IEnumerator WaitAwhileToArrangeScroll()
    {
        yield return new WaitForEndOfFrame();
        // Re-packing waits for the end of the frame, after the visibility changes above.
        RearrangeScrollItem();
    }

    void RearrangeScrollItem()
    {
        totalCard = goScrollItem.Count;
        int tmpIncrement = 0;
        // Active items are packed left with no gaps. With item 1 hidden, item 0 stays at 0 and
        // item 2 moves to one cell width.
        for (int i = 0; i < totalCard; i++)
        {
            if (goScrollItem[i].gameObject.activeSelf)
            {
                goScrollItem[i].transform.localPosition = new Vector3(tmpIncrement * gridParent.cellWidth, 0f, 0f);
                tmpIncrement++;
            }
        }
    }

    public void UpdateCardSlotMonkeyCard(int typeMonkeyCard, string strCardSlot)
    {
        int tmpTotalSlot = 0;
        tmpTotalSlot = goCardAtSlot.Count;
        for (int i = 0; i < tmpTotalSlot; i++)
        {
            if (goCardAtSlot[i].name == strCardSlot)
            {
                // Checked against the other slot, so a replacement cannot pair two cards of one
                // group.
                bool canAddCard = BoleAddToCardSlot(typeMonkeyCard, i);
                if (idCardSelected[i] != typeMonkeyCard && canAddCard)
                {
                    // The slot card is rebuilt exactly like a new one, at the same index.
                    Destroy(goCardAtSlot[i].gameObject);
                    idCardSelected[i] = typeMonkeyCard;
                    GameObject bigCard = prefabMonkeyCard.GetComponent<CardCollections>().collections[typeMonkeyCard-1];
                    goCardAtSlot[i] = NGUITools.AddChild(gameObject, bigCard) as GameObject;
                    goCardAtSlot[i].name = "cardSlot_" + i.ToString();
                    goCardAtSlot[i].transform.localPosition = new Vector3(cardEmpty[i].transform.localPosition.x, cardEmpty[i].transform.localPosition.y, -2f);
                    goCardAtSlot[i].transform.localScale = new Vector3(0.8f, 0.8f, 1);
                    goCardAtSlot[i].AddComponent<BoxCollider>().size = new Vector3(210, 325, 0);
                    goCardAtSlot[i].AddComponent<DragDropContainer>();

                    UIEventListener.Get(goCardAtSlot[i]).onClick += RemoveCardFromSlot;

                    // Unlike AddToSlotCard, a replacement joker always asks for the popup.
                    if (IsInGroup(jokerCards, typeMonkeyCard))
                    {
                        ShowJokerPopUp(typeMonkeyCard);
                    }

                    RemoveThisItemScroll();
                }
                else if (jumlahSlot >= 2 && idCardSelected[i] == typeMonkeyCard && LocalData1ToSky.instance.infoWarning == string.Empty)
                {
                    // Picking the card already in this slot warns only when two slots are open and
                    // no warning is pending.
                    ShowWarning(warningCardsTogether);
                }
                // Only the first slot with that name is handled.
                break;
            }
        }
    }

    /// <summary>
    /// Compares with the card in the slot other than SlotKe. When only one slot is filled and
    /// SlotKe is 0, there is no other card. A card equal to the other card is refused without the group warning.
    /// </summary>
    bool BoleAddToCardSlot(int typeMonkeyCard, int SlotKe)
    {
        int slotCount = goCardAtSlot.Count;
        if (slotCount <= 0 || (slotCount == 1 && SlotKe == 0))
            return true;

        int otherCard;
        // Example: with two filled slots, SlotKe 1 compares with idCardSelected[0] and SlotKe 0
        // compares with idCardSelected[1].
        if (slotCount == 1)
            otherCard = idCardSelected[0];
        else if (SlotKe == 0)
            otherCard = idCardSelected[1];
        else
            otherCard = idCardSelected[0];

        if (typeMonkeyCard == otherCard)
            return false;

        // Ids that differ but share a group are refused in specialCheckForCard.
        return specialCheckForCard(typeMonkeyCard, otherCard);
    }

    bool specialCheckForCard(int typeMonkeyCard, int cardSlot)
    {
        bool canCombine = true;
        string warningText = "You can only put 1 ";
        // Only the group holding the new card is checked, and groups don't overlap, so the loop
        // stops there. Example: 10 with 22 in the other slot fails with "You can only put 1 bonus
        // score card"; a card in no group always passes.
        for (int i = 0; i < cardGroups.Length; i++)
        {
            if (IsInGroup(cardGroups[i], typeMonkeyCard))
            {
                if (IsInGroup(cardGroups[i], cardSlot))
                {
                    warningText += cardGroupNames[i];
                    canCombine = false;
                }
                break;
            }
        }

        // Warns only when no warning is pending.
        if (!canCombine && LocalData1ToSky.instance.infoWarning == string.Empty)
        {
            ShowWarning(warningText);
        }
        return canCombine;
    }

    static bool IsInGroup(int[] group, int typeMonkeyCard)
    {
        return System.Array.IndexOf(group, typeMonkeyCard) >= 0;
    }

    void ShowJokerPopUp(int typeMonkeyCard)
    {
        // The chosen joker is recorded every time. The popup scene is loaded only while
        // SHOW_POP_UP_JOKER is false, and the flag is then set.
        GlobalDefine.Instance.CHOOSE_JOKER_CARD = typeMonkeyCard;
        if (!GlobalDefine.Instance.SHOW_POP_UP_JOKER)
        {
            GlobalDefine.Instance.SHOW_POP_UP_JOKER = true;
            Application.LoadLevelAdditive("PopUpJokerSaid");
        }
    }

    void ShowWarning(string warningText)
    {
        // The other checks test infoWarning to find a pending warning.
        LocalData1ToSky.instance.infoWarning = warningText;
        Application.LoadLevelAdditive("WarningOkScene");
    }

    void ClickConfirmCard(GameObject go)
    {
        // Without a RoomCreatorUI nothing is confirmed and the popup stays open.
        if (RoomCreatorUI.instance == null)
            return;

        int tmpCountCard = idCardSelected.Count;
        if (tmpCountCard > 0)
        {
            // Each usable slot gets its card id or 0. Example: two slots with only 12 chosen send
            // (12, 0) and then (0, 1).
            for (int i = 0; i < jumlahSlot ; i++)
            {
                if (i < tmpCountCard)
                {
                    RoomCreatorUI.instance.OnChooseCard(idCardSelected[i], i);
                }
                else
                {
                    RoomCreatorUI.instance.OnChooseCard(0, i);
                }
            }
        }
        else // Reset ke none
        {
            // With nothing chosen, both slot positions are cleared.
            RoomCreatorUI.instance.OnChooseCard(0, 0);
            RoomCreatorUI.instance.OnChooseCard(0, 1);
        }

        if (RoomCreatorUI.instance != null)
        {
            RoomCreatorUI.instance.DoneChooseCard();
        }

        if (DuetCreateRoomUI.instance != null)
        {
            DuetCreateRoomUI.instance.DoneChooseCard();
        }

        // Closes the popup through the same path as Cancel.
        DestroyThis(btCancel);
    }

    void UnlockSlotCard(GameObject go)
    {
        // Tells the shop to return to the room creator, opens the shop scene additively and closes
        // this popup.
        GlobalDefine.Instance.LAST_SCENE = string.Empty;
        GlobalDefine.Instance.PANEL_SHOP_SCENE = 0;
        GlobalDefine.Instance.NEED_TO_BACK_HERE = "RoomCreator";
        Application.LoadLevelAdditive("shopScene");
        DestroyThis(btCancel);
    }

    void DestroyThis(GameObject go)
    {
        // Notifies whichever room UI exists, then removes parentDestroy and frees assets that are
        // no longer referenced.
        if (RoomCreatorUI.instance != null)
        {
            RoomCreatorUI.instance.DoneChooseCard();
        }

        if (DuetCreateRoomUI.instance != null)
        {
            DuetCreateRoomUI.instance.DoneChooseCard();
        }

        Destroy(parentDestroy);
        Resources.UnloadUnusedAssets();
    }

    public TweenAlpha panelInfoCard;
    public UILabel txInfoCard;
    public GameObject goBoxInfoCard;
    public UIFont fontCount;

    public void ShowInfoCard(int typeMonkeyCard, Vector3 pos)
    {
        // Moves the panel to the card's world position, then clamps its local x to the range -160
        // to 160 and sets its local y to 0. For example, a local x of 200 becomes 160.
        panelInfoCard.transform.position = new Vector3(pos.x, pos.y, panelInfoCard.transform.position.z);
        if (panelInfoCard.transform.localPosition.x > -160f && panelInfoCard.transform.localPosition.x < 160f)
           panelInfoCard.transform.localPosition = new Vector3(panelInfoCard.transform.localPosition.x, 0f, panelInfoCard.transform.localPosition.z);
        else
        {
            if (panelInfoCard.transform.localPosition.x <= -160)
                panelInfoCard.transform.localPosition = new Vector3(-160, 0f, panelInfoCard.transform.localPosition.z);
            else if (panelInfoCard.transform.localPosition.x >= 160)
                panelInfoCard.transform.localPosition = new Vector3(160, 0f, panelInfoCard.transform.localPosition.z);
        }
        
        txInfoCard.text = facebookHelper.instance.returnStringMonkeyCard(typeMonkeyCard);
        // The box height follows the printed height of the text: 8 plus 25 per unit, so a printed
        // height of 3 gives 83.
        int kkl = (int)fontCount.CalculatePrintedSize(txInfoCard.processedText, true, UIFont.SymbolStyle.None).y;
        int jml = 25;
        goBoxInfoCard.transform.localScale = new Vector3(goBoxInfoCard.transform.localScale.x, 8 + (kkl * jml), goBoxInfoCard.transform.localScale.z);
        // The fade-in starts only when the panel is hidden, so repeated calls while it shows only
        // move it and refill the text.
        if (!alreadyShowInfo)
        {
            panelInfoCard.from = 0f;
            panelInfoCard.to = 1f;
            panelInfoCard.Play(true);
        }
        alreadyShowInfo = true;
    }

    public void HideInfoCard()
    {
        // Fades out over one second, and only when the panel is shown.
        if (alreadyShowInfo)
        {
            panelInfoCard.duration = 1;
            panelInfoCard.from = 1.0f;
            panelInfoCard.to = 0.0f;
            panelInfoCard.Play(true);
            alreadyShowInfo = false;
        }
    }

    private bool alreadyShowInfo = false;
    void OnDestroy()
    {
        instance = null;
    }
}
