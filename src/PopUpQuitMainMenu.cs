/*
 * Quit confirmation for the main menu.
 */
using UnityEngine;

public class PopUpQuitMainMenu : MonoBehaviour
{
	public static PopUpQuitMainMenu instance;
	public GameObject btnYes, btnNo, root;
	
	void Awake()
	{
		instance = this;
	}
	
	// Use this for initialization
	void Start ()
	{
		UIEventListener.Get(btnYes).onClick += OnYesDown;
		UIEventListener.Get(btnNo).onClick += OnNoDown;
	}
	
	void OnYesDown( GameObject go )
	{
		// Application.Quit has no effect in the Unity editor.
		Application.Quit();
	}
	
	void OnNoDown( GameObject go )
	{
		// Clears the flag before the popup root is destroyed.
		GlobalDefine.Instance.SHOW_POP_UP_QUIT_MAIN_MENU = false;
		Destroy(root);
	}
	
	void OnDestroy()
	{
		instance = null;
	}
}
