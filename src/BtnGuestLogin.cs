/*
 * Opens the guest login popup additively, but only while the title screen state equals 5.
 */
using UnityEngine;

public class BtnGuestLogin : MonoBehaviour {

	public TitleScreenUI mainClass;
	
	void OnClick()
	{
		if (mainClass.state != 5)
			return;
		
		Application.LoadLevelAdditive("PopUpLoginGuest");
	}
}
