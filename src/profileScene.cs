/*
 * Builds the player's profile screen: it shows stats from LocalData1ToSky.userData, the equipped
 * card, the league emblem and countdowns for three timed boosts (coin, score, board marker). Start
 * sends a server request, wires the buttons, places the card, fills the score labels and then
 * calls updateDataFromLocalData. That method sends another request, copies the boost fields from
 * userData and calls forSimulasi, which works out the remaining time of each boost and switches
 * its slot between a running view and an empty view. While any boost still has time left, a
 * coroutine repeats forSimulasi once a minute. Buttons either replace this scene or load other
 * scenes on top of it.
 */
using UnityEngine;
using System.Collections;
using Sfs2X;
using Sfs2X.Core;
using Sfs2X.Entities.Data;
using Sfs2X.Requests;
using Sfs2X.Entities;
using Sfs2X.Util;
using System.Collections.Generic;

public class profileScene : MonoBehaviour {

	/// <summary>
	/// Set in Awake and cleared in OnDestroy, so it is null whenever no profile scene is alive.
	/// </summary>
	public static profileScene instance;

	public GameObject btBack;
	public GameObject btShop;
	public GameObject btMission;
	public GameObject btInventory;

	/// <summary>
	/// The card object built by ChangeMonkeyCard or ChangeMonkeyCardFromTutorial; both destroy the
	/// old one before building a new one, so only one exists at a time.
	/// </summary>
	private GameObject spCard;
	private BoxCollider boxCard;

	public UISprite sp_emblem;
	public BoxCollider boxEmblem;

	public GameObject parentCoinBooster;
	public My2dAnimasi animCoinBooster;
	public GameObject goEmptyCoinBooster;
	public UILabel txTimeCoinBooster;
	public GameObject spGlowWhiteCoinBooster;
	public GameObject spGlowYellowCoinBooster;

	public GameObject parentScoreBooster;
	public My2dAnimasi animScoreBooster;
	public GameObject goEmptyScoreBooster;
	public UILabel txTimeScoreBooster;
	public GameObject spGlowWhiteScoreBooster;
	public GameObject spGlowYellowScoreBooster;

	/// <summary>
	/// Each boost keeps four values: a type that picks the animation and glow, a duration and a
	/// start time in milliseconds, and the remaining time forSimulasi works out from them. All four
	/// are set to -5 when the boost has run out.
	/// </summary>
	private long typeCoinBooster;
	private long timeCoinBooster;
	private long StartCoinBooster;
	private long SelisihCoinBooster;
	
	private long typeScoreBooster;
	private long timeScoreBooster;
	private long StartScoreBooster;
	private long SelisihScoreBooster;
	
	/// <summary>
	/// Guards against a second UpdatePerMinute loop; it is set when the loop starts and cleared
	/// when the loop ends.
	/// </summary>
	private bool hasStartCorotine;


	public GameObject parentBoardMarker;
	public My2dAnimasi animBoardMarker;
	public GameObject goEmptyBoardMarker;
	public UILabel txTimeBoardMarker;
	public GameObject spGlowWhiteBoardMarker;
	public GameObject spGlowYellowBoardMarker;

	private long typeBoardMarker;
	private long timeBoardMarker;
	private long StartBoardMarker;
	private long SelisihBoardMarker;

	public UILabel txScoreClassic;
	public UILabel txScoreInfinite;
	public UILabel txScoreBattle;

	public GameObject prefabEmpty;
	public GameObject prefabCards;

	public AudioClip prefabAudioClick;

	private void Awake(){
		instance = this;
	}

