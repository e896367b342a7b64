/*
 * Runs the main menu scene: it wires the menu buttons, shows the player's card and league emblem,
 * and fills twelve leaderboard panels, one for each of four modes (battle, classic, infinite,
 * team) and three time tabs. Update drives a numbered stage machine that sends SmartFox extension
 * requests one after another and waits for the public Finish methods to move it on. It then builds
 * the panels in order, and panels 0 to 10 each end by setting the stage that starts the next one.
 * Each panel creates at most 21 row objects. When a ranking is longer, a top and bottom marker
 * pair gives addAboveandRemoveBottom and addBottomandRemoveAbove names to parse so they can
 * recycle rows, and each row's rank is stored in its GameObject name. Ranking data lives in shared
 * LocalData1ToSky lists, which the public Update… ranking methods sort in place.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Sfs2X.Entities.Data;
using Sfs2X.Requests;
using System;

public class mainMenu : MonoBehaviour {
	/// <summary>
	/// Set in Awake and cleared in OnDestroy, so other scripts can reach the live menu through it
	/// only while this scene object exists.
	/// </summary>
	public static mainMenu instance;
	/// <summary>
	/// Prefix for the Resources.Load paths of the row prefabs ("ItemDrag", "ItemDragTeam") and the
	/// marker prefab ("goLoad").
	/// </summary>
	private string pathResources = "mainMenu/";
	/// <summary>
	/// Mode tabs. chooseMode reads the number after "bt_mode_" in each button name. Start and
	/// changePanel index bt_time with this array's length, so bt_time must hold at least as many
	/// entries.
	/// </summary>
	public BoxCollider[] bt_mode = new BoxCollider[3];
	public BoxCollider[] bt_time = new BoxCollider[3];
	/// <summary>
	/// Time tab sprites. The selected tab plays "1" and sits 15 units lower; the others play "0" at
	/// their raised position, as chooseTime swaps them.
	/// </summary>
	public My2dAnimasi[] anim_time = new My2dAnimasi[3];
	/// <summary>
	/// Solo/team switch. chooseModeBattle tells the two apart only by the names "btSolo" and
	/// "btTeam".
	/// </summary>
	public BoxCollider[] bt_mode_battle = new BoxCollider[2];
	public BoxCollider btInvite, btMessage;
	public GameObject goAlertMessage;
	public BoxCollider btOption, btShop, btProfile, btMission, btPlay, btDivision;
	public GameObject spGlow;
	/// <summary>
	/// currentMode runs 0 to 3, where 3 selects the team panels. currentModeBattle is 0 for solo
	/// and 1 for team.
	/// </summary>
	int currentMode, currentModeBattle;
	int currentTime;
	/// <summary>
	/// Index of the panel on screen, equal to currentMode*3+currentTime once changePanel has
	/// finished. It starts at 0, so panel 0 is the one initially in place.
	/// </summary>
	int currentContent;
	/// <summary>
	/// Scratch counter that Start and changePanel reuse for array lengths. It carries no state
	/// between calls.
	/// </summary>
	int lengthLoop;
	/// <summary>
	/// Twelve panels indexed mode*3+time: 0-2 battle, 3-5 classic, 6-8 infinite, 9-11 team. Within
	/// each mode the order is the friend, current (world) and best (all-time) lists, matching how
	/// Update's loading stages pair them.
	/// </summary>
	public TweenPosition[] content = new TweenPosition[12];
	public UIGrid[] gridContent = new UIGrid[12];
	public GameObject parentScaling;
	public GameObject prefabCardEmpty;
	public GameObject prefabCard;
	GameObject spProfileCard;
	BoxCollider boxProfileCard;
	public AudioClip prefabClickSound;
	public UISprite  sp_emblem;
	public BoxCollider boxEmblem;
	public GameObject prefabItemTempel;

	/// <summary>
	/// Marker pairs exist only for panels with more entries than lengthShownContent. A panel's top
	/// and bottom markers are added together, so they share one index in both lists, and that index
	/// is the two-digit prefix of the marker names.
	/// </summary>
	List<mainMenuFocus> topContent = new List<mainMenuFocus>();
	List<mainMenuFocus> bottomContent = new List<mainMenuFocus>();
	/// <summary>
	/// Total ranking entries per panel, set when its rows are built. addBottomandRemoveAbove uses
	/// it to stop at the last rank.
	/// </summary>
	int[] lengthChildContent = new int[12];
	/// <summary>
	/// idxTop/idxBottom and yTop/yBottom are filled by ApplyTopAndBottomValue. They hold the rank
	/// and local y of the highest and lowest row currently placed in each panel.
	/// </summary>
	int[] idxTop = new int[12];
	int[] idxBottom = new int[12];
	float[] yTop = new float[12];
	float[] yBottom = new float[12];
	/// <summary>
	/// The player's position in each panel's sorted ranking. Start sets it to -1, meaning not
	/// found, and MyRankDown does nothing while it is negative.
	/// </summary>
	int[] saveYourRank = new int[12];
	/// <summary>
	/// Row objects of solo panels 0 to 8; itemDrag9 to itemDrag11 hold the team panels. Entry i is
	/// created for rank i, but scrolling recycles rows, so list order and shown rank differ
	/// afterwards.
	/// </summary>
	List<mainMenu_contentLeaderboard> itemDrag0 = new List<mainMenu_contentLeaderboard>();
	List<mainMenu_contentLeaderboard> itemDrag1 = new List<mainMenu_contentLeaderboard>();
	List<mainMenu_contentLeaderboard> itemDrag2 = new List<mainMenu_contentLeaderboard>();
	List<mainMenu_contentLeaderboard> itemDrag3 = new List<mainMenu_contentLeaderboard>();
	List<mainMenu_contentLeaderboard> itemDrag4 = new List<mainMenu_contentLeaderboard>();
	List<mainMenu_contentLeaderboard> itemDrag5 = new List<mainMenu_contentLeaderboard>();
	List<mainMenu_contentLeaderboard> itemDrag6 = new List<mainMenu_contentLeaderboard>();
	List<mainMenu_contentLeaderboard> itemDrag7 = new List<mainMenu_contentLeaderboard>();
	List<mainMenu_contentLeaderboard> itemDrag8 = new List<mainMenu_contentLeaderboard>();
	List<mainMenu_contentTeam> itemDrag9 = new List<mainMenu_contentTeam>();
	List<mainMenu_contentTeam> itemDrag10 = new List<mainMenu_contentTeam>();
	List<mainMenu_contentTeam> itemDrag11 = new List<mainMenu_contentTeam>();
	/// <summary>
	/// Maximum rows created per panel. Longer rankings are paged by recycling these rows a third of
	/// this count (7) at a time.
	/// </summary>
	int lengthShownContent = 21;
	/// <summary>
	/// One loading spinner per panel. Start creates them, and the panel's build coroutine destroys
	/// its spinner by index.
	/// </summary>
	My2dAnimasi[] animMiniLoading = new My2dAnimasi[12];
	public My2dAnimasi prefabMiniLoading;
	public UILabel txResetTime;
	public GameObject parentPanelProfile;
	public bool hasReceivedLeaderboardData;
	/// <summary>
	/// Draggable panel per content index. ResetPanelDrag resets the one for the panel being left.
	/// </summary>
	public UIDraggablePanel[] panelDrag = new UIDraggablePanel[12];
	public mainMenu_dropDown menuDropDown;
	public UIInput inputStatus;
	UILabel currentChangeLabel;
	int urutChangeStatus;//0 = tdk berubah, 50 = berubah
	/// <summary>
	/// Step of Update's loading state machine. Odd values after a send are waiting states, and only
	/// the public Finish methods or a panel coroutine move past them.
	/// </summary>
	int stageLoadData = 0;
	public GameObject prefabNoData;
	bool adaOtherPopUp = false;//untuk mentriger setelah masuk ke main menu, ada popup lain yang di tampilkan(ketika bisa tampil)
	/// <summary>
	/// While true, Update does not open the next queued popup. The additive-scene button handlers
	/// set it.
	/// </summary>
	public bool lagiPopUpScene;

	/// <summary>
	/// Overlay shown while MyRankDown springs the panel toward the player's row. It is hidden when
	/// the spring finishes or when another tab or mode is picked.
	/// </summary>
	public GameObject tempelan;
	public GameObject tempelLoad;
	public GameObject btnMyRank;

	/// <summary>
	/// Registers the static instance in Awake, so other scripts' Start methods can already find it.
	/// </summary>
	void Awake(){
		instance = this;
	}
	// Use this for initialization
	void Start () {
		// Starts the looping frame animation "0,1,2,3" on the loading indicator.
		tempelLoad.GetComponent<VocNguiSpriteAnimation>().AnimateSprite("0,1,2,3", true, 10);

		for(int i=0;i<12;i++){
			// -1 marks that the player has not been found in the panel yet, which MyRankDown
			// checks before scrolling.
			saveYourRank[i] = -1;
		}

		bool thisLoadLevelAdditive = true;
		// A viewTournamentResult of 0 or less replaces this scene with the tournament result.
		// Otherwise, a first login adds the tutorial scene on top of the menu.
		if(LocalData1ToSky.instance.userData["viewTournamentResult"]<=0){
			thisLoadLevelAdditive = false;
			Application.LoadLevel("tournamentResult");
		}else if(LocalData1ToSky.instance.userData["viewTournamentResult"]>0){
			thisLoadLevelAdditive = false;
			if(GlobalDefine.Instance.FIRST_LOGIN){
				Application.LoadLevelAdditive("tutorialScene");
			}
		}
		if(thisLoadLevelAdditive){
			Application.LoadLevelAdditive(LocalData1ToSky.instance.ArrangePopUpMainMenu[0]);
			LocalData1ToSky.instance.ArrangePopUpMainMenu.RemoveAt(0);
		}

		// Leaderboard data is cleared and the loading stage is reset to 0, so Update's state
		// machine starts from its first step every time this scene starts.
		LocalData1ToSky.instance.ClearAllLeaderBoardData();

		stageLoadData = 0;
		
		// Each navigation handler does nothing while popups are still queued in
		// ArrangePopUpMainMenu. The division button and the emblem share one handler.
		UIEventListener.Get(btMission.gameObject).onClick += loadLevelMission;
		UIEventListener.Get(btProfile.gameObject).onClick += loadLevelProfile;
		UIEventListener.Get(btShop.gameObject).onClick += loadLevelShop;
		UIEventListener.Get(btInvite.gameObject).onClick += loadLevelInviteScene;
		UIEventListener.Get(btMessage.gameObject).onClick += loadLevelMessageScene;
		UIEventListener.Get(btOption.gameObject).onClick += loadLevelOptionScene;
		UIEventListener.Get(btPlay.gameObject).onClick += loadLevelPlayMenu;
		UIEventListener.Get(btDivision.gameObject).onClick += loadLevelDivisionScene;
		UIEventListener.Get(boxEmblem.gameObject).onClick += loadLevelDivisionScene;
		UIEventListener.Get(btnMyRank).onClick += MyRankDown;

		// bt_time is indexed with bt_mode's length here, so both tab arrays need the same number
		// of entries.
		lengthLoop = bt_mode.Length;
		for(int i=0;i<lengthLoop;i++){
			UIEventListener.Get(bt_mode[i].gameObject).onClick += chooseMode;
			UIEventListener.Get(bt_time[i].gameObject).onClick += chooseTime;
		}
		lengthLoop = bt_mode_battle.Length;
		for(int i=0;i<lengthLoop;i++){
			UIEventListener.Get(bt_mode_battle[i].gameObject).onClick += chooseModeBattle;
		}

		// Each panel gets its own spinner as a child at z -1, in front of the panel.
		// InstantiateItemDrag and its team version destroy it by panel index.
		lengthLoop = animMiniLoading.Length;
		for(int i=0;i<lengthLoop;i++){
			animMiniLoading[i] = Instantiate(prefabMiniLoading,Vector3.zero,Quaternion.Euler(Vector3.zero)) as My2dAnimasi;
			animMiniLoading[i].gameObject.layer = 0;
			animMiniLoading[i].transform.parent = content[i].transform;
			animMiniLoading[i].transform.localScale = new Vector3(1f,1f,1f);
			animMiniLoading[i].transform.localPosition = new Vector3(0f,0f,-1f);
			animMiniLoading[i].name = "miniLoading_"+i; 
			animMiniLoading[i].PlayAnimasi("loop");
		}

		lengthLoop = bt_mode.Length;
		// The glow is looked up by name in the scene, replacing any inspector value, and placed on
		// the first mode tab at z -2.
		spGlow = GameObject.Find("sp_glow");
		spGlow.transform.localPosition = new Vector3(bt_mode[0].transform.localPosition.x,bt_mode[0].transform.localPosition.y,-2);

		UpdateAlertMessage();

		currentModeBattle = 0;

		// Guests start on time tab 1 because tab 0's collider is disabled for them, and
		// changePanel keeps it disabled. The tab sprites are swapped by hand with the same 15-unit
		// shift chooseTime uses. Non-guests request panel 0, which equals currentContent, so
		// changePanel does nothing.
		if(LocalData1ToSky.instance.isGuest){
			currentMode = 0;
			currentTime = 1;
			StartCoroutine(changePanel(currentMode,currentTime));

			bt_time[0].enabled = false;
			anim_time[0].PlayAnimasi("0");
			anim_time[0].transform.localPosition+=new Vector3(0,15,0);
			anim_time[1].PlayAnimasi("1");
			anim_time[1].transform.localPosition-=new Vector3(0,15,0);
		}else{
			currentMode = 0;
			currentTime = 0;
			StartCoroutine(changePanel(currentMode,currentTime));

		}

		UpdateMonkeyCard();

		// League values 0 to 5 each pick an emblem sprite and resize it. Any other value leaves
		// the sprite set in the scene.
		long curLeague = LocalData1ToSky.instance.userData["league"];
		if(curLeague==0){
			//novice
			sp_emblem.spriteName = "emblem_novice";
			sp_emblem.MakePixelPerfect();
		}else if(curLeague==1){
			//bronze
			sp_emblem.spriteName = "emblem_bronze";
			sp_emblem.MakePixelPerfect();
		}else if(curLeague==2){
			//silver
			sp_emblem.spriteName = "emblem_silver";
			sp_emblem.MakePixelPerfect();
		}else if(curLeague==3){
			//gold
			sp_emblem.spriteName = "emblem_gold";
			sp_emblem.MakePixelPerfect();
		}else if(curLeague==4){
			//diamond
			sp_emblem.spriteName = "emblem_diamond";
			sp_emblem.MakePixelPerfect();
		}else if(curLeague==5){
			//titanium
			sp_emblem.spriteName = "emblem_titanium";
			sp_emblem.MakePixelPerfect();
		}

		// The status input is limited to 15 characters and submitted through submitText.
		// urutChangeStatus 0 keeps Update from mirroring text until StartEnterStatus runs.
		inputStatus.onSubmit += submitText;
		inputStatus.maxChars = 15;
		urutChangeStatus = 0;
		Resources.UnloadUnusedAssets();

		tempelan.SetActive(false);
		
	}

	/// <summary>
	/// Opens the first queued popup scene additively and removes it from the queue. With an empty
	/// queue it clears adaOtherPopUp, which lets Update pick up later additions. Update calls this
	/// once when entries appear; after that, each further popup opens only when a caller invokes
	/// this method again.
	/// </summary>
	public void ShowOTherPopUpFirst(){
		if(LocalData1ToSky.instance.ArrangePopUpMainMenu.Count>0){
			Application.LoadLevelAdditive(LocalData1ToSky.instance.ArrangePopUpMainMenu[0]);
			LocalData1ToSky.instance.ArrangePopUpMainMenu.RemoveAt(0);
		}else{
			adaOtherPopUp = false;
		}
	}
	
	/// <summary>
	/// Shows the remaining time at once, then refreshes it every second through InvokeRepeating.
	/// </summary>
	public void UpdateTextResetTime(){
		UpdateTextResetTimeInvoke();
		InvokeRepeating("UpdateTextResetTimeInvoke",1f,1f);
	}
	
	void UpdateTextResetTimeInvoke(){
		// MainMenuResetTime is scaled by 1000 before the network time is subtracted, and
		// ChangeMinuteToString divides the difference by 60000. For example, 1,000,000 and a
		// network time of 999,940,000 leave 60,000, shown as "1 m". Once the difference is 0 or
		// less, the label keeps its last text.
		long timeLeftToThis = LocalData1ToSky.instance.MainMenuResetTime*1000-(long)ServerTimeManager.instance.NetworkTime;
		if(timeLeftToThis>0){
			txResetTime.text = ChangeMinuteToString(timeLeftToThis);
		}
	}
	
	/// <summary>
	/// Rebuilds the profile card. The old card is destroyed; slotCard1 0 uses the empty-card
	/// prefab, and any other value n uses collection entry n-1 (slot 3 uses collections[2]). The
	/// new card gets a 200x335 collider, press scaling to 0.9, a click sound and a click handler
	/// that opens the inventory.
	/// </summary>
	public void UpdateMonkeyCard(){
		if(spProfileCard!=null){
			Destroy(spProfileCard);
		}
		GameObject prefabToInstantiate;
		if(LocalData1ToSky.instance.userData["slotCard1"]==0){
			prefabToInstantiate = prefabCardEmpty;
		}else{
			prefabToInstantiate = prefabCard.GetComponent<CardCollections>().collections[(int)LocalData1ToSky.instance.userData["slotCard1"]-1];
		}
		spProfileCard = GameObject.Instantiate(prefabToInstantiate,Vector3.zero,Quaternion.Euler(Vector3.zero)) as GameObject;
		spProfileCard.transform.parent = parentPanelProfile.transform;
		spProfileCard.transform.localScale = new Vector3(0.7f,0.7f,0.7f);
		spProfileCard.transform.localPosition = new Vector3(-208f,-370f,-1f);
		// The collider is kept in boxProfileCard so loadLevelInventory can disable it for three
		// seconds after a click.
		boxProfileCard = spProfileCard.AddComponent<BoxCollider>();
		UIButton thisMonkeyButton = spProfileCard.AddComponent<UIButton>();
		thisMonkeyButton.tweenTarget = spProfileCard;
		UIButtonScale thisMonkeyButtonScale = spProfileCard.AddComponent<UIButtonScale>();
		thisMonkeyButtonScale.pressed = new Vector3(0.9f,0.9f,1f);
		NguiSoundHelper thisMonkeyNguiSoundHelper = spProfileCard.AddComponent<NguiSoundHelper>();
		thisMonkeyNguiSoundHelper.audioClip = prefabClickSound;
		boxProfileCard.size = new Vector3(200f,335f,1f);
		
		UIEventListener.Get(spProfileCard).onClick += loadLevelInventory;
		Resources.UnloadUnusedAssets();

		// Re-enables the emblem that UpdateMonkeyCardFromTutorial turns off.
		boxEmblem.enabled = true;		
	}

	// tutorial shows card 1 by default
	public void UpdateMonkeyCardFromTutorial(){
		// Shows collection entry 0 at z -0.69 with no collider, button or click handler, and
		// disables the emblem so the division scene cannot be opened from it.
		if(spProfileCard!=null){
			Destroy(spProfileCard);
		}
		GameObject prefabToInstantiate;
		prefabToInstantiate = prefabCard.GetComponent<CardCollections>().collections[0];
		spProfileCard = GameObject.Instantiate(prefabToInstantiate,Vector3.zero,Quaternion.Euler(Vector3.zero)) as GameObject;
		spProfileCard.transform.parent = parentPanelProfile.transform;
		spProfileCard.transform.localScale = new Vector3(0.7f,0.7f,0.7f);
		spProfileCard.transform.localPosition = new Vector3(-208f,-370f,-0.69f);
		Resources.UnloadUnusedAssets();
		
		boxEmblem.enabled = false;		
	}

	/// <summary>
	/// Builds refFriendScoreBattle from FriendRefToMain, only while the reference list is empty, so
	/// FriendRefToMain needs at least one entry per friend score. It then sorts FriendScoreBattle
	/// descending and moves each reference with its score. The double loop swaps whenever a[i] &gt;
	/// a[j] over all i and j: [3,1,2] becomes [1,3,2], then [3,1,2], then [3,2,1].
	/// </summary>
	public void UpdateFriendBattle(){
		int lengthLoops = 0; 
		if(LocalData1ToSky.instance.refFriendScoreBattle.Count<=0){
			lengthLoops = LocalData1ToSky.instance.FriendScoreBattle.Count;
			for(int i = 0;i<lengthLoops;i++){
				LocalData1ToSky.instance.refFriendScoreBattle.Add(LocalData1ToSky.instance.FriendRefToMain[i]);
			}
			//fullorder
			long totalTemp = 0;
			int refTemp = 0;
			for(int i=0;i<lengthLoops;i++){
				for(int j=0;j<lengthLoops;j++){
					if(LocalData1ToSky.instance.FriendScoreBattle[i]>LocalData1ToSky.instance.FriendScoreBattle[j]){
						totalTemp = LocalData1ToSky.instance.FriendScoreBattle[i];
						refTemp = LocalData1ToSky.instance.refFriendScoreBattle[i];
						LocalData1ToSky.instance.FriendScoreBattle[i] = LocalData1ToSky.instance.FriendScoreBattle[j];
						LocalData1ToSky.instance.refFriendScoreBattle[i] = LocalData1ToSky.instance.refFriendScoreBattle[j];
						LocalData1ToSky.instance.FriendScoreBattle[j] = totalTemp;
						LocalData1ToSky.instance.refFriendScoreBattle[j] = refTemp;
					}
				}
			}
		}
	}

	/// <summary>
	/// Same descending in-place sort for scoreCurrent, but the references start as the positions
	/// 0..n-1. A non-empty refScoreCurrent leaves both lists unchanged.
	/// </summary>
	public void UpdateWorldBattle(){
		int lengthLoops = 0; 
		if(LocalData1ToSky.instance.refScoreCurrent.Count<=0){
			lengthLoops = LocalData1ToSky.instance.scoreCurrent.Count;
			for(int i = 0;i<lengthLoops;i++){
				LocalData1ToSky.instance.refScoreCurrent.Add(i);
			}
			//fullorder
			long totalTemp = 0;
			int refTemp = 0;
			for(int i=0;i<lengthLoops;i++){
				for(int j=0;j<lengthLoops;j++){
					if(LocalData1ToSky.instance.scoreCurrent[i]>LocalData1ToSky.instance.scoreCurrent[j]){
						totalTemp = LocalData1ToSky.instance.scoreCurrent[i];
						refTemp = LocalData1ToSky.instance.refScoreCurrent[i];
						LocalData1ToSky.instance.scoreCurrent[i] = LocalData1ToSky.instance.scoreCurrent[j];
						LocalData1ToSky.instance.refScoreCurrent[i] = LocalData1ToSky.instance.refScoreCurrent[j];
						LocalData1ToSky.instance.scoreCurrent[j] = totalTemp;
						LocalData1ToSky.instance.refScoreCurrent[j] = refTemp;
					}
				}
			}
		}
	}

	/// <summary>
	/// Same descending sort for scoreBest, with refScoreBest built as positions only while it is
	/// empty.
	/// </summary>
	public void UpdateAllTimeBattle(){
		int lengthLoops = 0; 
		if(LocalData1ToSky.instance.refScoreBest.Count<=0){
			lengthLoops = LocalData1ToSky.instance.scoreBest.Count;
			for(int i = 0;i<lengthLoops;i++){
				LocalData1ToSky.instance.refScoreBest.Add(i);
			}
			//fullorder
			long totalTemp = 0;
			int refTemp = 0;
			for(int i=0;i<lengthLoops;i++){
				for(int j=0;j<lengthLoops;j++){
					if(LocalData1ToSky.instance.scoreBest[i]>LocalData1ToSky.instance.scoreBest[j]){
						totalTemp = LocalData1ToSky.instance.scoreBest[i];
						refTemp = LocalData1ToSky.instance.refScoreBest[i];
						LocalData1ToSky.instance.scoreBest[i] = LocalData1ToSky.instance.scoreBest[j];
						LocalData1ToSky.instance.refScoreBest[i] = LocalData1ToSky.instance.refScoreBest[j];
						LocalData1ToSky.instance.scoreBest[j] = totalTemp;
						LocalData1ToSky.instance.refScoreBest[j] = refTemp;
					}
				}
			}
		}
	}

	/// <summary>
	/// Builds one solo panel over several frames. First it reorders equal scores: the entry with
	/// the larger allSubmitData value, looked up through its reference, moves first, and if those
	/// match, the higher allLeagueLeaderBoard value wins. It then finds the player's row, creates
	/// up to 21 rows one per frame, and adds the marker pair when there are more entries, or shows
	/// the no-data sprite. Finally it sets the stage for the next panel.
	/// </summary>
	IEnumerator InstantiateItemDrag(int idxParent, List<mainMenu_contentLeaderboard> itemDrag, List<int> refIdxLocalData, List<long> scoreLocalData,List<long> allSubmitData){
		int lengthLoops = scoreLocalData.Count;
		int lengthLoops2 = 0;
		int nextLoops = 0;
		long valueTempSV = 0;
		for(int i=0;i<lengthLoops;i=nextLoops){
			nextLoops = i+1;
			if(nextLoops<lengthLoops){
				for(int j=nextLoops;j<lengthLoops;j++){
					// Only entries with the same score are compared, so swapping the scores
					// changes nothing and only the references move. For example, scores [50,50]
					// with submit values [10,20] end with the second entry's reference first.
					if(scoreLocalData[i]==scoreLocalData[j]){
						if(allSubmitData[refIdxLocalData[i]]!=allSubmitData[refIdxLocalData[j]]){
							if(allSubmitData[refIdxLocalData[i]]<allSubmitData[refIdxLocalData[j]]){
								valueTempSV = scoreLocalData[i];
								lengthLoops2 = refIdxLocalData[i];
								scoreLocalData[i] = scoreLocalData[j];
								refIdxLocalData[i] = refIdxLocalData[j];
								scoreLocalData[j] = valueTempSV;
								refIdxLocalData[j] = lengthLoops2;
							}
						}else{
							if(LocalData1ToSky.instance.allLeagueLeaderBoard[refIdxLocalData[i]]<LocalData1ToSky.instance.allLeagueLeaderBoard[refIdxLocalData[j]]){
								valueTempSV = scoreLocalData[i];
								lengthLoops2 = refIdxLocalData[i];
								scoreLocalData[i] = scoreLocalData[j];
								refIdxLocalData[i] = refIdxLocalData[j];
								scoreLocalData[j] = valueTempSV;
								refIdxLocalData[j] = lengthLoops2;
							}
						}
					}
				}
			}
		}
		// The spinner is destroyed before any yield, so it disappears even when the panel has no
		// entries.
		Destroy(animMiniLoading[idxParent].gameObject);
		lengthLoops = scoreLocalData.Count;
		if(lengthLoops>0){
			lengthLoops2 = 0;
			for(int k=0;k<refIdxLocalData.Count;k++){
				// allIDLeaderBoard is indexed by entry reference, so k is the player's position
				// after the sort. The first match wins.
				if(LocalData1ToSky.instance.userId==LocalData1ToSky.instance.allIDLeaderBoard[refIdxLocalData[k]]){
					saveYourRank[idxParent] = k;
					break;
				}
			}
			lengthChildContent[idxParent] = refIdxLocalData.Count;
			lengthLoops = lengthChildContent[idxParent];
			// Only the first 21 ranks get objects. For example, 50 entries give 21 rows, and ranks
			// 21 to 49 are reached later by recycling.
			if(lengthChildContent[idxParent]>lengthShownContent){
				lengthLoops = lengthShownContent;
			}
			lengthLoops2 = 0;
			for(int i=0;i<lengthLoops;i++){
				// Rows are created one per frame, spreading the Resources.Load and Instantiate
				// cost while the rest of the menu keeps running.
				yield return new WaitForEndOfFrame();	
				itemDrag.Add(Instantiate(Resources.Load(pathResources+"ItemDrag", typeof(mainMenu_contentLeaderboard))) as mainMenu_contentLeaderboard);
				// Row names follow "PP_itemDrag_R" with a two-digit panel PP, for example
				// "03_itemDrag_7". returnStrRank strips that prefix to recover the rank, so every
				// rename must keep this format.
				if(idxParent<10){
					itemDrag[i].name = "0"+idxParent+"_itemDrag_"+i;
				}else{
					itemDrag[i].name = ""+idxParent+"_itemDrag_"+i;
				}
				itemDrag[i].transform.parent = gridContent[idxParent].transform;
				// Row i sits i cell heights below the grid origin, so y order matches rank order,
				// which ApplyTopAndBottomValue relies on.
				itemDrag[i].transform.localPosition = new Vector3(0f,-i*gridContent[idxParent].cellHeight,0f);
				itemDrag[i].transform.localScale = new Vector3(1f,1f,1f);
				itemDrag[i].typeContent = idxParent;
				itemDrag[i].currentRank = i;
				itemDrag[i].isTempelan = false;
				itemDrag[i].SetValue();
			}
			if(lengthChildContent[idxParent]>lengthShownContent){
				yield return new WaitForEndOfFrame();	
				// Marker names follow "MM_top_PP": MM is the marker's index in topContent padded
				// to two digits, and PP is the panel. A marker at index 0 for panel 4 becomes
				// "00_top_04". addAboveandRemoveBottom parses both numbers back out.
				topContent.Add(Instantiate(Resources.Load(pathResources+"goLoad", typeof(mainMenuFocus))) as mainMenuFocus);
				if(idxParent>=10){
					topContent[topContent.Count-1].name = (topContent.Count-1).ToString()+"_top_"+idxParent;
				}else{
					topContent[topContent.Count-1].name = (topContent.Count-1).ToString()+"_top_0"+idxParent;
				}
				if(topContent.Count-1<10){
					topContent[topContent.Count-1].name = "0"+topContent[topContent.Count-1].name;
				}
				topContent[topContent.Count-1].transform.parent = gridContent[idxParent].transform;
				// The top marker sits on the second row, and the bottom marker on the
				// second-to-last created row. With 21 rows, the bottom marker is at y = -19 cell
				// heights.
				topContent[topContent.Count-1].transform.localPosition = new Vector3(0f,-gridContent[idxParent].cellHeight,0f);
				topContent[topContent.Count-1].transform.localScale = new Vector3(1f,1f,1f);
				// lengthLoops2 was reset to 0 above, so a new top marker starts as "veryTop".
				if(lengthLoops2<=0){
					topContent[topContent.Count-1].status = "veryTop";
				}
				topContent[topContent.Count-1].isBottom = false;

				// The bottom marker is added right after the top one, which keeps both marker
				// lists index-aligned per panel.
				bottomContent.Add(Instantiate(Resources.Load(pathResources+"goLoad", typeof(mainMenuFocus))) as mainMenuFocus);
				if(idxParent>=10){
					bottomContent[bottomContent.Count-1].name = (bottomContent.Count-1).ToString()+"_bottom_"+idxParent;
				}else{
					bottomContent[bottomContent.Count-1].name = (bottomContent.Count-1).ToString()+"_bottom_0"+idxParent;
				}
				if(bottomContent.Count-1<10){
					bottomContent[bottomContent.Count-1].name = "0"+bottomContent[bottomContent.Count-1].name;
				}
				bottomContent[bottomContent.Count-1].transform.parent = gridContent[idxParent].transform;
				bottomContent[bottomContent.Count-1].transform.localPosition = new Vector3(0f,-(lengthLoops-2)*gridContent[idxParent].cellHeight,0f);
				bottomContent[bottomContent.Count-1].transform.localScale = new Vector3(1f,1f,1f);
				bottomContent[bottomContent.Count-1].status = string.Empty;
				bottomContent[bottomContent.Count-1].isBottom = true;
			}

		}else if(lengthLoops<=0){
			// An empty ranking gets the no-data sprite at the panel centre instead of rows.
			GameObject goNoData = NGUITools.AddChild(content[idxParent].gameObject,prefabNoData);
			goNoData.transform.localPosition = new Vector3(0f,0f,0f);
			goNoData.GetComponent<UISprite>().MakePixelPerfect();
			//display text not data
		}

		// Panel n hands over to stage 100+10n, and Update's case for that stage builds the next
		// panel. Stage 210 from panel 11 matches no case and ends the chain.
		switch(idxParent){
		case 0:stageLoadData = 100;break;
		case 1:stageLoadData = 110;break;
		case 2:stageLoadData = 120;break;
		case 3:stageLoadData = 130;break;
		case 4:stageLoadData = 140;break;
		case 5:stageLoadData = 150;break;
		case 6:stageLoadData = 160;break;
		case 7:stageLoadData = 170;break;
		case 8:stageLoadData = 180;break;
		case 9:stageLoadData = 190;break;
		case 10:stageLoadData = 200;break;
		case 11:stageLoadData = 210;break;
		}
	}

	/// <summary>
	/// Team version of the panel build. Equal team scores are reordered only by the larger
	/// allTeamSubmit value. The player's row is the first team in which either member, allTeamUser1
	/// or allTeamUser2, equals userId. Rows are placed at x 1.5, and the top marker always starts
	/// as "veryTop".
	/// </summary>
	IEnumerator InstantiateItemDragContentTeam(int idxParent, List<mainMenu_contentTeam> itemDrag, List<long> refIdxLocalData, List<int> scoreLocalData,List<long> allSubmitData){
		int lengthLoops = scoreLocalData.Count;
		int nextLoops = 0;
		int valueTempSV = 0;
		long valueTempFromRefIndexSV = 0;
		for(int i=0;i<lengthLoops;i=nextLoops){
			nextLoops = i+1;
			if(nextLoops<lengthLoops){
				for(int j=nextLoops;j<lengthLoops;j++){
					if(scoreLocalData[i]==scoreLocalData[j]){
						if(allSubmitData[(int)refIdxLocalData[i]]<allSubmitData[(int)refIdxLocalData[j]]){
							valueTempSV = scoreLocalData[i];
							valueTempFromRefIndexSV = refIdxLocalData[i];
							scoreLocalData[i] = scoreLocalData[j];
							refIdxLocalData[i] = refIdxLocalData[j];
							scoreLocalData[j] = valueTempSV;
							refIdxLocalData[j] = valueTempFromRefIndexSV;
						}
					}
				}
			}
		}
		lengthLoops = scoreLocalData.Count;
		int ThisUserID0 = 0;
		int ThisUserID1 = 0;
		// The reference lists read here (refTeamFB, refTeamWorld, refTeamAllTime) are the ones
		// Update passes as refIdxLocalData for panels 9, 10 and 11. After the tie reordering
		// above, k is therefore the team's position in that panel.
		for(int k=0;k<lengthLoops;k++){
			switch(idxParent){
			case 9://FB
				ThisUserID0 = LocalData1ToSky.instance.allTeamUser1[(int)LocalData1ToSky.instance.refTeamFB[k]];
				ThisUserID1 = LocalData1ToSky.instance.allTeamUser2[(int)LocalData1ToSky.instance.refTeamFB[k]];
				break;
			case 10://World
				ThisUserID0 = LocalData1ToSky.instance.allTeamUser1[(int)LocalData1ToSky.instance.refTeamWorld[k]];
				ThisUserID1 = LocalData1ToSky.instance.allTeamUser2[(int)LocalData1ToSky.instance.refTeamWorld[k]];
				break;
			case 11://AllTime
				ThisUserID0 = LocalData1ToSky.instance.allTeamUser1[(int)LocalData1ToSky.instance.refTeamAllTime[k]];
				ThisUserID1 = LocalData1ToSky.instance.allTeamUser2[(int)LocalData1ToSky.instance.refTeamAllTime[k]];
				break;
			}
			if(LocalData1ToSky.instance.userId==ThisUserID0 || LocalData1ToSky.instance.userId==ThisUserID1){
				saveYourRank[idxParent] = k;
				break;
			}
		}
		// Unlike the solo version, the rank search runs before the spinner is removed; both still
		// happen before the first yield.
		Destroy(animMiniLoading[idxParent].gameObject);

		if(lengthLoops>0){
			lengthChildContent[idxParent] = refIdxLocalData.Count;
			lengthLoops = lengthChildContent[idxParent];
			if(lengthChildContent[idxParent]>lengthShownContent){
				lengthLoops = lengthShownContent;
			}
			for(int i=0;i<lengthLoops;i++){
				yield return new WaitForEndOfFrame();	
				itemDrag.Add(Instantiate(Resources.Load(pathResources+"ItemDragTeam", typeof(mainMenu_contentTeam))) as mainMenu_contentTeam);
				if(idxParent<10){
					itemDrag[i].name = "0"+idxParent+"_itemDrag_"+i;
				}else{
					itemDrag[i].name = ""+idxParent+"_itemDrag_"+i;
				}
				itemDrag[i].transform.parent = gridContent[idxParent].transform;
				itemDrag[i].transform.localPosition = new Vector3(1.5f,-i*gridContent[idxParent].cellHeight,0f);
				itemDrag[i].transform.localScale = new Vector3(1f,1f,1f);
				itemDrag[i].typeContent = idxParent;
				itemDrag[i].currentRank = i;
				itemDrag[i].SetValue();
			}
			if(lengthChildContent[idxParent]>lengthShownContent){
				yield return new WaitForEndOfFrame();	
				topContent.Add(Instantiate(Resources.Load(pathResources+"goLoad", typeof(mainMenuFocus))) as mainMenuFocus);
				if(idxParent>=10){
					topContent[topContent.Count-1].name = (topContent.Count-1).ToString()+"_top_"+idxParent;
				}else{
					topContent[topContent.Count-1].name = (topContent.Count-1).ToString()+"_top_0"+idxParent;
				}
				if(topContent.Count-1<10){
					topContent[topContent.Count-1].name = "0"+topContent[topContent.Count-1].name;
				}
				topContent[topContent.Count-1].transform.parent = gridContent[idxParent].transform;
				topContent[topContent.Count-1].transform.localPosition = new Vector3(0f,-gridContent[idxParent].cellHeight,0f);
				topContent[topContent.Count-1].transform.localScale = new Vector3(1f,1f,1f);
				topContent[topContent.Count-1].status = "veryTop";
				topContent[topContent.Count-1].isBottom = false;
				bottomContent.Add(Instantiate(Resources.Load(pathResources+"goLoad", typeof(mainMenuFocus))) as mainMenuFocus);
				if(idxParent>=10){
					bottomContent[bottomContent.Count-1].name = (bottomContent.Count-1).ToString()+"_bottom_"+idxParent;
				}else{
					bottomContent[bottomContent.Count-1].name = (bottomContent.Count-1).ToString()+"_bottom_0"+idxParent;
				}
				if(bottomContent.Count-1<10){
					bottomContent[bottomContent.Count-1].name = "0"+bottomContent[bottomContent.Count-1].name;
				}
				bottomContent[bottomContent.Count-1].transform.parent = gridContent[idxParent].transform;
				bottomContent[bottomContent.Count-1].transform.localPosition = new Vector3(0f,-(lengthLoops-2)*gridContent[idxParent].cellHeight,0f);
				bottomContent[bottomContent.Count-1].transform.localScale = new Vector3(1f,1f,1f);
				bottomContent[bottomContent.Count-1].status = string.Empty;
				bottomContent[bottomContent.Count-1].isBottom = true;
			}
			
		}else if(lengthLoops<=0){
			GameObject goNoData = NGUITools.AddChild(content[idxParent].gameObject,prefabNoData);
			goNoData.transform.localPosition = new Vector3(0f,0f,0f);
			goNoData.GetComponent<UISprite>().MakePixelPerfect();
			//display text not data
		}
		
		switch(idxParent){
		case 0:stageLoadData = 100;break;
		case 1:stageLoadData = 110;break;
		case 2:stageLoadData = 120;break;
		case 3:stageLoadData = 130;break;
		case 4:stageLoadData = 140;break;
		case 5:stageLoadData = 150;break;
		case 6:stageLoadData = 160;break;
		case 7:stageLoadData = 170;break;
		case 8:stageLoadData = 180;break;
		case 9:stageLoadData = 190;break;
		case 10:stageLoadData = 200;break;
		case 11:stageLoadData = 210;break;
		}
	}

	/// <summary>
	/// Classic friend ranking. Unlike battle and infinite, this loop swaps when a[i] &lt; a[j],
	/// which sorts ascending: [3,1,2] becomes [1,2,3]. The lowest classic friend score therefore
	/// takes rank 0, with references taken from FriendRefToMain.
	/// </summary>
	public void UpdateFriendClassic(){
		int lengthLoops = 0; 
		if(LocalData1ToSky.instance.refFriendScoreClassic.Count<=0){
			lengthLoops = LocalData1ToSky.instance.FriendScoreClassic.Count;
			for(int i = 0;i<lengthLoops;i++){
				LocalData1ToSky.instance.refFriendScoreClassic.Add(LocalData1ToSky.instance.FriendRefToMain[i]);
			}
			//fullorder
			long totalTemp = 0;
			int refTemp = 0;
			for(int i=0;i<lengthLoops;i++){
				for(int j=0;j<lengthLoops;j++){
					if(LocalData1ToSky.instance.FriendScoreClassic[i]<LocalData1ToSky.instance.FriendScoreClassic[j]){
						totalTemp = LocalData1ToSky.instance.FriendScoreClassic[i];
						refTemp = LocalData1ToSky.instance.refFriendScoreClassic[i];
						LocalData1ToSky.instance.FriendScoreClassic[i] = LocalData1ToSky.instance.FriendScoreClassic[j];
						LocalData1ToSky.instance.refFriendScoreClassic[i] = LocalData1ToSky.instance.refFriendScoreClassic[j];
						LocalData1ToSky.instance.FriendScoreClassic[j] = totalTemp;
						LocalData1ToSky.instance.refFriendScoreClassic[j] = refTemp;
					}
				}
			}
		}
	}

	/// <summary>
	/// Classic world ranking, ascending like UpdateFriendClassic. refClassicCurrent is built as
	/// positions 0..n-1, and only while it is empty.
	/// </summary>
	public void UpdateWorldClassic(){
		int lengthLoops = 0; 
		if(LocalData1ToSky.instance.refClassicCurrent.Count<=0){
			lengthLoops = LocalData1ToSky.instance.classicCurrent.Count;
			for(int i = 0;i<lengthLoops;i++){
				LocalData1ToSky.instance.refClassicCurrent.Add(i);
			}
			//fullorder
			long totalTemp = 0;
			int refTemp = 0;
			for(int i=0;i<lengthLoops;i++){
				for(int j=0;j<lengthLoops;j++){
					if(LocalData1ToSky.instance.classicCurrent[i]<LocalData1ToSky.instance.classicCurrent[j]){
						totalTemp = LocalData1ToSky.instance.classicCurrent[i];
						refTemp = LocalData1ToSky.instance.refClassicCurrent[i];
						LocalData1ToSky.instance.classicCurrent[i] = LocalData1ToSky.instance.classicCurrent[j];
						LocalData1ToSky.instance.refClassicCurrent[i] = LocalData1ToSky.instance.refClassicCurrent[j];
						LocalData1ToSky.instance.classicCurrent[j] = totalTemp;
						LocalData1ToSky.instance.refClassicCurrent[j] = refTemp;
					}
				}
			}
		}
	}

	/// <summary>
	/// Classic best ranking, ascending, with refClassicBest built as positions only while it is
	/// empty.
	/// </summary>
	public void UpdateAlltimeClassic(){
		int lengthLoops = 0; 
		if(LocalData1ToSky.instance.refClassicBest.Count<=0){
			lengthLoops = LocalData1ToSky.instance.classicBest.Count;
			for(int i = 0;i<lengthLoops;i++){
				LocalData1ToSky.instance.refClassicBest.Add(i);
			}
			//fullorder
			long totalTemp = 0;
			int refTemp = 0;
			for(int i=0;i<lengthLoops;i++){
				for(int j=0;j<lengthLoops;j++){
					if(LocalData1ToSky.instance.classicBest[i]<LocalData1ToSky.instance.classicBest[j]){
						totalTemp = LocalData1ToSky.instance.classicBest[i];
						refTemp = LocalData1ToSky.instance.refClassicBest[i];
						LocalData1ToSky.instance.classicBest[i] = LocalData1ToSky.instance.classicBest[j];
						LocalData1ToSky.instance.refClassicBest[i] = LocalData1ToSky.instance.refClassicBest[j];
						LocalData1ToSky.instance.classicBest[j] = totalTemp;
						LocalData1ToSky.instance.refClassicBest[j] = refTemp;
					}
				}
			}
		}
	}

	/// <summary>
	/// Infinite friend ranking, sorted descending like the battle lists, with references taken from
	/// FriendRefToMain on the first call.
	/// </summary>
	public void UpdateFriendInfinite(){
		int lengthLoops = 0; 
		if(LocalData1ToSky.instance.refFriendScoreInfinite.Count<=0){
			lengthLoops = LocalData1ToSky.instance.FriendScoreInfinite.Count;
			for(int i = 0;i<lengthLoops;i++){
				LocalData1ToSky.instance.refFriendScoreInfinite.Add(LocalData1ToSky.instance.FriendRefToMain[i]);
			}
			//fullorder
			long totalTemp = 0;
			int refTemp = 0;
			for(int i=0;i<lengthLoops;i++){
				for(int j=0;j<lengthLoops;j++){
					if(LocalData1ToSky.instance.FriendScoreInfinite[i]>LocalData1ToSky.instance.FriendScoreInfinite[j]){
						totalTemp = LocalData1ToSky.instance.FriendScoreInfinite[i];
						refTemp = LocalData1ToSky.instance.refFriendScoreInfinite[i];
						LocalData1ToSky.instance.FriendScoreInfinite[i] = LocalData1ToSky.instance.FriendScoreInfinite[j];
						LocalData1ToSky.instance.refFriendScoreInfinite[i] = LocalData1ToSky.instance.refFriendScoreInfinite[j];
						LocalData1ToSky.instance.FriendScoreInfinite[j] = totalTemp;
						LocalData1ToSky.instance.refFriendScoreInfinite[j] = refTemp;
					}
				}
			}
		}
	}

	/// <summary>
	/// Infinite world ranking, descending, with references built as positions only while
	/// refInfiniteCurrent is empty.
	/// </summary>
	public void UpdateWorldInfinite(){
		int lengthLoops = 0; 
		if(LocalData1ToSky.instance.refInfiniteCurrent.Count<=0){
			lengthLoops = LocalData1ToSky.instance.infiniteCurrent.Count;
			for(int i = 0;i<lengthLoops;i++){
				LocalData1ToSky.instance.refInfiniteCurrent.Add(i);
			}
			//fullorder
			long totalTemp = 0;
			int refTemp = 0;
			for(int i=0;i<lengthLoops;i++){
				for(int j=0;j<lengthLoops;j++){
					if(LocalData1ToSky.instance.infiniteCurrent[i]>LocalData1ToSky.instance.infiniteCurrent[j]){
						totalTemp = LocalData1ToSky.instance.infiniteCurrent[i];
						refTemp = LocalData1ToSky.instance.refInfiniteCurrent[i];
						LocalData1ToSky.instance.infiniteCurrent[i] = LocalData1ToSky.instance.infiniteCurrent[j];
						LocalData1ToSky.instance.refInfiniteCurrent[i] = LocalData1ToSky.instance.refInfiniteCurrent[j];
						LocalData1ToSky.instance.infiniteCurrent[j] = totalTemp;
						LocalData1ToSky.instance.refInfiniteCurrent[j] = refTemp;
					}
				}
			}
		}
	}

	/// <summary>
	/// Infinite best ranking, descending, with references built as positions only while
	/// refInfiniteBest is empty.
	/// </summary>
	public void UpdateAlltimeInfinite(){
		int lengthLoops = 0; 
		if(LocalData1ToSky.instance.refInfiniteBest.Count<=0){
			lengthLoops = LocalData1ToSky.instance.infiniteBest.Count;
			for(int i = 0;i<lengthLoops;i++){
				LocalData1ToSky.instance.refInfiniteBest.Add(i);
			}
			//fullorder
			long totalTemp = 0;
			int refTemp = 0;
			for(int i=0;i<lengthLoops;i++){
				for(int j=0;j<lengthLoops;j++){
					if(LocalData1ToSky.instance.infiniteBest[i]>LocalData1ToSky.instance.infiniteBest[j]){
						totalTemp = LocalData1ToSky.instance.infiniteBest[i];
						refTemp = LocalData1ToSky.instance.refInfiniteBest[i];
						LocalData1ToSky.instance.infiniteBest[i] = LocalData1ToSky.instance.infiniteBest[j];
						LocalData1ToSky.instance.refInfiniteBest[i] = LocalData1ToSky.instance.refInfiniteBest[j];
						LocalData1ToSky.instance.infiniteBest[j] = totalTemp;
						LocalData1ToSky.instance.refInfiniteBest[j] = refTemp;
					}
				}
			}
		}
	}

	/// <summary>
	/// Sorts the friend team scores descending together with refTeamFB. There is no empty-list
	/// check, so each call sorts again, and refTeamFB must already hold one reference per score.
	/// </summary>
	public void UpdateFriendBattleTeam(){
		int lengthLoops = LocalData1ToSky.instance.scoreTeamFB.Count;
		//fullorder
		int totalTemp = 0;
		long refTemp = 0;
		for(int i=0;i<lengthLoops;i++){
			for(int j=0;j<lengthLoops;j++){
				if(LocalData1ToSky.instance.scoreTeamFB[i]>LocalData1ToSky.instance.scoreTeamFB[j]){
					totalTemp = LocalData1ToSky.instance.scoreTeamFB[i];
					refTemp = LocalData1ToSky.instance.refTeamFB[i];
					LocalData1ToSky.instance.scoreTeamFB[i] = LocalData1ToSky.instance.scoreTeamFB[j];
					LocalData1ToSky.instance.refTeamFB[i] = LocalData1ToSky.instance.refTeamFB[j];
					LocalData1ToSky.instance.scoreTeamFB[j] = totalTemp;
					LocalData1ToSky.instance.refTeamFB[j] = refTemp;
				}
			}
		}
	}

	/// <summary>
	/// Collects world teams, those whose allTeamScoreType is 1 or more, into refTeamWorld and
	/// scoreTeamWorld, then sorts both descending by score. The temporaries swap roles here:
	/// totalTemp carries the reference and refTemp the score.
	/// </summary>
	public void UpdateWorldBattleTeam(){
		int lengthLoops = 0;
		if(LocalData1ToSky.instance.refTeamWorld.Count<=0){
			lengthLoops = LocalData1ToSky.instance.allTeamID.Count;
			for(int i=0;i<lengthLoops;i++){
				if(LocalData1ToSky.instance.allTeamScoreType[i]>=1){
					LocalData1ToSky.instance.refTeamWorld.Add(i);
					LocalData1ToSky.instance.scoreTeamWorld.Add(LocalData1ToSky.instance.allTeamScore[i]);
				}
			}
			//fullorder
			long totalTemp = 0;
			int refTemp = 0;
			lengthLoops = LocalData1ToSky.instance.refTeamWorld.Count;
			for(int i=0;i<lengthLoops;i++){
				for(int j=0;j<lengthLoops;j++){
					if(LocalData1ToSky.instance.scoreTeamWorld[i]>LocalData1ToSky.instance.scoreTeamWorld[j]){
						totalTemp = LocalData1ToSky.instance.refTeamWorld[i];
						refTemp = LocalData1ToSky.instance.scoreTeamWorld[i];
						LocalData1ToSky.instance.refTeamWorld[i] = LocalData1ToSky.instance.refTeamWorld[j];
						LocalData1ToSky.instance.scoreTeamWorld[i] = LocalData1ToSky.instance.scoreTeamWorld[j];
						LocalData1ToSky.instance.refTeamWorld[j] = totalTemp;
						LocalData1ToSky.instance.scoreTeamWorld[j] = refTemp;
					}
				}
			}
		}
	}

	/// <summary>
	/// Same as the world version for all-time teams, those with allTeamScoreType 0 or less, filling
	/// refTeamAllTime and scoreTeamAllTimer.
	/// </summary>
	public void UpdateAllTimeBattleTeam(){
		int lengthLoops = 0;
		if(LocalData1ToSky.instance.refTeamAllTime.Count<=0){
			lengthLoops = LocalData1ToSky.instance.allTeamID.Count;
			for(int i=0;i<lengthLoops;i++){
				if(LocalData1ToSky.instance.allTeamScoreType[i]<=0){
					LocalData1ToSky.instance.refTeamAllTime.Add(i);
					LocalData1ToSky.instance.scoreTeamAllTimer.Add(LocalData1ToSky.instance.allTeamScore[i]);
				}
			}
			//fullorder
			long totalTemp = 0;
			int refTemp = 0;
			lengthLoops = LocalData1ToSky.instance.refTeamAllTime.Count;
			for(int i=0;i<lengthLoops;i++){
				for(int j=0;j<lengthLoops;j++){
					if(LocalData1ToSky.instance.scoreTeamAllTimer[i]>LocalData1ToSky.instance.scoreTeamAllTimer[j]){
						totalTemp = LocalData1ToSky.instance.refTeamAllTime[i];
						refTemp = LocalData1ToSky.instance.scoreTeamAllTimer[i];
						LocalData1ToSky.instance.refTeamAllTime[i] = LocalData1ToSky.instance.refTeamAllTime[j];
						LocalData1ToSky.instance.scoreTeamAllTimer[i] = LocalData1ToSky.instance.scoreTeamAllTimer[j];
						LocalData1ToSky.instance.refTeamAllTime[j] = totalTemp;
						LocalData1ToSky.instance.scoreTeamAllTimer[j] = refTemp;
					}
				}
			}
		}
	}

	/// <summary>
	/// For each user ID in UserReceivedBanana, the first matching row in each solo panel (0 to 8)
	/// gets receivedResponFRomServer. Team panels are not searched.
	/// </summary>
	public void MarkThisFriendHasReceivedBanana(){
		int lengthLoops = LocalData1ToSky.instance.UserReceivedBanana.Count;
		int lengthLoopsTwo = 0;
		for(int i=0;i<lengthLoops;i++){
			lengthLoopsTwo = itemDrag0.Count;
			for(int j=0;j<lengthLoopsTwo;j++){
				if(itemDrag0[j].ThisUserID==LocalData1ToSky.instance.UserReceivedBanana[i]){
					itemDrag0[j].receivedResponFRomServer();
					break;
				}
			}
			lengthLoopsTwo = itemDrag1.Count;
			for(int j=0;j<lengthLoopsTwo;j++){
				if(itemDrag1[j].ThisUserID==LocalData1ToSky.instance.UserReceivedBanana[i]){
					itemDrag1[j].receivedResponFRomServer();
					break;
				}
			}
			lengthLoopsTwo = itemDrag2.Count;
			for(int j=0;j<lengthLoopsTwo;j++){
				if(itemDrag2[j].ThisUserID==LocalData1ToSky.instance.UserReceivedBanana[i]){
					itemDrag2[j].receivedResponFRomServer();
					break;
				}
			}
			lengthLoopsTwo = itemDrag3.Count;
			for(int j=0;j<lengthLoopsTwo;j++){
				if(itemDrag3[j].ThisUserID==LocalData1ToSky.instance.UserReceivedBanana[i]){
					itemDrag3[j].receivedResponFRomServer();
					break;
				}
			}
			lengthLoopsTwo = itemDrag4.Count;
			for(int j=0;j<lengthLoopsTwo;j++){
				if(itemDrag4[j].ThisUserID==LocalData1ToSky.instance.UserReceivedBanana[i]){
					itemDrag4[j].receivedResponFRomServer();
					break;
				}
			}
			lengthLoopsTwo = itemDrag5.Count;
			for(int j=0;j<lengthLoopsTwo;j++){
				if(itemDrag5[j].ThisUserID==LocalData1ToSky.instance.UserReceivedBanana[i]){
					itemDrag5[j].receivedResponFRomServer();
					break;
				}
			}
			lengthLoopsTwo = itemDrag6.Count;
			for(int j=0;j<lengthLoopsTwo;j++){
				if(itemDrag6[j].ThisUserID==LocalData1ToSky.instance.UserReceivedBanana[i]){
					itemDrag6[j].receivedResponFRomServer();
					break;
				}
			}
			lengthLoopsTwo = itemDrag7.Count;
			for(int j=0;j<lengthLoopsTwo;j++){
				if(itemDrag7[j].ThisUserID==LocalData1ToSky.instance.UserReceivedBanana[i]){
					itemDrag7[j].receivedResponFRomServer();
					break;
				}
			}
			lengthLoopsTwo = itemDrag8.Count;
			for(int j=0;j<lengthLoopsTwo;j++){
				if(itemDrag8[j].ThisUserID==LocalData1ToSky.instance.UserReceivedBanana[i]){
					itemDrag8[j].receivedResponFRomServer();
					break;
				}
			}
		}
	}

	/// <summary>
	/// Calls SetValue on the player's first row in each solo panel and starts CorotineGuestToFB. It
	/// also closes the login popup if one is open and re-enables time tab 0, which Start and
	/// changePanel keep disabled for guests.
	/// </summary>
	public void ThisUserChangeFromGuestToFB(){
		int lengthLoops = 0;

		lengthLoops = itemDrag0.Count;
		for(int i=0;i<lengthLoops;i++){
			if(itemDrag0[i].ThisUserID==LocalData1ToSky.instance.userId){
				itemDrag0[i].SetValue();
				break;
			}
		}
		lengthLoops = itemDrag1.Count;
		for(int i=0;i<lengthLoops;i++){
			if(itemDrag1[i].ThisUserID==LocalData1ToSky.instance.userId){
				itemDrag1[i].SetValue();
				break;
			}
		}
		lengthLoops = itemDrag2.Count;
		for(int i=0;i<lengthLoops;i++){
			if(itemDrag2[i].ThisUserID==LocalData1ToSky.instance.userId){
				itemDrag2[i].SetValue();
				break;
			}
		}
		lengthLoops = itemDrag3.Count;
		for(int i=0;i<lengthLoops;i++){
			if(itemDrag3[i].ThisUserID==LocalData1ToSky.instance.userId){
				itemDrag3[i].SetValue();
				break;
			}
		}
		lengthLoops = itemDrag4.Count;
		for(int i=0;i<lengthLoops;i++){
			if(itemDrag4[i].ThisUserID==LocalData1ToSky.instance.userId){
				itemDrag4[i].SetValue();
				break;
			}
		}
		lengthLoops = itemDrag5.Count;
		for(int i=0;i<lengthLoops;i++){
			if(itemDrag5[i].ThisUserID==LocalData1ToSky.instance.userId){
				itemDrag5[i].SetValue();
				break;
			}
		}
		lengthLoops = itemDrag6.Count;
		for(int i=0;i<lengthLoops;i++){
			if(itemDrag6[i].ThisUserID==LocalData1ToSky.instance.userId){
				itemDrag6[i].SetValue();
				break;
			}
		}
		lengthLoops = itemDrag7.Count;
		for(int i=0;i<lengthLoops;i++){
			if(itemDrag7[i].ThisUserID==LocalData1ToSky.instance.userId){
				itemDrag7[i].SetValue();
				break;
			}
		}
		lengthLoops = itemDrag8.Count;
		for(int i=0;i<lengthLoops;i++){
			if(itemDrag8[i].ThisUserID==LocalData1ToSky.instance.userId){
				itemDrag8[i].SetValue();
				break;
			}
		}

		StartCoroutine(CorotineGuestToFB());

		if(PopUpLoginFB.instance!=null){
			PopUpLoginFB.instance.UnloadThisPopUp();
		}
		bt_time[0].enabled = true;
	}

	/// <summary>
	/// In solo panels, only the first non-guest row with that photo ID gets JustUpdatePhoto. In
	/// team panels, every row where either member matches gets it, checking member 1 before member
	/// 0.
	/// </summary>
	public void SetPhotoForThisUser(string IDPhoto){
		int lengthLoops = 0;
		lengthLoops = itemDrag0.Count;
		for(int i=0;i<lengthLoops;i++){
			if(itemDrag0[i].fbID==IDPhoto && !itemDrag0[i].isUserGuest){
				itemDrag0[i].JustUpdatePhoto();
				break;
			}
		}
		lengthLoops = itemDrag1.Count;
		for(int i=0;i<lengthLoops;i++){
			if(itemDrag1[i].fbID==IDPhoto && !itemDrag1[i].isUserGuest){
				itemDrag1[i].JustUpdatePhoto();
				break;
			}
		}
		lengthLoops = itemDrag2.Count;
		for(int i=0;i<lengthLoops;i++){
			if(itemDrag2[i].fbID==IDPhoto && !itemDrag2[i].isUserGuest){
				itemDrag2[i].JustUpdatePhoto();
				break;
			}
		}
		lengthLoops = itemDrag3.Count;
		for(int i=0;i<lengthLoops;i++){
			if(itemDrag3[i].fbID==IDPhoto && !itemDrag3[i].isUserGuest){
				itemDrag3[i].JustUpdatePhoto();
				break;
			}
		}
		lengthLoops = itemDrag4.Count;
		for(int i=0;i<lengthLoops;i++){
			if(itemDrag4[i].fbID==IDPhoto && !itemDrag4[i].isUserGuest){
				itemDrag4[i].JustUpdatePhoto();
				break;
			}
		}
		lengthLoops = itemDrag5.Count;
		for(int i=0;i<lengthLoops;i++){
			if(itemDrag5[i].fbID==IDPhoto && !itemDrag5[i].isUserGuest){
				itemDrag5[i].JustUpdatePhoto();
				break;
			}
		}
		lengthLoops = itemDrag6.Count;
		for(int i=0;i<lengthLoops;i++){
			if(itemDrag6[i].fbID==IDPhoto && !itemDrag6[i].isUserGuest){
				itemDrag6[i].JustUpdatePhoto();
				break;
			}
		}
		lengthLoops = itemDrag7.Count;
		for(int i=0;i<lengthLoops;i++){
			if(itemDrag7[i].fbID==IDPhoto && !itemDrag7[i].isUserGuest){
				itemDrag7[i].JustUpdatePhoto();
				break;
			}
		}
		lengthLoops = itemDrag8.Count;
		for(int i=0;i<lengthLoops;i++){
			if(itemDrag8[i].fbID==IDPhoto && !itemDrag8[i].isUserGuest){
				itemDrag8[i].JustUpdatePhoto();
				break;
			}
		}
		
		lengthLoops = itemDrag9.Count;
		for(int i=0;i<lengthLoops;i++){
			if(itemDrag9[i].fbID1==IDPhoto && !itemDrag9[i].isUserGuest1){
				itemDrag9[i].JustUpdatePhoto(IDPhoto);
			}else if(itemDrag9[i].fbID0==IDPhoto && !itemDrag9[i].isUserGuest0){
				itemDrag9[i].JustUpdatePhoto(IDPhoto);
			}
		}
		lengthLoops = itemDrag10.Count;
		for(int i=0;i<lengthLoops;i++){
			if(itemDrag10[i].fbID1==IDPhoto && !itemDrag10[i].isUserGuest1){
				itemDrag10[i].JustUpdatePhoto(IDPhoto);
			}else if(itemDrag10[i].fbID0==IDPhoto && !itemDrag10[i].isUserGuest0){
				itemDrag10[i].JustUpdatePhoto(IDPhoto);
			}
		}
		lengthLoops = itemDrag11.Count;
		for(int i=0;i<lengthLoops;i++){
			if(itemDrag11[i].fbID1==IDPhoto && !itemDrag11[i].isUserGuest1){
				itemDrag11[i].JustUpdatePhoto(IDPhoto);
			}else if(itemDrag11[i].fbID0==IDPhoto && !itemDrag11[i].isUserGuest0){
				itemDrag11[i].JustUpdatePhoto(IDPhoto);
			}
		}
	}

	public void StartUpdateAllPhoto(){
		int lengthLoops = 0;
		lengthLoops = itemDrag0.Count;
		for(int i=0;i<lengthLoops;i++){
			if(!itemDrag0[i].isUserGuest){
				itemDrag0[i].JustUpdatePhoto();
				break;
			}
		}
		lengthLoops = itemDrag1.Count;
		for(int i=0;i<lengthLoops;i++){
			if(!itemDrag1[i].isUserGuest){
				itemDrag1[i].JustUpdatePhoto();
				break;
			}
		}
		lengthLoops = itemDrag2.Count;
		for(int i=0;i<lengthLoops;i++){
			if(!itemDrag2[i].isUserGuest){
				itemDrag2[i].JustUpdatePhoto();
				break;
			}
		}
		lengthLoops = itemDrag3.Count;
		for(int i=0;i<lengthLoops;i++){
			if(!itemDrag3[i].isUserGuest){
				itemDrag3[i].JustUpdatePhoto();
				break;
			}
		}
		lengthLoops = itemDrag4.Count;
		for(int i=0;i<lengthLoops;i++){
			if(!itemDrag4[i].isUserGuest){
				itemDrag4[i].JustUpdatePhoto();
				break;
			}
		}
		lengthLoops = itemDrag5.Count;
		for(int i=0;i<lengthLoops;i++){
			if(!itemDrag5[i].isUserGuest){
				itemDrag5[i].JustUpdatePhoto();
				break;
			}
		}
		lengthLoops = itemDrag6.Count;
		for(int i=0;i<lengthLoops;i++){
			if(!itemDrag6[i].isUserGuest){
				itemDrag6[i].JustUpdatePhoto();
				break;
			}
		}
		lengthLoops = itemDrag7.Count;
		for(int i=0;i<lengthLoops;i++){
			if(!itemDrag7[i].isUserGuest){
				itemDrag7[i].JustUpdatePhoto();
				break;
			}
		}
		lengthLoops = itemDrag8.Count;
		for(int i=0;i<lengthLoops;i++){
			if(!itemDrag8[i].isUserGuest){
				itemDrag8[i].JustUpdatePhoto();
				break;
			}
		}

		// Every team row in panels 9 to 11 gets StartUpdatePhoto.
		lengthLoops = itemDrag9.Count;
		for(int i=0;i<lengthLoops;i++){
			itemDrag9[i].StartUpdatePhoto();
		}
		lengthLoops = itemDrag10.Count;
		for(int i=0;i<lengthLoops;i++){
			itemDrag10[i].StartUpdatePhoto();
		}
		lengthLoops = itemDrag11.Count;
		for(int i=0;i<lengthLoops;i++){
			itemDrag11[i].StartUpdatePhoto();
		}
	}

	/// <summary>
	/// Calls SetValue on the first row of userId in each solo panel. submitText uses this after the
	/// player's status changes.
	/// </summary>
	public void UpdateValueUser(int userId){
		int lengthLoops = 0;
		lengthLoops = itemDrag0.Count;
		for(int i=0;i<lengthLoops;i++){
			if(itemDrag0[i].ThisUserID==userId){
				itemDrag0[i].SetValue();
				break;
			}
		}
		lengthLoops = itemDrag1.Count;
		for(int i=0;i<lengthLoops;i++){
			if(itemDrag1[i].ThisUserID==userId){
				itemDrag1[i].SetValue();
				break;
			}
		}
		lengthLoops = itemDrag2.Count;
		for(int i=0;i<lengthLoops;i++){
			if(itemDrag2[i].ThisUserID==userId){
				itemDrag2[i].SetValue();
				break;
			}
		}
		lengthLoops = itemDrag3.Count;
		for(int i=0;i<lengthLoops;i++){
			if(itemDrag3[i].ThisUserID==userId){
				itemDrag3[i].SetValue();
				break;
			}
		}
		lengthLoops = itemDrag4.Count;
		for(int i=0;i<lengthLoops;i++){
			if(itemDrag4[i].ThisUserID==userId){
				itemDrag4[i].SetValue();
				break;
			}
		}
		lengthLoops = itemDrag5.Count;
		for(int i=0;i<lengthLoops;i++){
			if(itemDrag5[i].ThisUserID==userId){
				itemDrag5[i].SetValue();
				break;
			}
		}
		lengthLoops = itemDrag6.Count;
		for(int i=0;i<lengthLoops;i++){
			if(itemDrag6[i].ThisUserID==userId){
				itemDrag6[i].SetValue();
				break;
			}
		}
		lengthLoops = itemDrag7.Count;
		for(int i=0;i<lengthLoops;i++){
			if(itemDrag7[i].ThisUserID==userId){
				itemDrag7[i].SetValue();
				break;
			}
		}
		lengthLoops = itemDrag8.Count;
		for(int i=0;i<lengthLoops;i++){
			if(itemDrag8[i].ThisUserID==userId){
				itemDrag8[i].SetValue();
				break;
			}
		}
	}
	
	/// <summary>
	/// Calls the Facebook helper, then polls once a second until hasGetFriendWhoInstalledApp is
	/// set. It then sends the installed-friend IDs in the same extension request as Update's stage
	/// 40, but outside the stage machine.
	/// </summary>
	IEnumerator CorotineGuestToFB(){
		facebookHelper.instance.CallFromMainMenu();
		yield return new WaitForEndOfFrame();
		while(!facebookHelper.instance.hasGetFriendWhoInstalledApp){
			yield return new WaitForSeconds(1f);
		}
		ISFSObject outData = new SFSObject();
		outData.PutUtfString("1","550");
		outData.PutUtfStringArray("551",facebookHelper.instance.IDFriendInstalledGame.ToArray());
		SmartFoxManager.instance.smartFox.Send(new ExtensionRequest("1", outData));
		yield return new WaitForEndOfFrame();
	}

	/// <summary>
	/// The message badge is shown only while totalMessage is above zero.
	/// </summary>
	public void UpdateAlertMessage(){
		if(LocalData1ToSky.instance.totalMessage<=0){
			goAlertMessage.SetActive(false);
		}else{
			goAlertMessage.SetActive(true);
		}
	}

	/// <summary>
	/// Clicking mode 0 calls menuDropDown.CallFilled, and other modes hide the rank overlay. A name
	/// that does not end in a number parses to 0, so it acts as mode 0.
	/// </summary>
	void chooseMode(GameObject go){
		string str = go.name.Replace("bt_mode_",string.Empty);
		int numMode = 0;
		int.TryParse(str,out numMode);

		if (numMode == 0) {
			menuDropDown.CallFilled();
		} else {
			tempelan.SetActive(false);
		}

		// The glow moves by the unmapped number. With team battle active, clicking mode 0 moves
		// the glow to that tab even though the panel index below is mapped to mode 3.
		if(numMode!=currentMode){
			spGlow.transform.localPosition = new Vector3(go.transform.localPosition.x,go.transform.localPosition.y,-2);

			//buat yg tdk ada team
			if(numMode>0 && menuDropDown.showPanel){
				menuDropDown.CallFilled();
			}
		}

		// in team battle mode the solo tab maps to the team panel
		if(numMode==0 && currentModeBattle == 1){
			numMode = 3;
		}
		// After mapping, team battle plus mode 0 gives 3, which equals currentMode once the team
		// panel is shown, so no slide starts.
		if(numMode!=currentMode){
			StartCoroutine(changePanel(numMode,currentTime));
		}
	}

	/// <summary>
	/// Parses the tab number from "anim_tab_N". The previous tab's sprite moves back up 15 units
	/// and the new one moves down 15, then the panel for the current mode and new time slides in.
	/// Clicking the active tab does nothing.
	/// </summary>
	void chooseTime(GameObject go){
		tempelan.SetActive(false);
		string str = go.name.Replace("anim_tab_",string.Empty);
		int numTime = 0;
		int.TryParse(str,out numTime);
		if(numTime!=currentTime){
			anim_time[currentTime].PlayAnimasi("0");
			anim_time[currentTime].transform.localPosition+=new Vector3(0,15,0);
			anim_time[numTime].PlayAnimasi("1");
			anim_time[numTime].transform.localPosition-=new Vector3(0,15,0);

			//buat yg tdk ada team
			if(menuDropDown.showPanel){
				menuDropDown.CallFilled();
			}

			StartCoroutine(changePanel(currentMode,numTime));
		}
	}

	/// <summary>
	/// btSolo selects solo and mode 0 (battle); btTeam selects team and mode 3. Any other name
	/// keeps currentModeBattle and uses mode 0.
	/// </summary>
	void chooseModeBattle(GameObject go){
		int numMode = 0;
		if(go.name=="btSolo"){
			currentModeBattle = 0;
		}else if(go.name=="btTeam"){
			currentModeBattle = 1;
			numMode = 3;
		}

		//buat yg tdk ada team
		if(menuDropDown.showPanel){
			menuDropDown.CallFilled();
		}

		// The overlay is hidden only when the mode really changes.
		if(numMode!=currentMode){
			tempelan.SetActive(false);
			StartCoroutine(changePanel(numMode,currentTime));
		}
	}
	
	/// <summary>
	/// Slides panels over 0.3 s. Moving to a higher index, the old panel leaves to x -505 and the
	/// new one enters from 505; moving lower, the directions are mirrored. For example, mode 1 with
	/// time 2 gives panel 5. All tab colliders stay off for 0.6 s, so no second change can start
	/// midway.
	/// </summary>
	IEnumerator changePanel(int clickMode,int clickTime){
		int tempContent = clickMode*3+clickTime;

		if(tempContent!=currentContent){
			lengthLoop = bt_mode.Length;
			for(int i=0;i<lengthLoop;i++){
				bt_mode[i].enabled = false;
				bt_time[i].enabled = false;
			}
			lengthLoop = bt_mode_battle.Length;
			for(int i=0;i<lengthLoop;i++){
				bt_mode_battle[i].enabled = false;
			}

			if(tempContent>currentContent){
				TweenPosition.Begin(content[currentContent].gameObject,0.3f,new Vector3(-505f,content[currentContent].transform.localPosition.y,content[currentContent].transform.localPosition.z));
				content[tempContent].transform.localPosition = new Vector3(505f,content[tempContent].transform.localPosition.y,content[tempContent].transform.localPosition.z);
				TweenPosition.Begin(content[tempContent].gameObject,0.3f,new Vector3(0f,content[tempContent].transform.localPosition.y,content[tempContent].transform.localPosition.z)).method = UITweener.Method.EaseIn;
			}else{
				TweenPosition.Begin(content[currentContent].gameObject,0.3f,new Vector3(505f,content[currentContent].transform.localPosition.y,content[currentContent].transform.localPosition.z));
				content[tempContent].transform.localPosition = new Vector3(-505f,content[tempContent].transform.localPosition.y,content[tempContent].transform.localPosition.z);
				TweenPosition.Begin(content[tempContent].gameObject,0.3f,new Vector3(0f,content[tempContent].transform.localPosition.y,content[tempContent].transform.localPosition.z)).method = UITweener.Method.EaseIn;
			}

			yield return new WaitForSeconds(0.6f);
			lengthLoop = bt_mode.Length;
			for(int i=0;i<lengthLoop;i++){
				bt_mode[i].enabled = true;
				bt_time[i].enabled = true;

			}
			lengthLoop = bt_mode_battle.Length;
			for(int i=0;i<lengthLoop;i++){
				bt_mode_battle[i].enabled = true;
			}
			// Guests keep time tab 0 disabled after every change.
			if(LocalData1ToSky.instance.isGuest){
				bt_time[0].enabled = false;
			}

			// The panel being left, still currentContent here, has its rows and markers reset to
			// ranks 0 to 20, so it opens at the top the next time it is shown.
			switch(currentContent){
			case 0:ResetPanelDrag(itemDrag0,currentContent);break;
			case 1:ResetPanelDrag(itemDrag1,currentContent);break;
			case 2:ResetPanelDrag(itemDrag2,currentContent);break;
			case 3:ResetPanelDrag(itemDrag3,currentContent);break;
			case 4:ResetPanelDrag(itemDrag4,currentContent);break;
			case 5:ResetPanelDrag(itemDrag5,currentContent);break;
			case 6:ResetPanelDrag(itemDrag6,currentContent);break;
			case 7:ResetPanelDrag(itemDrag7,currentContent);break;
			case 8:ResetPanelDrag(itemDrag8,currentContent);break;
			case 9:ResetPanelDrag(itemDrag9,currentContent);break;
			case 10:ResetPanelDrag(itemDrag10,currentContent);break;
			case 11:ResetPanelDrag(itemDrag11,currentContent);break;
			}
			currentMode = clickMode;
			// State is updated last, after the wait, so chooseMode and chooseTime compare against
			// the old values until the slide ends.
			currentTime = clickTime;
			currentContent = tempContent;
		}
	}

	/// <summary>
	/// Puts row i back to rank i at y = -i*cellHeight and restores the markers. This uses the
	/// markers that belong to this panel.
	/// </summary>
	void ResetPanelDrag(List<mainMenu_contentLeaderboard> itemDrag, int idxParent){
		int lengthLoops = itemDrag.Count;
		for(int i = 0;i<lengthLoops;i++){
			if(idxParent>=10){
				itemDrag[i].name = idxParent+"_itemDrag_"+i;
			}else{
				itemDrag[i].name = "0"+idxParent+"_itemDrag_"+i;
			}
			itemDrag[i].transform.parent = gridContent[idxParent].transform;
			itemDrag[i].transform.localPosition = new Vector3(0f,-i*gridContent[idxParent].cellHeight,0f);
			itemDrag[i].typeContent = idxParent;
			itemDrag[i].currentRank = i;
			itemDrag[i].isTempelan = false;
			itemDrag[i].SetValue();
		}
		//reset position
		panelDrag[currentContent].ResetPosition();

		//add more
		if(lengthChildContent[idxParent]>lengthShownContent){
			// The top marker returns to the second row as "veryTop", and the bottom marker to the
			// second-to-last row, as when the panel was built.
			int idxMarker = markerIndexOf(idxParent);
			topContent[idxMarker].transform.localPosition = new Vector3(0f,-gridContent[idxParent].cellHeight,0f);
			topContent[idxMarker].status = "veryTop";
			topContent[idxMarker].isBottom = false;
			bottomContent[idxMarker].transform.localPosition = new Vector3(0f,-(lengthLoops-2)*gridContent[idxParent].cellHeight,0f);
			bottomContent[idxMarker].status = string.Empty;
			bottomContent[idxMarker].isBottom = true;
		}
	}

	/// <summary>
	/// Team counterpart of the reset above, used for panels 9 to 11.
	/// </summary>
	void ResetPanelDrag(List<mainMenu_contentTeam> itemDrag, int idxParent){
		int lengthLoops = itemDrag.Count;
		for(int i = 0;i<lengthLoops;i++){
			if(idxParent>=10){
				itemDrag[i].name = idxParent+"_itemDrag_"+i;
			}else{
				itemDrag[i].name = "0"+idxParent+"_itemDrag_"+i;
			}
			itemDrag[i].transform.parent = gridContent[idxParent].transform;
			itemDrag[i].transform.localPosition = new Vector3(0f,-i*gridContent[idxParent].cellHeight,0f);
			itemDrag[i].typeContent = idxParent;
			itemDrag[i].currentRank = i;
			itemDrag[i].SetValue();
		}
		//reset position
		panelDrag[currentContent].ResetPosition();
		
		//add more
		if(lengthChildContent[idxParent]>lengthShownContent){
			int idxMarker = markerIndexOf(idxParent);
			topContent[idxMarker].transform.localPosition = new Vector3(0f,-gridContent[idxParent].cellHeight,0f);
			topContent[idxMarker].status = "veryTop";
			topContent[idxMarker].isBottom = false;
			bottomContent[idxMarker].transform.localPosition = new Vector3(0f,-(lengthLoops-2)*gridContent[idxParent].cellHeight,0f);
			bottomContent[idxMarker].status = string.Empty;
			bottomContent[idxMarker].isBottom = true;
		}
	}

	// Top and bottom markers of one panel share the same list position.
	private int markerIndexOf(int idxParent){
		// Finds the pair whose top marker is a child of this panel's grid. If none matches, it
		// falls back to the last pair.
		for(int i=0;i<topContent.Count;i++){
			if(topContent[i].transform.parent==gridContent[idxParent].transform){
				return i;
			}
		}
		return topContent.Count-1;
	}

	/// <summary>
	/// Called with a top marker's name such as "02_top_05": the first two digits give the marker
	/// pair (2) and the rest give the panel (5). Up to 7 rows holding the largest shown ranks are
	/// moved above the top row and take the ranks just before it, so the window scrolls up by a
	/// third of 21.
	/// </summary>
	public void addAboveandRemoveBottom(string nameTopGo){
		string strNumb = nameTopGo.Substring(0,2);
		int numbParent = -5;
		int.TryParse(strNumb,out numbParent);
		if(numbParent>=10){
			strNumb = nameTopGo.Replace(numbParent+"_top_",string.Empty);
		}else{
			strNumb = nameTopGo.Replace("0"+numbParent+"_top_",string.Empty);
		}
		int titikAwal = -5;
		int.TryParse(strNumb,out titikAwal);
		
		int titikDimana = 0;
		getTopAndBottom(titikAwal);	
		// Example: with ranks 30 to 50 shown, the shift is 21/3 = 7, cutFromHere is 23 and
		// extendFromHere is 43, so the rows ranked 44 to 50 become ranks 29 down to 23. If the top
		// rank were 5, cutFromHere is -2, the shift drops to 5, and five rows become ranks 4 down
		// to 0.
		titikDimana = lengthShownContent/3;
		int cutFromHere = idxTop[titikAwal]-titikDimana;
		if(cutFromHere<=0){
			titikDimana = idxTop[titikAwal];
		}

		int extendFromHere = idxBottom[titikAwal]-titikDimana;
		int lengthlooptwo = idxTop[titikAwal]-1;
		int lengthloop = 0;
		int ymenjorok = 0;
		// titikDimana now counts the moved rows: the k-th moved row goes k cell heights above the
		// old top row and takes rank idxTop-k.
		titikDimana = 1;
		switch(titikAwal){
		case 0:
			lengthloop = itemDrag0.Count;
			for(int i=0;i<lengthloop;i++){
				strNumb = returnStrRank(itemDrag0[i],titikAwal);
				int.TryParse(strNumb,out ymenjorok);
				if(ymenjorok>extendFromHere){
					ResetValueAddAboveandRemoveBottom(itemDrag0[i],titikAwal,lengthlooptwo,titikDimana);
					titikDimana+=1;
					lengthlooptwo-=1;
				}
			}
			break;
		case 1:
			lengthloop = itemDrag1.Count;
			for(int i=0;i<lengthloop;i++){
				strNumb = returnStrRank(itemDrag1[i],titikAwal);
				int.TryParse(strNumb,out ymenjorok);
				if(ymenjorok>extendFromHere){
					ResetValueAddAboveandRemoveBottom(itemDrag1[i],titikAwal,lengthlooptwo,titikDimana);
					titikDimana+=1;
					lengthlooptwo-=1;
				}
			}
			break;
		case 2:
			lengthloop = itemDrag2.Count;
			for(int i=0;i<lengthloop;i++){
				strNumb = returnStrRank(itemDrag2[i],titikAwal);
				int.TryParse(strNumb,out ymenjorok);
				if(ymenjorok>extendFromHere){
					ResetValueAddAboveandRemoveBottom(itemDrag2[i],titikAwal,lengthlooptwo,titikDimana);
					titikDimana+=1;
					lengthlooptwo-=1;
				}
			}
			break;
		case 3:
			lengthloop = itemDrag3.Count;
			for(int i=0;i<lengthloop;i++){
				strNumb = returnStrRank(itemDrag3[i],titikAwal);
				int.TryParse(strNumb,out ymenjorok);
				if(ymenjorok>extendFromHere){
					ResetValueAddAboveandRemoveBottom(itemDrag3[i],titikAwal,lengthlooptwo,titikDimana);
					titikDimana+=1;
					lengthlooptwo-=1;
				}
			}
			break;
		case 4:
			lengthloop = itemDrag4.Count;
			for(int i=0;i<lengthloop;i++){
				strNumb = returnStrRank(itemDrag4[i],titikAwal);
				int.TryParse(strNumb,out ymenjorok);
				if(ymenjorok>extendFromHere){
					ResetValueAddAboveandRemoveBottom(itemDrag4[i],titikAwal,lengthlooptwo,titikDimana);
					titikDimana+=1;
					lengthlooptwo-=1;
				}
			}
			break;
		case 5:
			lengthloop = itemDrag5.Count;
			for(int i=0;i<lengthloop;i++){
				strNumb = returnStrRank(itemDrag5[i],titikAwal);
				int.TryParse(strNumb,out ymenjorok);
				if(ymenjorok>extendFromHere){
					ResetValueAddAboveandRemoveBottom(itemDrag5[i],titikAwal,lengthlooptwo,titikDimana);
					titikDimana+=1;
					lengthlooptwo-=1;
				}
			}
			break;
		case 6:
			lengthloop = itemDrag6.Count;
			for(int i=0;i<lengthloop;i++){
				strNumb = returnStrRank(itemDrag6[i],titikAwal);
				int.TryParse(strNumb,out ymenjorok);
				if(ymenjorok>extendFromHere){
					ResetValueAddAboveandRemoveBottom(itemDrag6[i],titikAwal,lengthlooptwo,titikDimana);
					titikDimana+=1;
					lengthlooptwo-=1;
				}
			}
			break;
		case 7:
			lengthloop = itemDrag7.Count;
			for(int i=0;i<lengthloop;i++){
				strNumb = returnStrRank(itemDrag7[i],titikAwal);
				int.TryParse(strNumb,out ymenjorok);
				if(ymenjorok>extendFromHere){
					ResetValueAddAboveandRemoveBottom(itemDrag7[i],titikAwal,lengthlooptwo,titikDimana);
					titikDimana+=1;
					lengthlooptwo-=1;
				}
			}
			break;
		case 8:
			lengthloop = itemDrag8.Count;
			for(int i=0;i<lengthloop;i++){
				strNumb = returnStrRank(itemDrag8[i],titikAwal);
				int.TryParse(strNumb,out ymenjorok);
				if(ymenjorok>extendFromHere){
					ResetValueAddAboveandRemoveBottom(itemDrag8[i],titikAwal,lengthlooptwo,titikDimana);
					titikDimana+=1;
					lengthlooptwo-=1;
				}
			}
			break;
		case 9:
			lengthloop = itemDrag9.Count;
			for(int i=0;i<lengthloop;i++){
				strNumb = returnStrRank(itemDrag9[i],titikAwal);
				int.TryParse(strNumb,out ymenjorok);
				if(ymenjorok>extendFromHere){
					ResetValueAddAboveandRemoveBottom(itemDrag9[i],titikAwal,lengthlooptwo,titikDimana);
					titikDimana+=1;
					lengthlooptwo-=1;
				}
			}
			break;
		case 10:
			lengthloop = itemDrag10.Count;
			for(int i=0;i<lengthloop;i++){
				strNumb = returnStrRank(itemDrag10[i],titikAwal);
				int.TryParse(strNumb,out ymenjorok);
				if(ymenjorok>extendFromHere){
					ResetValueAddAboveandRemoveBottom(itemDrag10[i],titikAwal,lengthlooptwo,titikDimana);
					titikDimana+=1;
					lengthlooptwo-=1;
				}
			}
			break;
		case 11:
			lengthloop = itemDrag11.Count;
			for(int i=0;i<lengthloop;i++){
				strNumb = returnStrRank(itemDrag11[i],titikAwal);
				int.TryParse(strNumb,out ymenjorok);
				if(ymenjorok>extendFromHere){
					ResetValueAddAboveandRemoveBottom(itemDrag11[i],titikAwal,lengthlooptwo,titikDimana);
					titikDimana+=1;
					lengthlooptwo-=1;
				}
			}
			break;
		}
		// Recomputes the extremes, then places the top marker one cell below the new top row and
		// the bottom marker one cell above the new bottom row, both at z 200. "veryTop" is set
		// when rank 0 is now loaded.
		getTopAndBottom(titikAwal);	
		topContent[numbParent].transform.localPosition = new Vector3(0f,yTop[titikAwal]-gridContent[titikAwal].cellHeight,200f);
		if(cutFromHere<=0){
			topContent[numbParent].status = "veryTop";
		}else{
			topContent[numbParent].status = string.Empty;
		}
		bottomContent[numbParent].transform.localPosition = new Vector3(0f,yBottom[titikAwal]+gridContent[titikAwal].cellHeight,200f);
		// Rows were just taken off the bottom, so the window is no longer at the end and any
		// "veryBottom" mark is cleared.
		if(bottomContent[numbParent].status=="veryBottom"){
			bottomContent[numbParent].status = string.Empty;
		}
	}

	/// <summary>
	/// Renames the row with its new rank first, because the name is where returnStrRank and
	/// getTopAndBottom read the rank from. It then sets currentRank, calls SetValue, and places the
	/// row cutFromHere cells above yTop.
	/// </summary>
	void ResetValueAddAboveandRemoveBottom(mainMenu_contentLeaderboard itemDrag,int idxParent,int extend,int cutFromHere){
		
		if(idxParent>=10){
			itemDrag.name = idxParent+"_itemDrag_"+extend;
		}else{
			itemDrag.name = "0"+idxParent+"_itemDrag_"+extend;
		}
		itemDrag.currentRank = extend;
		itemDrag.SetValue();
		itemDrag.transform.localPosition = new Vector3(0f,yTop[idxParent] + cutFromHere*gridContent[idxParent].cellHeight,0f);
	}

	void ResetValueAddAboveandRemoveBottom(mainMenu_contentTeam itemDrag,int idxParent,int extend,int cutFromHere){
		
		if(idxParent>=10){
			itemDrag.name = idxParent+"_itemDrag_"+extend;
		}else{
			itemDrag.name = "0"+idxParent+"_itemDrag_"+extend;
		}
		itemDrag.currentRank = extend;
		itemDrag.SetValue();
		itemDrag.transform.localPosition = new Vector3(0f,yTop[idxParent] + cutFromHere*gridContent[idxParent].cellHeight,0f);
	}

	/// <summary>
	/// Mirror of addAboveandRemoveBottom for a bottom marker such as "00_bottom_01". Up to 7 rows
	/// holding the smallest shown ranks move below the bottom row and take the ranks after it.
	/// </summary>
	public void addBottomandRemoveAbove(string nameBottomGo){
		string strNumb = nameBottomGo.Substring(0,2);
		int numbParent = -5;
		int.TryParse(strNumb,out numbParent);
		if(numbParent>=10){
			strNumb = nameBottomGo.Replace(numbParent+"_bottom_",string.Empty);
		}else{
			strNumb = nameBottomGo.Replace("0"+numbParent+"_bottom_",string.Empty);
		}
		int titikAwal = -5;
		int.TryParse(strNumb,out titikAwal);

		int titikDimana = 0;
		getTopAndBottom(titikAwal);	
		titikDimana = lengthShownContent/3;
		// Example: with 60 entries and ranks 30 to 50 shown, extendFromThis is 57, the shift is 7
		// and cutForHere is 37, so ranks 30 to 36 become 51 to 57. With 70 entries and ranks 45 to
		// 65 shown, 72 passes the end, so the shift drops to 70-65-1 = 4 and ranks 45 to 48 become
		// 66 to 69.
		int extendFromThis = idxBottom[titikAwal]+titikDimana;
		if(extendFromThis>=lengthChildContent[titikAwal]){
			titikDimana = lengthChildContent[titikAwal]-idxBottom[titikAwal]-1;
		}
		int cutForHere = idxTop[titikAwal]+titikDimana;
		int lengthlooptwo = idxBottom[titikAwal]+1;
		int lengthloop = 0;
		int ymenjorok = 0;
		titikDimana = 1;

		switch(titikAwal){
		case 0:
			lengthloop = itemDrag0.Count;
			for(int i=0;i<lengthloop;i++){
				strNumb = returnStrRank(itemDrag0[i],titikAwal);
				int.TryParse(strNumb,out ymenjorok);
				if(ymenjorok<cutForHere){
					ResetValueAddBottomandRemoveAbove(itemDrag0[i],titikAwal,lengthlooptwo,titikDimana);
					titikDimana+=1;
					lengthlooptwo+=1;
				}
			}
			break;
		case 1:
			lengthloop = itemDrag1.Count;
			for(int i=0;i<lengthloop;i++){
				strNumb = returnStrRank(itemDrag1[i],titikAwal);
				int.TryParse(strNumb,out ymenjorok);
				if(ymenjorok<cutForHere){
					ResetValueAddBottomandRemoveAbove(itemDrag1[i],titikAwal,lengthlooptwo,titikDimana);
					titikDimana+=1;
					lengthlooptwo+=1;
				}
			}
			break;
		case 2:
			lengthloop = itemDrag2.Count;
			for(int i=0;i<lengthloop;i++){
				strNumb = returnStrRank(itemDrag2[i],titikAwal);
				int.TryParse(strNumb,out ymenjorok);
				if(ymenjorok<cutForHere){
					ResetValueAddBottomandRemoveAbove(itemDrag2[i],titikAwal,lengthlooptwo,titikDimana);
					titikDimana+=1;
					lengthlooptwo+=1;
				}
			}
			break;
		case 3:
			lengthloop = itemDrag3.Count;
			for(int i=0;i<lengthloop;i++){
				strNumb = returnStrRank(itemDrag3[i],titikAwal);
				int.TryParse(strNumb,out ymenjorok);
				if(ymenjorok<cutForHere){
					ResetValueAddBottomandRemoveAbove(itemDrag3[i],titikAwal,lengthlooptwo,titikDimana);
					titikDimana+=1;
					lengthlooptwo+=1;
				}
			}
			break;
		case 4:
			lengthloop = itemDrag4.Count;
			for(int i=0;i<lengthloop;i++){
				strNumb = returnStrRank(itemDrag4[i],titikAwal);
				int.TryParse(strNumb,out ymenjorok);
				if(ymenjorok<cutForHere){
					ResetValueAddBottomandRemoveAbove(itemDrag4[i],titikAwal,lengthlooptwo,titikDimana);
					titikDimana+=1;
					lengthlooptwo+=1;
				}
			}
			break;
		case 5:
			lengthloop = itemDrag5.Count;
			for(int i=0;i<lengthloop;i++){
				strNumb = returnStrRank(itemDrag5[i],titikAwal);
				int.TryParse(strNumb,out ymenjorok);
				if(ymenjorok<cutForHere){
					ResetValueAddBottomandRemoveAbove(itemDrag5[i],titikAwal,lengthlooptwo,titikDimana);
					titikDimana+=1;
					lengthlooptwo+=1;
				}
			}
			break;
		case 6:
			lengthloop = itemDrag6.Count;
			for(int i=0;i<lengthloop;i++){
				strNumb = returnStrRank(itemDrag6[i],titikAwal);
				int.TryParse(strNumb,out ymenjorok);
				if(ymenjorok<cutForHere){
					ResetValueAddBottomandRemoveAbove(itemDrag6[i],titikAwal,lengthlooptwo,titikDimana);
					titikDimana+=1;
					lengthlooptwo+=1;
				}
			}
			break;
		case 7:
			lengthloop = itemDrag7.Count;
			for(int i=0;i<lengthloop;i++){
				strNumb = returnStrRank(itemDrag7[i],titikAwal);
				int.TryParse(strNumb,out ymenjorok);
				if(ymenjorok<cutForHere){
					ResetValueAddBottomandRemoveAbove(itemDrag7[i],titikAwal,lengthlooptwo,titikDimana);
					titikDimana+=1;
					lengthlooptwo+=1;
				}
			}
			break;
		case 8:
			lengthloop = itemDrag8.Count;
			for(int i=0;i<lengthloop;i++){
				strNumb = returnStrRank(itemDrag8[i],titikAwal);
				int.TryParse(strNumb,out ymenjorok);
				if(ymenjorok<cutForHere){
					ResetValueAddBottomandRemoveAbove(itemDrag8[i],titikAwal,lengthlooptwo,titikDimana);
					titikDimana+=1;
					lengthlooptwo+=1;
				}
			}
			break;
		case 9:
			lengthloop = itemDrag9.Count;
			for(int i=0;i<lengthloop;i++){
				strNumb = returnStrRank(itemDrag9[i],titikAwal);
				int.TryParse(strNumb,out ymenjorok);
				if(ymenjorok<cutForHere){
					ResetValueAddBottomandRemoveAbove(itemDrag9[i],titikAwal,lengthlooptwo,titikDimana);
					titikDimana+=1;
					lengthlooptwo+=1;
				}
			}
			break;
		case 10:
			lengthloop = itemDrag10.Count;
			for(int i=0;i<lengthloop;i++){
				strNumb = returnStrRank(itemDrag10[i],titikAwal);
				int.TryParse(strNumb,out ymenjorok);
				if(ymenjorok<cutForHere){
					ResetValueAddBottomandRemoveAbove(itemDrag10[i],titikAwal,lengthlooptwo,titikDimana);
					titikDimana+=1;
					lengthlooptwo+=1;
				}
			}
			break;
		case 11:
			lengthloop = itemDrag11.Count;
			for(int i=0;i<lengthloop;i++){
				strNumb = returnStrRank(itemDrag11[i],titikAwal);
				int.TryParse(strNumb,out ymenjorok);
				if(ymenjorok<cutForHere){
					ResetValueAddBottomandRemoveAbove(itemDrag11[i],titikAwal,lengthlooptwo,titikDimana);
					titikDimana+=1;
					lengthlooptwo+=1;
				}
			}
			break;
		}
		getTopAndBottom(titikAwal);	
		topContent[numbParent].transform.localPosition = new Vector3(0f,yTop[titikAwal]-gridContent[titikAwal].cellHeight,200f);
		// Rows were just taken off the top, so rank 0 is no longer loaded and "veryTop" is
		// cleared.
		if(topContent[numbParent].status=="veryTop"){
			topContent[numbParent].status = string.Empty;
		}
		bottomContent[numbParent].transform.localPosition = new Vector3(0f,yBottom[titikAwal]+gridContent[titikAwal].cellHeight,200f);
		// Reaching the last entry sets "veryBottom"; otherwise the status is cleared.
		if(extendFromThis>=lengthChildContent[titikAwal]){
			bottomContent[numbParent].status = "veryBottom";
		}else{
			bottomContent[numbParent].status = string.Empty;
		}
	}

	/// <summary>
	/// Renames the row with its new rank, sets currentRank, calls SetValue, and places the row
	/// cutFromHere cells below yBottom.
	/// </summary>
	void ResetValueAddBottomandRemoveAbove(mainMenu_contentLeaderboard itemDrag,int idxParent,int extend,int cutFromHere){
		if(idxParent>=10){
			itemDrag.name = idxParent + "_itemDrag_" + extend;
		}else{
			itemDrag.name = "0" + idxParent + "_itemDrag_" + extend;
		}
		itemDrag.currentRank = extend;
		itemDrag.SetValue();
		itemDrag.transform.localPosition = new Vector3(0f,yBottom[idxParent] - cutFromHere*gridContent[idxParent].cellHeight,0f);
	}
	
	void ResetValueAddBottomandRemoveAbove(mainMenu_contentTeam itemDrag,int idxParent,int extend,int cutFromHere){
		if(idxParent>=10){
			itemDrag.name = idxParent + "_itemDrag_" + extend;
		}else{
			itemDrag.name = "0" + idxParent + "_itemDrag_" + extend;
		}
		itemDrag.currentRank = extend;
		itemDrag.SetValue();
		itemDrag.transform.localPosition = new Vector3(0f,yBottom[idxParent] - cutFromHere*gridContent[idxParent].cellHeight,0f);
	}

	/// <summary>
	/// Dispatches to the row list for panel idxContent. An index outside 0 to 11 leaves the cached
	/// values unchanged.
	/// </summary>
	void getTopAndBottom(int idxContent){
		switch(idxContent){
		case 0:
			ApplyTopAndBottomValue(idxContent,itemDrag0);
			break;
		case 1:
			ApplyTopAndBottomValue(idxContent,itemDrag1);
			break;
		case 2:
			ApplyTopAndBottomValue(idxContent,itemDrag2);
			break;
		case 3:
			ApplyTopAndBottomValue(idxContent,itemDrag3);
			break;
		case 4:
			ApplyTopAndBottomValue(idxContent,itemDrag4);
			break;
		case 5:
			ApplyTopAndBottomValue(idxContent,itemDrag5);
			break;
		case 6:
			ApplyTopAndBottomValue(idxContent,itemDrag6);
			break;
		case 7:
			ApplyTopAndBottomValue(idxContent,itemDrag7);
			break;
		case 8:
			ApplyTopAndBottomValue(idxContent,itemDrag8);
			break;
		case 9:
			ApplyTopAndBottomValue(idxContent,itemDrag9);
			break;
		case 10:
			ApplyTopAndBottomValue(idxContent,itemDrag10);
			break;
		case 11:
			ApplyTopAndBottomValue(idxContent,itemDrag11);
			break;
		}
	}

	/// <summary>
	/// Scans every row of the panel. It keeps the highest y and its rank in yTop/idxTop, and the
	/// lowest y and its rank in yBottom/idxBottom, parsing each rank from the row name. It reads
	/// itemDrag[0], so the list must not be empty, which holds for panels that have markers.
	/// </summary>
	void ApplyTopAndBottomValue(int idxContent,List<mainMenu_contentLeaderboard> itemDrag){
		yTop[idxContent] = itemDrag[0].transform.localPosition.y;
		yBottom[idxContent] = itemDrag[0].transform.localPosition.y;
		int lengthLoopsOne = 0;
		int lengthLoopsTwo = itemDrag.Count;
		string strTempName = returnStrRank(itemDrag[0],idxContent);
		int.TryParse(strTempName,out lengthLoopsOne);
		idxTop[idxContent] = lengthLoopsOne;
		idxBottom[idxContent] = lengthLoopsOne;
		for(int i=0;i<lengthLoopsTwo;i++){
			strTempName = returnStrRank(itemDrag[i],idxContent);
			int.TryParse(strTempName,out lengthLoopsOne);
			if(itemDrag[i].transform.localPosition.y<yBottom[idxContent]){
				yBottom[idxContent]=itemDrag[i].transform.localPosition.y;
				idxBottom[idxContent]=lengthLoopsOne;
			}
			if(itemDrag[i].transform.localPosition.y>yTop[idxContent]){
				yTop[idxContent]=itemDrag[i].transform.localPosition.y;
				idxTop[idxContent]=lengthLoopsOne;
			}
		}
	}
	
	void ApplyTopAndBottomValue(int idxContent,List<mainMenu_contentTeam> itemDrag){
		yTop[idxContent] = itemDrag[0].transform.localPosition.y;
		yBottom[idxContent] = itemDrag[0].transform.localPosition.y;
		int lengthLoopsOne = 0;
		int lengthLoopsTwo = itemDrag.Count;
		string strTempName = returnStrRank(itemDrag[0],idxContent);
		int.TryParse(strTempName,out lengthLoopsOne);
		idxTop[idxContent] = lengthLoopsOne;
		idxBottom[idxContent] = lengthLoopsOne;
		for(int i=0;i<lengthLoopsTwo;i++){
			strTempName = returnStrRank(itemDrag[i],idxContent);
			int.TryParse(strTempName,out lengthLoopsOne);
			if(itemDrag[i].transform.localPosition.y<yBottom[idxContent]){
				yBottom[idxContent]=itemDrag[i].transform.localPosition.y;
				idxBottom[idxContent]=lengthLoopsOne;
			}
			if(itemDrag[i].transform.localPosition.y>yTop[idxContent]){
				yTop[idxContent]=itemDrag[i].transform.localPosition.y;
				idxTop[idxContent]=lengthLoopsOne;
			}
		}
	}

	/// <summary>
	/// Takes milliseconds despite the parameter name, since dividing by 60000 gives whole minutes.
	/// For example, 90,061,000 is 1501 minutes: 1 day, (1501-1440)/60 = 1 hour, and 1 minute,
	/// giving "1 d 1 h 1 m". Zero parts are left out, and less than one minute yields an empty
	/// string.
	/// </summary>
	string ChangeMinuteToString(long minute){
		minute=minute/60000;
		int ONE_DAY_MINUTE = 1440;
		int ONE_HOUR_MINUTE = 60;
		
		int day = 0;
		int hour = 0;
		
		if(minute >= ONE_DAY_MINUTE){
			day = Mathf.FloorToInt(minute / ONE_DAY_MINUTE);
		}
		
		if(minute >= ONE_HOUR_MINUTE){
			hour = Mathf.FloorToInt((minute - day * ONE_DAY_MINUTE) / ONE_HOUR_MINUTE);
		}
		
		int numMinute = (int) minute - day * ONE_DAY_MINUTE - hour * ONE_HOUR_MINUTE;
		string str = string.Empty;
		if(day>0){
			str = day.ToString()+" d";
			str+=" ";
		}if(hour>0){
			str = str+hour.ToString()+" h";
			str+=" ";
		}if(numMinute>0){
			str = str+numMinute.ToString()+" m";
			str+=" ";
		}
		// Drops the trailing space left after the last part.
		if(str.Length>1){
			str = str.Substring(0,str.Length-1);
		}
		return str;
	}

	/// <summary>
	/// Recovers the rank as text by stripping the "PP_itemDrag_" prefix from the row name; for
	/// example, "03_itemDrag_27" gives "27". Callers parse the result with int.TryParse.
	/// </summary>
	string returnStrRank(mainMenu_contentLeaderboard itemDrag, int idxContent){
		string strTempName = string.Empty;
		if(idxContent>=10){
			strTempName = itemDrag.name.Replace(idxContent+"_itemDrag_",string.Empty);
		}else{
			strTempName = itemDrag.name.Replace("0"+idxContent+"_itemDrag_",string.Empty);
		}
		return strTempName;
	}
	
	string returnStrRank(mainMenu_contentTeam itemDrag, int idxContent){
		string strTempName = string.Empty;
		if(idxContent>=10){
			strTempName = itemDrag.name.Replace(idxContent+"_itemDrag_",string.Empty);
		}else{
			strTempName = itemDrag.name.Replace("0"+idxContent+"_itemDrag_",string.Empty);
		}
		return strTempName;
	}

	/// <summary>
	/// Focuses the status input and remembers the label. urutChangeStatus 50 makes Update copy the
	/// typed text into that label every frame until submitText.
	/// </summary>
	public void StartEnterStatus(UILabel changeThisLabel){
		inputStatus.selected = true;
		currentChangeLabel = changeThisLabel;
		urutChangeStatus = 50;
	}

	/// <summary>
	/// Stops the mirroring, sets the label, and sends the new status in an extension request. It
	/// then writes the status into allUserStatus at the player's leaderboard entry and calls
	/// SetValue on the player's solo rows.
	/// </summary>
	void submitText(string strSubmit){
		urutChangeStatus = 0;
		currentChangeLabel.text = strSubmit;
		ISFSObject outData = new SFSObject();
		outData.PutUtfString("1","635");
		outData.PutUtfString("611",strSubmit);
		SmartFoxManager.instance.smartFox.Send(new ExtensionRequest("1", outData));

		int lengthLoops = LocalData1ToSky.instance.allIDLeaderBoard.Count;
		for(int i=0;i<lengthLoops;i++){
			if(LocalData1ToSky.instance.allIDLeaderBoard[i]==LocalData1ToSky.instance.userId){
				LocalData1ToSky.instance.allUserStatus[i] = strSubmit;
				break;
			}
		}
		UpdateValueUser(LocalData1ToSky.instance.userId);
	}

	/// <summary>
	/// Springs the visible panel's scroll toward the player's row, and only when that rank is
	/// known. The target y is 105 per rank minus 42, so rank 10 gives 1008. A SpringPanel is added
	/// to the grid's parent the first time it is needed.
	/// </summary>
	void MyRankDown(GameObject btn){
		if(saveYourRank[currentContent]>=0){
			tempelan.SetActive(true);
			GameObject gooPanel = gridContent[currentContent].transform.parent.gameObject;
			SpringPanel temPanel = gooPanel.GetComponent<SpringPanel>();
			if(temPanel==null){
				temPanel = gooPanel.AddComponent<SpringPanel>();
			}
			temPanel.target = new Vector3(0,105*saveYourRank[currentContent]-42,0);
			temPanel.strength = 1f;
			temPanel.onFinished = finishSpring;
			temPanel.enabled = true;	
		}
	}

	void finishSpring(){
		tempelan.SetActive(false);
	}

	// Update is called once per frame
	void Update () {
		// While a status is being typed (50), the label follows the input field every frame.
		switch(urutChangeStatus){
		case 0:
			break;
		case 50:
			if(inputStatus.text!=currentChangeLabel.text){
				currentChangeLabel.text = inputStatus.text;
			}
			break;
		}
		// Loading state machine. Even stages send a request or start a panel build and move to an
		// odd waiting stage in the same frame. The public Finish methods, some only while the
		// stage is still below their target, move it on. Several stages branch for guests, who
		// skip the friend panels.
		switch(stageLoadData){
		case 0://pop up new monkey
			if(LocalData1ToSky.instance.showNewMonkey){
				Application.LoadLevelAdditive("newMonkey");
			}
			stageLoadData = 10;
			break;
		case 10://send get time to reset
			stageLoadData = 11;
			ISFSObject getWelcomeBackData = new SFSObject();
			getWelcomeBackData.PutUtfString("1","530");
			SmartFoxManager.instance.smartFox.Send(new ExtensionRequest("1", getWelcomeBackData));
			break;
		case 20://send get mission
			stageLoadData = 21;
			ISFSObject getMissionInGame = new SFSObject();
			getMissionInGame.PutUtfString("1","625");
			SmartFoxManager.instance.smartFox.Send(new ExtensionRequest("1", getMissionInGame));

			if(!LocalData1ToSky.instance.isGuest){
				facebookHelper.instance.CallFromMainMenu();
			}
			break;
		case 30://claim welcome back
			stageLoadData = 40;
			// Welcome-back is claimed when either flag is set, and both flags are cleared locally
			// right away so this stage does not claim again. The machine then waits at 31 for
			// FinishClaimWelcomeBack.
			if(LocalData1ToSky.instance.userData["gone8days"]>=1 || LocalData1ToSky.instance.userData["gone30days"]>=1){
				stageLoadData = 31;
				ISFSObject outDataclaimWB = new SFSObject();
				outDataclaimWB.PutUtfString("1","630");
				SmartFoxManager.instance.smartFox.Send(new ExtensionRequest("1", outDataclaimWB));

				LocalData1ToSky.instance.userData["gone8days"] = 0;
				LocalData1ToSky.instance.userData["gone30days"] = 0;
			}
			break;
		case 40://send all friend to check who has insalled app
			// Non-guests stay at 40, retrying every frame, until the friend list is ready; guests
			// skip straight to 50.
			if(!LocalData1ToSky.instance.isGuest){
				if(facebookHelper.instance.hasGetFriendWhoInstalledApp){
					stageLoadData = 41;
					ISFSObject outDataSendFriend = new SFSObject();
					outDataSendFriend.PutUtfString("1","550");
					outDataSendFriend.PutUtfStringArray("551",facebookHelper.instance.IDFriendInstalledGame.ToArray());
					SmartFoxManager.instance.smartFox.Send(new ExtensionRequest("1", outDataSendFriend));
				}
			}else{
				stageLoadData = 50;
			}
			break;
		case 50://cek first come from main scene
			// Stages 50, 60 and 80 send their requests only on the first visit from the main
			// scene. Stage 80 clears that flag afterwards, so later visits skip all three.
			if(GlobalDefine.Instance.FIRST_COME_FROM_MAINSCENE){
				stageLoadData = 51;
				ISFSObject inApp = new SFSObject();
				inApp.PutUtfString("1","54");
				SmartFoxManager.instance.smartFox.Send(new ExtensionRequest("1", inApp));
			}else{
				stageLoadData = 60;
			}
			break;
		case 60:
			if(GlobalDefine.Instance.FIRST_COME_FROM_MAINSCENE){
				stageLoadData = 61;
				ISFSObject iOS = new SFSObject();
				iOS.PutUtfString("1","55");
				SmartFoxManager.instance.smartFox.Send(new ExtensionRequest("1", iOS));
			}else{
				stageLoadData = 70;
			}
			break;
		case 70://cek mission
			stageLoadData = 71;
			ISFSObject getMission = new SFSObject();
			getMission.PutUtfString("1","605");
			SmartFoxManager.instance.smartFox.Send(new ExtensionRequest("1", getMission));
			break;
		case 80:
			if(GlobalDefine.Instance.FIRST_COME_FROM_MAINSCENE){
				stageLoadData = 81;
				ISFSObject getSkinMonkey = new SFSObject();
				getSkinMonkey.PutUtfString("1","610");
				SmartFoxManager.instance.smartFox.Send(new ExtensionRequest("1", getSkinMonkey));
				GlobalDefine.Instance.FIRST_COME_FROM_MAINSCENE = false;
			}else{
				stageLoadData = 90;
			}
			break;
		case 90:
			// Panel 0, the friend battle list, is built only for non-guests; the panel coroutine
			// itself later sets stage 100.
			if(!LocalData1ToSky.instance.isGuest){
				stageLoadData = 91;
				StartCoroutine(InstantiateItemDrag(0,itemDrag0,LocalData1ToSky.instance.refFriendScoreBattle,LocalData1ToSky.instance.FriendScoreBattle,LocalData1ToSky.instance.submitScoreCurrent));
			}else{
				stageLoadData = 100;
			}
			break;
		case 100:
			stageLoadData = 101;
			// Stage 100 is reached either from panel 0's coroutine or directly for guests.
			StartCoroutine(InstantiateItemDrag(1,itemDrag1,LocalData1ToSky.instance.refScoreCurrent,LocalData1ToSky.instance.scoreCurrent,LocalData1ToSky.instance.submitScoreCurrent));
			break;
		case 110:
			stageLoadData = 101;
			StartCoroutine(InstantiateItemDrag(2,itemDrag2,LocalData1ToSky.instance.refScoreBest,LocalData1ToSky.instance.scoreBest,LocalData1ToSky.instance.submitScoreBest));
			break;
		case 120:
			if(!LocalData1ToSky.instance.isGuest){
				stageLoadData = 121;
				StartCoroutine(InstantiateItemDrag(3,itemDrag3,LocalData1ToSky.instance.refFriendScoreClassic,LocalData1ToSky.instance.FriendScoreClassic,LocalData1ToSky.instance.submitClassicCurrent));
			}else{
				stageLoadData = 130;
			}
			break;
		case 130:
			stageLoadData = 131;
			StartCoroutine(InstantiateItemDrag(4,itemDrag4,LocalData1ToSky.instance.refClassicCurrent,LocalData1ToSky.instance.classicCurrent,LocalData1ToSky.instance.submitClassicCurrent));
			break;
		case 140:
			stageLoadData = 141;
			StartCoroutine(InstantiateItemDrag(5,itemDrag5,LocalData1ToSky.instance.refClassicBest,LocalData1ToSky.instance.classicBest,LocalData1ToSky.instance.submitClassicBest));
			break;
		case 150:
			if(!LocalData1ToSky.instance.isGuest){
				stageLoadData = 151;
				StartCoroutine(InstantiateItemDrag(6,itemDrag6,LocalData1ToSky.instance.refFriendScoreInfinite,LocalData1ToSky.instance.FriendScoreInfinite,LocalData1ToSky.instance.submitInfiniteCurrent));
			}else{
				stageLoadData = 160;
			}
			break;
		case 160:
			stageLoadData = 161;
			StartCoroutine(InstantiateItemDrag(7,itemDrag7,LocalData1ToSky.instance.refInfiniteCurrent,LocalData1ToSky.instance.infiniteCurrent,LocalData1ToSky.instance.submitInfiniteCurrent));
			break;
		case 170:
			stageLoadData = 171;
			StartCoroutine(InstantiateItemDrag(8,itemDrag8,LocalData1ToSky.instance.refInfiniteBest,LocalData1ToSky.instance.infiniteBest,LocalData1ToSky.instance.submitInfiniteBest));
			break;
		case 180:
			if(!LocalData1ToSky.instance.isGuest){
				stageLoadData = 181;
				// Team friend panel 9 is likewise skipped for guests, who go on to the world team
				// panel.
				StartCoroutine(InstantiateItemDragContentTeam(9,itemDrag9,LocalData1ToSky.instance.refTeamFB,LocalData1ToSky.instance.scoreTeamFB,LocalData1ToSky.instance.allTeamSubmit));
			}else{
				stageLoadData = 190;
			}
			break;
		case 190:
			stageLoadData = 191;
			StartCoroutine(InstantiateItemDragContentTeam(10,itemDrag10,LocalData1ToSky.instance.refTeamWorld,LocalData1ToSky.instance.scoreTeamWorld,LocalData1ToSky.instance.allTeamSubmit));
			break;
		case 200:
			stageLoadData = 201;
			StartCoroutine(InstantiateItemDragContentTeam(11,itemDrag11,LocalData1ToSky.instance.refTeamAllTime,LocalData1ToSky.instance.scoreTeamAllTimer,LocalData1ToSky.instance.allTeamSubmit));
			break;
		}

		// The queue is checked only while no queued popup and no button-opened scene is active.
		// The first entry opens, and adaOtherPopUp then blocks further checks.
		if(!adaOtherPopUp && !lagiPopUpScene){
			if(LocalData1ToSky.instance.ArrangePopUpMainMenu.Count>0){
				ShowOTherPopUpFirst();
				adaOtherPopUp = true;
			}
		}
	}
	
	///untuk nuntut load scene
	public void FinishGetFriendLeaderBoard(){
		// Moves the machine to stage 20. It queues the "bananaRequest" popup when the tournament
		// result has been viewed, it is not the first login, and banana requests are pending. The
		// global flag keeps it from being queued twice.
		stageLoadData = 20;
		if(LocalData1ToSky.instance.userData["viewTournamentResult"]>0 && 
		   !GlobalDefine.Instance.FIRST_LOGIN &&
		   LocalData1ToSky.instance.IdFBBananaRequest.Count>0 &&
		   !GlobalDefine.Instance.LOAD_LEVEL_BANANA_REQUEST){

			GlobalDefine.Instance.LOAD_LEVEL_BANANA_REQUEST = true;
			LocalData1ToSky.instance.ArrangePopUpMainMenu.Add("bananaRequest");
		}
	}

	public void FinishGetResetTime(){
		// Only moves forward: a stage already at 30 or later is kept.
		if(stageLoadData<30){
			stageLoadData = 30;
		}
	}

	public void FinishClaimWelcomeBack(){
		// Always moves to 40, leaving the wait at 31 after the welcome-back claim.
		stageLoadData = 40;
	}

	public void FinishSendFriendInstalledApp(){
		// Always moves to 50, leaving the wait at 41 after the installed-friend list was sent.
		stageLoadData = 50;
	}

	public void FinishGetMission(){
		// FinishGetMission, FinishGetMessage and FinishGetJokerChar likewise only raise the stage,
		// to 60, 70 and 90 respectively.
		if(stageLoadData<60){
			stageLoadData = 60;
		}
	}

	public void FinishGetMessage(){
		if(stageLoadData<70){
			stageLoadData = 70;
		}
	}

	public void FinishGetSkin(){
		// Accepted only between 70 and 79, that is, at stage 70 or while waiting at 71.
		if(stageLoadData>=70 && stageLoadData<80){
			stageLoadData = 80;
		}
	}

	public void FinishGetJokerChar(){
		if(stageLoadData<90){
			stageLoadData = 90;
		}
	}

	/// <summary>
	/// Additive popups set lagiPopUpScene, which pauses Update's popup queue. They also disable
	/// their button for 3 s so repeated clicks do not load the scene twice. Nothing opens while
	/// queued popups remain.
	/// </summary>
	void loadLevelMessageScene(GameObject go){
		if(LocalData1ToSky.instance.ArrangePopUpMainMenu.Count<=0){
			lagiPopUpScene = true;
			btMessage.enabled = false;
			StartCoroutine(EnableCollider(btMessage));
			Application.LoadLevelAdditive("messageScene");
		}
	}

	void loadLevelOptionScene(GameObject go){
		if(LocalData1ToSky.instance.ArrangePopUpMainMenu.Count<=0){
			lagiPopUpScene = true;
			btOption.enabled = false;
			StartCoroutine(EnableCollider(btOption));
			Application.LoadLevelAdditive("optionScene");
		}
	}

	void loadLevelInviteScene(GameObject go){
		if(LocalData1ToSky.instance.ArrangePopUpMainMenu.Count<=0){
			lagiPopUpScene = true;
			btInvite.enabled = false;
			StartCoroutine(EnableCollider(btInvite));
			if(!LocalData1ToSky.instance.isGuest){
				Application.LoadLevelAdditive("inviteFriendScene");
			}else{
				// Guests get the warning popup instead of the invite scene.
				Application.LoadLevelAdditive("PopUpWarning");
			}
		}
	}

	void loadLevelShop(GameObject go){
		if(LocalData1ToSky.instance.ArrangePopUpMainMenu.Count<=0){
			// Stores this scene's name before the shop replaces it.
			GlobalDefine.Instance.LAST_SCENE = Application.loadedLevelName;
			Application.LoadLevel("shopScene");
		}
	}
	
	void loadLevelProfile(GameObject go){
		if(LocalData1ToSky.instance.ArrangePopUpMainMenu.Count<=0){
			Application.LoadLevel("profileScene");
		}
	}
	
	void loadLevelMission(GameObject go){
		if(LocalData1ToSky.instance.ArrangePopUpMainMenu.Count<=0){
			lagiPopUpScene = true;
			btMission.enabled = false;
			StartCoroutine(EnableCollider(btMission));
			Application.LoadLevelAdditive("missionsScene");
		}
	}
	
	void loadLevelPlayMenu(GameObject go){
		if(LocalData1ToSky.instance.ArrangePopUpMainMenu.Count<=0){
			Application.LoadLevel("playMenu");
		}
	}
	
	/// <summary>
	/// Both the division button and the emblem open this scene, so both colliders are disabled and
	/// later re-enabled.
	/// </summary>
	void loadLevelDivisionScene(GameObject go){
		if(LocalData1ToSky.instance.ArrangePopUpMainMenu.Count<=0){
			lagiPopUpScene = true;
			btDivision.enabled = false;
			boxEmblem.enabled = false;
			StartCoroutine(EnableCollider(btDivision));
			StartCoroutine(EnableCollider(boxEmblem));
			Application.LoadLevelAdditive("divisionScene");
		}
	}

	void loadLevelInventory(GameObject go){
		if(LocalData1ToSky.instance.ArrangePopUpMainMenu.Count<=0){
			lagiPopUpScene = true;
			boxProfileCard.enabled = false;
			StartCoroutine(EnableCollider(boxProfileCard));
			Application.LoadLevelAdditive("inventoryScene");
		}
	}

	/// <summary>
	/// Re-enables the collider after 3 seconds, whether or not the opened scene is still showing.
	/// </summary>
	IEnumerator EnableCollider(BoxCollider collider){
		yield return new WaitForSeconds(3f);
		collider.enabled = true;
	}

	/// <summary>
	/// Clears the static reference together with this object, so instance is null whenever no menu
	/// exists.
	/// </summary>
	void OnDestroy () {
		instance = null;
	}
}
