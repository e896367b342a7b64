/*
 * Runs a single-slot card picker. Start builds a horizontal scroll of every owned card with a
 * count above zero, sorted by ID, and places the card saved in userData "slotCard1" into the slot.
 * Picking a card, by a click on a scroll item or a drop onto the slot, builds its image in the
 * slot and recounts the scroll, so the shown count drops by one and a last copy disappears;
 * clicking the slot image empties it again. Confirm passes the chosen ID to DuetCreateRoomUI,
 * clearing its second slot when the choice clashes with the saved "slotCard2", and both Confirm
 * and Cancel close the popup. The static instance lets scroll items call back in and show or hide
 * the long-press info panel.
 */
using UnityEngine;
using System.Collections.Generic;

public class cardSelectSingle : MonoBehaviour {
	/// <summary>
	/// Set in Awake and cleared in OnDestroy; cardSelect_scrollItem null-checks it to tell whether
	/// this picker is open.
	/// </summary>
	public static cardSelectSingle instance;
	public GameObject btCancel;
	public BoxCollider btConfirm;
	public GameObject parentDestroy;
	/// <summary>
	/// Reused as a scratch value, holding the parsed card key in AddScrollItem and a list count
	/// elsewhere, so it carries no lasting state.
	/// </summary>
	int totalCard;
	public UIGrid gridParent;
	public GameObject prefabMonkeyCard;
	public GameObject prefabScrollItem;
	public BoxCollider cardEmpty;
	/// <summary>
	/// The image currently in the slot, or null before the first pick; AddToSlotCard uses null to
	/// choose between creating the image and replacing it.
	/// </summary>
	GameObject goCardAtSlot;
	/// <summary>
	/// ID of the card in the slot, 0 when the slot is empty; Confirm treats any value above 0 as a
	/// choice.
	/// </summary>
	int idCardSelected = 0;
	
	//untuk info card
	public TweenAlpha panelInfoCard;
	public UILabel txInfoCard;
	public GameObject goBoxInfoCard;
	public UIFont fontCount;
	/// <summary>
	/// True while the info panel is faded in, so repeated ShowInfoCard calls only move and retitle
	/// it, and HideInfoCard fades out only once.
	/// </summary>
	bool alreadyShowInfo;
	/// <summary>
	/// These three lists stay index-aligned: item i shows monkeyCardID[i] with count
	/// monkeyCardAmount[i], and RemoveThisItemScroll relies on that.
	/// </summary>
	List<cardSelect_scrollItem> goScrollItem = new List<cardSelect_scrollItem>();
	List<int> monkeyCardID = new List<int>();
	List<int> monkeyCardAmount = new List<int>();
	void Awake(){
		instance = this;
	}
	// Use this for initialization
	void Start () {
		UIEventListener.Get(btCancel).onClick += DestroyThis;
		UIEventListener.Get(btConfirm.gameObject).onClick += ClickConfirmCard;

		AddScrollItem();

		// A saved ID above 0 is placed as if it had been picked, which also lowers that card's
		// shown count.
		if(LocalData1ToSky.instance.userData["slotCard1"]>0)
			AddToSlotCard((int)LocalData1ToSky.instance.userData["slotCard1"],true);
	}

	#region CARD
	void AddScrollItem(){
		monkeyCardID.Clear();
		monkeyCardAmount.Clear();
		// Keys are card IDs stored as strings; a key that fails to parse is added as ID 0.
		foreach(var itemOwnCard in LocalData1ToSky.instance.monkeyCard){
			if(itemOwnCard.Value>0){//sumcard
			   int.TryParse(itemOwnCard.Key,out totalCard);

				monkeyCardID.Add(totalCard);
				monkeyCardAmount.Add(itemOwnCard.Value);
			}
		}

		//urutkan dr kecil ke besar
		UrutkanDariKecilKeBesar();

		totalCard = monkeyCardID.Count;
		for(int i=0;i<totalCard;i++){
			goScrollItem.Add(NGUITools.AddChild(gridParent.gameObject,prefabScrollItem).GetComponent<cardSelect_scrollItem>());
			goScrollItem[i].name = "card_"+i;
			// Each item sits at i times cellWidth along x, so the row starts at the grid origin.
			goScrollItem[i].transform.localPosition = new Vector3(i * gridParent.cellWidth,0,0);

			goScrollItem[i].ApplyValue(monkeyCardID[i],monkeyCardAmount[i] );
		}
	}

