/*
 * Mode selection menu: each mode button's name ends in the digit 0, 1 or 2, which sets playMode
 * and the description text. Play spends one banana for modes 1 and 2, sets the matching loading
 * flag and loads the Loading scene. Mode 0 opens the battle popup without spending a banana here.
 * On first login the tutorial scene is loaded on top.
 */
using UnityEngine;

public class playMenu : MonoBehaviour
{
	public GameObject[] btGameMode = new GameObject[3];
	
	private int lengthLoop;
	public GameObject goGlow;
	public GameObject btBack;
	int playMode;
	
	public UILabel txKetGame;

	public GameObject btnPlay;

	bool isUserClick;
	bool alreadyCallTutorial;

	// Use this for initialization
	void Start ()
	{
		isUserClick = false;
		lengthLoop = btGameMode.Length;
		for (int i=0; i<lengthLoop; i++) {
			UIEventListener.Get (btGameMode [i]).onClick += new UIEventListener.VoidDelegate (chooseGameMode);
		}
		// This first call only sets isUserClick, so the tutorial advances only on a later click of
		// the mode-0 button.
		chooseGameMode (btGameMode [0]);
		
		UIEventListener.Get (btBack).onClick += new UIEventListener.VoidDelegate (ClickBack);
	
		playMode = 0;
		UIEventListener.Get (btnPlay).onClick += new UIEventListener.VoidDelegate (onBtnPlayDown);

		if (GlobalDefine.Instance.FIRST_LOGIN) {
			Application.LoadLevelAdditive("tutorialScene");
			if(GlobalDefine.Instance.CURRENT_TUTORIAL < 200){
				// Moves the glow far off to the side while the tutorial step is below 200.
				goGlow.transform.localPosition = new Vector3(5000, goGlow.transform.localPosition.y, goGlow.transform.localPosition.z);
			}
		}
	}
	
	void chooseGameMode (GameObject go)
	{
		// The last character of the button name is parsed, e.g. a name ending in "2" gives mode 2;
		// a non-digit ending makes int.Parse throw.
		playMode = int.Parse (go.name.Substring (go.name.Length - 1, 1));
		goGlow.transform.localPosition = go.transform.localPosition;

		switch(playMode){
		case 0:
			if(isUserClick == false){
				isUserClick = true;
			}else{
				if(alreadyCallTutorial == false && GlobalDefine.Instance.FIRST_LOGIN){
					GlobalDefine.Instance.CURRENT_TUTORIAL ++;
					tutorialScene.instance.ArrangeTutorialScene();
					alreadyCallTutorial = true;
				}
			}
			txKetGame.text = "Play against other players and obtain new monkeys!";
			break;
		case 1:
			txKetGame.text = "Play for best time record!";
			break;
		case 2:
			txKetGame.text = "Play for biggest number!";
			break;
		}
	}
	
	void ClickBack (GameObject go)
	{
		Application.LoadLevel ("mainMenu");
	}

	public void onBtnPlayDown (GameObject go)
	{
		long banana = LocalData1ToSky.instance.userData ["banana"];
		if (banana > 0) {
			if (playMode == 0) {
				Application.LoadLevel("PopupCreateBattle");
			} else if (playMode == 1) {
				banana = banana - 1;
				// A countdown of 300 starts only when a play takes the count from 5 to 4; other
				// counts start none.
				if(banana == 4){
					BananaTimer.instance.StartCountDown(300);
				}
				LocalData1ToSky.instance.userData ["banana"] = banana;
				LocalData1ToSky.instance.loadingToClassic = true;
				Application.LoadLevel ("Loading");
			} else if (playMode == 2) {
				banana = banana - 1;
				if(banana == 4){
					BananaTimer.instance.StartCountDown(300);
				}
				LocalData1ToSky.instance.userData ["banana"] = banana;
				LocalData1ToSky.instance.loadingToInfinite = true;
				Application.LoadLevel ("Loading");
			}
		} else {
			// With no bananas left, the needBanana popup is shown on top instead.
			Application.LoadLevelAdditive ("needBanana");
		}
	}
}
