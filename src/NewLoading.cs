/*
 * Shows a loading screen that keeps one random background from loadImage visible, shows a random
 * gameplay hint and rotates hints on a timer. It then reads one-shot flags on
 * LocalData1ToSky.instance to decide which server request to send and which scene to open next.
 * Start builds the UI first and calls HadSpecialHoading last. Scenes opened additively leave this
 * screen in place until RemoveLoading destroys root, while scenes opened with LoadLevel replace
 * the current scene. The static instance lets other code reach the open screen.
 */
using UnityEngine;
using System.Collections.Generic;

public class NewLoading : MonoBehaviour
{
	/// <summary>
	/// Set in Awake and cleared in OnDestroy, so other code can null-check it to tell whether a
	/// loading screen is open.
	/// </summary>
	public static NewLoading instance;
	public GameObject root;
	
	public GameObject[] loadImage;
	public UILabel txHint;
	public My2dAnimasi animMiniLoading;
	
	int crrImage;
	
	private List<string> hints = new List<string>();
	/// <summary>
	/// Holds loadImage.Length while the background is chosen, then is reassigned to hints.Count,
	/// which Update uses as the wrap-around modulus.
	/// </summary>
	int hintsLong;
	int curHint;
	public float hintDelay = 2f;
	private float hintCounter;
	
	void Awake () {
		instance = this;
	}

	/// <summary>
	/// Each flag is checked on its own in this order, so more than one branch can run if several
	/// are set. Most branches clear their flag before acting, so the next loading screen does not
	/// repeat the action.
	/// </summary>
	void HadSpecialHoading()
	{
		if(LocalData1ToSky.instance.SpecialLoadingAcceptInvite)
		{
			SmartFoxManager.instance.RequestAcceptBattleInvitation();
	        // createRoomStyle 2 is written before the room scene loads. The solo and team branches
	        // below test it for 1 to choose between creating a game and a quick battle.
	        LocalData1ToSky.instance.createRoomStyle = 2;
	        LocalData1ToSky.instance.SpecialLoadingAcceptInvite = false;
			// An inviteType of "solo" opens RoomCreator; any other value opens DuetRoomCreator.
			if(LocalData1ToSky.instance.inviteType.Equals("solo")) Application.LoadLevelAdditive("RoomCreator");
			else Application.LoadLevelAdditive("DuetRoomCreator");
		}
		
		if(LocalData1ToSky.instance.backFromResult)
		{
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
			// A createRoomStyle of 1 requests a new game and any other value requests a quick
			// battle; the room scene is loaded additively in both cases.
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
	
	void Start () 
	{
		hintsLong = loadImage.Length;
        // Random.Range with int arguments excludes the upper bound, so crrImage is a valid index
        // from 0 to Length-1. Every other image is deactivated so only that one stays visible.
        crrImage = Random.Range(0,hintsLong);
        for(int i=0; i<hintsLong; i++)
        {
            if(i != crrImage) 
            {
                loadImage[i].SetActive(false);
            }
        }
        
        animMiniLoading.PlayAnimasi("loop");

        hints.Add("Try to tap the number as fast as you can without mistake to chain the JOKE COMBO");
        hints.Add("Basically BATTLE MODE is INFINITE MODE versus friends, so you can always practice using the INFINITE MODE");
        hints.Add("Use your ATTACK ITEM BOX wisely, always aim for the leader, or if you leading, aim the one with nearest number");
        hints.Add("Make sure to select the right MONKEY CARDS before the battle to counter other opponent'"+"s cards");
        hints.Add("Don't be hasty on the BATTLE MENU, prepare your MONKEY CARDS wisely");
        hints.Add("When you combine your cards, be careful with the card you choose for RISK CARD, because it will permanently deleted if you failed");
        hints.Add("Combining cards is the best way to get better cards, because if you succeed, the result always one grade higher");
        hints.Add("Failure in card combining will give you bonus 1% on the next combine success rate, so don'"+"t give up");
        hints.Add("Don't risk yourself when combining cards, make sure that the success rate is high enough or you have enough card to be risked with");
        hints.Add("Don't forget to check your DAILY and WEEKLY MISSIONS and claim the rewards");
        hints.Add("Do you know that inviting friends will be rewarded?");
        hints.Add("You can always send and get BANANA from your friends, so invite them to join the game");
        hints.Add("MONKEY CARDS with SILENCE effect not only stop opponent'"+"s cards to take effect, but also cancel the ITEM BOX");
        hints.Add("You can start the BATTLE GAME from higher number, do you know how?");
        hints.Add("Higher grade MONKEY CARDS have much more powerful effect, so always try to upgrade your cards and add more cards to your collection");
        hints.Add("You have MAIN MISSIONS that will give you awesome rewards, so always check the list");
        hints.Add("Always be different and look cool with new BOARD SKINS");
        hints.Add("You can stack SCORE BOOSTERS, COIN BOOSTERS, or CARD SLOTS to extend the duration");
        hints.Add("Some cards can perform an awesome combo, can you figure out which one?");
        hints.Add("Most of the cards' ability is passive, but some of them are active that you need to tap and attack");
        hints.Add("FINAL RUSH can make a big difference in result");
		
		hintsLong = hints.Count;
        // Picks a random starting hint; with the 21 hints above the index is 0 to 20.
        curHint = Random.Range(0, hintsLong);
        txHint.text = hints[curHint];
		
		// Runs after the UI is set up, so the loading visuals are already showing when a scene
		// change or server request starts.
		HadSpecialHoading();
	}
	
	void Update ()
	{
		hintCounter += Time.deltaTime;
        // Advances at most one hint per frame. Subtracting hintDelay instead of zeroing keeps the
        // overshoot: with hintDelay 2 and a counter of 2.03, the counter becomes 0.03, so hints do
        // not drift later over time. At index 20 of 21 hints, (20+1)%21 wraps to 0.
        if (hintCounter >= hintDelay)
        {
            curHint = (curHint + 1) % hintsLong;
            txHint.text = hints[curHint];
            hintCounter -= hintDelay;
        }
	}
	
	/// <summary>
	/// Nothing in this class calls it; additively loaded scenes leave the screen up until it runs.
	/// </summary>
	public void RemoveLoading()
	{
		Destroy(root);
	}

	void OnDestroy()
	{
		instance = null;
	}
}