	// Use this for initialization
	void Start () {
	
		// The request is built and sent without waiting for an answer, so everything read from
		// userData below uses the values already stored there.
		SFSObject sfsob = new SFSObject ();
		sfsob.PutUtfString ("1", "627");
		SmartFoxManager.instance.smartFox.Send (new ExtensionRequest ("1", sfsob));

		UIEventListener.Get(btBack).onClick += backToMainMenu;
		UIEventListener.Get(btShop).onClick += gotoShopScene;
		UIEventListener.Get(btMission).onClick += gotoMissionScene;
		UIEventListener.Get(btInventory).onClick += gotoInventoryScene;
		UIEventListener.Get(boxEmblem.gameObject).onClick += clickToDivision;

		UIEventListener.Get(parentCoinBooster).onClick += gotoShopSceneCoin;
		UIEventListener.Get(parentScoreBooster).onClick += gotoShopSceneScore;
		UIEventListener.Get(parentBoardMarker).onClick += gotoShopSceneMarker;

		// Builds the card before the labels are filled; on a first login the method only enables
		// the emblem collider.
		ChangeMonkeyCard ();

		long lInfiniteBest = LocalData1ToSky.instance.userData ["infiniteBest"];
		long lInfiniteWorst = LocalData1ToSky.instance.userData ["infiniteWorst"];
		// Integer average; for example, a best of 7 and a worst of 4 give 5. The label lists
		// worst, then best, then average.
		long lInfiniteAverage = (lInfiniteBest + lInfiniteWorst) / 2;
		txScoreInfinite.text = facebookHelper.instance.FormatNominal (lInfiniteWorst) + "\n" + 
								facebookHelper.instance.FormatNominal (lInfiniteBest) + "\n" +
								facebookHelper.instance.FormatNominal (lInfiniteAverage);

		// The first line is the sum of first, second and third places, then each place count, then
		// the best score.
		txScoreBattle.text = facebookHelper.instance.FormatNominal (LocalData1ToSky.instance.userData ["n1st"] + LocalData1ToSky.instance.userData ["n2nd"] + LocalData1ToSky.instance.userData ["n3rd"]) + "\n" + 
								facebookHelper.instance.FormatNominal (LocalData1ToSky.instance.userData ["n1st"]) + "\n" +
		       					facebookHelper.instance.FormatNominal (LocalData1ToSky.instance.userData ["n2nd"]) + "\n" +		
							facebookHelper.instance.FormatNominal (LocalData1ToSky.instance.userData ["n3rd"]) + "\n" +
		                                facebookHelper.instance.FormatNominal (LocalData1ToSky.instance.userData ["scoreBest"]);
		
		
		txScoreClassic.text = facebookHelper.instance.changeMiliSecondToMinSecMsSeparateByWord (LocalData1ToSky.instance.userData ["classicBest"]) + "\n" + 
							facebookHelper.instance.changeMiliSecondToMinSecMsSeparateByWord (LocalData1ToSky.instance.userData ["classicWorst"]);		

		updateDataFromLocalData ();

		// League values 0 to 5 each pick an emblem sprite; any other value leaves the sprite as
		// set in the scene.
		long liga = LocalData1ToSky.instance.userData ["league"];
		if (liga == 0) {
			sp_emblem.spriteName = "emblem_novice";
			sp_emblem.MakePixelPerfect();
		}else if (liga == 1) {
			sp_emblem.spriteName = "emblem_bronze";
			sp_emblem.MakePixelPerfect();
		}else if (liga == 2) {
			sp_emblem.spriteName = "emblem_silver";
			sp_emblem.MakePixelPerfect();
		}else if (liga == 3) {
			sp_emblem.spriteName = "emblem_gold";
			sp_emblem.MakePixelPerfect();
		}else if (liga == 4) {
			sp_emblem.spriteName = "emblem_diamond";
			sp_emblem.MakePixelPerfect();
		}else if (liga == 5) {
			sp_emblem.spriteName = "emblem_titanium";
			sp_emblem.MakePixelPerfect();
		}

		// On a first login the tutorial step counter goes up and the tutorial scene is loaded on
		// top of this one.
		if (GlobalDefine.Instance.FIRST_LOGIN) {
			GlobalDefine.Instance.CURRENT_TUTORIAL++;
			Application.LoadLevelAdditive("tutorialScene");
		}
	}

