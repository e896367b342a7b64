/*
 * A full-screen popup version of the install offer, using the same server query and installed
 * check. When the app is missing, the offer appears only if three days have passed since the popup
 * was last closed. The close time is stored in PlayerPrefs under "popup" as a DateTime binary
 * value. When the app is installed, ShowReward redeems and shows the reward message. Start and
 * focus both stop any running GetRewardData before starting a new one.
 */
using System;
using UnityEngine;
using System.Collections;
public class kakaoPopup : MonoBehaviour {
    DateTime currentDate;
    DateTime oldDate;

    public GameObject btnClose;
    public GameObject btnInstall;
    public GameObject blackBg;
    public GameObject popupMsg;
    public GameObject rewardMsg;

    public GameObject[] children;

    string oneinsert;
    private WWW getRewardData;

    // Use this for initialization
    void Start() {
        children = new GameObject[]{
            btnClose,
            btnInstall,
            blackBg,
            popupMsg,
            rewardMsg
        };

        // Stopping by name first keeps only one query running at a time.
        StopCoroutine("GetRewardData");
        StartCoroutine("GetRewardData");

        UIEventListener.Get(btnClose).onClick += ClosingPopup;
        UIEventListener.Get(btnInstall).onClick += InstallKakao;
    }

    // Update is called once per frame
    void Update() {

    }

    #region Update Kakao Mesg
    void Unredeemed() { // On load function: Check kakao is installed and redeemed

        bool kakaoInstalled = KakaoLinkManager.instance.CanOpenKakaoTalk();

        if(!kakaoInstalled) {
            ChkPopupTimer();
        }
        else if(kakaoInstalled) {
            ShowReward();
        }
    }

    IEnumerator GetRewardData() {
        WWWForm rewardForm = null;
        rewardForm = new WWWForm();
        rewardForm.AddField("deviceId", LocalData1ToSky.instance.userId);
        rewardForm.AddField("insertData", "0");

        getRewardData = null;
        getRewardData = new WWW("http://www.game-server.example/crazyangkot/mainangkot2.php", rewardForm);

        yield return getRewardData;

        if(getRewardData != null && getRewardData.text == "1") {
            Unredeemed();
        }
        Debug.Log(getRewardData.text);
    }

    void ChkPopupTimer() {
        currentDate = System.DateTime.Now;
        string temp = PlayerPrefs.GetString("popup");

        // On first use the stored time is seeded four days back, more than the three-day gap, so
        // the offer shows on the first check.
        if(temp == string.Empty) {
            PlayerPrefs.SetString("popup", System.DateTime.Now.AddDays(-4).ToBinary().ToString());
            PlayerPrefs.Save();
        }

        // Parses the stored ToBinary value back into a DateTime.
        long delay = System.Convert.ToInt64(PlayerPrefs.GetString("popup"));
        System.DateTime oldDate = System.DateTime.FromBinary(delay);

        System.TimeSpan difference = currentDate.Subtract(oldDate);
        double seconds = difference.TotalSeconds;

        // 259200 seconds is 3 × 86400, or three days. If the popup was closed at time T, the offer
        // stays hidden until T plus three days, and a shorter gap shows nothing.
        if(seconds >= 259200) {
            ShowOffer();
        }
    }

    // If kakao is not installed, display notification
    void ShowOffer() {
        btnClose.gameObject.SetActive(true);
        btnInstall.gameObject.SetActive(true);

        blackBg.gameObject.SetActive(true);
        popupMsg.gameObject.SetActive(true);
        rewardMsg.gameObject.SetActive(false);
    }

    void Redeem() {
        WWWForm insertForm = null;
        insertForm = new WWWForm();
        insertForm.AddField("deviceId", LocalData1ToSky.instance.userId);
        insertForm.AddField("insertData", "1");

        WWW www = new WWW("http://www.game-server.example/crazyangkot/mainangkot2.php", insertForm);
        // Posts the claim with insertData "1" to both scripts and credits 500 crystalBanana
        // locally without waiting for the replies.
        WWW getDataReward = new WWW("http://www.game-server.example/crazyangkot/crystal.php", insertForm);
        LocalData1ToSky.instance.userData["crystalBanana"] += 500;
    }

    // If kakao installed, display success, give rewards
    void ShowReward() {
        Redeem();

        rewardMsg.gameObject.SetActive(true);
        btnClose.gameObject.SetActive(true);
        blackBg.gameObject.SetActive(true);
        popupMsg.gameObject.SetActive(false);
        btnInstall.gameObject.SetActive(false);
    }

    void ClosingPopup(GameObject go) {
        HideAd();
    }

    /// <summary>
    /// Any close restarts the three-day wait, whether the offer or the reward was showing.
    /// </summary>
    void HideAd() {
        ResetPopupTimer();
        foreach(GameObject child in children) {
            child.gameObject.SetActive(false);
        }
    }

    void InstallKakao(GameObject go) {
        Application.OpenURL("market://details?id=com.kakao.talk");
    }

    void ResetPopupTimer() {
        PlayerPrefs.SetString("popup", System.DateTime.Now.ToBinary().ToString());
        PlayerPrefs.Save();
    }

    void OnApplicationFocus(bool focus) {
        if(focus) {
            // Restarts the check on regaining focus, so an install made from the store is noticed.
            StopCoroutine("GetRewardData");
            StartCoroutine("GetRewardData");
        }
    }
    #endregion
}
