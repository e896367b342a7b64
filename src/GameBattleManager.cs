using UnityEngine;

/// <summary>
/// The solo battle (scene GameBattle): up to three players race on the same deal, and each battle request goes on
/// cmd "11". The board, the player's moves and what lands on this board are in BaseBattleManager; here are the
/// calls of SmartFoxManager (cmd "12") that only the solo battle makes, and the scene's buttons.
/// </summary>
public class GameBattleManager : BaseBattleManager {
	public static GameBattleManager instance = null;

	void Awake () {
		instance = this;
		requestCmd = "11";
	}

	void OnDestroy(){
		instance = null;
	}

	public void OnMonkeyCardDown(int slot)
	{
		UseCard(slot);
	}

	public void OnHitBox(int number)
	{
		SetTarget(number);
	}

	public void UseItemBox()
	{
		UseItem();
	}

	public void ProcessOtherClick(int userId, int tap, int switchNumber, int waitTime)
	{
		OtherMoved(userId, waitTime);
	}

	public void ProcessOtherForward(int userId, int shuffleNumber, int[] tapArray, int[] switchArray)
	{
		OtherMoved(userId, OtherWait(userId) + shuffleNumber);
		ShowOther(userId, "Forward " + shuffleNumber);
	}

	public void ProcessOtherBackward(int userId, int shuffleNumber, int[] tapArray, int[] switchArray)
	{
		OtherMoved(userId, OtherWait(userId) - shuffleNumber);
		ShowOther(userId, "Back " + shuffleNumber);
	}

	public void ProcessOtherBananaJoke(int userId)
	{
		ShowOther(userId, "Banana joke");
	}

	public void ProcessOtherIceJoke(int userId)
	{
		ShowOther(userId, "Ice joke");
	}

	public void ProcessOtherPanoramaJoke(int userId, int[] allPanoramaNumber)
	{
		ShowOther(userId, "Panorama joke");
	}

	public void ProcessOtherShoot(int userId, int column, int number)
	{
		ShowOther(userId, "Shot at " + number);
	}

	public void ProcessOtherJokerChar(int userId, int comingTime, float time, string kind)
	{
		ShowOther(userId, "Joker");
	}

	public void ProcessOtherBurning(int userId)
	{
		ShowOther(userId, "Fire");
	}

	public void ProcessOtherSilence(int userId, int targetUserId)
	{
		ShowOther(targetUserId, "Silenced");
	}

	public void OnBananaJoke(int userId)
	{
		JokeOnMe(userId, 0);
	}

	public void OnIceJoke(int userId)
	{
		JokeOnMe(userId, 1);
	}

	public void OnPanoramaJoke(int userId)
	{
		JokeOnMe(userId, 2);
	}

	public void OnRealJoke(int userId)
	{
		JokeOnMe(userId, 3);
	}

	public void OnLeaderBonus(int userId, int playerType)
	{
		LeaderBonus(userId, playerType);
	}

	public void ProcessOtherGetShield(int player)
	{
		ShowOther(player, "Shield");
	}

	public void ProcessOtherGetSuperShield(int player)
	{
		ShowOther(player, "Super Shield");
	}

	public void ProcessOtherUseShield(int player)
	{
		ShowOther(player, "Shield blocked");
	}

	public void ProcessOtherUseSuperShield(int player)
	{
		ShowOther(player, "Super Shield blocked");
	}
}