	/// <summary>
	/// Rebuilds the card preview from slotCard1: 0 uses the empty prefab, while a value n uses
	/// element n-1 of the CardCollections list, so slot value 1 shows element 0. The empty prefab
	/// and real cards get different positions. Because the card is made at runtime, the collider,
	/// button, press scale and click sound are all added here, and a click opens the inventory.
	/// Nothing is built on a first login, but the emblem collider is enabled in every case.
	/// </summary>
	public void ChangeMonkeyCard(){
		if (!GlobalDefine.Instance.FIRST_LOGIN) {
			if (spCard != null) {
				Destroy (spCard);
			}

			GameObject tempPrefab;

			if (LocalData1ToSky.instance.userData ["slotCard1"] == 0) {
				tempPrefab = prefabEmpty;
			} else {
				tempPrefab = prefabCards.GetComponent<CardCollections> ().collections [(int)LocalData1ToSky.instance.userData ["slotCard1"] - 1];
			}



			spCard = ((GameObject)Instantiate (tempPrefab, Vector3.zero, Quaternion.Euler (Vector3.zero)));
			spCard.transform.parent = btMission.transform.parent;
			spCard.transform.localScale = new Vector3 (1f, 1f, 1f);

			if (LocalData1ToSky.instance.userData ["slotCard1"] <= 0) {
				spCard.transform.localPosition = new Vector3 (-162f, 168f, -1f);
			} else {
				spCard.transform.localPosition = new Vector3 (-162f, 142f, -0.5f);
			}

			boxCard = spCard.AddComponent<BoxCollider> ();
			UIButton uiButton = spCard.AddComponent<UIButton> ();
			uiButton.tweenTarget = spCard;
			UIButtonScale uiButtonScale = spCard.AddComponent<UIButtonScale> ();
			uiButtonScale.pressed = new Vector3 (0.9f, 0.9f, 1f);
			NguiSoundHelper nguiSoundHelper = spCard.AddComponent<NguiSoundHelper> ();
			nguiSoundHelper.audioClip = prefabAudioClick;

			boxCard.size = new Vector3(200f, 335f, 1f);

			UIEventListener.Get (spCard).onClick += gotoInventoryScene;

			// Frees assets no longer referenced now that the previous card has been destroyed.
			Resources.UnloadUnusedAssets ();
		}
		boxEmblem.enabled = true;
	}

	/// <summary>
	/// Always shows element 0 of the card list and adds no collider or click handler, so this card
	/// cannot be clicked. It also turns off the colliders of the three boost slots and the emblem.
	/// ChangeMonkeyCard turns the emblem back on but not the boost slots.
	/// </summary>
	public void ChangeMonkeyCardFromTutorial(){
		if (spCard != null) {
			Destroy (spCard);
		}
		
		
		
		GameObject tempPrefab;
		
		
		
		tempPrefab = prefabCards.GetComponent<CardCollections> ().collections [0];
		
		
		
		spCard = ((GameObject)Instantiate (tempPrefab, Vector3.zero, Quaternion.Euler (Vector3.zero)));
		spCard.transform.parent = btMission.transform.parent;
		spCard.transform.localScale = new Vector3 (1f, 1f, 1f);
		spCard.transform.localPosition = new Vector3 (-162f, 142f, -0.5f);
		

		Resources.UnloadUnusedAssets ();

		parentCoinBooster.GetComponent<BoxCollider> ().enabled = false;
		parentScoreBooster.GetComponent<BoxCollider> ().enabled = false;
		parentBoardMarker.GetComponent<BoxCollider> ().enabled = false;
		boxEmblem.enabled = false;

	}




