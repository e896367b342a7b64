using UnityEngine;

public class AndroidBackBtnExit : MonoBehaviour {

	void Update () {
		#if UNITY_ANDROID
			if (Application.platform == RuntimePlatform.Android) {
				if (Input.GetKey(KeyCode.Escape))
				{
				if(GameClassicManager.instance != null)
					return;
					if(GameInfiniteManager.instance != null)
					return;
				if(GameBattleManager.instance != null)
					return;
				if(DuetBattleManager.instance != null)
					return;
				if(TutorialBattleManager.instance != null)
					return;
				if(TutorialDuetBattleManager.instance != null)
					return;
				if(PopUpQuitMainMenu.instance == null)
				Application.LoadLevelAdditive("PopupQuitMainMenu");
				}
			}
		#endif
	
	}
}
