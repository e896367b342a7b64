/*
 * Shows a banner that offers a reward for installing Kakao Talk, driven by a server check keyed by
 * the user id. GetRewardData runs at start and each time the app regains focus. Only a reply of
 * exactly "1" leads on, after which the installed check picks ShowOffer or ShowReward. ShowReward
 * redeems at most once per component. Redeeming posts the claim to two server scripts and adds 500
 * crystalBanana locally.
 */
using System;
using UnityEngine;
using System.Collections;
public class kakaoBanner : MonoBehaviour {
    DateTime currentDate;
    DateTime oldDate;

    public GameObject btnInstall;
    public GameObject bannerMsg;
    public GameObject rwdMsg;
    public GameObject btnClose;
    public GameObject bg;

    /// <summary>
    /// Rebuilt in Start from the five panel objects so HideAd can hide all of them at once.
    /// </summary>
    public GameObject[] children;

    /// <summary>
    /// Set by the first Redeem, so later focus checks cannot credit the reward twice on this
    /// object.
    /// </summary>
    bool rewardReceived = false;
    bool waitingDownload = false;

    string oneinsert;

    private WWW getRewardData;


    void Start() {
        children = new GameObject[]{
            btnInstall,
            bannerMsg,
            btnClose,
            rwdMsg,
            bg
        };

        StartCoroutine("GetRewardData");

        UIEventListener.Get(btnInstall).onClick += InstallKakao;
        UIEventListener.Get(btnClose).onClick += HideAd;
    }

    void Update() {

    }
    #region Update Kakao Mesg
    void Unredeemed() { // On load function: Check kakao is installed and redeemed

        bool kakaoInstalled = KakaoLinkManager.instance.CanOpenKakaoTalk();

        if(!kakaoInstalled) {
            ShowOffer();
        }
        if(kakaoInstalled) {
            ShowReward();
        }
    }

    IEnumerator GetRewardData() {
        WWWForm rewardForm = null;
        rewardForm = new WWWForm();
        rewardForm.AddField("deviceId", LocalData1ToSky.instance.userId);
        // A value of "0" only queries the server, while Redeem sends "1" to record the claim.
        rewardForm.AddField("insertData", "0");

       
        getRewardData = null;
        getRewardData = new WWW("http://www.game-server.example/crazyangkot/mainangkot2.php", rewardForm);

        waitingDownload = true;
        // The coroutine resumes here once the request finishes.
        yield return getRewardData;

        if(getRewardData != null && getRewardData.text == "1") {
            Unredeemed();
        }
        // Logs the raw reply whether or not it was "1".
        Debug.Log(getRewardData.text);
    }

    // If kakao is not installed, display notification
    void ShowOffer() {
        // Offer layout: the install button and message are visible, while the close button, reward
        // message and background are hidden.
        btnInstall.gameObject.SetActive(true);
        bannerMsg.gameObject.SetActive(true);
        btnClose.gameObject.SetActive(false);
        rwdMsg.gameObject.SetActive(false);
        bg.gameObject.SetActive(false);
    }


    // If kakao installed, display success, give rewards
    void ShowReward() {
        Redeem();

        btnInstall.gameObject.SetActive(false);
        bannerMsg.gameObject.SetActive(false);
        btnClose.gameObject.SetActive(true);
        rwdMsg.gameObject.SetActive(true);
        bg.gameObject.SetActive(true);
    }

    void Redeem() {
        if(rewardReceived) {
            return;
        }
        rewardReceived = true;
        WWWForm insertForm = null;
        insertForm = new WWWForm();
        insertForm.AddField("deviceId", LocalData1ToSky.instance.userId);
        insertForm.AddField("insertData", "1");

        WWW www = new WWW("http://www.game-server.example/crazyangkot/mainangkot2.php", insertForm);
        WWW getDataReward = new WWW("http://www.game-server.example/crazyangkot/crystal.php", insertForm);
        // The reward is credited locally at once, without waiting for either request.
        LocalData1ToSky.instance.userData["crystalBanana"] += 500;
    }

    void HideAd(GameObject go) {
        foreach(GameObject child in children) {
            child.gameObject.SetActive(false);
        }
    }

    void InstallKakao(GameObject go) {
        Application.OpenURL("market://details?id=com.kakao.talk");
    }

    /// <summary>
    /// Rechecks when the app regains focus, so an install made from the store is rewarded without a
    /// restart.
    /// </summary>
    void OnApplicationFocus(bool focus) {
        if(focus) {
            StartCoroutine("GetRewardData");
        }
    }
    #endregion
}