	/// <summary>
	/// Sends a request, then copies the boost values from userData into the fields and refreshes
	/// the boost slots. Values are read right after sending, so they are the ones userData already
	/// holds. No board marker type is read here.
	/// </summary>
	public void updateDataFromLocalData(){
		SFSObject sfsob = new SFSObject ();
		sfsob.PutUtfString ("1", "605");
		SmartFoxManager.instance.smartFox.Send (new ExtensionRequest ("1", sfsob));
		LocalData1ToSky.instance.userData.TryGetValue ("coinBoostType", out typeCoinBooster);
		LocalData1ToSky.instance.userData.TryGetValue ("coinBoostTime", out timeCoinBooster);
		LocalData1ToSky.instance.userData.TryGetValue ("coinBoostStart", out StartCoinBooster);
		LocalData1ToSky.instance.userData.TryGetValue ("scoreBoostType", out typeScoreBooster);
		LocalData1ToSky.instance.userData.TryGetValue ("scoreBoostTime", out timeScoreBooster);
		LocalData1ToSky.instance.userData.TryGetValue ("scoreBoostStart", out StartScoreBooster);
		LocalData1ToSky.instance.userData.TryGetValue ("helperTime", out timeBoardMarker);
		LocalData1ToSky.instance.userData.TryGetValue ("helperStart", out StartBoardMarker);


		forSimulasi ();

	}