	/// <summary>
	/// Exchange sort that compares each position with every later one and swaps when the later ID
	/// is larger. IDs end up largest first, and amounts are swapped alongside so each pair stays
	/// together; for example, IDs 3, 7, 5 become 7, 5, 3.
	/// </summary>
	void UrutkanDariKecilKeBesar(){
		totalCard = monkeyCardID.Count;
		int tempData = 0, tempData2 = 0, nextData=0;

		for(int i=0; i<totalCard; i++){
			nextData = i+1;
			if(nextData < totalCard){
				for(int j=nextData; j<totalCard; j++){
					if(monkeyCardID[i] < monkeyCardID[j]){
						tempData = monkeyCardID[i];
						tempData2 = monkeyCardAmount[i];

						monkeyCardID[i] = monkeyCardID[j];
						monkeyCardAmount[i] = monkeyCardAmount[j];

						monkeyCardID[j] = tempData;
						monkeyCardAmount[j] = tempData2;
					}
				}
			}
		}
	}

	/// <summary>
	/// Click handler on the slot image. It empties the slot and sets the selection to 0, so
	/// RemoveThisItemScroll restores every item to its full count.
	/// </summary>
	void RemoveCardFromSlot(GameObject go){
		Destroy(goCardAtSlot);
		idCardSelected = 0 ;
		Resources.UnloadUnusedAssets();
		goCardAtSlot.name = "cardSlot_0";
		goCardAtSlot.transform.localPosition = new Vector3(cardEmpty.transform.localPosition.x,cardEmpty.transform.localPosition.y,-3);

		RemoveThisItemScroll();
	}

	/// <summary>
	/// Builds the card image when the slot is empty; otherwise it hands off to
	/// UpdateCardSlotMonkeyCard to replace the image. Card IDs are 1-based, so ID n uses
	/// collections[n-1].
	/// </summary>
	public void AddToSlotCard(int typeMonkeyCard,bool fromStart){
		if(goCardAtSlot == null){
			GameObject cardPrefab = prefabMonkeyCard.GetComponent<CardCollections>().collections[typeMonkeyCard-1];
			goCardAtSlot = NGUITools.AddChild(gameObject,cardPrefab);
			goCardAtSlot.name = "cardSlot_0";
			// The image is placed over the empty-slot marker at z -2 and scaled to 0.8. It gets a
			// 210 by 325 collider and a DragDropContainer, so a scroll item dropped on it finds it
			// in Drop and matches it by the cardSlot_ name.
			goCardAtSlot.transform.localPosition = new Vector3(cardEmpty.transform.localPosition.x, cardEmpty.transform.localPosition.y, -2);
			goCardAtSlot.transform.localScale = new Vector3(0.8f,0.8f,1);
			goCardAtSlot.AddComponent<BoxCollider>().size = new Vector3(210,325,0);
			goCardAtSlot.AddComponent<DragDropContainer>();
			
			idCardSelected =typeMonkeyCard;

			UIEventListener.Get(goCardAtSlot).onClick += RemoveCardFromSlot;

			// These IDs also record CHOOSE_JOKER_CARD and load the PopUpJokerSaid scene
			// additively, but only while SHOW_POP_UP_JOKER is false. The flag is set first, so
			// later picks do not load the scene again.
			if(typeMonkeyCard == 12 || typeMonkeyCard == 24 || typeMonkeyCard == 34 || typeMonkeyCard == 44 || typeMonkeyCard == 54){
				GlobalDefine.Instance.CHOOSE_JOKER_CARD = typeMonkeyCard;
				if(!GlobalDefine.Instance.SHOW_POP_UP_JOKER){
					GlobalDefine.Instance.SHOW_POP_UP_JOKER = true;
					Application.LoadLevelAdditive("PopUpJokerSaid");
				}
			}
			
			RemoveThisItemScroll();
		}else{
			UpdateCardSlotMonkeyCard(typeMonkeyCard,"cardSlot_0");
		}
	}

