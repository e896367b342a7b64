using UnityEngine;
using Sfs2X.Entities.Data;

public class GameBattleManager : MonoBehaviour {
	public static GameBattleManager instance = null;

	public bool isGameStart = false;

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

	public void OnMonkeyCardDown(int slot)
	{
	}

	public void OnHitBox(int number)
	{
	}

	public void UseItemBox()
	{
	}

	public void ProcessOtherClick(int userId, int tap, int switchNumber, int waitTime)
	{
	}

	public void ProcessOtherForward(int userId, int shuffleNumber, int[] tapArray, int[] switchArray)
	{
	}

	public void ProcessOtherBackward(int userId, int shuffleNumber, int[] tapArray, int[] switchArray)
	{
	}

	public void ProcessOtherBananaJoke(int userId)
	{
	}

	public void ProcessOtherIceJoke(int userId)
	{
	}

	public void ProcessOtherPanoramaJoke(int userId, int[] allPanoramaNumber)
	{
	}

	public void ProcessOtherShoot(int userId, int column, int number)
	{
	}

	public void ProcessOtherJokerChar(int userId, int comingTime, float time, string kind)
	{
	}

	public void ProcessOtherBurning(int userId)
	{
	}

	public void ProcessOtherSilence(int userId, int targetUserId)
	{
	}

	public void OnBananaJoke(int userId)
	{
	}

	public void OnIceJoke(int userId)
	{
	}

	public void OnPanoramaJoke(int userId)
	{
	}

	public void OnRealJoke(int userId)
	{
	}

	public void OnLeaderBonus(int userId, int playerType)
	{
	}

	public void ProcessOtherGetShield(int player)
	{
	}

	public void ProcessOtherGetSuperShield(int player)
	{
	}

	public void ProcessOtherUseShield(int player)
	{
	}

	public void ProcessOtherUseSuperShield(int player)
	{
	}
}
