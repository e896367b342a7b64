/*
 * Builds the inventory screen's two scroll lists: monkey cards in rows of three, with two
 * selectable slots, and owned board skins, each with its own expiry timer. Start decides whether
 * slot 2 is usable from the socket timer, then either loads the tutorial's fixed cards or rebuilds
 * the card grid from LocalData1ToSky. It then either builds the skin boards or sends a server
 * request when no skins are stored. The card lists monkeyCardID, monkeyCardAmount, goCard,
 * goYellowCard and txCard stay index-aligned. Each card's cell is renamed "card_i" so press
 * handlers can parse i back into those lists. Closing sends the chosen card slots and skin to the
 * server before the screen is destroyed.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Sfs2X.Entities.Data;

public class inventoryScene : MonoBehaviour {
	public static inventoryScene instance;
	
	public GameObject btClose, parentDestroy;
	public BoxCollider goToCardCombiner;
	
	private string pathResources = "inventoryScene/";
	private List<GameObject> goContent = new List<GameObject>();
	private List<GameObject> goCard = new List<GameObject>(),
							 goYellowCard = new List<GameObject>();
	private List<UILabel> txCard = new List<UILabel>();
	
	private int totalCard;
	public UIGrid gridScrollCard;
	public UIDraggablePanel panelScrollCard;
	
	public GameObject prefabCards;
	private List<int> monkeyCardID = new List<int>(), monkeyCardAmount = new List<int>();
	/// <summary>
	/// Holds card IDs, not list indexes; 0 means the slot is empty.
	/// </summary>
	private int[] ChoosenCard = new int[2]; //0 = slot 1, 1 = slot 2
	public GameObject[] goSelect;
	/// <summary>
	/// currentCard is the slot the next pick fills; picks cycle through slots modulo maxCard.
	/// </summary>
	private int currentCard = 0, maxCard = 1;
	
	//**************************************************
	//nampilin BOARD / SKIN / FANSMONKEY
	public GameObject prefabInventoryBoard;
	public UIGrid gridScrollBoard;
	private List<BoxCollider> scrollItemBoard = new List<BoxCollider>();
	private List<My2dAnimasi> animItemBoard = new List<My2dAnimasi>();
	private int chooseSkin;
	public GameObject spGlowBoard;
	public bool AlreadyAddForTutorial;
	private bool alreadyArrangeSkin;
	
	//**************************************************
	//nampilin INFO CARD
	public TweenAlpha panelInfoCard;
	public UILabel txInfoCard;
	public GameObject goBoxInfoCard;
	public UIFont fontCount;
	private bool alreadyShowInfo;
	private float timerPress;
	private bool showInfo, isDrag;
	private int showIDcard;
	
	//**************************************************
	void Awake () {
		instance = this;
	}
	void Start () {
		UIEventListener.Get (btClose).onClick += DestroyThis;
		UIEventListener.Get (goToCardCombiner.gameObject).onClick += GoToCardCombinerScene;
		
		//slot 2 akan aktif klo ada durasi card socket
		long SelisihTimerSlot = LocalData1ToSky.instance.userData["cardSocketStart"] + LocalData1ToSky.instance.userData["cardSocketTime"] - (long)ServerTimeManager.instance.NetworkTime;
		if(SelisihTimerSlot < 60000){
			maxCard = 1;
		}else{
			maxCard = 2;
		}
		currentCard = 0;
		
		// In the first-login tutorial, fixed cards are shown and the tutorial advances one step
		// instead of reading stored cards.
		if(GlobalDefine.Instance.FIRST_LOGIN){
			AddTwoCardFromTutorial();
			GlobalDefine.Instance.CURRENT_TUTORIAL += 1;
			tutorialScene.instance.ArrangeTutorialScene();
		}else{
			RestartArrangePanelCard();
		}
		
		// With no skins stored locally, the boards are not built here and a request is sent
		// instead.
		if(LocalData1ToSky.instance.userSkin.Count <= 0){
			ISFSObject sendData = new SFSObject();
			sendData.PutUtfString("1", "605");
			SmartFoxManager.instance.smartFox.Send (new Sfs2X.Requests.ExtensionRequest("1", sendData));
		}else{
			ArrangeBoardScroll();
		}
		
		Resources.UnloadUnusedAssets();
	}
	/// <summary>
	/// Replaces the grid with tutorial cards 1 and 5 at one copy each. It stops running coroutines
	/// first so a pending rebuild cannot repopulate the lists afterwards. AlreadyAddForTutorial is
	/// false while this runs and true once done.
	/// </summary>
	public void AddTwoCardFromTutorial(){
		StopAllCoroutines();
		AlreadyAddForTutorial = false;
		
		//hapus inventory card sebelum nya
		monkeyCardID.Clear (); monkeyCardAmount.Clear ();
		int loop = goContent.Count;
		for(int i = 0; i < loop; i++){
			Destroy(goContent[i].gameObject);
		}
		goContent.Clear();
		loop = goCard.Count;
		for(int i = 0; i < loop; i++){
			if(goCard[i] != null){
				Destroy(goCard[i].gameObject);
			}
			if(goYellowCard[i] != null){
				Destroy(goYellowCard[i].gameObject);
			}
			if(txCard[i] != null){
				Destroy(txCard[i].gameObject);
			}
		}
		goCard.Clear();
		goYellowCard.Clear();
		txCard.Clear();
		
		
		monkeyCardID.Add(1);
		monkeyCardID.Add(5);
		monkeyCardAmount.Add(1);
		monkeyCardAmount.Add(1);
		
		//urutkan dari kecil ke besar
		UrutkanDariKecilKeBesar();
		InstantiateMonkeyCardContent();
		StartCoroutine(SetSelectToLeftSide());
		
		AlreadyAddForTutorial = true;
		Resources.UnloadUnusedAssets();
	}
	/// <summary>
	/// Runs once per screen: after alreadyArrangeSkin is set, later calls return at once.
	/// </summary>
	public void ArrangeBoardScroll(){
		if(alreadyArrangeSkin){
			return;
		}
		int loop = 0;
		if(scrollItemBoard.Count > 0){
			loop = scrollItemBoard.Count;
			for(int i = 0; i < loop; i++){
				Destroy(scrollItemBoard[i].gameObject);
			}
			Resources.UnloadUnusedAssets();
		}
		scrollItemBoard.Clear();
		animItemBoard.Clear();
		loop = LocalData1ToSky.instance.userSkin.Count;
		//kita main valuenya karna id klo 0 berarti ga aktif / skin monyet default
		int counter = 0, centerBoard = 0;
		bool setSkinchoosen = false;
		// Skin keys run from "1" to the count. Key "1" is never expired by time; any other key
		// whose start plus length is before network time is set to 0 and skipped.
		for(int i = 1; i <= loop ; i++){
			//check waktu trial skin
			if(i > 1 && LocalData1ToSky.instance.userSkinStart[i.ToString()] + LocalData1ToSky.instance.userSkinTime[i.ToString()] < (long)ServerTimeManager.instance.NetworkTime){
				LocalData1ToSky.instance.userSkin[i.ToString()] = 0;
			}
			
			if(LocalData1ToSky.instance.userSkin[i.ToString()] > 0){
				scrollItemBoard.Add(NGUITools.AddChild(gridScrollBoard.gameObject, prefabInventoryBoard).GetComponent<BoxCollider>());
				// counter is the board's index among visible boards, not the skin ID; the name
				// "board_"+i carries the skin ID for ChooseUseSkin.
				counter = scrollItemBoard.Count - 1;
				scrollItemBoard[counter].name = "board_"+i;
				scrollItemBoard[counter].GetComponent<inventory_timerBoard>().StartSetTimer(i);
				scrollItemBoard[counter].transform.localPosition = new Vector3(counter * gridScrollBoard.cellWidth, 0,0);
				UIEventListener.Get(scrollItemBoard[counter].gameObject).onClick += ChooseUseSkin;
				animItemBoard.Add(scrollItemBoard[counter].GetComponentInChildren<My2dAnimasi>());
				animItemBoard[counter].PlayAnimasi(i.ToString());
				//cek
				if(i == LocalData1ToSky.instance.userData["skinUse"]){ //supaya bisa search object go yg sdh di klik
					ChooseUseSkin(scrollItemBoard[counter].gameObject);
					centerBoard = scrollItemBoard.Count - 1;
					setSkinchoosen = true;
				}
			}
		}
		
		//pastikan board yg di set true klik cuman 1
		if(!setSkinchoosen){
			ChooseUseSkin(scrollItemBoard[0].gameObject);
			centerBoard = 0;
		}
		// Shifts the grid so the chosen board sits near the centre, clamped toward the end; loop
		// counts only the visible boards.
		loop = scrollItemBoard.Count;
		// Example with 10 boards: centerBoard 5 shifts the grid 3 cells left, and centerBoard 8,
		// which is past 10-4, shifts it 6 cells. Boards below index 4 leave the grid where it is.
		if(centerBoard >= 4 && centerBoard <= loop - 4){ //4 = 1/2 per board = 2
			gridScrollBoard.transform.localPosition = new Vector3(gridScrollBoard.transform.localPosition.x - ((centerBoard -2) * gridScrollBoard.cellWidth), gridScrollBoard.transform.localPosition.y, gridScrollBoard.transform.localPosition.z);
		}else if(loop >= 4 && centerBoard > loop - 4){
			gridScrollBoard.transform.localPosition = new Vector3(gridScrollBoard.transform.localPosition.x - ((loop - 4) * gridScrollBoard.cellWidth), gridScrollBoard.transform.localPosition.y, gridScrollBoard.transform.localPosition.z);
		}
		alreadyArrangeSkin = true;
	}
	public void RestartArrangePanelCard(){
		StartCoroutine(CorotineRearrangePanel());
	}
	/// <summary>
	/// Rebuilds the whole card grid and then re-places the slot markers from the stored slot IDs.
	/// </summary>
	IEnumerator CorotineRearrangePanel(){
		goSelect[0].SetActive(false); goSelect[1].SetActive(false);
		//hapus inventory card sebelum nya
		monkeyCardID.Clear (); monkeyCardAmount.Clear ();
		int loop = goContent.Count;
		for(int i = 0; i < loop; i++){
			Destroy(goContent[i].gameObject);
		}
		goContent.Clear();
		loop = goCard.Count;
		for(int i = 0; i < loop; i++){
			if(goCard[i] != null){
				Destroy(goCard[i].gameObject);
			}
			if(goYellowCard[i] != null){
				Destroy(goYellowCard[i].gameObject);
			}
			if(txCard[i] != null){
				Destroy(txCard[i].gameObject);
			}
		}
		goCard.Clear();
		goYellowCard.Clear();
		txCard.Clear();
		Resources.UnloadUnusedAssets();
		
		// Waiting a frame lets the Destroy calls finish, so GameObject.Find in
		// InstantiateMonkeyCardContent cannot match old rows that share the new rows' names.
		yield return new WaitForEndOfFrame();
		
		//add card
		foreach(KeyValuePair<string, int> pair in LocalData1ToSky.instance.monkeyCard){
			if(pair.Value > 0){
				int.TryParse(pair.Key, out totalCard);
				monkeyCardID.Add (totalCard);
				monkeyCardAmount.Add (pair.Value);
			}
		}
		//urutkan dari kecil ke besar
		UrutkanDariKecilKeBesar();
		InstantiateMonkeyCardContent();
		
		ChoosenCard[0] = (int)LocalData1ToSky.instance.userData["slotCard1"];
		ChoosenCard[1] = (int)LocalData1ToSky.instance.userData["slotCard2"];
		float SelisihTimerSlot = LocalData1ToSky.instance.userData["cardSocketStart"] + LocalData1ToSky.instance.userData["cardSocketTime"] - (long)ServerTimeManager.instance.NetworkTime;
		// Same 60000 socket threshold as Start: a stored slot-2 card is dropped when the socket is
		// nearly over.
		if(SelisihTimerSlot < 60000){
			ChoosenCard[1] = 0;
		}
		
		//utk jaga2 klo id sudah dipake buat salah satu slot dan digunakan ke frame machine
		//code ini jarang dipakai
		loop = monkeyCardID.Count;
		for(int a = 0; a < loop; a++){
			if(monkeyCardID[a] == ChoosenCard[0] && monkeyCardAmount[a] <=0){
				ChoosenCard[0] = 0;
			}
			if(monkeyCardID[a] == ChoosenCard[1] && monkeyCardAmount[a] <=0){
				ChoosenCard[1] = 0;
			}
		}
		// A slot whose card is no longer owned is emptied, so no marker points at a missing card.
		if(!monkeyCardID.Contains(ChoosenCard[0])){ ChoosenCard[0] = 0; }
		if(!monkeyCardID.Contains(ChoosenCard[1])){ ChoosenCard[1] = 0; }
		
		StartCoroutine(SetSelectToLeftSide());
		Resources.UnloadUnusedAssets();
	}
	/// <summary>
	/// Lays out cards three per row, loading a new row prefab after every third card. It moves each
	/// card under its cell and keeps the amount label only when there are two or more copies.
	/// </summary>
	void InstantiateMonkeyCardContent(){
		gridScrollCard.transform.localPosition = new Vector3(-5,115,0);
		gridScrollCard.Reposition();
		
		//add card struct nya
		totalCard = monkeyCardID.Count;
		// TotalContent is the last row index. With 7 cards, 7/3 is 2 with remainder 1, giving rows
		// 0 to 2. With 6 cards it is 2-1=1, giving rows 0 and 1, so no empty trailing row is made.
		int TotalContent = totalCard/3;
		if(totalCard%3 <= 0){
			TotalContent -= 1;
		}
		int loop = 0, cardCounter = 0;
		goContent.Add(Instantiate(Resources.Load(pathResources+"content_card", typeof(GameObject))) as GameObject);
		loop = goContent.Count-1;
		goContent[loop].name = "inventoryCard_"+loop;
		goContent[loop].transform.parent = gridScrollCard.transform;
		goContent[loop].transform.localScale = new Vector3(1,1,1);
		goContent[loop].transform.localPosition = new Vector3(0,-loop * gridScrollCard.cellHeight);
		
		//masukin card
		GameObject cardIns;
		for(int i = 0; i < totalCard; i++){
			// The collections array is zero-based while card IDs start at 1.
			cardIns = prefabCards.GetComponent<CardCollections>().collections[monkeyCardID[i] -1];
			goCard.Add( (GameObject) Instantiate(cardIns, Vector3.zero, Quaternion.Euler(Vector3.zero)));
			// Cells are found by path using cardCounter, the position within the current row,
			// before the cell is renamed to the global index below.
			goYellowCard.Add( GameObject.Find(goContent[loop].name+"/card_"+cardCounter+"/sp_yellow"));
			goCard[i].transform.parent = goYellowCard[i].transform.parent;
			goCard[i].transform.localScale = new Vector3(0.75f, 0.75f, 1);
			goCard[i].transform.localPosition = new Vector3(0, 0);
			
			//text card
			txCard.Add( GameObject.Find(goContent[loop].name+"/card_"+cardCounter+"/tx_sum").GetComponent<UILabel>());
			// The global index in the name lets press handlers look up monkeyCardID, goCard and
			// txCard for this cell.
			txCard[i].transform.parent.name = "card_"+i;
			if(!GlobalDefine.Instance.FIRST_LOGIN){
				UIEventListener.Get(txCard[i].transform.parent.gameObject).onPress += StartShowInfoCard;
				UIEventListener.Get(txCard[i].transform.parent.gameObject).onDrag += DragThisCard;
			}
			if(monkeyCardAmount[i] > 1){
				txCard[i].text = monkeyCardAmount[i].ToString();
			}else{
				// Destroy only takes effect after this frame, so the label is set to "1" first;
				// otherwise the "none" check below could still see it and destroy the whole cell.
				txCard[i].text = "1";
				Destroy(txCard[i].gameObject);
				Destroy(goYellowCard[i]);
			}
			
			cardCounter += 1;
			if(cardCounter >= 3){
				if(loop < TotalContent){
					goContent.Add(Instantiate(Resources.Load(pathResources+"content_card", typeof(GameObject))) as GameObject);
					loop = goContent.Count-1;
					goContent[loop].name = "inventoryCard_"+loop;
					goContent[loop].transform.parent = gridScrollCard.transform;
					goContent[loop].transform.localScale = new Vector3(1,1,1);
					goContent[loop].transform.localPosition = new Vector3(0,-loop * gridScrollCard.cellHeight);
				}
				cardCounter = 0;
			}
		}
		//check existing empty card
		loop = goContent.Count - 1;
		GameObject goemptyCard = null;
		for(int i = 0; i < 3; i++){
			goemptyCard = GameObject.Find(goContent[loop].name+"/card_"+i+"/tx_sum");
			if(goemptyCard == null){
				continue;
			}
			if(goemptyCard.GetComponent<UILabel>().text == "none"){
				Destroy(goemptyCard.transform.parent.gameObject);
			}
		}
	}
	/// <summary>
	/// Re-reads both slots from stored user data and re-places the markers without rebuilding the
	/// grid.
	/// </summary>
	public void CallCorotineChooseCard(){
		ChoosenCard[0] = 0; ChoosenCard[1] = 0;
		ChoosenCard[0] = (int)LocalData1ToSky.instance.userData["slotCard1"];
		ChoosenCard[1] = (int)LocalData1ToSky.instance.userData["slotCard2"];
		float SelisihTimerSlot = LocalData1ToSky.instance.userData["cardSocketStart"] + LocalData1ToSky.instance.userData["cardSocketTime"] - (long)ServerTimeManager.instance.NetworkTime;
		if(SelisihTimerSlot < 60000){
			ChoosenCard[1] = 0;
		}
		StartCoroutine(SetSelectToLeftSide());
	}
	/// <summary>
	/// Waits until the end of the frame before placing markers on the cards made in the same frame.
	/// </summary>
	IEnumerator SetSelectToLeftSide(){
		yield return new WaitForEndOfFrame();
		totalCard = monkeyCardID.Count;
		if(ChoosenCard[0] <= 0){
			goSelect[0].SetActive(false);
		}else{
			goSelect[0].SetActive(true);
			int cardKe = 0;
			for(int i = 0; i < totalCard; i++){
				if(monkeyCardID[i] == ChoosenCard[0]){
					cardKe = i;
					// The marker takes its x from the card's cell and its y from the row holding
					// that cell.
					goSelect[0].transform.localPosition = new Vector3(goCard[i].transform.parent.localPosition.x, goCard[i].transform.parent.parent.localPosition.y, -0.5f);
					break;
				}
			}
			
			// With more than 6 cards the grid scrolls so the selected row is at the top. When the
			// card is among the last three, the grid moves a further 0.75 cell heights.
			if(totalCard > 6){ //klo 6 gak bakal border hitam muncul di scroll view card ;)
				if(cardKe < totalCard - 3){
					gridScrollCard.transform.localPosition = new Vector3(gridScrollCard.transform.localPosition.x, gridScrollCard.transform.localPosition.y - goSelect[0].transform.localPosition.y, gridScrollCard.transform.localPosition.z);
				}else{
					gridScrollCard.transform.localPosition = new Vector3(gridScrollCard.transform.localPosition.x, gridScrollCard.transform.localPosition.y - goSelect[0].transform.localPosition.y - (gridScrollCard.cellHeight*0.75f), gridScrollCard.transform.localPosition.z);
				}
			}
		}
		if(ChoosenCard[1] <= 0){
			goSelect[1].SetActive(false);
		}else{
			goSelect[1].SetActive(true);
			for(int i = 0; i < totalCard; i++){
				if(monkeyCardID[i] == ChoosenCard[1]){
					goSelect[1].transform.localPosition = new Vector3(goCard[i].transform.parent.localPosition.x, goCard[i].transform.parent.parent.localPosition.y, -0.5f);
					break;
				}
			}
		}
	}
	//**********************************************************
	void UrutkanDariKecilKeBesar(){
		totalCard = monkeyCardID.Count;
		int TempCard, TempAmount, CounterTemp;
		for(int a = 0; a < totalCard; a++){
			CounterTemp = a + 1;
			if(CounterTemp < totalCard){
				for(int b = CounterTemp; b < totalCard; b++){
					if(monkeyCardID[a] < monkeyCardID[b]){
						//buat temporary utk swap posisi map
						TempCard = monkeyCardID[a];
						TempAmount = monkeyCardAmount[a];
						//swap posisi map
						monkeyCardID[a] = monkeyCardID[b];
						monkeyCardAmount[a] = monkeyCardAmount[b];
						//jadikan map b jd map temporary utk swap
						monkeyCardID[b] = TempCard;
						monkeyCardAmount[b] = TempAmount;
					}
				}
			}
		}
	}
	//**********************************************************
	void GoToCardCombinerScene(GameObject go){
		// The collider stays off for one second, so repeated taps cannot load the scene additively
		// more than once in that time.
		goToCardCombiner.enabled = false;
		Application.LoadLevelAdditive("cardCombiner");
		StartCoroutine( EnableBoxCollider(goToCardCombiner));
	}
	/// <summary>
	/// Parses the skin ID from the board name into chooseSkin, which DestroyThis sends, and moves
	/// the glow just in front of the board.
	/// </summary>
	void ChooseUseSkin(GameObject go){
		if(!spGlowBoard.activeSelf){
			spGlowBoard.SetActive(true);
		}
		int.TryParse(go.name.Replace("board_", string.Empty), out chooseSkin );
		spGlowBoard.transform.localPosition = new Vector3(go.transform.localPosition.x, go.transform.localPosition.y, go.transform.localPosition.z - 1);
	}
	/// <summary>
	/// The pressed cell name "card_i" gives the list index i, not the card ID.
	/// </summary>
	void SelectToChooseMonkeyCard(GameObject go){
		int idCard =0;
		int.TryParse(go.name.Replace("card_", string.Empty), out idCard);
		bool go_for_it = true;
		
		if(maxCard >= 2){
			// With two slots, the new card is checked against the other slot, the one not being
			// replaced. For example, when currentCard is 0, slot 1 is checked.
			int GantiSlot = (( currentCard +1)% maxCard );
			go_for_it = specialCheckForCard( monkeyCardID[idCard], ChoosenCard[GantiSlot] );
		}else if(maxCard <= 1){
			// With one slot, only picking the card already in it is refused.
			if( monkeyCardID[idCard] != ChoosenCard[currentCard]){
				go_for_it = true;
			}else{
				go_for_it = false;
			}
		}

		if(go_for_it){
			if(!goSelect[currentCard].activeSelf){
				goSelect[currentCard].SetActive(true);
			}
			goSelect[currentCard].transform.localPosition = new Vector3(goCard[idCard].transform.parent.localPosition.x, goCard[idCard].transform.parent.parent.localPosition.y, -0.5f);
			ChoosenCard[currentCard] = monkeyCardID[idCard];
			currentCard+=1;
			// After a pick, the next pick goes to the other slot, or the same one when maxCard is
			// 1.
			currentCard = currentCard % maxCard;

			if(
				monkeyCardID[idCard] == 12 || 
				monkeyCardID[idCard] == 24 || 
				monkeyCardID[idCard] == 34 || 
				monkeyCardID[idCard] == 44 || 
				monkeyCardID[idCard] == 54
				){
				ShowPopUpJokerSay(go);
			}
		}else if(!go_for_it){
			if(
				monkeyCardID[idCard] == 12 || 
				monkeyCardID[idCard] == 24 || 
				monkeyCardID[idCard] == 34 || 
				monkeyCardID[idCard] == 44 || 
				monkeyCardID[idCard] == 54
				){
				ShowPopUpJokerSay(go);
			}
		}
	}
	//**********************************************************
	void StartShowInfoCard(GameObject go, bool isPress){
		if(isPress){
			int.TryParse(go.name.Replace("card_", string.Empty), out showIDcard );
			timerPress += Time.deltaTime;
			// During the first login the hold count is cancelled, so no info panel opens from a
			// press.
			if(GlobalDefine.Instance.FIRST_LOGIN){
				timerPress = 0;
			}
		}else{
			if(showInfo){
				timerPress = 0;
				HideInfoCard();
			}else{
				timerPress = 0;
				if(!isDrag){
					SelectToChooseMonkeyCard(go);
				}
			}
			showInfo = false;
			isDrag = false;
		}
	}
	void Update(){
		if(timerPress > 0){
			timerPress += Time.deltaTime;
			// After 0.2 seconds of holding, info is shown for the pressed index parsed in
			// StartShowInfoCard.
			if(timerPress >= 0.2f){
				ShowInfoCard(monkeyCardID[showIDcard], goCard[showIDcard].transform.position);
				timerPress = 0;
				showInfo = true;
			}
		}
	}
	/// <summary>
	/// Any drag cancels the pending hold and the pick on release, so scrolling the list does not
	/// select cards.
	/// </summary>
	void DragThisCard(GameObject go, Vector2 delta){
		isDrag = true;
		timerPress = 0;
		if(showInfo){
			HideInfoCard();
		}
		showInfo = false;
	}
	//**********************************************************
	bool specialCheckForCard(int typeMonkeyCard, int cardSlot){
		bool returnCondition = true;
		string oneSamples = "You can only put 1 ";
		
		if(typeMonkeyCard == 12 || typeMonkeyCard == 24 || typeMonkeyCard == 34 || typeMonkeyCard == 44 || typeMonkeyCard == 54 ){ 
			if(cardSlot == 12 || cardSlot == 24 || cardSlot == 34 || cardSlot == 44 || cardSlot == 54){
				oneSamples += "joker card";
				returnCondition = false;
			}
		}else if(typeMonkeyCard == 30 || typeMonkeyCard == 40 || typeMonkeyCard == 50  ){
			if(cardSlot == 30 || cardSlot == 40 || cardSlot == 50){
				oneSamples += "silence card";
				returnCondition = false;
			}
		}else if( typeMonkeyCard == 10 || typeMonkeyCard == 22 || typeMonkeyCard == 32 || typeMonkeyCard == 42 || typeMonkeyCard == 52 || typeMonkeyCard == 58 ){
			if(cardSlot == 10 || cardSlot == 22 || cardSlot == 32 || cardSlot == 42 || cardSlot == 52 || cardSlot == 58){
				oneSamples += "bonus score card";
				returnCondition = false;
			}
		}else if( typeMonkeyCard == 11 || typeMonkeyCard == 23 || typeMonkeyCard == 33 || typeMonkeyCard == 43 || typeMonkeyCard == 53 || typeMonkeyCard == 59 ){
			if(cardSlot == 11 || cardSlot == 23 || cardSlot == 33 || cardSlot == 43 || cardSlot == 53 || cardSlot == 59){
				oneSamples += "bonus coin card";
				returnCondition = false;
			}
		}else if( typeMonkeyCard == 48 || typeMonkeyCard == 56 ){
			if(cardSlot == 48 || cardSlot == 56){
				oneSamples += "start boost card";
				returnCondition = false;
			}
		}else if( typeMonkeyCard == 47 || typeMonkeyCard == 55 ){
			if(cardSlot == 47 || cardSlot == 55){
				oneSamples += "paint card";
				returnCondition = false;
			}
		}else if( typeMonkeyCard == 9 || typeMonkeyCard == 21 || typeMonkeyCard == 31 || typeMonkeyCard == 41 || typeMonkeyCard == 51 || typeMonkeyCard == 57){
			if(cardSlot == 9 || cardSlot == 21 || cardSlot == 31 || cardSlot == 41 || cardSlot == 51 || cardSlot == 57){
				oneSamples += "super shield card";
				returnCondition = false;
			}
		}else if(typeMonkeyCard == cardSlot){
			returnCondition = false;
		}
		return returnCondition;
	}
	void ShowPopUpJokerSay(GameObject go){
		int idCard = 0;
		int.TryParse(go.name.Replace("card_", string.Empty), out idCard);
		if(
			monkeyCardID[idCard] == 12 || 
			monkeyCardID[idCard] == 24 || 
			monkeyCardID[idCard] == 34 || 
			monkeyCardID[idCard] == 44 || 
			monkeyCardID[idCard] == 54
			){
			// The joker ID is stored before loading, and SHOW_POP_UP_JOKER keeps the pop-up scene
			// from being loaded a second time while it is set.
			GlobalDefine.Instance.CHOOSE_JOKER_CARD = monkeyCardID[idCard];
			if(!GlobalDefine.Instance.SHOW_POP_UP_JOKER){
				GlobalDefine.Instance.SHOW_POP_UP_JOKER = true;
				Application.LoadLevelAdditive("PopUpJokerSaid");
			}
		}
	}
	/// <summary>
	/// Sends the two slot card IDs, then the chosen skin ID, before destroying the screen's root
	/// object.
	/// </summary>
	void DestroyThis(GameObject go){
		//save data
		ISFSObject sendData = new SFSObject();
		sendData.PutUtfString("1", "580");
		sendData.PutInt("581", ChoosenCard[0]);
		sendData.PutInt("582", ChoosenCard[1]);
		SmartFoxManager.instance.smartFox.Send(new Sfs2X.Requests.ExtensionRequest("1", sendData));
		//kirim skin
		sendData = new SFSObject();
		sendData.PutUtfString("1", "606");
		sendData.PutInt("607", chooseSkin);
		SmartFoxManager.instance.smartFox.Send (new Sfs2X.Requests.ExtensionRequest("1", sendData));
		Destroy(parentDestroy);
		Resources.UnloadUnusedAssets();
	}
	IEnumerator EnableBoxCollider(BoxCollider box){
		yield return new WaitForSeconds(1);
		box.enabled = true;
	}
	/// <summary>
	/// Clears the main menu's pop-up flag and the static instance, so other code does not reach
	/// this destroyed screen.
	/// </summary>
	void OnDestroy(){
		if(mainMenu.instance != null){
			mainMenu.instance.lagiPopUpScene = false;
		}
		instance = null;
	}
	//**********************************************************
	public void ShowInfoCard(int typeMonkeyCard, Vector3 pos){
		panelInfoCard.transform.position = new Vector3(pos.x, pos.y, panelInfoCard.transform.position.z);
		float posY = panelInfoCard.transform.localPosition.y + 160;
		if(panelInfoCard.transform.localPosition.x > -160 && panelInfoCard.transform.localPosition.x < 160){
			panelInfoCard.transform.localPosition = new Vector3(panelInfoCard.transform.localPosition.x, posY, panelInfoCard.transform.localPosition.z);
		}else{
			if(panelInfoCard.transform.localPosition.x <= -160){
				panelInfoCard.transform.localPosition = new Vector3(-160, posY, panelInfoCard.transform.localPosition.z);
			}else if(panelInfoCard.transform.localPosition.x >= 160){
				panelInfoCard.transform.localPosition = new Vector3(160, posY, panelInfoCard.transform.localPosition.z);
			}
		}
		txInfoCard.text = facebookHelper.instance.returnStringMonkeyCard(typeMonkeyCard);
		int textHeight = (int)fontCount.CalculatePrintedSize(txInfoCard.processedText, true, UIFont.SymbolStyle.None).y;
		int posHeight = 25;
		// The box height is 8 plus the printed text height times 25; for example, a height of 3
		// gives 83.
		goBoxInfoCard.transform.localScale = new Vector3(goBoxInfoCard.transform.localScale.x, 8+textHeight*posHeight, goBoxInfoCard.transform.localScale.z );
		// Fades in only when the panel is not already showing, so repeated calls just update text
		// and position.
		if(!alreadyShowInfo){
			panelInfoCard.from = 0;
			panelInfoCard.to = 1;
			panelInfoCard.Play(true);
		}
		alreadyShowInfo = true;
	}
	public void HideInfoCard(){
		if(alreadyShowInfo){
			panelInfoCard.duration = 1;
			panelInfoCard.from = 1;
			panelInfoCard.to = 0;
			panelInfoCard.Play(true);
			alreadyShowInfo = false;
		}
	}
}