	/// <summary>
	/// For each boost, remaining = start + duration - server time, all in milliseconds. For
	/// example, start 1,000,000, duration 3,600,000 and server time 2,000,000 leave 2,600,000 ms,
	/// which is shown as "43 m". A slot with less than one minute left shows its empty view, so
	/// every label shown holds at least one minute.
	/// </summary>
	private void forSimulasi(){

		SelisihCoinBooster = StartCoinBooster + timeCoinBooster - (long)ServerTimeManager.instance.NetworkTime;
		// The coin boost fields are reset only once the time is fully gone, while the check below
		// already shows the empty view when less than a minute is left.
		if(SelisihCoinBooster <= 0){
			timeCoinBooster = -5;
			typeCoinBooster = -5;
			StartCoinBooster = -5;
		}
		
		if(SelisihCoinBooster < (60 * 1000)) {
			animCoinBooster.gameObject.SetActive(false);
			txTimeCoinBooster.gameObject.SetActive(false);
			spGlowWhiteCoinBooster.SetActive(false);
			spGlowYellowCoinBooster.SetActive(false);
			goEmptyCoinBooster.SetActive(true);
		} else {
			if(!animCoinBooster.gameObject.activeSelf){
				animCoinBooster.gameObject.SetActive(true);
				txTimeCoinBooster.gameObject.SetActive(true);
			}
			
			if(goEmptyCoinBooster.gameObject.activeSelf)
				goEmptyCoinBooster.SetActive(false);
			
			
			animCoinBooster.PlayAnimasi(typeCoinBooster.ToString());
			txTimeCoinBooster.text = ChangeMinuteToString(SelisihCoinBooster);
			
			// Type 1 shows no glow, 2 shows the yellow glow and 3 the white glow; any other type
			// leaves both glows as they were.
			switch (typeCoinBooster) {
				
			case 1:
				
				spGlowWhiteCoinBooster.SetActive(false);
				spGlowYellowCoinBooster.SetActive(false);
				break;
				
			case 2:
				
				spGlowWhiteCoinBooster.SetActive(false);
				spGlowYellowCoinBooster.SetActive(true);
				break;
				
			case 3:
				
				spGlowWhiteCoinBooster.SetActive(true);
				spGlowYellowCoinBooster.SetActive(false);
				break;
			}
		}
		
		// Same logic as the coin boost, except the fields are reset as soon as less than a minute
		// is left.
		SelisihScoreBooster = StartScoreBooster + timeScoreBooster - (long)ServerTimeManager.instance.NetworkTime;
		if(SelisihScoreBooster < (60 * 1000)){
			timeScoreBooster = -5;
			typeScoreBooster = -5;
			StartScoreBooster = -5;
			
			animScoreBooster.gameObject.SetActive(false);
			txTimeScoreBooster.gameObject.SetActive(false);
			spGlowWhiteScoreBooster.SetActive(false);
			spGlowYellowScoreBooster.SetActive(false);
			goEmptyScoreBooster.SetActive(true);
			
		} else {
			
			if(!animScoreBooster.gameObject.activeSelf){
				animScoreBooster.gameObject.SetActive(true);
				txTimeScoreBooster.gameObject.SetActive(true);
			}
			
			if(goEmptyScoreBooster.gameObject.activeSelf)
				goEmptyScoreBooster.SetActive(false);
			
			animScoreBooster.PlayAnimasi(typeScoreBooster.ToString());
			txTimeScoreBooster.text = ChangeMinuteToString(SelisihScoreBooster);
			
			switch (typeScoreBooster) {
				
			case 1:
				
				spGlowWhiteScoreBooster.SetActive(false);
				spGlowYellowScoreBooster.SetActive(false);
				break;
				
			case 2:
				
				spGlowWhiteScoreBooster.SetActive(false);
				spGlowYellowScoreBooster.SetActive(true);
				break;
				
			case 3:
				
				spGlowWhiteScoreBooster.SetActive(true);
				spGlowYellowScoreBooster.SetActive(false);
				break;
			}
		}
		
		
		SelisihBoardMarker = StartBoardMarker + timeBoardMarker - (long)ServerTimeManager.instance.NetworkTime;
		
		// On a first login the board marker slot is forced to its empty view, whatever time is
		// stored.
		if (GlobalDefine.Instance.FIRST_LOGIN) {
			SelisihBoardMarker = 0;
		}
		
		if(SelisihBoardMarker < (60 * 1000)){
			timeBoardMarker = -5;
			typeBoardMarker = -5;
			StartBoardMarker = -5;
			
			animBoardMarker.gameObject.SetActive(false);
			txTimeBoardMarker.gameObject.SetActive(false);
			spGlowWhiteBoardMarker.SetActive(false);
			spGlowYellowBoardMarker.SetActive(false);
			goEmptyBoardMarker.SetActive(true);
			
		} else {
			
			if(!animBoardMarker.gameObject.activeSelf){
				animBoardMarker.gameObject.SetActive(true);
				txTimeBoardMarker.gameObject.SetActive(true);
			}
			
			if(goEmptyBoardMarker.gameObject.activeSelf)
				goEmptyBoardMarker.SetActive(false);
			
			animBoardMarker.PlayAnimasi(typeBoardMarker.ToString());
			txTimeBoardMarker.text = ChangeMinuteToString(SelisihBoardMarker);
			
			switch (typeBoardMarker) {
				
			case 1:
				
				spGlowWhiteBoardMarker.SetActive(false);
				spGlowYellowBoardMarker.SetActive(false);
				break;
				
			case 2:
				
				spGlowWhiteBoardMarker.SetActive(false);
				spGlowYellowBoardMarker.SetActive(true);
				break;
				
			case 3:
				
				spGlowWhiteBoardMarker.SetActive(true);
				spGlowYellowBoardMarker.SetActive(false);
				break;
			}
		}
		
		// Starts the minute loop once, and only if at least one boost has time left.
		if(!hasStartCorotine){
			if(SelisihCoinBooster > 0 || SelisihScoreBooster > 0 ||  SelisihBoardMarker > 0){
				StartCoroutine(UpdatePerMinute());
				hasStartCorotine = true;
			}
		}
		

		
	}

	/// <summary>
	/// Calls forSimulasi every 60 seconds while any remaining time is above zero, so the labels
	/// count down in whole minutes. Clearing the flag at the end lets a later
	/// updateDataFromLocalData start a new loop.
	/// </summary>
	private IEnumerator UpdatePerMinute(){
		
		while(SelisihCoinBooster > 0 || SelisihScoreBooster > 0 || SelisihBoardMarker > 0){
			yield return new WaitForSeconds(60);
			
			forSimulasi();
		}
		
		hasStartCorotine = false;
	}