	/// <summary>
	/// Destroys the current slot image and builds one for the new ID with the same placement,
	/// collider and handlers as AddToSlotCard; the new image is always named cardSlot_0.
	/// </summary>
	public void UpdateCardSlotMonkeyCard(int typeMonkeyCard, string strCardSlot){
		Destroy(goCardAtSlot.gameObject);

		idCardSelected =typeMonkeyCard;

		GameObject cardPrefab = prefabMonkeyCard.GetComponent<CardCollections>().collections[typeMonkeyCard-1];
		goCardAtSlot = NGUITools.AddChild(gameObject,cardPrefab);
		goCardAtSlot.name = "cardSlot_0";
		goCardAtSlot.transform.localPosition = new Vector3(cardEmpty.transform.localPosition.x, cardEmpty.transform.localPosition.y, -2);
		goCardAtSlot.transform.localScale = new Vector3(0.8f,0.8f,1);
		goCardAtSlot.AddComponent<BoxCollider>().size = new Vector3(210,325,0);
		goCardAtSlot.AddComponent<DragDropContainer>();
		UIEventListener.Get(goCardAtSlot).onClick += RemoveCardFromSlot;

		if(typeMonkeyCard == 12 || typeMonkeyCard == 24 || typeMonkeyCard == 34 || typeMonkeyCard == 44 || typeMonkeyCard == 54){
			GlobalDefine.Instance.CHOOSE_JOKER_CARD = typeMonkeyCard;
			if(!GlobalDefine.Instance.SHOW_POP_UP_JOKER){
				GlobalDefine.Instance.SHOW_POP_UP_JOKER = true;
				Application.LoadLevelAdditive("PopUpJokerSaid");
			}
		}
		
		RemoveThisItemScroll();
	}
	/// <summary>
	/// Recomputes every item's visible count from the full amounts, so it can run after any change
	/// of selection. The selected ID shows its amount minus one, or is hidden when that leaves
	/// none; every other item shows its full amount or is shown again. Items with an amount of 2 or
	/// more are never hidden, so their branch only rewrites the label. For example, selecting ID 7
	/// owned 3 times sets its label to 2.
	/// </summary>
	void RemoveThisItemScroll(){
		int totalCard = goScrollItem.Count;

		bool sameIdx = false;
		for(int i=0;i<totalCard;i++){
			sameIdx = false;
			if(monkeyCardID[i]==idCardSelected)
				sameIdx = true;

			if(sameIdx){
				if(monkeyCardAmount[i]>=2){
					goScrollItem[i].txSum.text =  (monkeyCardAmount[i]-1).ToString();
				}else{
					goScrollItem[i].gameObject.SetActive(false);
				}
			}else{
				if(monkeyCardAmount[i]>=2)
					goScrollItem[i].txSum.text =  monkeyCardAmount[i].ToString();
				else
					goScrollItem[i].gameObject.SetActive(true);
			}
		}

		RearrangeScrollItem();
	}
	
	/// <summary>
	/// Packs the active items into consecutive cells. With three items and the middle one hidden,
	/// the third moves from 2 to 1 times cellWidth.
	/// </summary>
	void RearrangeScrollItem(){
		totalCard = goScrollItem.Count;
		
		int sortedIdx =0;
		for(int i=0;i<totalCard;i++){
			if(goScrollItem[i].gameObject.activeSelf){
				goScrollItem[i].transform.localPosition = new Vector3(sortedIdx * gridParent.cellWidth,0,0);
				sortedIdx++;
			}
		}
	}

	bool BoleAddToCardSlot(int typeMonkeyCard,int SlotKe){
		
		return true;
	}
	#endregion
	
