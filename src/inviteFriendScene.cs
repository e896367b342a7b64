/*
 * Shows invitable Facebook friends five per page, lets the player toggle up to 50 of them, and
 * sends the chosen ids to facebookHelper as one comma-separated string. Start sends an extension
 * request, fills the reward tier tables, shows the next reward goal, wires the buttons and hides
 * every slot. A coroutine then waits for facebookHelper's friend list before drawing the first
 * page. The selection outlives page changes, so each redraw restores highlights from it. Slot
 * buttons carry the absolute friend index in their names, and chooseFriend reads it back.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text.RegularExpressions;

using Sfs2X.Entities.Data;
using UnityEngine;

public class inviteFriendScene : MonoBehaviour {

	public static inviteFriendScene instance;
    /// <summary>
    /// Root of each of the five on-screen slots. Like the arrays below, it is indexed by slot
    /// number 0 to 4. The Start loop runs over btSelect.Length, so these arrays must be at least
    /// that long.
    /// </summary>
    public GameObject[] parentFriend = new GameObject[5];
    public GameObject btClose;
    public GameObject parentDestroy;

    public UILabel txCountInviteFriend;

    //pvt
    private List<string> SaveInviteID = new List<string>();
    public UILabel[] txNameFriend = new UILabel[5];
    public UITexture[] photoFriend = new UITexture[5];
    public BoxCollider[] btSelect = new BoxCollider[5];
    public My2dAnimasi[] animSelect = new My2dAnimasi[5];

    //invite friends
    public BoxCollider btInvite;

    //reward friend pannel
    public GameObject btReward;
    public UILabel txInvitedFriend;
    public UILabel txGotReward;
    public My2dAnimasi animIcoReward;

    //page
    public UILabel txPage;
    public GameObject btPrev,
    btNext;

    /// <summary>
    /// Friend id currently drawn in each slot. UpdateThisPhoto searches it to find which slot a
    /// photo belongs to.
    /// </summary>
    private string[] fbID = new string[5];
    /// <summary>
    /// Page the next ArrangeFriendView will draw. ArrangeFriendView copies it into currentViewPage,
    /// so the page buttons set this field first and then compare it with the current page.
    /// </summary>
    private int tempCurrentViewPage;
    private int currentViewPage;
    private int maxPage;
    private int startIdxFriendToView;
    private int countFriend;
    private int lengthLoop;
    private int lengthLoopSaveInviteID;
    private int lengthName;
    private int countNewLineName;

    #region kondisi_invite_friend
    /// <summary>
    /// Parallel tier tables that share one index: the friends needed, the amount, and the reward
    /// type.
    /// </summary>
    private int[] needInvited = new int[7];
    private int[] amountReward = new int[7];
    private string[] typeReward = new string[7];
    #endregion

    private bool adaTersave;

    private string strToApplyToObject;
    static Dictionary<string, int> cn = null;
    private string unicode = string.Empty;

    void Awake(){
        instance = this;
    }

    // Use this for initialization
    void Start () {

        SFSObject obj = new SFSObject();
        obj.PutUtfString("1", "629");
        SmartFoxManager.instance.smartFox.Send(new Sfs2X.Requests.ExtensionRequest("1", obj));

        #region data invite friende awards
        // The thresholds must stay ascending, because ReceivedResponFromServer takes the last one
        // reached as the tier.
        needInvited[0] = 3; needInvited[1] = 5; needInvited[2] = 10;
        needInvited[3] = 20; needInvited[4] = 30; needInvited[5] = 50; needInvited[6] = 100;

        // For types "2" and "3" the amount is not displayed, so their value of 1 only fills the
        // slot.
        amountReward[0] = 3000; amountReward[1] = 5000; amountReward[2] = 10;
        amountReward[3] = 20; amountReward[4] = 30; amountReward[5] = 1; amountReward[6] = 1;

        typeReward[0] = "0";typeReward[1] = "0";typeReward[2] = "1";typeReward[3] = "1";
        typeReward[4] = "1";typeReward[5] = "2";typeReward[6] = "3";
        #endregion

        // Called here with the current userData. It is public so the reward text can be refreshed
        // later.
        ReceivedResponFromServer();

        UIEventListener.Get(btClose).onClick += DestroyThis;

        //start init
        UIEventListener.Get(btInvite.gameObject).onClick += clickToInvite;
        UIEventListener.Get(btReward).onClick += clickToBringInPopUpReward;

        txPage.text = "";
        UIEventListener.Get(btNext).onClick += clickNextPage;
        UIEventListener.Get(btPrev).onClick += clickPrevPage;

        //button tidak aktif jika hanya ada 1 page
        btNext.SetActive(false);
        btPrev.SetActive(false);

        // Every slot starts hidden, and only ArrangeFriendView shows the ones that have a friend.
        lengthLoop = btSelect.Length;
        for (int i = 0; i < lengthLoop; i++){
            UIEventListener.Get(btSelect[i].gameObject).onClick += chooseFriend;
            parentFriend[i].SetActive(false);
        }

        // The first page is drawn only after the friend list arrives.
        StartCoroutine(WaitFacebookHelperLoadFriend());
    }

    /// <summary>
    /// Picks the next goal as one past the highest tier reached. With 7 invited, the tiers for 3
    /// and 5 are met, so the index is 2 and the text asks for 10 friends for 10 of type "1". With 0
    /// invited the index is 0, so the goal is 3 friends for a formatted 3000. With 100 or more
    /// invited the index is 7, the table length, which gives the generic message.
    /// </summary>
    public void ReceivedResponFromServer(){
        txInvitedFriend.text = "Friends Invited : [FFD801]"
            +LocalData1ToSky.instance.userData["nInvitedFriend"]+"\n[FFFFFF]------------------------------------";

        int idxFriendReword = 0;
        lengthLoop = typeReward.Length;
        for(int i = 0; i < lengthLoop; i++){
            if(LocalData1ToSky.instance.userData["nInvitedFriend"] >= needInvited[i]){
                idxFriendReword = i+1;
            }
        }

        //get your rewards
        if(idxFriendReword < lengthLoop){
            // Card rewards scale the icon to zero, so only the card name in the text shows.
            switch(typeReward[idxFriendReword]){
                case "2":
                    animIcoReward.transform.localScale = new Vector3(0, 0, 1);
                    txGotReward.text = "Invite "+needInvited[idxFriendReword]+" friends to claim the reward [FFD801] Monkey Card";
                    break;
                case "3":
                    animIcoReward.transform.localScale = new Vector3(0, 0, 1);
                    txGotReward.text = "Invite "+needInvited[idxFriendReword]+" friends to claim the reward [FFD801] Super Monkey Card";
                    break;
                // Covers types "0" and "1": the icon is shown at half scale beside the formatted
                // amount.
                default :
                    animIcoReward.transform.localPosition = new Vector3(-148, 260, -2);
                    animIcoReward.transform.localScale = new Vector3(0.5f, 0.5f, 1);
                    txGotReward.text = "Invite "+needInvited[idxFriendReword]+" friends to claim the reward        [FFD801]"+
                        facebookHelper.instance.FormatNominal(amountReward[idxFriendReword]);
                    break;
            }
            animIcoReward.PlayAnimasi(typeReward[idxFriendReword]);
        }
        //not get any reward
        else {
            txGotReward.text = "Get [FFD801]1[FFFFFF]         for every friend you invite!";
            animIcoReward.transform.localPosition = new Vector3(-175, 290, -2);
            animIcoReward.transform.localScale = new Vector3(0.8f, 0.8f, 1);
            animIcoReward.PlayAnimasi("3");
        }

        // A refresh drops any pending selection and resets the highlight on every visible slot to
        // "0".
        if(SaveInviteID.Count > 0){
            SaveInviteID.Clear();

            lengthLoop = animSelect.Length;
            for(int i = 0; i < lengthLoop; i++){
                if(parentFriend[i].activeSelf){
                    animSelect[i].PlayAnimasi("0");
                }
            }
        }
        // Re-enables inviting and clears the selected-count text.
        btInvite.enabled = true;
        txCountInviteFriend.text = "";
    }

    /// <summary>
    /// Recomputes the page count from the current list and jumps back to the first page by
    /// resetting tempCurrentViewPage to 0.
    /// </summary>
    public void ReArrangeFriendList(){
        countFriend = facebookHelper.instance.inviteFriendId.Count;
        if(countFriend <= 5){
            maxPage = 1;
        }
        else {
            // Example: with 12 friends, 12/5 is 2, plus 1 gives 3, and 12%5 is not 0, so there are
            // 3 pages. With 10 friends, 2 plus 1 gives 3, then minus 1 gives 2 pages.
            maxPage = Mathf.CeilToInt(countFriend/5)+1;
            if(countFriend%5 == 0)maxPage--;
        }
        tempCurrentViewPage = 0;

        if(maxPage > 1){
            btNext.SetActive(true);
            btPrev.SetActive(true);
        }

        ArrangeFriendView();
    }

    /// <summary>
    /// Polls once a second until facebookHelper has at least one friend id, then sizes the pages
    /// the same way as ReArrangeFriendList.
    /// </summary>
    IEnumerator WaitFacebookHelperLoadFriend(){
        while(facebookHelper.instance.inviteFriendId.Count <= 0){
            yield return new WaitForSeconds(1);
        }
        countFriend = facebookHelper.instance.inviteFriendId.Count;
        currentViewPage = 0;
        if(countFriend <= 5){
            maxPage = 1;
        }
        else {
            maxPage = Mathf.CeilToInt(countFriend/5)+1;
            if(countFriend%5 == 0)maxPage--;
        }

        if(maxPage > 1){
            btNext.SetActive(true);
            btPrev.SetActive(true);
        }

        ArrangeFriendView();
    }

    /// <summary>
    /// An empty txPage means no page has been drawn yet, so page clicks are ignored until then.
    /// </summary>
    private void clickPrevPage(GameObject go){
        if(string.IsNullOrEmpty(txPage.text))return;
        tempCurrentViewPage = currentViewPage-1;
        if(tempCurrentViewPage < 0){
            tempCurrentViewPage = 0;
        }
        if(tempCurrentViewPage != currentViewPage){
            ArrangeFriendView();
        }
    }

    private void clickNextPage(GameObject go){
        if(string.IsNullOrEmpty(txPage.text))return;
        tempCurrentViewPage = currentViewPage+1;
        // Clamped to the last page index, so pressing Next on the last page does no redraw.
        if(tempCurrentViewPage >= maxPage-1){
            tempCurrentViewPage = maxPage-1;
        }
        if(tempCurrentViewPage != currentViewPage){
            ArrangeFriendView();
        }
    }

    /// <summary>
    /// Draws the page with the slot for friend index page*5 + i. Example: on page index 2 with 12
    /// friends, slots 0 and 1 show friends 10 and 11, and slots 2 to 4 are hidden.
    /// </summary>
    private void ArrangeFriendView(){
        currentViewPage = tempCurrentViewPage;
        txPage.text = (currentViewPage+1).ToString()+" / "+maxPage;
        startIdxFriendToView = currentViewPage*5;
        for(int i = 0; i < 5; i++){
            if(startIdxFriendToView >= countFriend){
                parentFriend[i].SetActive(false);
            }
            else {
                if(facebookHelper.instance.inviteFriendId.Count > 0){
                    if(!parentFriend[i].activeSelf){
                        parentFriend[i].SetActive(true);
                    }
                    // These names hold the absolute friend index, and chooseFriend parses the
                    // "animSelect_" number back to it.
                    photoFriend[i].name = "sp_photo_"+startIdxFriendToView;
                    btSelect[i].name = "animSelect_"+startIdxFriendToView;

                    ApplyFriendName(i, facebookHelper.instance.inviteFriendName[startIdxFriendToView]);

                    fbID[i] = facebookHelper.instance.inviteFriendId[startIdxFriendToView];
                    // Must follow the fbID assignment, because UpdateThisPhoto looks the id up in
                    // fbID.
                    UpdateThisPhoto(fbID[i]);

                    // Restores the highlight from the saved selection, so choices on other pages
                    // persist.
                    if(IsSelected(facebookHelper.instance.inviteFriendId[startIdxFriendToView])){
                        animSelect[i].PlayAnimasi("1");
                    }else{
                        animSelect[i].PlayAnimasi("0");
                    }
                }
                else {
                    parentFriend[i].SetActive(false);
                }
                startIdxFriendToView ++;
            }
        }
    }

    private void ApplyFriendName(int idxGo, string nameFriend){
        unicode = Regex.Unescape(nameFriend);
        txNameFriend[idxGo].text = unicode;
    }

    private bool IsSelected(string userId){
        bool retVal = false;
        lengthLoopSaveInviteID = SaveInviteID.Count;
        for(int i = 0; i < lengthLoopSaveInviteID; i++){
            if(userId == SaveInviteID[i]){
                retVal = true;
                break;
            }
        }
        return retVal;
    }

    /// <summary>
    /// Updates only the first slot whose fbID matches, and does nothing if the id is not on the
    /// current page. A non-negative index from AddInviteFBIDToQueue uses that photo with the mask
    /// and blend material. Otherwise the default texture is shown with the plain alpha material.
    /// </summary>
    public void UpdateThisPhoto(string tempFbID){
        int totalFbHolder = fbID.Length;
        int idxPhotoTexture = -5;
        for(int i = 0; i < totalFbHolder; i++){
            if(fbID[i] == tempFbID){
                idxPhotoTexture = -5;
                //find if there any texture
                idxPhotoTexture = facebookHelper.instance.AddInviteFBIDToQueue(tempFbID);
                if(idxPhotoTexture >= 0){
                    photoFriend[i].mainTexture = null;
                    photoFriend[i].material = new Material(facebookHelper.instance.blendShader);
                    photoFriend[i].mainTexture = facebookHelper.instance.PhotoInviteID[idxPhotoTexture];
                    photoFriend[i].material.SetTexture("_MainTex", facebookHelper.instance.PhotoInviteID[idxPhotoTexture]);//main
                    photoFriend[i].material.SetTexture("_AlphaTex", facebookHelper.instance.maskTexture);
                    photoFriend[i].material.SetTexture("_BlendTex", facebookHelper.instance.blendTexture);
                }
                else {
                    photoFriend[i].mainTexture = null;
                    photoFriend[i].material = new Material(facebookHelper.instance.UnlitAlphaColor);
                    photoFriend[i].mainTexture = facebookHelper.instance.defaultTexture;
                }
                break;
            }
        }
    }

    #region select_friend_function
    /// <summary>
    /// Reads the absolute friend index from the button name and the slot index from its parent's
    /// name. The parents must be named "friend_0" to "friend_4" in array order. A failed parse
    /// leaves 0.
    /// </summary>
    private void chooseFriend(GameObject go){
        if(countFriend <= 0)return;
        int currentItemPage = 0;
        string tempChar = go.name.Replace("animSelect_", string.Empty);
        int.TryParse(tempChar, out currentItemPage);

        int idxGoSelected = 0;
        tempChar = go.transform.parent.name.Replace("friend_", string.Empty);
        int.TryParse(tempChar, out idxGoSelected);

        lengthLoopSaveInviteID = SaveInviteID.Count;
        adaTersave = false;
        // If the friend is already saved, this click removes it and clears the highlight, which
        // toggles the selection off.
        for(int i = 0; i < lengthLoopSaveInviteID; i++){
            if(SaveInviteID[i] == facebookHelper.instance.inviteFriendId[currentItemPage]){
                SaveInviteID.RemoveAt(i);//kalo ada apus
                adaTersave = true;
                animSelect[idxGoSelected].PlayAnimasi("0");
                break;
            }
        }

        // Adds the friend only while fewer than 50 are selected. At 50, a warning scene is loaded
        // on top and nothing is added.
        if(!adaTersave && SaveInviteID.Count < 50){//belum ada save tambahin
            animSelect[idxGoSelected].PlayAnimasi("1");
            SaveInviteID.Add(facebookHelper.instance.inviteFriendId[currentItemPage]);
        }
        else if(!adaTersave && SaveInviteID.Count >= 50){
            LocalData1ToSky.instance.infoWarning = "You can select maximum 50 friends at once";
            Application.LoadLevelAdditive("WarningOkScene");
        }

        // Uses the singular form for exactly one friend and shows blank text for none.
        if(SaveInviteID.Count <= 0){
            txCountInviteFriend.text = "";
        }
        else if(SaveInviteID.Count == 1){
            txCountInviteFriend.text = SaveInviteID.Count+" friend selected";
        }
        else {
            txCountInviteFriend.text = SaveInviteID.Count+" friends selected";
        }
    }
    #endregion
    #region invite_friend_function
    /// <summary>
    /// Does nothing without a selection. The selection is not cleared here;
    /// ReceivedResponFromServer clears it.
    /// </summary>
    private void clickToInvite(GameObject go){
        if(SaveInviteID.Count <= 0)return;
        string fbIDInvited = "";
        lengthLoopSaveInviteID = SaveInviteID.Count;
        for(int i = 0; i < SaveInviteID.Count; i++){
            fbIDInvited += SaveInviteID[i]+",";
        }
        //cut last coma
        fbIDInvited = fbIDInvited.Substring(0, fbIDInvited.Length-1);
        facebookHelper.instance.inviteFriends(fbIDInvited);
    }

    private void clickToBringInPopUpReward(GameObject go){
        Application.LoadLevelAdditive("inviteRewardScene");
    }
    #endregion

    /// <summary>
    /// Tells facebookHelper the invite screen is closing before the popup root is destroyed and
    /// unused assets are unloaded.
    /// </summary>
    private void DestroyThis(GameObject go){
        instance = null;
        facebookHelper.instance.OutFromInviteFriend();
        Destroy(parentDestroy);
        Resources.UnloadUnusedAssets();
    }

    /// <summary>
    /// Lets the main menu know the popup is gone, if the menu still exists.
    /// </summary>
    void OnDestroy(){
        if(mainMenu.instance != null){
            mainMenu.instance. lagiPopUpScene = false;
        }
        instance = null;
    }
}
