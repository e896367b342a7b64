using UnityEngine;

/// <summary>
/// The tutorial's practice team battle (scene TutorialDuetGameBattle): the practice battle of TutorialBattleManager,
/// with Professor Numbers as the player's teammate and the room's assistants as the two other pairs, each pair racing
/// as one; the player, Player 1, starts, with the card the room showed (the one the tutorial's combine made). Its end
/// is the team result of the tutorial.
/// </summary>
public class TutorialDuetBattleManager : TutorialBattleManager {
	public static new TutorialDuetBattleManager instance = null;

	void Awake () {
		instance = this;
		GameBattleManager.instance = this;
		practiceCards = new int[] { Mathf.Max(0, LocalData1ToSky.instance.cardSlot1), 0 };
		practiceNames = new string[] { "Assistant 1 & 2", "Assistant 3 & 4" };
		resultScene = "ResultTeamBattleWinner";
	}

	void OnDestroy(){
		instance = null;
		GameBattleManager.instance = null;
	}
}
