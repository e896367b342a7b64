using UnityEngine;
using Sfs2X.Entities.Data;

public class DuetBattleManager : MonoBehaviour {
	public static DuetBattleManager instance = null;

	void Awake () {
		instance = this;
	}

	void OnDestroy(){
		instance = null;
	}

	public void StartGame()
	{
	}

	public void SetNumberData(int[] numbers, SFSObject eachData)
	{
	}

	public void GetBackAttack(int numberClicked, int colIndex, int initPosTargetRow, int initPosTargetCol)
	{
	}

	public void GetBananaBombAttack(int numberClicked, int colIndex, int initPosTargetRow, int initPosTargetCol)
	{
	}

	public void GetMixAttack(int numberClicked, int colIndex, int initPosTargetRow, int initPosTargetCol)
	{
	}

	public void GetFlipAttack(int numberClicked, int colIndex, int initPosTargetRow, int initPosTargetCol)
	{
	}

	public void GetSilenceAttack(int userId, int targetId, int initPosTargetRow, int initPosTargetCol)
	{
	}

	public void GetFlameAttack(int userId, int colIndex, int initPosTargetRow, int initPosTargetCol)
	{
	}

	public void GetShootAttack(int userId, int numberClicked, int colIndex, int initPosTargetRow, int initPosTargetCol)
	{
	}

	public void GetJokerCharAttack(int comingTime, float count, string kind)
	{
	}

	public void StartFinalRush(int colIndex)
	{
	}

	public void GetBattleInfo(int userId, int passNumber)
	{
	}

	public void GetBattleInfo(int userId, int passNumber, int passColumn)
	{
	}

	public void GetBattleInfo(int userId, int passNumber, int[] columns)
	{
	}

	public void ProcessOtherMix(int userId, int[] switchArray)
	{
	}

	public void ProcessOtherFlip(int userId, int columnIndex)
	{
	}

	public void ProcessOtherBananaBomb(int userId, int columnIndex)
	{
	}

	public void UserLeave(int player)
	{
	}

	public void ProcessOtherClick(int userId, int tap, int switchNumber, int sum, int pair, int waitTime)
	{
	}

	public void ProcessOtherForward(int userId, int shuffleNumber, int[] tapArray, int[] switchArray, int sum, int pair, int waitTime)
	{
	}

	public void ProcessOtherBackward(int userId, int shuffleNumber, int[] tapArray, int[] switchArray, int sum, int pair, int waitTime)
	{
	}

	public void ProcessOtherBananaJoke(int userId, int pair)
	{
	}

	public void ProcessOtherIceJoke(int userId, int pair)
	{
	}

	public void ProcessOtherPanoramaJoke(int userId, int[] allPanoramaNumber, int pair)
	{
	}

	public void ProcessOtherShoot(int userId, int column, int number, int pair)
	{
	}

	public void ProcessOtherJokerChar(int userId, int comingTime, float time, string kind, int pair)
	{
	}

	public void ProcessOtherBurning(int userId, int pair)
	{
	}

	public void ProcessOtherSilence(int userId, int targetUserId, int pair)
	{
	}

	public void OnBananaJoke(int userId, int pairUser, int side)
	{
	}

	public void OnIceJoke(int userId, int pairUser, int side)
	{
	}

	public void OnPanoramaJoke(int userId, int pairUser, int side)
	{
	}

	public void OnRealJoke(int userId, int pairUser)
	{
	}

	public void OnFriendUseCard(int cardIndex)
	{
	}

	public void ProcessOtherGetShield(int player, int pair)
	{
	}

	public void ProcessOtherGetSuperShield(int player, int pair)
	{
	}

	public void ProcessOtherUseShield(int player, int pair)
	{
	}

	public void ProcessOtherUseSuperShield(int player, int pair)
	{
	}

	public void FriendGetMagicForward()
	{
	}

	public void PairLeave(int player)
	{
	}
}