	/// <summary>
	/// Does nothing unless DuetCreateRoomUI is open. A chosen card goes to the first slot, and when
	/// CheckConflictCard finds a clash with the saved second slot, OnChooseCardSecond is called
	/// with a second value of 0. With no choice, both slots are given 0.
	/// </summary>
	void ClickConfirmCard(GameObject go){
		if(DuetCreateRoomUI.instance==null)return;

		if(idCardSelected>0){
			DuetCreateRoomUI.instance.OnChooseCard(idCardSelected);
			
			bool diwe = CheckConflictCard(idCardSelected);
			if(diwe){
				//yang slot kedua diganti jadi 0
				DuetCreateRoomUI.instance.OnChooseCardSecond(idCardSelected,0);
			}
		}else{
			//yang slot pertama diganti jadi 0
			DuetCreateRoomUI.instance.OnChooseCard(0);
			//yang slot kedua diganti jadi 0
			DuetCreateRoomUI.instance.OnChooseCardSecond(0,0);
		}

		if(RoomCreatorUI.instance!=null)
			RoomCreatorUI.instance.DoneChooseCard();

		if(DuetCreateRoomUI.instance!=null)
			DuetCreateRoomUI.instance.DoneChooseCard();

		// Closes the popup the same way Cancel does; DestroyThis does not read its argument.
		DestroyThis(btCancel);
	}

	/// <summary>
	/// Reports a clash when slot 2 holds the same ID or an ID from the same group in the comment
	/// below; a slot-2 value of 0 or less never clashes. For example, 24 against 54 clashes and 24
	/// against 30 does not. IDs outside every group clash only with themselves.
	/// </summary>
	bool CheckConflictCard(int typeMonkeyCard){
		bool isConflictingCard = false;
		int idSlot2 = (int)LocalData1ToSky.instance.userData["slotCard2"];

		/* KARTU2 YG GAK BLOEH 2X:
		 * my12_Joker		= typeMonkeyCard == 12 || typeMonkeyCard == 24 || typeMonkeyCard == 34 || typeMonkeyCard == 44 || typeMonkeyCard == 54
		 * my30_Nekotuih		= typeMonkeyCard == 30 || typeMonkeyCard == 40 || typeMonkeyCard == 50
		 * my10_weareLucky		= typeMonkeyCard == 10 || typeMonkeyCard == 22 || typeMonkeyCard == 32 || typeMonkeyCard == 42 || typeMonkeyCard == 52 || typeMonkeyCard == 58
		 * my11_unboxMe			= typeMonkeyCard == 11 || typeMonkeyCard == 23 || typeMonkeyCard == 33 || typeMonkeyCard == 43 || typeMonkeyCard == 53 || typeMonkeyCard == 59
		 * my48_mintaBantuan	= typeMonkeyCard == 48 || typeMonkeyCard == 56
		 * my47_dateEveryWeek	= typeMonkeyCard == 47 || typeMonkeyCard == 55
		 * my9_projectPanda		= typeMonkeyCard == 9 || typeMonkeyCard == 21 || typeMonkeyCard == 31 || typeMonkeyCard == 41 || typeMonkeyCard == 51 || typeMonkeyCard == 57
		 */

		if(idSlot2 > 0){
			if(typeMonkeyCard == idSlot2){
				isConflictingCard = true;
			}else if(typeMonkeyCard == 12 || typeMonkeyCard == 24 || typeMonkeyCard == 34 || typeMonkeyCard == 44 || typeMonkeyCard == 54){
				if(idSlot2 == 12 || idSlot2 == 24 || idSlot2 == 34 || idSlot2 == 44 || idSlot2 == 54){
					isConflictingCard = true;
				}
			}else if(typeMonkeyCard == 30 || typeMonkeyCard == 40 || typeMonkeyCard == 50){
				if(idSlot2 == 30 || idSlot2 == 40 || idSlot2 == 50){
					isConflictingCard = true;
				}
			}else if(typeMonkeyCard == 10 || typeMonkeyCard == 22 || typeMonkeyCard == 32 || typeMonkeyCard == 42 || typeMonkeyCard == 52 
					|| typeMonkeyCard == 58){
				if(idSlot2 == 10 || idSlot2 == 22 || idSlot2 == 32 || idSlot2 == 42 || idSlot2 == 52 || idSlot2 == 58){
					isConflictingCard = true;
				}
			}else if(typeMonkeyCard == 11 || typeMonkeyCard == 23 || typeMonkeyCard == 33 || typeMonkeyCard == 43 || typeMonkeyCard == 53 
					|| typeMonkeyCard == 59){
				if(idSlot2 == 11 || idSlot2 == 23 || idSlot2 == 33 || idSlot2 == 43 || idSlot2 == 53 || idSlot2 == 59){
					isConflictingCard = true;
				}
			}else if(typeMonkeyCard == 48 || typeMonkeyCard == 56){
				if(idSlot2 == 48 || idSlot2 == 56){
					isConflictingCard = true;
				}
			}else if(typeMonkeyCard == 47 || typeMonkeyCard == 55){
				if(idSlot2 == 47 || idSlot2 == 55){
					isConflictingCard = true;
				}
			}else if(typeMonkeyCard == 9 || typeMonkeyCard == 21 || typeMonkeyCard == 31 || typeMonkeyCard == 41 || typeMonkeyCard == 51 
					|| typeMonkeyCard == 57){
				if(idSlot2 == 9 || idSlot2 == 21 || idSlot2 == 31 || idSlot2 == 41 || idSlot2 == 51 || idSlot2 == 57){
					isConflictingCard = true;
				}
			}
		}
		return isConflictingCard;
	}

