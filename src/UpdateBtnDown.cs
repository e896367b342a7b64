/*
 * On click, opens the game's store page on Android or iOS, then quits the application on every
 * platform.
 */
using UnityEngine;

public class UpdateBtnDown : MonoBehaviour {
	public GameObject root;

	void OnClick()
	{
		if( Application.platform == RuntimePlatform.Android ){
			Application.OpenURL("https://play.google.com/store/apps/details?id=YOUR_PACKAGE_ID");
		}
		else if( Application.platform == RuntimePlatform.IPhonePlayer ){
			Application.OpenURL("https://itunes.apple.com/us/app/1-to-sky/idYOUR_APP_ID?ls=1&mt=8");
		}

		Application.Quit();
	}
}