	/// <summary>
	/// Despite the parameter name, the input is in milliseconds and is first turned into whole
	/// minutes. For example, 93,780,000 ms gives 1563 minutes: 1 day, then 123 minutes left give 2
	/// hours, and 3 minutes remain, so the result is "1 d 2 h 3 m". Each non-zero part adds a
	/// trailing space, and the last space is cut off at the end.
	/// </summary>
	private string ChangeMinuteToString(long minute){
		
		
		
		minute = minute / (60 * 1000);
		int NilaiPerHari = 24 * 60;
		
		
		int NilaiPerJam = 60;
		int hari = 0;
		int jam = 0;
		int menit = 0;
		
		if (minute >= NilaiPerHari) {
			
			hari = Mathf.FloorToInt(minute / NilaiPerHari);
			
		}
		
		if (minute >= NilaiPerJam) {
			
			jam = Mathf.FloorToInt((minute - (hari * NilaiPerHari)) / NilaiPerJam);
			
		}
		
		menit = (int)(minute - (hari * NilaiPerHari) - (jam * NilaiPerJam));
		
		
		
		string labelTime = string.Empty;
		
		
		
		if (hari > 0) {
			
			labelTime = hari.ToString() + " d";
			labelTime += " ";
			
		}
		
		
		
		if (jam > 0) {
			
			labelTime = labelTime + jam.ToString () + " h";
			labelTime += " ";
			
		}
		
		
		
		if (menit > 0) {
			
			labelTime = labelTime + menit.ToString () + " m";
			labelTime += " ";
			
		}
		
		
		
		// Callers only pass values of at least one minute, so at least one part is non-zero and
		// the string has a space to cut.
		labelTime = labelTime.Substring (0, labelTime.Length - 1);
		
		
		
		return labelTime;
		
	}

	/// <summary>
	/// Clears the static reference so other code does not reach a destroyed scene.
	/// </summary>
	void OnDestroy(){
		instance = null;
	}




	void backToMainMenu(GameObject go){
		Application.LoadLevel ("mainMenu");
	}

	/// <summary>
	/// Stores the current scene name in LAST_SCENE before the shop replaces this scene.
	/// </summary>
	void gotoShopScene(GameObject go){

		GlobalDefine.Instance.LAST_SCENE = Application.loadedLevelName;
		
		Application.LoadLevel ("shopScene");
	}

	/// <summary>
	/// The coin, score and board marker slots each put their own value (2, 3 or 5) in shopJump
	/// before opening the shop.
	/// </summary>
	void gotoShopSceneCoin(GameObject go){
		LocalData1ToSky.instance.shopJump = 2;
		GlobalDefine.Instance.LAST_SCENE = Application.loadedLevelName;
		
		Application.LoadLevel ("shopScene");
	}
	
	void gotoShopSceneScore(GameObject go){
		LocalData1ToSky.instance.shopJump = 3;
		GlobalDefine.Instance.LAST_SCENE = Application.loadedLevelName;

		Application.LoadLevel ("shopScene");
	}
	
	void gotoShopSceneMarker(GameObject go){
		LocalData1ToSky.instance.shopJump = 5;
		GlobalDefine.Instance.LAST_SCENE = Application.loadedLevelName;

		Application.LoadLevel ("shopScene");
	}

	/// <summary>
	/// Mission, inventory and division scenes load additively, so this profile scene stays loaded
	/// underneath them.
	/// </summary>
	void gotoMissionScene(GameObject go){
		Application.LoadLevelAdditive ("missionsScene");
	}

	void gotoInventoryScene(GameObject go){
		Application.LoadLevelAdditive ("inventoryScene");
	}

	void clickToDivision(GameObject go){
		Application.LoadLevelAdditive ("divisionScene");
	}
}
