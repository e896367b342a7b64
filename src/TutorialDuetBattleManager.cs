using UnityEngine;

public class TutorialDuetBattleManager : MonoBehaviour {
	public static TutorialDuetBattleManager instance = null;

	void Awake () {
		instance = this;
	}

	void OnDestroy(){
		instance = null;
	}
}
