using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The team battle (scene DuetGameBattle): pairs race on the same deal, each pair on one board that both partners
/// keep, so a partner's taps, forwards and backs are made on this board too. The partners take turns of ten numbers,
/// side 0 (Player 1) first; one left alone plays every number. The pair shares its two monkey cards, either partner
/// firing either once, and a Forward item box taken out of turn is played by the partner in turn (MagicForward).
/// Each battle request goes on cmd "271". The board, the player's moves and what lands on this board are in
/// BaseBattleManager; here are the calls of SmartFoxManager (cmd " 272") that only the team battle makes, and the
/// scene's buttons: the card slots, the item box and the others' names (an opponent's is aimed at when tapped).
/// </summary>
public class DuetBattleManager : BaseBattleManager {
	public static DuetBattleManager instance = null;

	void Awake () {
		instance = this;
		requestCmd = "271";
		foreach (GameObject card in cardButton)
			UIEventListener.Get(card).onClick += OnMonkeyCardDown;
		UIEventListener.Get(itemBox).onClick += OnItemBoxDown;
		foreach (UILabel other in lblOtherName)
			UIEventListener.Get(other.gameObject).onClick += OnOtherDown;
	}

	void OnDestroy(){
		instance = null;
	}

	void OnMonkeyCardDown(GameObject go)
	{
		UseCard(cardButton.IndexOf(go));
	}

	void OnItemBoxDown(GameObject go)
	{
		UseItem();
	}

	void OnOtherDown(GameObject go)
	{
		for (int box = 0; box < others.Count && box < lblOtherName.Count; box++)
		{
			if (lblOtherName[box].gameObject == go && others[box] != Mine("pair"))
				SetTarget(box);
		}
	}

	// this player's "pair" (the partner's id, 0 for none) or "side" in the battle's data
	int Mine(string key)
	{
		return playerData.GetSFSObject(LocalData1ToSky.instance.userId.ToString()).GetInt(key);
	}

	protected override bool MyTurn()
	{
		int pair = Mine("pair");
		return pair == 0 || gone.Contains(pair) || (numbers.waitNumber - 1) / 10 % 2 == Mine("side");
	}

	protected override void Moved()
	{
		OtherMoved(Mine("pair"), numbers.waitNumber);
	}

	// userId's pair moved count numbers on (back, when negative); the partner's moves are made here too, even while
	// this player's countdown still runs
	void PairMoved(int userId, int pair, int waitTime, int count)
	{
		OtherMoved(userId, waitTime);
		OtherMoved(pair, waitTime);
		if (pair != LocalData1ToSky.instance.userId)
			return;
		List<int> cells = new List<int>();
		List<int> shown = new List<int>();
		if (count > 0)
			numbers.Forward(count, cells, shown);
		else
			numbers.Backward(-count, cells, shown);
		if (numbers.waitNumber > lastNumber)
			Finish();
	}

	public void ProcessOtherClick(int userId, int tap, int switchNumber, int sum, int pair, int waitTime)
	{
		PairMoved(userId, pair, waitTime, 1);
	}

	public void ProcessOtherForward(int userId, int shuffleNumber, int[] tapArray, int[] switchArray, int sum, int pair, int waitTime)
	{
		PairMoved(userId, pair, waitTime, shuffleNumber);
		ShowOther(userId, "Forward " + shuffleNumber);
	}

	public void ProcessOtherBackward(int userId, int shuffleNumber, int[] tapArray, int[] switchArray, int sum, int pair, int waitTime)
	{
		PairMoved(userId, pair, waitTime, -shuffleNumber);
		ShowOther(userId, "Back " + shuffleNumber);
	}

	public void ProcessOtherBananaJoke(int userId, int pair)
	{
		ShowOther(userId, "Banana joke");
	}

	public void ProcessOtherIceJoke(int userId, int pair)
	{
		ShowOther(userId, "Ice joke");
	}

	public void ProcessOtherPanoramaJoke(int userId, int[] allPanoramaNumber, int pair)
	{
		ShowOther(userId, "Panorama joke");
	}

	public void ProcessOtherShoot(int userId, int column, int number, int pair)
	{
		ShowOther(userId, "Shot at " + number);
	}

	public void ProcessOtherJokerChar(int userId, int comingTime, float time, string kind, int pair)
	{
		ShowOther(userId, "Joker");
	}

	public void ProcessOtherBurning(int userId, int pair)
	{
		ShowOther(userId, "Fire");
	}

	public void ProcessOtherSilence(int userId, int targetUserId, int pair)
	{
		ShowOther(targetUserId, "Silenced");
	}

	public void OnBananaJoke(int userId, int pairUser, int side)
	{
		JokeOnMe(userId, 0);
	}

	public void OnIceJoke(int userId, int pairUser, int side)
	{
		JokeOnMe(userId, 1);
	}

	public void OnPanoramaJoke(int userId, int pairUser, int side)
	{
		JokeOnMe(userId, 2);
	}

	public void OnRealJoke(int userId, int pairUser)
	{
		JokeOnMe(userId, 3);
	}

	// the partner fired one of the pair's cards: it is gone here too
	public void OnFriendUseCard(int cardIndex)
	{
		if (cardIndex < cardButton.Count)
			cardButton[cardIndex].SetActive(false);
	}

	public void ProcessOtherGetShield(int player, int pair)
	{
		ShowOther(player, "Shield");
	}

	public void ProcessOtherGetSuperShield(int player, int pair)
	{
		ShowOther(player, "Super Shield");
	}

	public void ProcessOtherUseShield(int player, int pair)
	{
		ShowOther(player, "Shield blocked");
	}

	public void ProcessOtherUseSuperShield(int player, int pair)
	{
		ShowOther(player, "Super Shield blocked");
	}

	// the partner took a Forward item box out of turn: this player, in turn, clears the numbers
	public void FriendGetMagicForward()
	{
		if (isGameStart)
			ForwardBy(2 + Bonus(5));
	}

	// the partner left: this player plays every number from now on
	public void PairLeave(int player)
	{
		UserLeave(player);
	}
}
