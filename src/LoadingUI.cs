/*
 * Runs a loading screen that cycles a frame animation and rotating gameplay hints, and on Start
 * reads one-shot flags in LocalData1ToSky to decide where play goes next. Screens such as
 * PopupBattleMenuUI set a flag and load the Loading scene; HadSpecialHoading then sends the
 * matching SmartFoxManager request and loads the next scene. Additive loads keep this screen
 * loaded until RemoveLoading destroys its root, while plain loads replace it. The static instance
 * lives from Awake until OnDestroy.
 */
using UnityEngine;
using System.Collections.Generic;

public class LoadingUI : MonoBehaviour {

	public static LoadingUI instance;
	
	public List<Texture2D> textureImg = new List<Texture2D>();
	
	public GameObject root;
	public UITexture loadTex;
	
	public UILabel txtInfo;
	
	private List<string> hints = new List<string>();
	
	private int curImg = 0;
	/// <summary>
	/// Fixed frame count; textureImg needs at least this many entries for the wrap in Update.
	/// </summary>
	private int totalImg = 10;
	
	public float imgDelay = 0.1f;
	public float hintDelay = 2.0f;
	
	private float counter = 0f;
	
	private int totalHint = 0;
	private int curHint = 0;
	private float hintCounter = 0f;
	
	void Awake()
	{
		instance = this;
	}
	
	/// <summary>
	/// Every check is a separate if, so several set flags all run, in this order, within one call;
	/// most flags are cleared as they are handled so a later visit to the Loading scene does not
	/// act on them again.
	/// </summary>
	void HadSpecialHoading()
	{
		if(LocalData1ToSky.instance.SpecialLoadingAcceptInvite)
		{
			SmartFoxManager.instance.RequestAcceptBattleInvitation();
			LocalData1ToSky.instance.createRoomStyle = 2;
			LocalData1ToSky.instance.SpecialLoadingAcceptInvite = false;
			// inviteType "solo" goes to RoomCreator; any other value goes to DuetRoomCreator.
			if(LocalData1ToSky.instance.inviteType.Equals("solo"))
				Application.LoadLevelAdditive("RoomCreator");
			else
				Application.LoadLevelAdditive("DuetRoomCreator");
		}
		if(LocalData1ToSky.instance.backFromResult)
		{
			// isGameToLobby sends the player to mainMenu and clears both flags; otherwise the room
			// scene loads with createRoomStyle 2.
			if(LocalData1ToSky.instance.isGameToLobby)
			{
				LocalData1ToSky.instance.backFromResult = false;
				LocalData1ToSky.instance.isGameToLobby = false;
				Application.LoadLevel("mainMenu");
			}
			else
			{
				LocalData1ToSky.instance.createRoomStyle = 2;
				Application.LoadLevelAdditive("RoomCreator");
			}
		}
		if(LocalData1ToSky.instance.backFromTeamResult)
		{
			if(LocalData1ToSky.instance.isGameToLobby)
			{
				LocalData1ToSky.instance.backFromTeamResult = false;
				LocalData1ToSky.instance.isGameToLobby = false;
				Application.LoadLevel("mainMenu");
			}
			else
			{
				LocalData1ToSky.instance.createRoomStyle = 2;
				Application.LoadLevelAdditive("DuetRoomCreator");
			}
		}
		if(LocalData1ToSky.instance.TutorToBattle)
		{
			LocalData1ToSky.instance.TutorToBattle = false;
			Application.LoadLevel("TutorialGameBattle");
		}
		if(LocalData1ToSky.instance.TutorToResult)
		{
			LocalData1ToSky.instance.TutorToResult = false;
			Application.LoadLevel("mainMenu");
		}
		if(LocalData1ToSky.instance.loadingToClassic)
		{
			LocalData1ToSky.instance.loadingToClassic = false;
			SmartFoxManager.instance.RequestPlayClassicGame();
		}
		if(LocalData1ToSky.instance.loadingToInfinite)
		{
			LocalData1ToSky.instance.loadingToInfinite = false;
			SmartFoxManager.instance.RequestPlayInfiniteGame();
		}
		if(LocalData1ToSky.instance.loadingToSoloRoom)
		{
			LocalData1ToSky.instance.loadingToSoloRoom = false;
			// createRoomStyle 1 comes from the create button in PopupBattleMenuUI and makes a new
			// room; any other value, such as 2 from its quick button, asks for a quick battle.
			if(LocalData1ToSky.instance.createRoomStyle == 1)
				SmartFoxManager.instance.RequestPlayGameCreate("solo");
			else
				SmartFoxManager.instance.RequestPlayQuickBattle("solo");
			Application.LoadLevelAdditive("RoomCreator");
		}
		if(LocalData1ToSky.instance.loadingToTeamRoom)
		{
			LocalData1ToSky.instance.loadingToTeamRoom = false;
			if(LocalData1ToSky.instance.createRoomStyle == 1)
				SmartFoxManager.instance.RequestPlayGameCreate("team");
			else
				SmartFoxManager.instance.RequestPlayQuickBattle("team");
			Application.LoadLevelAdditive("DuetRoomCreator");
		}
	}
	
