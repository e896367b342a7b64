using UnityEngine;

public class TutorialBattleManager : MonoBehaviour {
	public static TutorialBattleManager instance = null;

	void Awake () {
		instance = this;
	}

	void OnDestroy(){
		instance = null;
	}
}