	/// <summary>
	/// Tells whichever room screen is open that picking is done, then destroys the popup root and
	/// unloads assets that are no longer referenced.
	/// </summary>
	void DestroyThis(GameObject go){
		if(RoomCreatorUI.instance!=null)
			RoomCreatorUI.instance.DoneChooseCard();

		if(DuetCreateRoomUI.instance!=null)
			DuetCreateRoomUI.instance.DoneChooseCard();

		Destroy(parentDestroy);
		Resources.UnloadUnusedAssets();
	}

	//dragdrop process
	//tampilkan info
	public void ShowInfoCard(int typeMonkeyCard, Vector3 pos){
		// Moves the panel to the pressed item's world position, then clamps its local x to
		// -160..160 and sets local y to 0; for example, a local x of 200 becomes 160.
		panelInfoCard.transform.position = new Vector3(pos.x, pos.y, (panelInfoCard.transform.position.z));

		if(panelInfoCard.transform.localPosition.x > -160 && panelInfoCard.transform.localPosition.x < 160)
			panelInfoCard.transform.localPosition = new Vector3(panelInfoCard.transform.localPosition.x, 0, panelInfoCard.transform.localPosition.z);
		else if(panelInfoCard.transform.localPosition.x <= -160)
			panelInfoCard.transform.localPosition = new Vector3(-160, 0, panelInfoCard.transform.localPosition.z);
		else if(panelInfoCard.transform.localPosition.x >= 160)
			panelInfoCard.transform.localPosition = new Vector3(160, 0, panelInfoCard.transform.localPosition.z);

		txInfoCard.text = facebookHelper.instance.returnStringMonkeyCard(typeMonkeyCard);

		// The box height is 8 plus 25 per unit of the text's printed height in fontCount, so a
		// printed height of 3 gives 83.
		int sumSize = (int)fontCount.CalculatePrintedSize(txInfoCard.processedText,true,UIFont.SymbolStyle.None).y;
		int jump = 25;
		goBoxInfoCard.transform.localScale = new Vector3(goBoxInfoCard.transform.localScale.x, 8 + (sumSize * jump), goBoxInfoCard.transform.localScale.z);
		
		if(!alreadyShowInfo){
			panelInfoCard.from = 0;
			panelInfoCard.to = 1;
			panelInfoCard.Play(true);
		}
		alreadyShowInfo = true;

	}
	//besembunyi
	public void HideInfoCard(){
		if(alreadyShowInfo){
			// The fade-out duration is set to 1 here on each call, while the fade-in uses whatever
			// duration the tween already has.
			panelInfoCard.duration = 1;
			panelInfoCard.from = 1;
			panelInfoCard.to = 0;
			panelInfoCard.Play(true);
			alreadyShowInfo = false;
		}
	}
	void OnDestroy(){
		instance = null;
	}




}