	void Start () {
		counter = 0f;
		
		hints.Add("Try to tap the number as fast as you can without mistake to chain the JOKE COMBO");
		
		hints.Add("Basically BATTLE MODE is INFINITE MODE versus friends, so you can always practice using the INFINITE MODE");
		
		hints.Add("Use your ATTACK ITEM BOX wisely, always aim for the leader, or if you leading, aim the one with nearest number");
		
		hints.Add("Make sure to select the right MONKEY CARDS before the battle to counter other opponent's cards");
		
		hints.Add("Don't be hasty on the BATTLE MENU, prepare your MONKEY CARDS wisely");
		
		hints.Add("When you combine your cards, be careful with the card you choose for RISK CARD, because it will permanently deleted if you failed");
		
		hints.Add("Combining cards is the best way to get better cards, because if you succeed, the result always one grade higher");
		
		hints.Add("Failure in card combining will give you bonus 1% on the next combine success rate, so don't give up");
		
		hints.Add("Don't risk yourself when combining cards, make sure that the success rate is high enough or you have enough card to be risked with");
		
		hints.Add("Don't forget to check your DAILY and WEEKLY MISSIONS and claim the rewards");
		
		hints.Add("Do you know that inviting friends will be rewarded?");
		
		hints.Add("You can always send and get BANANA from your friends, so invite them to join the game");
		
		hints.Add("MONKEY CARDS with SILENCE effect not only stop opponent's cards to take effect, but also cancel the ITEM BOX");
		
		hints.Add("You can start the BATTLE GAME from higher number, do you know how?");
		
		hints.Add("Higher grade MONKEY CARDS have much more powerful effect, so always try to upgrade your cards and add more cards to your collection");
		
		hints.Add("You have MAIN MISSIONS that will give you awesome rewards, so always check the list");
		
		hints.Add("Always be different and look cool with new BOARD SKINS");
		
		hints.Add("You can stack SCORE BOOSTERS, COIN BOOSTERS, or CARD SLOTS to extend the duration");
		
		hints.Add("Some cards can perform an awesome combo, can you figure out which one?");
		
		hints.Add("Most of the cards' ability is passive, but some of them are active that you need to tap and attack");
		
		hints.Add("FINAL RUSH can make a big difference in result");
		
		totalHint = hints.Count;
		// Integer Random.Range excludes the upper bound, so the first hint is any index from 0 to
		// totalHint - 1.
		curHint = Random.Range(0, totalHint);
		
		txtInfo.text = hints[curHint];
		hintCounter = 0f;
		
		HadSpecialHoading();
	}
	
	// Update is called once per frame
	void Update () {
		// Subtracting the delay instead of zeroing keeps the leftover time, so the animation rate
		// does not drift with frame rate; a long frame still advances only one image. Example:
		// imgDelay 0.1 and a 0.25 s frame leave counter at 0.15, so the next frame advances again.
		counter += Time.deltaTime;
		if(counter >= imgDelay) {
			curImg = (curImg + 1) % totalImg;
			loadTex.mainTexture = textureImg[curImg];
			counter -= imgDelay;
		}
		
		hintCounter += Time.deltaTime;
		if(hintCounter >= hintDelay) {
			// Hints continue in order from the random start and wrap after the last one.
			curHint = (curHint + 1) % totalHint;
			txtInfo.text = hints[curHint];
			hintCounter -= hintDelay;
		}
	}
	
	/// <summary>
	/// Destroys the object set as root together with its children, not just this component.
	/// </summary>
	public void RemoveLoading() {
		Destroy(root);
	}

	void OnDestroy()
	{
		instance = null;
	}
}
