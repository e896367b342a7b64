/*
 * Dismisses a popup by resetting shared warning state and destroying target.
 */
using UnityEngine;

public class BtnDownClose : MonoBehaviour {

	public GameObject target;
	void OnClick()
	{
		if(mainMenu.instance != null){
			mainMenu.instance.ShowOTherPopUpFirst();
		}
		// Clearing this flag lets the guest invite warning open again.
		GlobalDefine.Instance.WARNING_OK_ROOM_CREATOR_INVITE = false;
		LocalData1ToSky.instance.infoWarning = string.Empty;
		Destroy(target);
	}
}
