/*
 * Switches the signed-in account to a Facebook-linked one through a numbered state machine that
 * runs from Update. Each active state does one step and then parks in a value that no case
 * handles, so nothing happens until one of the public callbacks sets the next active state. The
 * order is Facebook login, a server check, logout, login with the Facebook id, two data requests,
 * a banana check, and finally loading the main menu. The static instance is how those callbacks
 * reach the live object.
 */
using UnityEngine;
using Sfs2X.Entities.Data;

public class ChangAccountToFB : MonoBehaviour {

	/// <summary>
	/// Set in Awake and cleared in OnDestroy, so it is null once this object is gone.
	/// </summary>
	public static ChangAccountToFB instance;
    public GameObject loadImg;
    public UILabel reloginStatus;

    /// <summary>
    /// These values have cases: 10, 20, 25, 30, 40, 50, 60 and 70. The values 21, 26, 31, 41, 51
    /// and 61 are waits that only a callback below leaves, and 71 is final.
    /// </summary>
    private int reLoginState;

    void Awake(){
        instance = this;
    }

	// Use this for initialization
	void Start () {
        loadImg.GetComponent<VocNguiSpriteAnimation>().AnimateSprite("0,1,2,3",true,8);
        // Begin at the Facebook login step.
        reLoginState = 10;
	}

	// Update is called once per frame
	void Update () {
        switch(reLoginState){
            case 10:
                reloginStatus.text = "Login to facebook";
                // Raised on every attempt, because a failed Facebook login (a state below 0 in
                // case 20) loops back here.
                GlobalDefine.Instance.FROM_GUEST_TO_FB = true;
                facebookHelper.instance.loginFacebook();
                reLoginState = 20;
                break;
            case 20:
                // Polled every frame. A value of 10 or more means login finished, below 0 means it
                // failed and is retried from 10, and anything in between keeps waiting in 20.
                if(facebookHelper.instance.state >= 10){
                    // Only ReceivedServerCheck moves on from 21.
                    reLoginState = 21;//jmp kosongan
                }
                else if(facebookHelper.instance.state < 0){
                    reLoginState = 10;
                }
                break;
            case 25:
                reloginStatus.text = "Connecting to server";
                // Ends the current session, and state 26 waits for LogOutCurrentAccount to move on
                // to 30.
                SmartFoxManager.instance.smartFox.Send(new Sfs2X.Requests.LogoutRequest());
                reLoginState = 26;//jmp kosongan
                break;
            case 30:
                // Logs in again with the Facebook id from graphMe as the user name. OnLogin or
                // OnLoginFailed resolves state 31, and a failure returns to 30 so this request is
                // sent again.
                SmartFoxManager.instance.smartFox.Send(new Sfs2X.Requests.LoginRequest(facebookHelper.instance.graphMe["id"].ToString(),"1toSky","1toSky"));
                reLoginState = 31;//jmp kosongan
                break;

            case 40:
                reloginStatus.text = "Load data from server";
                SFSObject obj = new SFSObject();
                obj.PutUtfString("1", "52");
                // Only AddAllUserData moves state 41 on to 50.
                SmartFoxManager.instance.smartFox.Send(new Sfs2X.Requests.ExtensionRequest("1", obj));
                reLoginState = 41;//jmp kosongan
                break;

            case 50:
                SFSObject obj2 = new SFSObject();
                obj2.PutUtfString("1", "53");
                // Only AddAllMonkeyCard moves state 51 on to 60.
                SmartFoxManager.instance.smartFox.Send(new Sfs2X.Requests.ExtensionRequest("1", obj2));
                reLoginState = 51;//jmp kosongan
                break;

            case 60:
                // FinishCheckBanana moves state 61 on to 70.
                SmartFoxManager.instance.CheckBananaInfo();
                reLoginState = 61;
                break;

            case 70:
                GlobalDefine.Instance.CURRENT_TUTORIAL = 0;
                GlobalDefine.Instance.FIRST_COME_FROM_MAINSCENE = true;
                reloginStatus.text = "Finish";
                Application.LoadLevel("mainMenu");
                SoundManager.instance.StopBgm();SoundManager.instance.PlayBgm("BGMOpening");
                // State 71 has no case, so Update idles after the menu scene is requested.
                reLoginState = 71;
                break;
        }
	}

    #region response_from_server
    /// <summary>
    /// A false result destroys this object, which ends the flow and clears instance. A true result
    /// continues with the logout in state 25.
    /// </summary>
    public void ReceivedServerCheck(bool alreadyRegistered){
        if(!alreadyRegistered){
            Destroy(gameObject);
        }
        else {
            reLoginState = 25;
        }
    }

    /// <summary>
    /// Expects evt.Params to hold an SFSObject under "data" and an SFSUser under "user", or the
    /// casts throw. The user name comes from the SFSUser, while the id, display name and guest flag
    /// come from data.
    /// </summary>
    public void OnLogin(Sfs2X.Core.BaseEvent evt){
        SFSObject data = (SFSObject)evt.Params["data"];
        LocalData1ToSky.instance.smartFoxUser = (Sfs2X.Entities.SFSUser)evt.Params["user"];

        LocalData1ToSky.instance.userId = data.GetInt("userId");

        string username = LocalData1ToSky.instance.smartFoxUser.Name;
        string name = data.GetUtfString("name");
        bool isGuest = data.GetBool("isGuest");

        LocalData1ToSky.instance.setAndSaveUserLoginData(username, name, isGuest);

        ServerTimeManager.instance.Init();
        // Moves to 40 only after the local login data and server time are set up.
        reLoginState = 40;
    }

    public void LogOutCurrentAccount(){
        reLoginState = 30;
    }

    /// <summary>
    /// Clearing first drops keys left by the previous account. Each value is read as a long.
    /// </summary>
    public void AddAllUserData(SFSObject data){
        LocalData1ToSky.instance.userData.Clear();
        foreach(string key in data.GetKeys()){
            LocalData1ToSky.instance.userData.Add(key, data.GetLong(key));
        }

        reLoginState = 50;
    }

    public void AddAllMonkeyCard(SFSObject data){
        // Cleared and refilled the same way as userData, with int values.
        LocalData1ToSky.instance.monkeyCard.Clear();
        foreach(string key in data.GetKeys()){
            LocalData1ToSky.instance.monkeyCard.Add(key, data.GetInt(key));
        }
        reLoginState = 60;
    }

    public void FinishCheckBanana(){
        reLoginState = 70;
    }

    /// <summary>
    /// Retries by returning to state 30, which resends the login request.
    /// </summary>
    public void OnLoginFailed(){
        reLoginState = 30;
    }
    #endregion

    void OnDestroy(){
        instance = null;
    }
}
