/*
 * Runs the missions popup. It builds three tabbed panels of mission rows: seven tiered main
 * ladders, five daily missions and four weekly missions. Each row's text, progress bar, tier stars
 * and claim button are filled from counters in LocalData1ToSky.instance.userData and flags in its
 * finishMission map, and claiming sends a SmartFox extension request. Start defines the ladder
 * tables and starts LoadTheMainData, which builds one main row per frame; the daily and weekly
 * rows are built only when WaitUpdateDataThenLoadDailyAndWeeklyMission is called.
 * UpdateThisMission and JustUpdateValue later refresh single rows, picked by mission codes grouped
 * by range (10100 onward for main ladders, 20100 for daily, 30100 for weekly). The fill methods
 * and chooseDay keep the shared claim-all button in step with the tab stored in currentChooseDay.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Sfs2X;
using Sfs2X.Core;
using Sfs2X.Entities;
using Sfs2X.Entities.Data;
using Sfs2X.Requests;

/// <summary>
/// Widgets are kept in parallel lists indexed by row, so index a in btClaimDaily, animClaimDaily,
/// sliderDaily and txBarSliderDaily all belong to daily row a. The same holds for the main lists
/// (contentMain, btClaimMain, boxClaim, txKetMain, txBarValueMain, sliderBarMain) and the weekly
/// ones.
/// </summary>
public class missionsScene : MonoBehaviour {

	/// <summary>
	/// Set in Awake and set back to null in DestroyThis, so other code can reach the open popup and
	/// can tell when it has closed.
	/// </summary>
	public static missionsScene instance;
	
	/// <summary>
	/// Prefix for Resources.Load; the main rows load "missionsScene/isi", and daily and weekly rows
	/// both load "missionsScene/isi_daily".
	/// </summary>
	string pathResources = "missionsScene/";
	
	public GameObject btClose;
	/// <summary>
	/// Both roots are destroyed by DestroyThis to close the popup.
	/// </summary>
	public GameObject parentDestroy2D, parentDestroy;
	
	/// <summary>
	/// Tab buttons and their panels: index 0 holds the main ladders, 1 the daily missions and 2 the
	/// weekly missions. This matches the grids each loader looks up and the cases in
	/// CheckAnimClaimAll and ClaimAllReward. chooseDay reads a button's index from the digits after
	/// "bt_day_" in its name.
	/// </summary>
	public BoxCollider[] btDay = new BoxCollider[3];
	public TweenPosition[] contentDay = new TweenPosition[3];
	/// <summary>
	/// Moved onto the pressed tab button by chooseDay.
	/// </summary>
	public GameObject goGlow;
	/// <summary>
	/// Index of the tab being shown. The fill methods turn on the claim-all button directly only
	/// when a claimable row belongs to this tab.
	/// </summary>
	private int currentChooseDay = 0;
	
	/// <summary>
	/// Scratch loop bound that many methods overwrite; it carries no meaning between calls.
	/// </summary>
	private int lengthLoop = 0;
	
	/// <summary>
	/// Each category pairs a reward type with the index of the tier currently shown. The type is
	/// passed to PlayAnimasi to pick the row's reward icon. A tier index equal to the ladder length
	/// means every tier has been passed.
	/// </summary>
	private int typeRewardRandomMatch = 0;
	private int currentRandomMatch = 0;
	
	private int typeRewardFriendMatch = 0;
	private int currentFriendMatch = 0;
	
	private int typeRewardMonkey = 0;
	private int currentMonkey = 0;
	
	private int typeRewardMonkeyStar = 0;
	private int currentMonkeyStar = 0;
	
	private int typeRewardBattle = 0;
	private int currentBattle = 0;
	
	private int typeRewardFriendPlay = 0;
	private int currentFriendPlay = 0;
	
	private int typeRewardCombineMonkey = 0;
	private int currentCombineMonkey = 0;
	
	/// <summary>
	/// Claim-all button: CheckAnimClaimAll enables it and plays "on" when any claim collider on the
	/// current tab is enabled, and plays "off" otherwise.
	/// </summary>
	public BoxCollider claimAllReward;
	public My2dAnimasi animClaimAll;
	
	/// <summary>
	/// Main rows in build order: 0 random match, 1 friend match, 2 monkey, 3 monkey star, 4 battle,
	/// 5 friend play, 6 combine monkey. JustUpdateValue depends on this order because it addresses
	/// rows 2 and 3 by number.
	/// </summary>
	private List<GameObject> contentMain = new List<GameObject>();
	private List<My2dAnimasi> btClaimMain = new List<My2dAnimasi>();
	private List<BoxCollider> boxClaim = new List<BoxCollider>();
	private List<UILabel> txKetMain = new List<UILabel>();
	private List<UILabel> txBarValueMain = new List<UILabel>();
	private List<UISlider> sliderBarMain = new List<UISlider>();

	/// <summary>
	/// Each ladder is a set of parallel lists where index i is tier i: description text, reward
	/// amount and target count. Tier i's entry in finishMission uses the category's base code plus
	/// i, so the third random match tier is looked up as "10102".
	/// </summary>
	private List<string> strMissionRandomMatch = new List<string>();
	private List<int> countRewardRandomMatch = new List<int>();
	private List<int> needWinRandomMatch = new List<int>();
	/// <summary>
	/// Star widgets, one per tier once LoadTheMainData has destroyed the extras;
	/// fillMainMissionGameobject lights each star below the shown tier.
	/// </summary>
	private List<My2dAnimasi> goStarRandomMatch = new List<My2dAnimasi>();

	private List<string> strMissionFriendMatch = new List<string>();
	private List<int> countRewardFriendMatch = new List<int>();
	private List<My2dAnimasi> goStarFriendMatch = new List<My2dAnimasi>();
	private List<int> needWinFriendMatch = new List<int>();

	private List<string> strMissionMonkey = new List<string>();
	private List<int> countRewardMonkey = new List<int>();
	private List<My2dAnimasi> goStarMonkey = new List<My2dAnimasi>();
	private List<int> needWinMonkey = new List<int>();

	/// <summary>
	/// Monkey star tiers have no target list: every fill call passes a fixed target of 5. The
	/// counter is read from the userData key "n" + (tier + 1) + "SMonkey", so tier 0 uses
	/// "n1SMonkey".
	/// </summary>
	private List<string> strMissionMonkeyStar = new List<string>();
	private List<int> countRewardMonkeyStar = new List<int>();
	private List<My2dAnimasi> goStarMonkeyStar = new List<My2dAnimasi>();
	
	private List<string> strMissionBattle = new List<string>();
	private List<int> countRewardBattle = new List<int>();
	private List<My2dAnimasi> goStarBattle = new List<My2dAnimasi>();
	private List<int> needUseItemBox = new List<int>();
	
	private List<string> strMissionFriendPlay = new List<string>();
	private List<int> countRewardFriendPlay = new List<int>();
	private List<My2dAnimasi> goStarFriendPlay = new List<My2dAnimasi>();
	private List<int> nFriendPlay = new List<int>();

	private List<string> strMissionCombineMonkey = new List<string>();
	private List<int> countRewardCombineMonkey = new List<int>();
	private List<My2dAnimasi> goStarCombineMonkey = new List<My2dAnimasi>();
	private List<int> nCombineMonkey = new List<int>();

	/// <summary>
	/// Daily rows, index 0 to 4. currentDaily holds the progress read from userData and maxDaily
	/// the target, both as floats so the slider ratio is a fractional division.
	/// </summary>
	private List<GameObject> contentDaily = new List<GameObject>();
	private List<BoxCollider> btClaimDaily = new List<BoxCollider>();
	private List<My2dAnimasi> animClaimDaily = new List<My2dAnimasi>();
	private List<UISlider> sliderDaily = new List<UISlider>();
	private List<UILabel> txBarSliderDaily = new List<UILabel>();
	private List<float> currentDaily = new List<float>();
	private List<float> maxDaily = new List<float>();
	private List<string> strMissionDaily = new List<string>();
	private List<int> countRewardDaily = new List<int>();
	private List<int> typeRewardDaily = new List<int>();
	
	/// <summary>
	/// Weekly rows use the same layout and prefab as daily rows, with index 0 to 3.
	/// </summary>
	private List<GameObject> contentWeekly = new List<GameObject>();
	private List<BoxCollider> btClaimWeekly = new List<BoxCollider>();
	private List<My2dAnimasi> animClaimWeekly = new List<My2dAnimasi>();
	private List<UISlider> sliderWeekly = new List<UISlider>();
	private List<UILabel> txBarSliderWeekly = new List<UILabel>();
	private List<float> currentWeekly = new List<float>();
	private List<float> maxWeekly = new List<float>();
	private List<string> strMissionWeekly = new List<string>();
	private List<int> countRewardWeekly = new List<int>();
	private List<int> typeRewardWeekly = new List<int>();
	
	private static Dictionary<string, int> co;
	
	/// <summary>
	/// Sets the singleton and asks SmartFoxManager for tournament progress as soon as the component
	/// wakes.
	/// </summary>
	void Awake(){
		instance = this;
		
		SmartFoxManager.instance.RequestTournamentProgress();
	}
	
	// Use this for initialization
	void Start () {
		// Sends an extension request over the shared SmartFox connection when the popup starts.
		SFSObject _obj2 = new SFSObject();
		_obj2.PutUtfString("1", "628");
		SmartFoxManager.instance.smartFox.Send(new ExtensionRequest("1", _obj2));
		
		// Handlers are attached through NGUI's UIEventListener, and each one receives the clicked
		// GameObject.
		UIEventListener.Get (btClose).onClick += DestroyThis;
		
		UIEventListener.Get (claimAllReward.gameObject).onClick += ClaimAllReward;
		
		// Every tab button gets the same handler; chooseDay works out which tab was meant from the
		// button's name.
		lengthLoop = btDay.Length;
		for(int a = 0; a < lengthLoop; a++){
			UIEventListener.Get (btDay[a].gameObject).onClick += chooseDay;
		}
		// currentChooseDay is still 0 here. If btDay[0]'s name yields 0 after the "bt_day_" prefix
		// is removed, chooseDay returns at once and the main panel stays where the scene placed
		// it; a name that fails to parse also yields 0.
		chooseDay(btDay[0].gameObject);
		
		// Claim-all starts off; fillMainMissionGameobject and CheckAnimClaimAll switch it on once
		// a row on the shown tab becomes claimable.
		animClaimAll.PlayAnimasi ("off");
		
		//KONTEN UTAMA
		
		//======
		typeRewardRandomMatch = 0;
		//10. REWARD NYA 1
		strMissionRandomMatch.Add("Win battle 1 time (random match)\n\nREWARD        [FFD801]"); countRewardRandomMatch.Add(1); needWinRandomMatch.Add(1);
		//20. REWARD NYA 3
		strMissionRandomMatch.Add("Win battle 5 times (random match)\n\nREWARD        [FFD801]"); countRewardRandomMatch.Add(3); needWinRandomMatch.Add(5);
		//30. REWARD NYA 6
		strMissionRandomMatch.Add("Win battle 10 times (random match)\n\nREWARD        [FFD801]"); countRewardRandomMatch.Add(6); needWinRandomMatch.Add(10);
		//40. REWARD NYA 9
		strMissionRandomMatch.Add("Win battle 30 times (random match)\n\nREWARD        [FFD801]"); countRewardRandomMatch.Add(9); needWinRandomMatch.Add(30);
		//50. REWARD NYA 12
		strMissionRandomMatch.Add("Win battle 50 times (random match)\n\nREWARD        [FFD801]"); countRewardRandomMatch.Add(12); needWinRandomMatch.Add(50);
		//60. REWARD NYA 15
		strMissionRandomMatch.Add("Win battle 100 times (random match)\n\nREWARD        [FFD801]"); countRewardRandomMatch.Add(15); needWinRandomMatch.Add(100);
		//70. REWARD NYA 18
		strMissionRandomMatch.Add("Win battle 150 times (random match)\n\nREWARD        [FFD801]"); countRewardRandomMatch.Add(18); needWinRandomMatch.Add(150);
		//80. REWARD NYA 21
		strMissionRandomMatch.Add("Win battle 200 times (random match)\n\nREWARD        [FFD801]"); countRewardRandomMatch.Add(21); needWinRandomMatch.Add(200);
		//90. REWARD NYA 24
		strMissionRandomMatch.Add("Win battle 250 times (random match)\n\nREWARD        [FFD801]"); countRewardRandomMatch.Add(24); needWinRandomMatch.Add(250);
		//100. REWARD NYA 27
		strMissionRandomMatch.Add("Win battle 300 times (random match)\n\nREWARD        [FFD801]"); countRewardRandomMatch.Add(27); needWinRandomMatch.Add(300);
		//110. REWARD NYA 30
		strMissionRandomMatch.Add("Win battle 350 times (random match)\n\nREWARD        [FFD801]"); countRewardRandomMatch.Add(30); needWinRandomMatch.Add(350);
		//120. REWARD NYA 33
		strMissionRandomMatch.Add("Win battle 400 times (random match)\n\nREWARD        [FFD801]"); countRewardRandomMatch.Add(33); needWinRandomMatch.Add(400);
		//130. REWARD NYA 36
		strMissionRandomMatch.Add("Win battle 450 times (random match)\n\nREWARD        [FFD801]"); countRewardRandomMatch.Add(36); needWinRandomMatch.Add(450);
		//140. REWARD NYA 39
		strMissionRandomMatch.Add("Win battle 500 times (random match)\n\nREWARD        [FFD801]"); countRewardRandomMatch.Add(39); needWinRandomMatch.Add(500);
		//======
		typeRewardFriendMatch = 1;
		//10. REWARD NYA 100
		strMissionFriendMatch.Add("Win battle 1 time (friend match)\n\nREWARD        [FFD801]"); countRewardFriendMatch.Add(100); needWinFriendMatch.Add(1);
		//20. REWARD NYA 500
		strMissionFriendMatch.Add("Win battle 5 times (friend match)\n\nREWARD        [FFD801]"); countRewardFriendMatch.Add(500); needWinFriendMatch.Add(5);
		//30. REWARD NYA 1,000
		strMissionFriendMatch.Add("Win battle 10 times (friend match)\n\nREWARD        [FFD801]"); countRewardFriendMatch.Add(1000); needWinFriendMatch.Add(10);
		//40. REWARD NYA 1,500
		strMissionFriendMatch.Add("Win battle 30 times (friend match)\n\nREWARD        [FFD801]"); countRewardFriendMatch.Add(1500); needWinFriendMatch.Add(30);
		//50. REWARD NYA 2,000
		strMissionFriendMatch.Add("Win battle 50 times (friend match)\n\nREWARD        [FFD801]");countRewardFriendMatch.Add(2000); needWinFriendMatch.Add(50);
		//60. REWARD NYA 2,500
		strMissionFriendMatch.Add("Win battle 100 times (friend match)\n\nREWARD        [FFD801]"); countRewardFriendMatch.Add(2500); needWinFriendMatch.Add(100);
		//70. REWARD NYA 3,000
		strMissionFriendMatch.Add("Win battle 150 times (friend match)\n\nREWARD        [FFD801]"); countRewardFriendMatch.Add(3000); needWinFriendMatch.Add(150);
		//80. REWARD NYA 3,500
		strMissionFriendMatch.Add("Win battle 200 times (friend match)\n\nREWARD        [FFD801]"); countRewardFriendMatch.Add(3500); needWinFriendMatch.Add(200);
		//90. REWARD NYA 4,000
		strMissionFriendMatch.Add("Win battle 250 times (friend match)\n\nREWARD        [FFD801]"); countRewardFriendMatch.Add(4000); needWinFriendMatch.Add(250);
		//100. REWARD NYA 4,500
		strMissionFriendMatch.Add("Win battle 300 times (friend match)\n\nREWARD        [FFD801]"); countRewardFriendMatch.Add(4500); needWinFriendMatch.Add(300);
		//110. REWARD NYA 5,000
		strMissionFriendMatch.Add("Win battle 350 times (friend match)\n\nREWARD        [FFD801]"); countRewardFriendMatch.Add(5000); needWinFriendMatch.Add(350);
		//120. REWARD NYA 5,500
		strMissionFriendMatch.Add("Win battle 400 times (friend match)\n\nREWARD        [FFD801]"); countRewardFriendMatch.Add(5500); needWinFriendMatch.Add(400);
		//130. REWARD NYA 6,000
		strMissionFriendMatch.Add("Win battle 450 times (friend match)\n\nREWARD        [FFD801]"); countRewardFriendMatch.Add(6000); needWinFriendMatch.Add(450);
		//140. REWARD NYA 6,500
		strMissionFriendMatch.Add("Win battle 500 times (friend match)\n\nREWARD        [FFD801]"); countRewardFriendMatch.Add(6500); needWinFriendMatch.Add(500);
		//======
		typeRewardMonkey = 0;
		//10. REWARD NYA 5
		strMissionMonkey.Add("Discover 3 monkeys\n\nREWARD        [FFD801]"); countRewardMonkey.Add(5); needWinMonkey.Add(3);
		//20. REWARD NYA 10
		strMissionMonkey.Add("Discover 5 monkeys\n\nREWARD        [FFD801]"); countRewardMonkey.Add(10); needWinMonkey.Add(5);
		//30. REWARD NYA 15
		strMissionMonkey.Add("Discover 10 monkeys\n\nREWARD        [FFD801]"); countRewardMonkey.Add(15); needWinMonkey.Add(10);
		//40. REWARD NYA 20
		strMissionMonkey.Add("Discover 15 monkeys\n\nREWARD        [FFD801]"); countRewardMonkey.Add(20); needWinMonkey.Add(15);
		//50. REWARD NYA 25
		strMissionMonkey.Add("Discover 20 monkeys\n\nREWARD        [FFD801]");countRewardMonkey.Add(25); needWinMonkey.Add(20);
		//60. REWARD NYA 30
		strMissionMonkey.Add("Discover 25 monkeys\n\nREWARD        [FFD801]"); countRewardMonkey.Add(30); needWinMonkey.Add(25);
		//70. REWARD NYA 35
		strMissionMonkey.Add("Discover 30 monkeys\n\nREWARD        [FFD801]"); countRewardMonkey.Add(35); needWinMonkey.Add(30);
		//80. REWARD NYA 40
		strMissionMonkey.Add("Discover 35 monkeys\n\nREWARD        [FFD801]"); countRewardMonkey.Add(40); needWinMonkey.Add(35);
		//90. REWARD NYA 45
		strMissionMonkey.Add("Discover 40 monkeys\n\nREWARD        [FFD801]"); countRewardMonkey.Add(45); needWinMonkey.Add(40);
		//100. REWARD NYA 50
		strMissionMonkey.Add("Discover 45 monkeys\n\nREWARD        [FFD801]"); countRewardMonkey.Add(50); needWinMonkey.Add(45);
		//======
		typeRewardMonkeyStar = 0;
		//10. REWARD NYA 10
		strMissionMonkeyStar.Add("Discover 5 of 1 star monkeys\n\nREWARD        [FFD801]"); countRewardMonkeyStar.Add(10);
		//20. REWARD NYA 20
		strMissionMonkeyStar.Add("Discover 5 of 2 star monkeys\n\nREWARD        [FFD801]"); countRewardMonkeyStar.Add(20);
		//30. REWARD NYA 30
		strMissionMonkeyStar.Add("Discover 5 of 3 star monkeys\n\nREWARD        [FFD801]"); countRewardMonkeyStar.Add(30);
		//40. REWARD NYA 40
		strMissionMonkeyStar.Add("Discover 5 of 4 star monkeys\n\nREWARD        [FFD801]"); countRewardMonkeyStar.Add(40);
		//50. REWARD NYA 50
		strMissionMonkeyStar.Add("Discover 5 of 5 star monkeys\n\nREWARD        [FFD801]"); countRewardMonkeyStar.Add(50);
		//======
		typeRewardBattle = 1;
		//10. REWARD NYA 1,000
		strMissionBattle.Add("Use item box 1 time in battle\n\nREWARD        [FFD801]"); countRewardBattle.Add(1000); needUseItemBox.Add(1);
		//20. REWARD NYA 1,500
		strMissionBattle.Add("Use item box 5 times in battle\n\nREWARD        [FFD801]"); countRewardBattle.Add(1500); needUseItemBox.Add(5);
		//30. REWARD NYA 2,000
		strMissionBattle.Add("Use item box 10 times in battle\n\nREWARD        [FFD801]"); countRewardBattle.Add(2000); needUseItemBox.Add(10);
		//40. REWARD NYA 2,500
		strMissionBattle.Add("Use item box 30 times in battle\n\nREWARD        [FFD801]"); countRewardBattle.Add(2500); needUseItemBox.Add(30);
		//50. REWARD NYA 3,000
		strMissionBattle.Add("Use item box 50 times in battle\n\nREWARD        [FFD801]");countRewardBattle.Add(3000); needUseItemBox.Add(50);
		//60. REWARD NYA 3,500
		strMissionBattle.Add("Use item box 100 times in battle\n\nREWARD        [FFD801]"); countRewardBattle.Add(3500); needUseItemBox.Add(100);
		//70. REWARD NYA 4,000
		strMissionBattle.Add("Use item box 500 times in battle\n\nREWARD        [FFD801]"); countRewardBattle.Add(4000); needUseItemBox.Add(500);
		//80. REWARD NYA 4,500
		strMissionBattle.Add("Use item box 1,000 times in battle\n\nREWARD        [FFD801]"); countRewardBattle.Add(4500); needUseItemBox.Add(1000);
		//90. REWARD NYA 5,000
		strMissionBattle.Add("Use item box 1,500 times in battle\n\nREWARD        [FFD801]"); countRewardBattle.Add(5000); needUseItemBox.Add(1500);
		//100. REWARD NYA 5,500
		strMissionBattle.Add("Use item box 2,000 times in battle\n\nREWARD        [FFD801]"); countRewardBattle.Add(5500); needUseItemBox.Add(2000);
		//110. REWARD NYA 6,000
		strMissionBattle.Add("Use item box 2,500 times in battle\n\nREWARD        [FFD801]"); countRewardBattle.Add(6000); needUseItemBox.Add(2500);
		//120. REWARD NYA 6,500
		strMissionBattle.Add("Use item box 3,000 times in battle\n\nREWARD        [FFD801]"); countRewardBattle.Add(6500); needUseItemBox.Add(3000);
		//130. REWARD NYA 7,000
		strMissionBattle.Add("Use item box 3,500 times in battle\n\nREWARD        [FFD801]"); countRewardBattle.Add(7000); needUseItemBox.Add(3500);
		//======
		typeRewardFriendPlay = 0;
		//10. REWARD NYA 1
		strMissionFriendPlay.Add("3 friends playing 1 to Sky\n\nREWARD        [FFD801]"); countRewardFriendPlay.Add(1); nFriendPlay.Add(3);
		//20. REWARD NYA 2
		strMissionFriendPlay.Add("5 friends playing 1 to Sky\n\nREWARD        [FFD801]"); countRewardFriendPlay.Add(2); nFriendPlay.Add(5);
		//30. REWARD NYA 3
		strMissionFriendPlay.Add("10 friends playing 1 to Sky\n\nREWARD        [FFD801]"); countRewardFriendPlay.Add(3); nFriendPlay.Add(10);
		//40. REWARD NYA 4
		strMissionFriendPlay.Add("20 friends playing 1 to Sky\n\nREWARD        [FFD801]"); countRewardFriendPlay.Add(4); nFriendPlay.Add(20);
		//50. REWARD NYA 5
		strMissionFriendPlay.Add("30 friends playing 1 to Sky\n\nREWARD        [FFD801]");countRewardFriendPlay.Add(5); nFriendPlay.Add(30);
		//60. REWARD NYA 6
		strMissionFriendPlay.Add("50 friends playing 1 to Sky\n\nREWARD        [FFD801]"); countRewardFriendPlay.Add(6); nFriendPlay.Add(50);
		//70. REWARD NYA 20
		strMissionFriendPlay.Add("100 friends playing 1 to Sky\n\nREWARD        [FFD801]"); countRewardFriendPlay.Add(20); nFriendPlay.Add(100);
		//80. REWARD NYA 60
		strMissionFriendPlay.Add("200 friends playing 1 to Sky\n\nREWARD        [FFD801]"); countRewardFriendPlay.Add(60); nFriendPlay.Add(200);
		//======
		typeRewardCombineMonkey = 1;
		//10. REWARD NYA 5,000
		strMissionCombineMonkey.Add("Combine monkeys 1 time\n\nREWARD        [FFD801]"); countRewardCombineMonkey.Add(5000); nCombineMonkey.Add(1);
		//20. REWARD NYA 10,000
		strMissionCombineMonkey.Add("Combine monkeys 5 times\n\nREWARD        [FFD801]"); countRewardCombineMonkey.Add(10000); nCombineMonkey.Add(5);
		//30. REWARD NYA 15,000
		strMissionCombineMonkey.Add("Combine monkeys 10 times\n\nREWARD        [FFD801]"); countRewardCombineMonkey.Add(15000); nCombineMonkey.Add(10);
		//40. REWARD NYA 20,000
		strMissionCombineMonkey.Add("Combine monkeys 30 times\n\nREWARD        [FFD801]"); countRewardCombineMonkey.Add(20000); nCombineMonkey.Add(30);
		//50. REWARD NYA 30,000
		strMissionCombineMonkey.Add("Combine monkeys 50 times\n\nREWARD        [FFD801]");countRewardCombineMonkey.Add(30000); nCombineMonkey.Add(50);
		//60. REWARD NYA 70,000
		strMissionCombineMonkey.Add("Combine monkeys 100 times\n\nREWARD        [FFD801]"); countRewardCombineMonkey.Add(70000); nCombineMonkey.Add(100);
		//======
		
		StartCoroutine( LoadTheMainData() );
		
		//KONTEN HARIAN
		//10. HADIAH 1
		strMissionDaily.Add("Log in once\n\nREWARD        [FFD801]"); countRewardDaily.Add(1);
		// Daily row 0: the five daily lists grow together, so list index equals row index and the
		// "claim_daily_N" name used by clickClaimDaily. Progress starts at 0 until
		// fillDailyMissionGameobject reads userData.
		typeRewardDaily.Add(0); currentDaily.Add(0); maxDaily.Add(1);
		
		//20. HADIAH 500
		strMissionDaily.Add("Play 1 game in battle\n\nREWARD        [FFD801]"); countRewardDaily.Add(500);
		typeRewardDaily.Add(1); currentDaily.Add(0); maxDaily.Add(1);
		
		//30. HADIAH 500
		strMissionDaily.Add("Play 1 game in single\n\nREWARD        [FFD801]"); countRewardDaily.Add(500);
		typeRewardDaily.Add(1); currentDaily.Add(0); maxDaily.Add(1);
		
		//40. HADIAH 500
		strMissionDaily.Add("Send banana 5 times\n\nREWARD        [FFD801]"); countRewardDaily.Add(500);
		// Rows 3 and 4 both count the same "dailyBanana" value, with targets 5 and 10. For that
		// reason UpdateThisMission refreshes both rows together.
		typeRewardDaily.Add(1); currentDaily.Add(0); maxDaily.Add(5);
		
		//50. HADIAH 1000
		strMissionDaily.Add("Send banana 10 times\n\nREWARD        [FFD801]"); countRewardDaily.Add(1000);
		typeRewardDaily.Add(1); currentDaily.Add(0); maxDaily.Add(10);
		
		//KONTEN MINGGUAN
		//10. HADIAH 5
		strMissionWeekly.Add("Log in 5 days\n\nREWARD        [FFD801]"); countRewardWeekly.Add(5);
		// Weekly row 0: same parallel layout as the daily lists, with targets read by
		// fillWeeklyMissionGameobject from the "weekly…" userData keys.
		typeRewardWeekly.Add(0); currentWeekly.Add(0); maxWeekly.Add(5);
		
		//20. HADIAH 3000
		strMissionWeekly.Add("Play 50 games in battle\n\nREWARD        [FFD801]"); countRewardWeekly.Add(3000);
		typeRewardWeekly.Add(1); currentWeekly.Add(0); maxWeekly.Add(50);
		
		//30. HADIAH 3000
		strMissionWeekly.Add("Play 50 games in single\n\nREWARD        [FFD801]"); countRewardWeekly.Add(3000);
		typeRewardWeekly.Add(1); currentWeekly.Add(0); maxWeekly.Add(50);
		
		//40. HADIAH 1
		strMissionWeekly.Add("Send banana 100 times\n\nREWARD[FFD801]"); countRewardWeekly.Add(0);
		// This row has reward amount 0 and type 2. LoadTheWeeklyData therefore appends " Super
		// Monkey Card" instead of a formatted amount and hides its reward icon.
		typeRewardWeekly.Add(2); currentWeekly.Add(0); maxWeekly.Add(100);
	}
	
	/// <summary>
	/// Builds the seven main rows under tab 0, one per frame. For each category it finds the first
	/// tier not yet marked in finishMission, reads the matching userData counter, renames the row's
	/// widgets so they can be found by name later, trims the star strip to the ladder length and
	/// fills the row. Start fills the ladder tables before launching this, and the tables must be
	/// complete before the first yield because jarak is computed beforehand.
	/// </summary>
	IEnumerator LoadTheMainData() {
		// Main rows are parented to the UIGrid inside tab 0, and that grid's cellHeight spaces
		// them vertically.
		UIGrid parentInstantiate = GameObject.Find (contentDay[0].name+"/panelScroll/UIGrid").GetComponent<UIGrid> ();
		
		My2dAnimasi tempAnimasi = null;
		
		// Integer division before the float assignment: with 14 random match tiers, 353 / 13 gives
		// 27. Stars then sit 27 units apart starting at x = -108, so the 14th lands at 243. Every
		// category reuses this spacing.
		float jarak = 353 / (strMissionRandomMatch.Count - 1);
		
		long lengthThisAA = 0;
		int valueMission = 0;
		
		long nWin = 0;
		
		// Seven rows, one per case of the switch below. Waiting a frame before each row spreads
		// the instantiation cost across frames.
		for(int b = 0; b < 7; b++){
			yield return new WaitForEndOfFrame();
			
			contentMain.Add( Instantiate (Resources.Load (pathResources+"isi", typeof(GameObject))) as GameObject);
			contentMain[b].transform.parent = parentInstantiate.transform;
			contentMain[b].transform.localScale = new Vector3 (1f, 1f, 1f);
			// Places row b one grid cell below the previous one, for example at y = -2 *
			// cellHeight for the monkey row.
			contentMain[b].transform.localPosition = new Vector3 (0, -b * parentInstantiate.cellHeight, 0);
			
			// GameObject.Find resolves by name path. This works because every earlier row has
			// already been renamed in the switch, so the new row is the only one still carrying
			// its instantiated name.
			txKetMain.Add (GameObject.Find (contentMain[contentMain.Count - 1].name+"/tx_ket").GetComponent<UILabel>());
			tempAnimasi = GameObject.Find (contentMain[contentMain.Count - 1].name+"/anim_icoReward").GetComponent<My2dAnimasi>();
			btClaimMain.Add (GameObject.Find (contentMain[contentMain.Count - 1].name+"/anim_claim").GetComponent<My2dAnimasi>());
			btClaimMain[b].PlayAnimasi ("0");
			txBarValueMain.Add (GameObject.Find (contentMain[contentMain.Count - 1].name+"/tx_barValue").GetComponent<UILabel>());
			sliderBarMain.Add (GameObject.Find (contentMain[contentMain.Count - 1].name+"/Progress Bar").GetComponent<UISlider>());
			// The claim collider is on the same GameObject as the claim animation. Renaming
			// btClaimMain[b] in the switch therefore also renames what clickClaimMain compares
			// against.
			boxClaim.Add (btClaimMain[b].GetComponent<BoxCollider>());
			
			yield return new WaitForEndOfFrame();
			
			// Every row starts unclaimable; the fill call at the end of its case enables the
			// collider if the counter has reached the tier target.
			boxClaim[b].enabled = false;
			UIEventListener.Get (boxClaim[b].gameObject).onClick += clickClaimMain;
			
			// Every case follows the same steps: find the first open tier, read the counter,
			// rename widgets, trim stars, then fill the row.
			switch(b){
				case(0):
					contentMain[b].name = "isiMain_RandomMatch";
				
					currentRandomMatch = 0;
					// The scan covers keys 10100 up to 10100 + ladder length - 1. It stops at the
					// first key whose value is 0 or less. Example: "10100" = 1, "10101" = 1,
					// "10102" = 0 gives currentRandomMatch = 2, so the 10-win tier is shown.
					lengthThisAA = 10100 + strMissionRandomMatch.Count;
					valueMission = 0;
					
					bool adaBreak = false;
					for(int a = 10100; a < lengthThisAA; a++){
						LocalData1ToSky.instance.finishMission.TryGetValue(a.ToString (), out valueMission);
						
						currentRandomMatch = a - 10100;
						
						if(valueMission <= 0){
							adaBreak = true;
							break;
						}
					}
					// If no key stopped the scan, the index ends at the last tier, and adding one
					// gives the ladder length, meaning all tiers are passed. Example: 14 set tiers
					// leave 13, which becomes 14.
					if(!adaBreak){
						currentRandomMatch++;
					}
					
					// The counter is stored as a long in userData and is cast to int for the fill
					// call.
					LocalData1ToSky.instance.userData.TryGetValue("nWinRandom", out nWin);
					
					// clickClaimMain and UpdateThisMission match rows by these names, so the names
					// must stay in step with the strings used there.
					txKetMain[b].name = "txKet_RandomMatch";
					tempAnimasi.PlayAnimasi (typeRewardRandomMatch);
					btClaimMain[b].name = "claim_RandomMatch";
					txBarValueMain[b].name = "txBar_RandomMatch";
					sliderBarMain[b].name = "slider_RandomMatch";
					
					// Star children anim_star_0 to anim_star_13 exist in the prefab. Star a is
					// placed at -108 + a * jarak. Stars at or beyond the ladder length are
					// destroyed and removed from the list, and the position line then places the
					// last kept star at its own slot again. For 10 monkey tiers, stars 10 to 13
					// are removed.
					for(int a = 0; a < 14; a++){
						goStarRandomMatch.Add( 
							GameObject.Find (contentMain[b].name+"/anim_star_"+a).GetComponent<My2dAnimasi>()
							);
						if(a >= strMissionRandomMatch.Count){
							Destroy (goStarRandomMatch[goStarRandomMatch.Count - 1].gameObject);
							goStarRandomMatch.RemoveAt (goStarRandomMatch.Count - 1);
						}
						goStarRandomMatch[goStarRandomMatch.Count - 1].transform.localPosition = new Vector3(-108 + ( (goStarRandomMatch.Count - 1) * jarak ), goStarRandomMatch[goStarRandomMatch.Count - 1].transform.localPosition.y, goStarRandomMatch[goStarRandomMatch.Count - 1].transform.localPosition.z);
					}
					
					lengthLoop = strMissionRandomMatch.Count;
					
					// When every tier is passed, the last tier's text, reward and target are shown
					// instead, since currentRandomMatch would be out of range.
					if(currentRandomMatch < strMissionRandomMatch.Count){
						fillMainMissionGameobject (b, currentRandomMatch, strMissionRandomMatch[currentRandomMatch], countRewardRandomMatch[currentRandomMatch], needWinRandomMatch[currentRandomMatch], (int)nWin, strMissionRandomMatch.Count, goStarRandomMatch);
					}else{
						fillMainMissionGameobject (b, currentRandomMatch, strMissionRandomMatch[strMissionRandomMatch.Count - 1], countRewardRandomMatch[countRewardRandomMatch.Count - 1], needWinRandomMatch[needWinRandomMatch.Count - 1], (int)nWin, strMissionRandomMatch.Count, goStarRandomMatch);
					}
				break;
				
				case(1):
					contentMain[b].name = "isiMain_FriendMatch";
					currentFriendMatch = 0;
					lengthThisAA = 10200 + strMissionFriendMatch.Count;
					valueMission = 0;
					
					bool adaBreak1 = false;
					for(int a = 10200; a < lengthThisAA; a++){
						LocalData1ToSky.instance.finishMission.TryGetValue(a.ToString (), out valueMission);
						
						currentFriendMatch = a - 10200;
						
						if(valueMission <= 0){
							adaBreak1 = true;
							break;
						}
					}
					if(!adaBreak1){
						currentFriendMatch++;
					}
					
					LocalData1ToSky.instance.userData.TryGetValue("nWinFriend", out nWin);
					
					txKetMain[b].name = "txKet_FriendMatch";
					tempAnimasi.PlayAnimasi (typeRewardFriendMatch);
					btClaimMain[b].name = "claim_FriendMatch";
					txBarValueMain[b].name = "txBar_FriendMatch";
					sliderBarMain[b].name = "slider_FriendMatch";
					
					for(int a = 0; a < 14; a++){
						goStarFriendMatch.Add(
							GameObject.Find (contentMain[b].name+"/anim_star_"+a).GetComponent<My2dAnimasi>()
							);
						if(a >= strMissionFriendMatch.Count){
							Destroy (goStarFriendMatch[goStarFriendMatch.Count - 1].gameObject);
							goStarFriendMatch.RemoveAt (goStarFriendMatch.Count - 1);
						}
						goStarFriendMatch[goStarFriendMatch.Count - 1].transform.localPosition = new Vector3(-108 + ( (goStarFriendMatch.Count - 1) * jarak ), goStarFriendMatch[goStarFriendMatch.Count - 1].transform.localPosition.y, goStarFriendMatch[goStarFriendMatch.Count - 1].transform.localPosition.z);
					}
					
					lengthLoop = strMissionFriendMatch.Count;
					
					if(currentFriendMatch < strMissionFriendMatch.Count){
						fillMainMissionGameobject (b, currentFriendMatch, strMissionFriendMatch[currentFriendMatch], countRewardFriendMatch[currentFriendMatch], needWinFriendMatch[currentFriendMatch], (int)nWin, strMissionFriendMatch.Count, goStarFriendMatch);
					}else{
						fillMainMissionGameobject (b, currentFriendMatch, strMissionFriendMatch[strMissionFriendMatch.Count - 1], countRewardFriendMatch[countRewardFriendMatch.Count - 1], needWinFriendMatch[needWinFriendMatch.Count - 1], (int)nWin, strMissionFriendMatch.Count, goStarFriendMatch);
					}
				break;
				
				case(2):
					contentMain[b].name = "isiMain_Monkey";
					currentMonkey = 0;
					lengthThisAA = 10300 + strMissionMonkey.Count;
					valueMission = 0;
					
					bool adaBreak2 = false;
					for(int a = 10300; a < lengthThisAA; a++){
						LocalData1ToSky.instance.finishMission.TryGetValue(a.ToString (), out valueMission);
						
						currentMonkey = a - 10300;
						
						if(valueMission <= 0){
							adaBreak2 = true;
							break;
						}
					}
					if(!adaBreak2){
						currentMonkey++;
					}
					
					// "nMonkeyType" is the counter compared against needWinMonkey for the
					// discover-monkeys ladder.
					LocalData1ToSky.instance.userData.TryGetValue("nMonkeyType", out nWin);
					
					txKetMain[b].name = "txKet_Monkey";
					tempAnimasi.PlayAnimasi (typeRewardMonkey);
					btClaimMain[b].name = "claim_Monkey";
					txBarValueMain[b].name = "txBar_Monkey";
					sliderBarMain[b].name = "slider_Monkey";
					
					for(int a = 0; a < 14; a++){
						goStarMonkey.Add(
							GameObject.Find (contentMain[b].name+"/anim_star_"+a).GetComponent<My2dAnimasi>()
							);
						if(a >= strMissionMonkey.Count){
							Destroy (goStarMonkey[goStarMonkey.Count - 1].gameObject);
							goStarMonkey.RemoveAt (goStarMonkey.Count - 1);
						}
						goStarMonkey[goStarMonkey.Count - 1].transform.localPosition = new Vector3(-108 + ( (goStarMonkey.Count - 1) * jarak ), goStarMonkey[goStarMonkey.Count - 1].transform.localPosition.y, goStarMonkey[goStarMonkey.Count - 1].transform.localPosition.z);
					}
					
					lengthLoop = strMissionMonkey.Count;
					
					if(currentMonkey < strMissionMonkey.Count){
						fillMainMissionGameobject (b, currentMonkey, strMissionMonkey[currentMonkey], countRewardMonkey[currentMonkey], needWinMonkey[currentMonkey], (int)nWin, strMissionMonkey.Count, goStarMonkey);
					}else{
						fillMainMissionGameobject (b, currentMonkey, strMissionMonkey[strMissionMonkey.Count - 1], countRewardMonkey[countRewardMonkey.Count - 1], needWinMonkey[needWinMonkey.Count - 1], (int)nWin, strMissionMonkey.Count, goStarMonkey);
					}
				break;
				
				case(3):
					contentMain[b].name = "isiMain_MonkeyStar";
					currentMonkeyStar = 0;
					lengthThisAA = 10400 + strMissionMonkeyStar.Count;
					valueMission = 0;
					
					bool adaBreak3 = false;
					for(int a = 10400; a < lengthThisAA; a++){
						LocalData1ToSky.instance.finishMission.TryGetValue(a.ToString (), out valueMission);
						
						currentMonkeyStar = a - 10400;
						
						if(valueMission <= 0){
							adaBreak3 = true;
							break;
						}
					}
					if(!adaBreak3){
						currentMonkeyStar++;
					}
					
					// Uses the tier to choose the counter: tier 2 reads "n3SMonkey".
					LocalData1ToSky.instance.userData.TryGetValue("n"+(currentMonkeyStar + 1)+"SMonkey", out nWin);
					
					txKetMain[b].name = "txKet_MonkeyStar";
					tempAnimasi.PlayAnimasi (typeRewardMonkeyStar);
					btClaimMain[b].name = "claim_MonkeyStar";
					txBarValueMain[b].name = "txBar_MonkeyStar";
					sliderBarMain[b].name = "slider_MonkeyStar";
					
					for(int a = 0; a < 14; a++){
						goStarMonkeyStar.Add(
							GameObject.Find (contentMain[b].name+"/anim_star_"+a).GetComponent<My2dAnimasi>()
							);
						if(a >= strMissionMonkeyStar.Count){
							Destroy (goStarMonkeyStar[goStarMonkeyStar.Count - 1].gameObject);
							goStarMonkeyStar.RemoveAt (goStarMonkeyStar.Count - 1);
						}
						goStarMonkeyStar[goStarMonkeyStar.Count - 1].transform.localPosition = new Vector3(-108 + ( (goStarMonkeyStar.Count - 1) * jarak ), goStarMonkeyStar[goStarMonkeyStar.Count - 1].transform.localPosition.y, goStarMonkeyStar[goStarMonkeyStar.Count - 1].transform.localPosition.z);
					}
					
					lengthLoop = strMissionMonkeyStar.Count;
					
					if(currentMonkeyStar < strMissionMonkeyStar.Count){
						// Monkey star tiers all use the fixed target 5 in place of a target list.
						fillMainMissionGameobject (b, currentMonkeyStar, strMissionMonkeyStar[currentMonkeyStar], countRewardMonkeyStar[currentMonkeyStar], (5), (int)nWin, strMissionMonkeyStar.Count, goStarMonkeyStar);
					}else{
						fillMainMissionGameobject (b, currentMonkeyStar, strMissionMonkeyStar[strMissionMonkeyStar.Count - 1], countRewardMonkeyStar[countRewardMonkeyStar.Count - 1], (5), (int)nWin, strMissionMonkeyStar.Count, goStarMonkeyStar);
					}
				break;
				
				case(4):
					contentMain[b].name = "isiMain_Battle";
					currentBattle = 0;
					lengthThisAA = 10500 + strMissionBattle.Count;
					valueMission = 0;
					
					bool adaBreak4 = false;
					for(int a = 10500; a < lengthThisAA; a++){
						LocalData1ToSky.instance.finishMission.TryGetValue(a.ToString (), out valueMission);
						
						currentBattle = a - 10500;
						
						if(valueMission <= 0){
							adaBreak4 = true;
							break;
						}
					}
					if(!adaBreak4){
						currentBattle++;
					}
					
					// "nItemboxUsage" is compared against needUseItemBox.
					LocalData1ToSky.instance.userData.TryGetValue("nItemboxUsage", out nWin);
					
					txKetMain[b].name = "txKet_Battle";
					tempAnimasi.PlayAnimasi (typeRewardBattle);
					btClaimMain[b].name = "claim_Battle";
					txBarValueMain[b].name = "txBar_Battle";
					sliderBarMain[b].name = "slider_Battle";
					
					for(int a = 0; a < 14; a++){
						goStarBattle.Add(
							GameObject.Find (contentMain[b].name+"/anim_star_"+a).GetComponent<My2dAnimasi>()
							);
						if(a >= strMissionBattle.Count){
							Destroy (goStarBattle[goStarBattle.Count - 1].gameObject);
							goStarBattle.RemoveAt (goStarBattle.Count - 1);
						}
						goStarBattle[goStarBattle.Count - 1].transform.localPosition = new Vector3(-108 + ( (goStarBattle.Count - 1) * jarak ), goStarBattle[goStarBattle.Count - 1].transform.localPosition.y, goStarBattle[goStarBattle.Count - 1].transform.localPosition.z);
					}
					
					lengthLoop = strMissionBattle.Count;
					
					if(currentBattle < strMissionBattle.Count){
						fillMainMissionGameobject (b, currentBattle, strMissionBattle[currentBattle], countRewardBattle[currentBattle], needUseItemBox[currentBattle], (int)nWin, strMissionBattle.Count, goStarBattle);
					}else{
						fillMainMissionGameobject (b, currentBattle, strMissionBattle[strMissionBattle.Count - 1], countRewardBattle[countRewardBattle.Count - 1], needUseItemBox[needUseItemBox.Count - 1], (int)nWin, strMissionBattle.Count, goStarBattle);
					}
				break;
				
				case(5):
					contentMain[b].name = "isiMain_FriendPlay";
					currentFriendPlay = 0;
					lengthThisAA = 10600 + strMissionFriendPlay.Count;
					valueMission = 0;
					
					bool adaBreak5 = false;
					for(int a = 10600; a < lengthThisAA; a++){
						LocalData1ToSky.instance.finishMission.TryGetValue(a.ToString (), out valueMission);
						
						currentFriendPlay = a - 10600;
						
						if(valueMission <= 0){
							adaBreak5 = true;
							break;
						}
					}
					if(!adaBreak5){
						currentFriendPlay += 1;
					}
					
					// The friend play ladder compares "totalFriend" against nFriendPlay.
					LocalData1ToSky.instance.userData.TryGetValue("totalFriend", out nWin);
					
					txKetMain[b].name = "txKet_FriendPlay";
					tempAnimasi.PlayAnimasi (typeRewardFriendPlay);
					btClaimMain[b].name = "claim_FriendPlay";
					txBarValueMain[b].name = "txBar_FriendPlay";
					sliderBarMain[b].name = "slider_FriendPlay";
					
					for(int a = 0; a < 14; a++){
						goStarFriendPlay.Add(
							GameObject.Find (contentMain[b].name+"/anim_star_"+a).GetComponent<My2dAnimasi>()
							);
						if(a >= strMissionFriendPlay.Count){
							Destroy (goStarFriendPlay[goStarFriendPlay.Count - 1].gameObject);
							goStarFriendPlay.RemoveAt (goStarFriendPlay.Count - 1);
						}
						goStarFriendPlay[goStarFriendPlay.Count - 1].transform.localPosition = new Vector3(-108 + ( (goStarFriendPlay.Count - 1) * jarak ), goStarFriendPlay[goStarFriendPlay.Count - 1].transform.localPosition.y, goStarFriendPlay[goStarFriendPlay.Count - 1].transform.localPosition.z);
					}
					
					lengthLoop = strMissionFriendPlay.Count;
					
					if(currentFriendPlay < strMissionFriendPlay.Count){
						fillMainMissionGameobject (b, currentFriendPlay, strMissionFriendPlay[currentFriendPlay], countRewardFriendPlay[currentFriendPlay], nFriendPlay[currentFriendPlay], (int)nWin, strMissionFriendPlay.Count, goStarFriendPlay);
					}else{
						fillMainMissionGameobject (b, currentFriendPlay, strMissionFriendPlay[strMissionFriendPlay.Count - 1], countRewardFriendPlay[countRewardFriendPlay.Count - 1], nFriendPlay[nFriendPlay.Count - 1], (int)nWin, strMissionFriendPlay.Count, goStarFriendPlay);
					}
				break;
				
				case(6):
					contentMain[b].name = "isiMain_CombineMonkey";
					currentCombineMonkey = 0;
					lengthThisAA = 10700 + strMissionFriendPlay.Count -1;
					valueMission = 0;
					
					bool adaBreak6 = false;
					for(int a = 10700; a < lengthThisAA; a++){
						LocalData1ToSky.instance.finishMission.TryGetValue(a.ToString (), out valueMission);
						
						currentCombineMonkey = a - 10700;
						
						if(valueMission <= 0){
							adaBreak6 = true;
							break;
						}
					}
					if(!adaBreak6){
						currentFriendPlay += 1;
					}
					
					// The key is used exactly as spelled, "nCombineMokey", which is also the
					// spelling UpdateThisMission reads.
					LocalData1ToSky.instance.userData.TryGetValue("nCombineMokey", out nWin);
					
					txKetMain[b].name = "txKet_CombineMonkey";
					tempAnimasi.PlayAnimasi (typeRewardCombineMonkey);
					btClaimMain[b].name = "claim_CombineMonkey";
					txBarValueMain[b].name = "txBar_CombineMonkey";
					sliderBarMain[b].name = "slider_CombineMonkey";
					
					for(int a = 0; a < 14; a++){
						goStarCombineMonkey.Add(
							GameObject.Find (contentMain[b].name+"/anim_star_"+a).GetComponent<My2dAnimasi>()
							);
						if(a >= strMissionCombineMonkey.Count){
							Destroy (goStarCombineMonkey[goStarCombineMonkey.Count - 1].gameObject);
							goStarCombineMonkey.RemoveAt (goStarCombineMonkey.Count - 1);
						}
						goStarCombineMonkey[goStarCombineMonkey.Count - 1].transform.localPosition = new Vector3(-108 + ( (goStarCombineMonkey.Count - 1) * jarak ), goStarCombineMonkey[goStarCombineMonkey.Count - 1].transform.localPosition.y, goStarCombineMonkey[goStarCombineMonkey.Count - 1].transform.localPosition.z);
					}
					
					lengthLoop = strMissionCombineMonkey.Count;
					
					if(currentCombineMonkey < strMissionCombineMonkey.Count){
						fillMainMissionGameobject (b, currentCombineMonkey, strMissionCombineMonkey[currentCombineMonkey], countRewardCombineMonkey[currentCombineMonkey], nCombineMonkey[currentCombineMonkey], (int)nWin, strMissionCombineMonkey.Count, goStarCombineMonkey);
					}else{
						fillMainMissionGameobject (b, currentCombineMonkey, strMissionCombineMonkey[strMissionCombineMonkey.Count - 1], countRewardCombineMonkey[countRewardCombineMonkey.Count - 1], nCombineMonkey[nCombineMonkey.Count - 1], (int)nWin, strMissionCombineMonkey.Count, goStarCombineMonkey);
					}
				break;
			}
		}
		
		// Runs once every main row exists, so claim-all reflects the enabled colliders on the
		// current tab.
		CheckAnimClaimAll();
	}
	
	/// <summary>
	/// Starts both builders at the same time, each filling its own tab. Nothing in this class calls
	/// this method, so daily and weekly rows exist only after an outside call. UpdateThisMission's
	/// daily and weekly branches index those rows and need them built first.
	/// </summary>
	public void WaitUpdateDataThenLoadDailyAndWeeklyMission(){
		StartCoroutine( LoadTheDailyData() );
		
		StartCoroutine( LoadTheWeeklyData() );
	}
	
	/// <summary>
	/// Builds one daily row per frame under tab 1 from the lists filled in Start, then lets
	/// fillDailyMissionGameobject read the real progress.
	/// </summary>
	IEnumerator LoadTheDailyData() {
		UIGrid parentInstantiate = GameObject.Find (contentDay[0].name+"/panelScroll/UIGrid").GetComponent<UIGrid> ();
		
		My2dAnimasi tempAnimasi = null;
		UILabel tempLabel = null;
		
		// Daily rows are parented to the grid inside tab 1.
		parentInstantiate = GameObject.Find (contentDay[1].name+"/panelScroll/UIGrid").GetComponent<UIGrid> ();
		
		int lengthLoopDaily = strMissionDaily.Count;
		for(int a = 0; a < lengthLoopDaily; a++){
			yield return new WaitForEndOfFrame();
			
			contentDaily.Add( Instantiate (Resources.Load (pathResources+"isi_daily", typeof(GameObject))) as GameObject);
			// Each row is renamed before any lookup, giving the Find paths below a unique root
			// name.
			contentDaily[a].name = "isiDaily_"+a;
			contentDaily[a].transform.parent = parentInstantiate.transform;
			contentDaily[a].transform.localScale = new Vector3 (1f, 1f, 1f);
			contentDaily[a].transform.localPosition = new Vector3 (0, -a * parentInstantiate.cellHeight, 0);
			
			tempLabel = GameObject.Find (contentDaily[a].name+"/tx_ket").GetComponent<UILabel>();
			// The description ends in an NGUI colour tag, so the formatted reward amount appended
			// here is drawn in that colour.
			tempLabel.text = strMissionDaily[a]+" "+facebookHelper.instance.FormatNominal(countRewardDaily[a]);
			
			tempAnimasi = GameObject.Find (contentDaily[a].name+"/anim_icoReward").GetComponent<My2dAnimasi>();
			tempAnimasi.PlayAnimasi (typeRewardDaily[a]);
			tempLabel = null;
			
			txBarSliderDaily.Add (GameObject.Find (contentDaily[a].name+"/tx_barValue").GetComponent<UILabel>());
			sliderDaily.Add (GameObject.Find (contentDaily[a].name+"/Progress Bar").GetComponent<UISlider>());
			sliderDaily[a].name = "sliderDaily_"+a;
			
			// The collider is named "claim_daily_" + a so clickClaimDaily can recover the row
			// index from the clicked object's name.
			btClaimDaily.Add (GameObject.Find (contentDaily[a].name+"/anim_claim").GetComponent<BoxCollider>());
			btClaimDaily[a].name = "claim_daily_"+a;
			UIEventListener.Get (btClaimDaily[a].gameObject).onClick += clickClaimDaily;
			
			animClaimDaily.Add (btClaimDaily[a].GetComponent<My2dAnimasi>());
			animClaimDaily[a].PlayAnimasi ("0");
			
			// Sets the real progress, bar and claim state; the list entries for row a must all
			// exist before this call, which is why it comes last.
			fillDailyMissionGameobject(a);
		}
	}
	
	/// <summary>
	/// Builds the weekly rows under tab 2 in the same way as LoadTheDailyData, with special text
	/// and icon handling for rows whose reward amount is 0.
	/// </summary>
	IEnumerator LoadTheWeeklyData() {
		UIGrid parentInstantiate = GameObject.Find (contentDay[0].name+"/panelScroll/UIGrid").GetComponent<UIGrid> ();
		
		My2dAnimasi tempAnimasi = null;
		UILabel tempLabel = null;
		
		parentInstantiate = GameObject.Find (contentDay[2].name+"/panelScroll/UIGrid").GetComponent<UIGrid> ();
		
		int lengthLoopWeekly = strMissionWeekly.Count;
		for(int a = 0; a < lengthLoopWeekly; a++){
			yield return new WaitForEndOfFrame();
			
			// Keeps the stored progress at or below the target, so the slider value set below
			// stays within 0 to 1.
			if(currentWeekly[a] > maxWeekly[a]){
				currentWeekly[a] = maxWeekly[a];
			}
			
			contentWeekly.Add(Instantiate (Resources.Load (pathResources+"isi_daily", typeof(GameObject))) as GameObject);
			contentWeekly[a].name = "isiWeekly_"+a;
			contentWeekly[a].transform.parent = parentInstantiate.transform;
			contentWeekly[a].transform.localScale = new Vector3 (1f, 1f, 1f);
			contentWeekly[a].transform.localPosition = new Vector3 (0, -a * parentInstantiate.cellHeight, 0);
			
			tempLabel = GameObject.Find (contentWeekly[a].name+"/tx_ket").GetComponent<UILabel>();
			// A positive amount is formatted and appended. Otherwise the text stands alone, and
			// reward type 2 or higher gets " Super Monkey Card" added.
			if(countRewardWeekly[a] > 0){
				tempLabel.text = strMissionWeekly[a]+" "+facebookHelper.instance.FormatNominal(countRewardWeekly[a]);
			}else{
				tempLabel.text = strMissionWeekly[a];
				if(typeRewardWeekly[a] >= 2){
					tempLabel.text += " Super Monkey Card";
				}
			}
			
			tempAnimasi = GameObject.Find (contentWeekly[a].name+"/anim_icoReward").GetComponent<My2dAnimasi>();
			
			tempAnimasi.PlayAnimasi (typeRewardWeekly[a]);
			// Reward type 2 or higher has no icon to show, so the icon's alpha is set to 0.
			if(typeRewardWeekly[a] >= 2){
				tempAnimasi.targetAnimasi.alpha = 0;
			}
			
			txBarSliderWeekly.Add (GameObject.Find (contentWeekly[a].name+"/tx_barValue").GetComponent<UILabel>());
			tempLabel = null;
			
			sliderWeekly.Add (GameObject.Find (contentWeekly[a].name+"/Progress Bar").GetComponent<UISlider>());
			sliderWeekly[a].name = "sliderWeekly_"+a;
			// First slider value from the stored list; fillWeeklyMissionGameobject below
			// recomputes it from userData.
			sliderWeekly[a].sliderValue = currentWeekly[a] / maxWeekly[a];
			
			btClaimWeekly.Add (GameObject.Find (contentWeekly[a].name+"/anim_claim").GetComponent<BoxCollider>());
			// The name "claim_weekly_" + a lets clickClaimWeekly parse the row index back out.
			btClaimWeekly[a].name = "claim_weekly_"+a;
			UIEventListener.Get (btClaimWeekly[a].gameObject).onClick += clickClaimWeekly;
			
			animClaimWeekly.Add (btClaimWeekly[a].GetComponent<My2dAnimasi>());
			animClaimWeekly[a].PlayAnimasi ("0");
			
			fillWeeklyMissionGameobject(a);
		}
		
		// Frees assets no longer referenced once the last weekly row is built.
		Resources.UnloadUnusedAssets ();
	}
	
	/// <summary>
	/// Switches tabs by sliding panels. The target index is parsed from the button name after
	/// "bt_day_", so "bt_day_2" opens the weekly tab. Day buttons and claim-all stay disabled until
	/// the outgoing tween finishes and FinishTransfrom runs.
	/// </summary>
	void chooseDay(GameObject go){
		string namaGo = go.name.Replace ("bt_day_", string.Empty);
		int lastDay = 0;
		int.TryParse (namaGo, out lastDay);
		
		// Pressing the tab already shown does nothing, which also stops the day buttons from being
		// disabled with no tween to re-enable them.
		if(lastDay == currentChooseDay){
			return;
		}
		
		claimAllReward.enabled = false;
		
		goGlow.transform.localPosition = go.transform.localPosition;
		
		lengthLoop = btDay.Length;
		for(int a = 0; a < lengthLoop; a++){
			btDay[a].enabled = false;
		}
		
		// Going to a higher index, the new panel starts at x = 575 and the old one slides to -595.
		// Going lower, the sides swap. The incoming panel always tweens to x = -14 over 0.3
		// seconds with ease-in.
		if(lastDay > currentChooseDay){
			contentDay[lastDay].transform.localPosition = new Vector3(575, contentDay[lastDay].transform.localPosition.y, contentDay[lastDay].transform.localPosition.z);
			
			TweenPosition.Begin(contentDay[currentChooseDay].gameObject, 0.3f, new Vector3(-595, contentDay[currentChooseDay].transform.localPosition.y, contentDay[currentChooseDay].transform.localPosition.z));
			// Hooks the outgoing panel's finish callback, so the buttons come back once the old
			// panel has left.
			contentDay[currentChooseDay].onFinished = FinishTransfrom;
		
			TweenPosition tempPos = TweenPosition.Begin(contentDay[lastDay].gameObject, 0.3f, new Vector3(-14, contentDay[lastDay].transform.localPosition.y, contentDay[lastDay].transform.localPosition.z));
			tempPos.method = UITweener.Method.EaseIn;
		}else{
			contentDay[lastDay].transform.localPosition = new Vector3(-595, contentDay[lastDay].transform.localPosition.y, contentDay[lastDay].transform.localPosition.z);
			
			TweenPosition.Begin(contentDay[currentChooseDay].gameObject, 0.3f, new Vector3(575, contentDay[currentChooseDay].transform.localPosition.y, contentDay[currentChooseDay].transform.localPosition.z));
			contentDay[currentChooseDay].onFinished = FinishTransfrom;
		
			TweenPosition tempPos = TweenPosition.Begin(contentDay[lastDay].gameObject, 0.3f, new Vector3(-14, contentDay[lastDay].transform.localPosition.y, contentDay[lastDay].transform.localPosition.z));
			tempPos.method = UITweener.Method.EaseIn;
		}
		
		// Updated last, because the code above still needs the old value to know which panel to
		// slide out.
		currentChooseDay = lastDay;
	}
	
	/// <summary>
	/// Tween-finished callback from chooseDay: re-enables every tab button and recomputes claim-all
	/// for the newly shown tab.
	/// </summary>
	void FinishTransfrom(UITweener tweener){
		lengthLoop = btDay.Length;
		for(int a = 0; a < lengthLoop; a++){
			btDay[a].enabled = true;
		}
		
		CheckAnimClaimAll();
	}
	
	/// <summary>
	/// Sets claim-all from the enabled claim colliders of the tab in currentChooseDay: "on" and
	/// enabled if at least one is enabled, "off" and disabled otherwise. A tab whose rows are not
	/// built yet has empty lists and gives "off".
	/// </summary>
	void CheckAnimClaimAll(){
		bool nyala = false;
		int lengthGo = 0;
		switch(currentChooseDay){
			case(0):
				lengthGo = boxClaim.Count;
				for(int a = 0; a < lengthGo; a++){
					if(boxClaim[a].enabled){
						nyala = true;
						break;
					}
				}
			break;
			
			case(1):
				lengthGo = btClaimDaily.Count;
				for(int a = 0; a < lengthGo; a++){
					if(btClaimDaily[a].enabled){
						nyala = true;
						break;
					}
				}
			break;
			
			case(2):
				lengthGo = btClaimWeekly.Count;
				for(int a = 0; a < lengthGo; a++){
					if(btClaimWeekly[a].enabled){
						nyala = true;
						break;
					}
				}
			break;
		}
		
		if(nyala){
			animClaimAll.PlayAnimasi ("on");
		}else{
			animClaimAll.PlayAnimasi ("off");
		}
		
		claimAllReward.enabled = nyala;
	}
	
	/// <summary>
	/// Claims every enabled reward on the current tab by calling the single-row handler for each
	/// one. Each handler disables its collider and sends its own request.
	/// </summary>
	void ClaimAllReward(GameObject go){
		int lengthGo = 0;
		switch(currentChooseDay){
			case(0):
				lengthGo = boxClaim.Count;
				for(int a = 0; a < lengthGo; a++){
					if(boxClaim[a].enabled){
						clickClaimMain (boxClaim[a].gameObject);
					}
				}
			break;
			
			case(1):
				lengthGo = btClaimDaily.Count;
				for(int a = 0; a < lengthGo; a++){
					if(btClaimDaily[a].enabled){
						clickClaimDaily (btClaimDaily[a].gameObject);
					}
				}
			break;
			
			case(2):
				lengthGo = btClaimWeekly.Count;
				for(int a = 0; a < lengthGo; a++){
					if(btClaimWeekly[a].enabled){
						clickClaimWeekly (btClaimWeekly[a].gameObject);
					}
				}
			break;
		}
		
		// Each handler call above already rechecked claim-all; this forces the final state off
		// after the batch.
		animClaimAll.PlayAnimasi ("off");
		claimAllReward.enabled = false;
		
	}
	
	/// <summary>
	/// Handles a main-row claim: finds the row whose collider name matches the clicked object,
	/// disables it, resets the claim animation and sends the category's claim request. The row
	/// refreshes to its next tier only when UpdateThisMission is called later.
	/// </summary>
	void clickClaimMain(GameObject go){
		lengthLoop = boxClaim.Count;
		
		for(int a = 0; a < lengthLoop; a++){
			// The names compared here are the "claim_…" names given in LoadTheMainData, so a
			// renamed row would never match.
			if(boxClaim[a].name == go.name){
				boxClaim[a].enabled = false;
				btClaimMain[a].PlayAnimasi("0");
				
				// Each category sends the same request shape with a different code under key
				// "402"; these codes are the only thing that separates the seven claims.
				switch(go.name){
					case("claim_RandomMatch"):
						SFSObject obj123 = new SFSObject();
						obj123.PutUtfString ("1", "401");
						obj123.PutUtfString ("402", "403");
						SmartFoxManager.instance.smartFox.Send( new ExtensionRequest("1", obj123) );
					break;
					
					case("claim_FriendMatch"):
						obj123 = new SFSObject();
						obj123.PutUtfString ("1", "401");
						obj123.PutUtfString ("402", "404");
						SmartFoxManager.instance.smartFox.Send( new ExtensionRequest("1", obj123) );
					break;
					
					case("claim_Monkey"):
						obj123 = new SFSObject();
						obj123.PutUtfString ("1", "401");
						obj123.PutUtfString ("402", "405");
						SmartFoxManager.instance.smartFox.Send( new ExtensionRequest("1", obj123) );
					break;
					
					case("claim_MonkeyStar"):
						obj123 = new SFSObject();
						obj123.PutUtfString ("1", "401");
						obj123.PutUtfString ("402", "406");
						SmartFoxManager.instance.smartFox.Send( new ExtensionRequest("1", obj123) );
					break;
					
					case("claim_Battle"):
						obj123 = new SFSObject();
						obj123.PutUtfString ("1", "401");
						obj123.PutUtfString ("402", "407");
						SmartFoxManager.instance.smartFox.Send( new ExtensionRequest("1", obj123) );
					break;
					
					case("claim_FriendPlay"):
						obj123 = new SFSObject();
						obj123.PutUtfString ("1", "401");
						obj123.PutUtfString ("402", "408");
						SmartFoxManager.instance.smartFox.Send( new ExtensionRequest("1", obj123) );
					break;
					
					case("claim_CombineMonkey"):
						obj123 = new SFSObject();
						obj123.PutUtfString ("1", "401");
						obj123.PutUtfString ("402", "409");
						SmartFoxManager.instance.smartFox.Send( new ExtensionRequest("1", obj123) );
					break;
				}
				
				break;
			}
		}
		
		// Rechecked after every single claim, so claim-all turns off when the last claimable row
		// on the tab is taken.
		CheckAnimClaimAll();
	}
	
	/// <summary>
	/// Handles a daily claim. The row index comes from the name suffix, so "claim_daily_3" gives
	/// row 3. The row is disabled at once, and a request with that row's code is sent.
	/// </summary>
	void clickClaimDaily(GameObject go){
		string namaGO = go.name.Replace ("claim_daily_", string.Empty);
		int lastIdx = 0;
		int.TryParse (namaGO, out lastIdx);
		
		animClaimDaily[lastIdx].PlayAnimasi ("0");
		btClaimDaily[lastIdx].enabled = false;
		
		switch(lastIdx){
			case(0):
				SFSObject obj123 = new SFSObject();
				obj123.PutUtfString ("1", "401");
				obj123.PutUtfString ("402", "410");
				SmartFoxManager.instance.smartFox.Send( new ExtensionRequest("1", obj123) );
			break;
			
			case(1):
				obj123 = new SFSObject();
				obj123.PutUtfString ("1", "401");
				obj123.PutUtfString ("402", "411");
				SmartFoxManager.instance.smartFox.Send( new ExtensionRequest("1", obj123) );
			break;
			
			case(2):
				obj123 = new SFSObject();
				obj123.PutUtfString ("1", "401");
				obj123.PutUtfString ("402", "412");
				SmartFoxManager.instance.smartFox.Send( new ExtensionRequest("1", obj123) );
			break;
			
			case(3):
				obj123 = new SFSObject();
				obj123.PutUtfString ("1", "401");
				obj123.PutUtfString ("402", "413");
				SmartFoxManager.instance.smartFox.Send( new ExtensionRequest("1", obj123) );
			break;
			
			case(4):
				obj123 = new SFSObject();
				obj123.PutUtfString ("1", "401");
				obj123.PutUtfString ("402", "414");
				SmartFoxManager.instance.smartFox.Send( new ExtensionRequest("1", obj123) );
			break;
		}
		
		CheckAnimClaimAll();
	}
	
	/// <summary>
	/// Weekly counterpart of clickClaimDaily: parses the index from "claim_weekly_N", disables the
	/// row and sends that row's code under key "402".
	/// </summary>
	void clickClaimWeekly(GameObject go){
		string namaGO = go.name.Replace ("claim_weekly_", string.Empty);
		int lastIdx = 0;
		int.TryParse (namaGO, out lastIdx);
		
		animClaimWeekly[lastIdx].PlayAnimasi ("0");
		btClaimWeekly[lastIdx].enabled = false;
		
		switch(lastIdx){
			case(0):
				SFSObject obj123 = new SFSObject();
				obj123.PutUtfString ("1", "401");
				obj123.PutUtfString ("402", "415");
				SmartFoxManager.instance.smartFox.Send( new ExtensionRequest("1", obj123) );
			break;
			
			case(1):
				obj123 = new SFSObject();
				obj123.PutUtfString ("1", "401");
				obj123.PutUtfString ("402", "416");
				SmartFoxManager.instance.smartFox.Send( new ExtensionRequest("1", obj123) );
			break;
			
			case(2):
				obj123 = new SFSObject();
				obj123.PutUtfString ("1", "401");
				obj123.PutUtfString ("402", "417");
				SmartFoxManager.instance.smartFox.Send( new ExtensionRequest("1", obj123) );
			break;
			
			case(3):
				obj123 = new SFSObject();
				obj123.PutUtfString ("1", "401");
				obj123.PutUtfString ("402", "418");
				SmartFoxManager.instance.smartFox.Send( new ExtensionRequest("1", obj123) );
			break;
		}
		
		CheckAnimClaimAll();
	}
	
	/// <summary>
	/// Refreshes the row for a mission code, moving main ladders to the tier after the one given.
	/// Example: 10102 sets currentRandomMatch to 3, so the 30-win tier is shown against
	/// "nWinRandom". Codes from 20100 to 30099 refresh a daily row and from 30100 to 39999 a weekly
	/// row. Codes outside every range do nothing.
	/// </summary>
	public void UpdateThisMission(int typeMission){
		long valueLong = 0;
		
		if(typeMission >= 10100 && typeMission < 10200){
			//RANDOM MATCH
			lengthLoop = boxClaim.Count;
			// Moves past the reported tier; a code for the last tier makes the index equal the
			// ladder length, which the else branch below shows as finished.
			currentRandomMatch = typeMission - 10100;
			currentRandomMatch ++;
			
			LocalData1ToSky.instance.userData.TryGetValue("nWinRandom", out valueLong);
			
			// Finds the row by its claim name, not by position, and stops at the first match.
			for(int a = 0; a < lengthLoop; a++){
				if(btClaimMain[a].name == "claim_RandomMatch"){
					if(currentRandomMatch < strMissionRandomMatch.Count){
						fillMainMissionGameobject (a, currentRandomMatch, strMissionRandomMatch[currentRandomMatch], countRewardRandomMatch[currentRandomMatch], needWinRandomMatch[currentRandomMatch], (int)valueLong, strMissionRandomMatch.Count, goStarRandomMatch);
					}else{
						fillMainMissionGameobject (a, currentRandomMatch, strMissionRandomMatch[strMissionRandomMatch.Count - 1], countRewardRandomMatch[countRewardRandomMatch.Count - 1], needWinRandomMatch[needWinRandomMatch.Count - 1], (int)valueLong, strMissionRandomMatch.Count, goStarRandomMatch);
					}
					break;
				}
			}
		}else if(typeMission >= 10200 && typeMission < 10300){
			//FRIEND MATCH
			lengthLoop = boxClaim.Count;
			currentFriendMatch = typeMission - 10200;
			currentFriendMatch ++;
			
			LocalData1ToSky.instance.userData.TryGetValue("nWinFriend", out valueLong);
			
			for(int a = 0; a < lengthLoop; a++){
				if(btClaimMain[a].name == "claim_FriendMatch"){
					if(currentFriendMatch < strMissionFriendMatch.Count){
						fillMainMissionGameobject (a, currentFriendMatch, strMissionFriendMatch[currentFriendMatch], countRewardFriendMatch[currentFriendMatch], needWinFriendMatch[currentFriendMatch], (int)valueLong, strMissionFriendMatch.Count, goStarFriendMatch);
					}else{
						fillMainMissionGameobject (a, currentFriendMatch, strMissionFriendMatch[strMissionFriendMatch.Count - 1], countRewardFriendMatch[countRewardFriendMatch.Count - 1], needWinFriendMatch[needWinFriendMatch.Count - 1], (int)valueLong, strMissionFriendMatch.Count, goStarFriendMatch);
					}
					break;
				}
			}
		}else if(typeMission >= 10300 && typeMission < 10400){
			//MONKEY
			lengthLoop = boxClaim.Count;
			currentMonkey = typeMission - 10300;
			currentMonkey ++;
			
			LocalData1ToSky.instance.userData.TryGetValue("nMonkeyType", out valueLong);
			
			for(int a = 0; a < lengthLoop; a++){
				if(btClaimMain[a].name == "claim_Monkey"){
					if(currentMonkey < strMissionMonkey.Count){
						fillMainMissionGameobject (a, currentMonkey, strMissionMonkey[currentMonkey], countRewardMonkey[currentMonkey], needWinMonkey[currentMonkey], (int)valueLong, strMissionMonkey.Count, goStarMonkey);
					}else{
						fillMainMissionGameobject (a, currentMonkey, strMissionMonkey[strMissionMonkey.Count - 1], countRewardMonkey[countRewardMonkey.Count - 1], needWinMonkey[needWinMonkey.Count - 1], (int)valueLong, strMissionMonkey.Count, goStarMonkey);
					}
					break;
				}
			}
		}else if(typeMission >= 10400 && typeMission < 10500){
			//MONKEY STAR
			lengthLoop = boxClaim.Count;
			currentMonkeyStar = typeMission - 10400;
			currentMonkeyStar ++;
			
			// The counter key follows the new tier, so moving to tier 2 reads "n3SMonkey".
			LocalData1ToSky.instance.userData.TryGetValue("n"+(currentMonkeyStar+1)+"SMonkey", out valueLong);
			
			for(int a = 0; a < lengthLoop; a++){
				if(btClaimMain[a].name == "claim_MonkeyStar"){
					if(currentMonkeyStar < strMissionMonkeyStar.Count){
						fillMainMissionGameobject (a, currentMonkeyStar, strMissionMonkeyStar[currentMonkeyStar], countRewardMonkeyStar[currentMonkeyStar], (5), (int)valueLong, strMissionMonkeyStar.Count, goStarMonkeyStar);
					}else{
						fillMainMissionGameobject (a, currentMonkeyStar, strMissionMonkeyStar[strMissionMonkeyStar.Count - 1], countRewardMonkeyStar[countRewardMonkeyStar.Count - 1], (5), (int)valueLong, strMissionMonkeyStar.Count, goStarMonkeyStar);
					}
					break;
				}
			}
		}else if(typeMission >= 10500 && typeMission < 10600){
			//BATTLE
			lengthLoop = boxClaim.Count;
			currentBattle = typeMission - 10500;
			currentBattle ++;
			
			
			LocalData1ToSky.instance.userData.TryGetValue("nItemboxUsage", out valueLong);
			for(int a = 0; a < lengthLoop; a++){
				if(btClaimMain[a].name == "claim_Battle"){
					if(currentBattle < strMissionBattle.Count){
						fillMainMissionGameobject (a, currentBattle, strMissionBattle[currentBattle], countRewardBattle[currentBattle], needUseItemBox[currentBattle], (int)valueLong, strMissionBattle.Count, goStarBattle);
					}else{
						fillMainMissionGameobject (a, currentBattle, strMissionBattle[strMissionBattle.Count - 1], countRewardBattle[countRewardBattle.Count - 1], needUseItemBox[needUseItemBox.Count - 1], (int)valueLong, strMissionBattle.Count, goStarBattle);
					}
					break;
				}
			}
		}else if(typeMission >= 10600 && typeMission < 10700){
			
			
			lengthLoop = boxClaim.Count;
			currentFriendPlay = typeMission - 10600;
			currentFriendPlay ++;
			
			LocalData1ToSky.instance.userData.TryGetValue("totalFriend", out valueLong);
			
			for(int a = 0; a < lengthLoop; a++){
				if(btClaimMain[a].name == "claim_FriendPlay"){
					if(currentFriendPlay < strMissionFriendPlay.Count){
						fillMainMissionGameobject (a, currentFriendPlay, strMissionFriendPlay[currentFriendPlay], countRewardFriendPlay[currentFriendPlay], nFriendPlay[currentFriendPlay], (int)valueLong, strMissionFriendPlay.Count, goStarFriendPlay);
					}else{
						fillMainMissionGameobject (a, currentFriendPlay, strMissionFriendPlay[strMissionFriendPlay.Count - 1], countRewardFriendPlay[countRewardFriendPlay.Count - 1], nFriendPlay[nFriendPlay.Count - 1], (int)valueLong, strMissionFriendPlay.Count, goStarFriendPlay);
					}
					break;
				}
			}
		}else if(typeMission >= 10700 && typeMission < 10800){
			
			lengthLoop = boxClaim.Count;
			currentCombineMonkey = typeMission - 10700;
			currentCombineMonkey ++;
			
			valueLong = LocalData1ToSky.instance.userData["nCombineMokey"];
			
			for(int a = 0; a < lengthLoop; a++){
				if(btClaimMain[a].name == "claim_CombineMonkey"){
					if(currentCombineMonkey < strMissionCombineMonkey.Count){
						fillMainMissionGameobject (a, currentCombineMonkey, strMissionCombineMonkey[currentCombineMonkey], countRewardCombineMonkey[currentCombineMonkey], nCombineMonkey[currentCombineMonkey], (int)valueLong, strMissionCombineMonkey.Count, goStarCombineMonkey);
					}else{
						fillMainMissionGameobject (a, currentCombineMonkey, strMissionCombineMonkey[strMissionCombineMonkey.Count - 1], countRewardCombineMonkey[countRewardCombineMonkey.Count - 1], nCombineMonkey[nCombineMonkey.Count - 1], (int)valueLong, strMissionCombineMonkey.Count, goStarCombineMonkey);
					}
					break;
				}
			}
		}else if(typeMission >= 20100 && typeMission < 30100){
			//DAILY
			int lastIdx = typeMission - 20100;
			
			// Rows 3 and 4 share the "dailyBanana" counter, so a code for either one refreshes
			// both; 20103 and 20104 both land here.
			if(lastIdx >= 3 && lastIdx < 5){
				fillDailyMissionGameobject(3);
				fillDailyMissionGameobject(4);
			}else{
				fillDailyMissionGameobject(lastIdx);
			}
		}else if(typeMission >= 30100 && typeMission < 40000){
			// Example: 30102 gives weekly row 2, the single-game count.
			int lastIdx = typeMission - 30100;
			fillWeeklyMissionGameobject(lastIdx);
		}
	}
	
	/// <summary>
	/// Refreshes a main row after one of its counters changes without a tier change. "nMonkeyType"
	/// updates row 2, and any name containing "SMonkey" updates row 3 using the current tier. The
	/// counter is read with the indexer rather than TryGetValue.
	/// </summary>
	public void JustUpdateValue(string valueString){
		if(valueString == "nMonkeyType"){
			//MONKEY
			if(currentMonkey < strMissionMonkey.Count){
				// Row index 2 is the monkey row by the build order in LoadTheMainData.
				fillMainMissionGameobject (2, currentMonkey, strMissionMonkey[currentMonkey], countRewardMonkey[currentMonkey], needWinMonkey[currentMonkey], (int)LocalData1ToSky.instance.userData["nMonkeyType"], strMissionMonkey.Count, goStarMonkey);
			}else{
				fillMainMissionGameobject (2, currentMonkey, strMissionMonkey[strMissionMonkey.Count - 1], countRewardMonkey[countRewardMonkey.Count - 1], needWinMonkey[needWinMonkey.Count - 1], (int)LocalData1ToSky.instance.userData["nMonkeyType"], strMissionMonkey.Count, goStarMonkey);
			}
		}else{
			if(valueString.Contains ("SMonkey")){
				//MONKEYSTAR
				if(currentMonkeyStar < strMissionMonkeyStar.Count){
					// Tier 0 reads "n1SMonkey"; the else branch uses the tier itself in the key,
					// so 5 finished tiers read "n5SMonkey".
					fillMainMissionGameobject (3, currentMonkeyStar, strMissionMonkeyStar[currentMonkeyStar], countRewardMonkeyStar[currentMonkeyStar], (5), (int)LocalData1ToSky.instance.userData["n"+(currentMonkeyStar+1)+"SMonkey"], strMissionMonkeyStar.Count, goStarMonkeyStar);
				}else{
					fillMainMissionGameobject (3, currentMonkeyStar, strMissionMonkeyStar[strMissionMonkeyStar.Count - 1], countRewardMonkeyStar[countRewardMonkeyStar.Count - 1], (5), (int)LocalData1ToSky.instance.userData["n"+(currentMonkeyStar)+"SMonkey"], strMissionMonkeyStar.Count, goStarMonkeyStar);
				}
			}
		}
	}
	
	/// <summary>
	/// Draws one main row. The label gets the text plus the formatted reward. The bar shows
	/// min(counter, target) against the target, and the claim collider is enabled when the counter
	/// reaches the target. Every star with index below the tier is lit. A tier index at or past
	/// countStrMission shows a full bar, no claim and all stars lit.
	/// </summary>
	void fillMainMissionGameobject(int idxGameObject, int idxMission, string currentString, int rewardCurrent, int needWinCurrent, int winChecker, int countStrMission, List<My2dAnimasi> goAnimStar){
		// Calls can arrive before LoadTheMainData has built this row; returning here keeps the
		// list indexing below in range.
		if(idxGameObject >= txKetMain.Count){
			return;
		}
		txKetMain[idxGameObject].text = currentString+" "+facebookHelper.instance.FormatNominal(rewardCurrent);
		// Example: target 10, counter 7 gives "7 / 10", a slider of 0.7 and a disabled claim; a
		// counter of 12 is clamped to 10 and the claim is enabled.
		if(idxMission < countStrMission){
			if(winChecker >= needWinCurrent){
				winChecker = needWinCurrent;
				btClaimMain[idxGameObject].PlayAnimasi("1");
				boxClaim[idxGameObject].enabled = true;
			
				// Claim-all is switched on directly here only while the main tab is shown; on
				// other tabs CheckAnimClaimAll picks the row up when the tab changes.
				if(currentChooseDay == 0){
					claimAllReward.enabled = true;
					animClaimAll.PlayAnimasi ("on");
				}
			}else{
				btClaimMain[idxGameObject].PlayAnimasi("0");
				boxClaim[idxGameObject].enabled = false;
			}
		}else{
			// All tiers are passed: the bar is forced full and idxMission is raised to the ladder
			// length so the loop below lights every star.
			winChecker = needWinCurrent;
			btClaimMain[idxGameObject].PlayAnimasi("0");
			boxClaim[idxGameObject].enabled = false;
			idxMission = countStrMission;
		}
		txBarValueMain[idxGameObject].text = facebookHelper.instance.FormatNominal(winChecker) +
			" / "+
			facebookHelper.instance.FormatNominal(needWinCurrent)
			;
		// Both values are cast to float before dividing, so 7 of 10 gives 0.7 rather than 0.
		sliderBarMain[idxGameObject].sliderValue = (float)(winChecker) / (float)(needWinCurrent);
		lengthLoop = countStrMission;
		// Stars are only ever set to "1" here and never reset, so lit stars stay lit across
		// refreshes.
		for(int a = 0; a < lengthLoop; a++){
			if(a < idxMission){
				goAnimStar[a].PlayAnimasi ("1");
			}
		}
	}
	
	/// <summary>
	/// Draws daily row idxGameobject from its userData counter and its finishMission key "2010" +
	/// index. The row can be claimed only when that flag is 1 or more and the clamped progress has
	/// reached the target. Any index outside 0 to 4 skips the switch but still indexes the lists.
	/// </summary>
	void fillDailyMissionGameobject(int idxGameobject){
		int value123 = 0;
		long valueLong = 0;
		bool nyala = false;
		// Each row reads its own userData counter and its own finishMission key, from "20100" for
		// row 0 to "20104" for row 4; rows 3 and 4 share "dailyBanana".
		switch(idxGameobject){
			case(0):
				LocalData1ToSky.instance.userData.TryGetValue("dailyLogin", out valueLong);
				currentDaily[idxGameobject] = (float)valueLong;
				LocalData1ToSky.instance.finishMission.TryGetValue("20100", out value123);
			break;
			
			case(1):
				LocalData1ToSky.instance.userData.TryGetValue("dailyBattle", out valueLong);
				currentDaily[idxGameobject] = (float)valueLong;
				LocalData1ToSky.instance.finishMission.TryGetValue("20101", out value123);
			break;
			
			case(2):
				LocalData1ToSky.instance.userData.TryGetValue("dailySingle", out valueLong);
				currentDaily[idxGameobject] = (float)valueLong;
				LocalData1ToSky.instance.finishMission.TryGetValue("20102", out value123);
			break;
			
			case(3):
				LocalData1ToSky.instance.userData.TryGetValue("dailyBanana", out valueLong);
				currentDaily[idxGameobject] = (float)(valueLong);
				LocalData1ToSky.instance.finishMission.TryGetValue("20103", out value123);
			break;
			
			case(4):
				LocalData1ToSky.instance.userData.TryGetValue("dailyBanana", out valueLong);
				currentDaily[idxGameobject] = (float)(valueLong);
				LocalData1ToSky.instance.finishMission.TryGetValue("20104", out value123);
			break;
		}
		// A flag of 1 or more is required in addition to the counter before the claim is offered.
		if(value123 >= 1){
			nyala = true;
		}else{
			nyala = false;
		}
		// Clamps the shown progress, so with dailyBanana at 7 row 3 shows 5/5 while row 4 shows
		// 7/10.
		if(currentDaily[idxGameobject] > maxDaily[idxGameobject]){
			currentDaily[idxGameobject] = maxDaily[idxGameobject];
		}
		// Floats print without decimals when whole, giving text such as "3/5".
		txBarSliderDaily[idxGameobject].text = (currentDaily[idxGameobject])+"/"+(maxDaily[idxGameobject]);
		sliderDaily[idxGameobject].sliderValue = (currentDaily[idxGameobject]) / (maxDaily[idxGameobject]);
		
		// Example: flag 1 and progress 1 of 1 enables the claim; flag 0 with full progress leaves
		// it off.
		if(nyala && currentDaily[idxGameobject] >= maxDaily[idxGameobject]){
			animClaimDaily[idxGameobject].PlayAnimasi ("1");
			btClaimDaily[idxGameobject].enabled = true;
			if(currentChooseDay == 1){
				claimAllReward.enabled = true;
				animClaimAll.PlayAnimasi ("on");
			}
		}else{
			animClaimDaily[idxGameobject].PlayAnimasi ("0");
			btClaimDaily[idxGameobject].enabled = false;
		}
	}
	
	/// <summary>
	/// Weekly counterpart of fillDailyMissionGameobject: reads the "weekly…" counter and the
	/// finishMission key from "30100" to "30103", clamps to the target and enables the claim when
	/// the flag is 1 or more and the target is met.
	/// </summary>
	void fillWeeklyMissionGameobject(int idxGameobject){
		bool nyala = false;
		int value123 = 0;
		long valueLong = 0;
		switch(idxGameobject){
			case(0):
				LocalData1ToSky.instance.userData.TryGetValue("weeklyLogin", out valueLong);
				// The long counter is narrowed to int before conversion to float.
				currentWeekly[idxGameobject] = (float)(int)(valueLong);
				LocalData1ToSky.instance.finishMission.TryGetValue("30100", out value123);
			break;
			
			case(1):
				LocalData1ToSky.instance.userData.TryGetValue("weeklyBattle", out valueLong);
				currentWeekly[idxGameobject] = (float)(int)(valueLong);
				LocalData1ToSky.instance.finishMission.TryGetValue("30101", out value123);
			break;
			
			case(2):
				LocalData1ToSky.instance.userData.TryGetValue("weeklySingle", out valueLong);
				currentWeekly[idxGameobject] = (float)(int)(valueLong);
				LocalData1ToSky.instance.finishMission.TryGetValue("30102", out value123);
			break;
			
			case(3):
				LocalData1ToSky.instance.userData.TryGetValue("weeklyBanana", out valueLong);
				currentWeekly[idxGameobject] = (float)(int)(valueLong);
				LocalData1ToSky.instance.finishMission.TryGetValue("30103", out value123);
			break;
		}
		if(value123 >= 1){
			nyala = true;
		}else{
			nyala = false;
		}
		if(currentWeekly[idxGameobject] > maxWeekly[idxGameobject]){
			currentWeekly[idxGameobject] = maxWeekly[idxGameobject];
		}
		txBarSliderWeekly[idxGameobject].text = (currentWeekly[idxGameobject])+"/"+(maxWeekly[idxGameobject]);
		sliderWeekly[idxGameobject].sliderValue = (currentWeekly[idxGameobject]) / (maxWeekly[idxGameobject]);
		
		// Claim-all is switched on here only while the weekly tab is shown.
		if(nyala && currentWeekly[idxGameobject] >= maxWeekly[idxGameobject]){
			animClaimWeekly[idxGameobject].PlayAnimasi ("1");
			btClaimWeekly[idxGameobject].enabled = true;
			if(currentChooseDay == 2){
				claimAllReward.enabled = true;
				animClaimAll.PlayAnimasi ("on");
			}
		}else{
			animClaimWeekly[idxGameobject].PlayAnimasi ("0");
			btClaimWeekly[idxGameobject].enabled = false;
		}
	}
	
	/// <summary>
	/// Closes the popup: clears mainMenu's popup flag if the menu exists, drops the singleton,
	/// destroys both roots and unloads assets no longer referenced.
	/// </summary>
	void DestroyThis(GameObject go){
		if(mainMenu.instance != null){
			mainMenu.instance.lagiPopUpScene = false;
		}
		instance = null;
		Destroy (parentDestroy);
		Destroy (parentDestroy2D);
		
		Resources.UnloadUnusedAssets ();
	}
}
