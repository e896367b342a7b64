/*
 * Shows the front reward from the LocalData1ToSky Congrat lists.
 */
using UnityEngine;

public class PopUpWelcomeBack : MonoBehaviour {
	
	public GameObject parentDestroy;
	public BoxCollider btOk;
	public UILabel txCoinReward,txCardReward;
	
	// Use this for initialization
	void Start () {
		UIEventListener.Get(btOk.gameObject).onClick+=DestroyThis;
		
		txCoinReward.text = facebookHelper.instance.FormatNominal(LocalData1ToSky.instance.CongratAmountReward[0]);
		
		if(LocalData1ToSky.instance.CongratIsSuperMonkeyCard[0]==true)
		{
			txCardReward.text= "Super Monkey Card";
		}else
		{
			txCardReward.text= "Monkey Card";
		}
	}
	
	
	void DestroyThis(GameObject go)
	{
		// Stores the reward total in userData at the slot named by the reward type. This step
		// reads index 0, so it has to run before the five lists drop their front entry together.
		LocalData1ToSky.instance.userData[ LocalData1ToSky.instance.CongratTypeReward[0] ]= LocalData1ToSky.instance.CongratTotalAmount[0];
		LocalData1ToSky.instance.CongratTypeMessage.RemoveAt(0);
		LocalData1ToSky.instance.CongratTypeReward.RemoveAt(0);
		LocalData1ToSky.instance.CongratAmountReward.RemoveAt(0);
		LocalData1ToSky.instance.CongratTotalAmount.RemoveAt(0);
		LocalData1ToSky.instance.CongratIsSuperMonkeyCard.RemoveAt(0);
		
		// Adds the monkey card popup and then lets the main menu continue with its popups.
		Application.LoadLevelAdditive("PopUpGotMonkeyCard");
		
		if(mainMenu.instance!=null)
		{
		mainMenu.instance.ShowOTherPopUpFirst();
		}
		
		Destroy(parentDestroy);
		Resources.UnloadUnusedAssets();
	}
}
