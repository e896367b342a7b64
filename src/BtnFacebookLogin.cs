/*
 * Forwards a click to the assigned TitleScreenUI's Facebook login.
 */
using UnityEngine;

public class BtnFacebookLogin : MonoBehaviour {

	public TitleScreenUI mainClass;
	void OnClick()
	{
		mainClass.FacebookLogin();
	}
}
