/*
 * Shows a battle invite naming GlobalDefine.Instance.INVITE_BATTLE_NAME. Yes goes to the Loading
 * scene, and No closes the popup.
 */
using UnityEngine;
using System.Text.RegularExpressions;

public class PopUpInviteBattle : MonoBehaviour {

	public static PopUpInviteBattle instance;
	public UILabel txInvite;
	public BoxCollider btYes, btNo;
	
	void Awake()
	{
		instance = this;
	}
	
	// Use this for initialization
	void Start () {
		txInvite.text= ApplyText(GlobalDefine.Instance.INVITE_BATTLE_NAME)+" inviting you to battle.\nReady to play?";
		UIEventListener.Get(btYes.gameObject).onClick+=AcceptChallenge;
		UIEventListener.Get(btNo.gameObject).onClick+=RefuseChallenge;
	}
	
	string ApplyText(string Str)
	{
		// Turns escape sequences in the stored name, such as a literal backslash-n, into real
		// characters.
		string myString= Regex.Unescape(Str);
		return myString;
	}	
	
	void AcceptChallenge(GameObject go){
		// Runs the open congratulation popup's own OK handler before the scene is replaced.
		if(PopUpCongrat.instance!=null)
		{
			PopUpCongrat.instance.ClickOK(PopUpCongrat.instance.btOK.gameObject);
		}
		
		LocalData1ToSky.instance.SpecialLoadingAcceptInvite = true;
		Application.LoadLevel("Loading");
	}
	
	void RefuseChallenge(GameObject go){
		Destroy(gameObject);
		Resources.UnloadUnusedAssets();
	}
	
	void OnDestroy()
	{
		if(mainMenu.instance!=null)
		{
		mainMenu.instance.ShowOTherPopUpFirst();
		}
		instance = null;
	}
	
}
