/*
 * Runs a card-combining screen. It builds a horizontal scroll of owned cards from the local
 * inventory and lets the player drop up to five cards of one grade into slots. It shows a success
 * chance and a price, sends the chosen card types to the SmartFox server, then plays a staged
 * result animation. That animation is a state machine in Update keyed by stateAnim: most numbered
 * states run once and move to an unhandled "waiting" value, and tween callbacks, the OK button or
 * the server flag move it to the next state. The slot lists goCardSlot, spriteBGCardSlot,
 * spriteMonkeyCardSlot, typeCardSlot and refIdxItemScroll share one index per slot and must always
 * grow and shrink together.
 */
using UnityEngine;
using System.Collections.Generic;
using Sfs2X.Entities.Data;
using Sfs2X.Requests;

public class cardCombiner : MonoBehaviour
{
	/// <summary>
	/// Set in Awake and cleared in OnDestroy, so it gives other code the live screen and is null
	/// once the screen is gone.
	/// </summary>
	public static cardCombiner instance;

    public GameObject btClose;
	/// <summary>
	/// Resources folder prefix for loading the scroll item prefab.
	/// </summary>
	private string pathResources = "inventoryScene/";

	public GameObject parentDestroy;
	/// <summary>
	/// Reused as a scratch loop count and as the TryParse target in several methods, so its value
	/// means nothing between calls.
	/// </summary>
	private int totalCard;
	/// <summary>
	/// Scroll item i is named "card_i", and that name is parsed back into this index elsewhere, so
	/// items are hidden rather than removed while slots refer to them.
	/// </summary>
	private List<cardCombiner_scrollItem>goScrollItem = new List<cardCombiner_scrollItem>();
	/// <summary>
	/// Parallel to monkeyCardAmount: both lists are sorted and filled together, one entry per owned
	/// card type.
	/// </summary>
	private List<int>monkeyCardID = new List<int>();
	private List<int>monkeyCardAmount = new List<int>();
	public UIGrid gridParent;

	#region Tween scale Main
	public TweenAlpha parentMainAlphaTween;
	public TweenScale parentMainScaleTween;
	#endregion

	#region Tween Scale Result
	public TweenAlpha parentResultAlphaTween;
	public TweenScale parentResultScaleTween;
	public TweenScale btOkScaleTween;
	public TweenScale btShareScaleTween;
	public TweenScale glowResultScaleTween;
	#endregion

	#region Combiner Monkey Card
	/// <summary>
	/// Slot k's card is a child of parentSlotCard[k]. Element 2 is the point the slots gather
	/// toward in state 10.
	/// </summary>
	public GameObject[] parentSlotCard = new GameObject[5];
	private TweenPosition[] tweenPosParent = new TweenPosition[5];
	/// <summary>
	/// Indexed by grade minus one; filled in Start.
	/// </summary>
	private int[] costCombineMonkey = new int[5];
	/// <summary>
	/// Grade of the first card placed. It is 0 while the slots are empty, and every later card must
	/// match it.
	/// </summary>
	private int gradeMonkeyCard;
	public GameObject iconCost;
	public UILabel txPrice;
    public UILabel txKetStarCard;
	public UILabel txCountCard;
	public GameObject icoStar;
	/// <summary>
	/// Slot card objects. Entries line up with the two sprite lists, typeCardSlot and
	/// refIdxItemScroll.
	/// </summary>
	private List<GameObject> goCardSlot = new List<GameObject>();
	private List<UISprite> spriteBGCardSlot = new List<UISprite>();
	private List<UISprite> spriteMonkeyCardSlot = new List<UISprite>();
	private List<int> typeCardSlot = new List<int>();
	/// <summary>
	/// For each slot, the index of the scroll item it came from, used to send the card back to the
	/// scroll.
	/// </summary>
	private List<int> refIdxItemScroll = new List<int>();
	public BoxCollider btCombine;
	public BoxCollider btReset;
	public UILabel txBarValue;
	public UISlider sliderBar;
	/// <summary>
	/// Success chance as a percentage from 0 to 100.
	/// </summary>
	private float valueBar;
	#endregion

	#region Show Result
	public GameObject prefabCardsBig;
	public GameObject prefabCardsSmall;
	public GameObject parentMain;
	public GameObject goInstantiateMain;
	public BoxCollider btOkResult;
	public BoxCollider btShareResult;
	public UILabel txResult;
	public GameObject goFailedResult;
	private GameObject cardResult;
	public GameObject parentResult;
	public GameObject goInstantiateResult;
	/// <summary>
	/// Update state. 0 is idle; values Update does not handle (15, 25, 35, ...) wait for a callback
	/// to set the next state.
	/// </summary>
	private int stateAnim;
	/// <summary>
	/// Cleared when state 10 starts, so state 30 waits for the reply to the current request.
	/// </summary>
	private bool receivedResponFromServer;
	#endregion

	#region Show Hover Combine  Card
	public TweenAlpha panelInfoCard;
	public UILabel txInfoCard;
	public GameObject goBoxInfoCard;
	public UIFont fontCount;
	/// <summary>
	/// Stops ShowInfoCard from replaying the fade-in while the panel is already showing.
	/// </summary>
	private bool alreadyShowInfo;
	#endregion

	void Awake()
	{
		// Assigned in Awake so the reference exists before any Start method runs.
		instance = this;
	}

	// Use this for initialization
	void Start () 
	{
		// Wires the button clicks. Start runs once, so each handler is added once.
		UIEventListener.Get(btClose).onClick += DestroyThis;
		UIEventListener.Get(btCombine.gameObject).onClick += CombineThisMonkeyCard;
		UIEventListener.Get(btReset.gameObject).onClick += ResetMonkeyCard;
		UIEventListener.Get(btOkResult.gameObject).onClick += ClickOKResult;
		UIEventListener.Get(btShareResult.gameObject).onClick += ClickShareResult;
	
		#region Cost Combine Monkey Card
		// Combine price per grade, read as costCombineMonkey[grade - 1]: grade 1 costs 3100 and
		// grade 5 costs 7500.
		costCombineMonkey[0] = 3100;
		costCombineMonkey[1] = 4200;
		costCombineMonkey[2] = 5300;
		costCombineMonkey[3] = 6400;
		costCombineMonkey[4] = 7500;
		#endregion

		// Only card IDs below 55 with a positive count go into the scroll.
		foreach(KeyValuePair<string, int> item in LocalData1ToSky.instance.monkeyCard)
		{
			int.TryParse (item.Key, out totalCard);
			if(totalCard < 55 && item.Value > 0)
			{
				monkeyCardID.Add(totalCard);
				monkeyCardAmount.Add(item.Value);
			}
			
		}
		// Sorts before instantiating, so the grid shows the highest IDs first.
		UrutkanDariKecilKeBesar();
		totalCard = monkeyCardID.Count;
		for (int i =0; i < totalCard; i++)
		{
			// Each item is named "card_i" and placed at i * cellWidth, so item 3 sits three cells
			// from the grid origin.
			goScrollItem.Add (Instantiate (Resources.Load (pathResources + "cardAtCardCombinerScroll", typeof (cardCombiner_scrollItem))) as cardCombiner_scrollItem);
			goScrollItem[i].name = "card_" + i;
			goScrollItem[i].transform.parent = gridParent.transform;
			goScrollItem[i].transform.localScale  = new Vector3 (1,1,1);
			goScrollItem[i].transform.localPosition  = new Vector3 (i*gridParent.cellWidth,0,0);
			goScrollItem[i].ApplyValue(monkeyCardID[i], monkeyCardAmount[i]);
		}

		// With no slots filled, this clears the price and count labels and sets the chance bar.
		CheckEmptyCardSlot();

		// During the first login, opening this screen advances the tutorial one step.
		if (GlobalDefine.Instance.FIRST_LOGIN)
        {
            GlobalDefine.Instance.CURRENT_TUTORIAL += 1;
			tutorialScene.instance.ArrangeTutorialScene ();
        }
	}

	void Update()
	{
		switch (stateAnim)
		{
			#region Collect All Card To One Position
			// Started by SendCombineMonkeyCardToServer. A fresh TweenPosition moves every slot
			// parent to slot 2's position over 0.3s.
			case 10:
			receivedResponFromServer = false;
			#region Set to Specific Parent
			for (int i = 0; i < parentSlotCard.Length; i++)
			{
				tweenPosParent[i] = parentSlotCard[i].AddComponent<TweenPosition> ();
				tweenPosParent[i].style = UITweener.Style.Once;
				tweenPosParent[i].from = parentSlotCard[i].transform.localPosition;
				tweenPosParent[i].to = parentSlotCard[2].transform.localPosition;
				tweenPosParent[i].duration = 0.3f;
				tweenPosParent[i].Play(true);
				// Only the first tween gets the callback. All five tweens share the same 0.3s
				// duration, so they end together.
				if (i <= 0)
					tweenPosParent[i].onFinished += FinishCollectAllCard;
			}
			#endregion

			#region Colliders False
			// Input stays off for the whole animation and is turned back on only in state 90.
			btCombine.enabled = false;
			btReset.enabled = false;
			totalCard = goScrollItem.Count;
			for (int i =0; i < totalCard; i++)
			{
				goScrollItem[i].collider.enabled = false;
			}
			#endregion

			// No case handles 15, so Update idles until FinishCollectAllCard sets 20.
			stateAnim = 15;
			break;
			#endregion

			#region Main => Scale From 0 to 1
			// Snaps the gathered slots to (0,5,0), scales the main panel from 1 to 0.3, then fades
			// it out after a 0.3s delay. BringOutAnimationMain then moves to 30.
			case 20:
			for (int i = 0; i < parentSlotCard.Length; i++)
			{
				Destroy(tweenPosParent[i]);
				parentSlotCard[i].transform.localPosition = new Vector3 (0,5,0);
			}
			
			// The tween components destroyed just above are released along with other unused
			// assets.
			Resources.UnloadUnusedAssets ();

			#region Scale 1 to 0.3
			parentMainScaleTween.enabled = true;
            parentMainScaleTween.from = new Vector3(1, 1, 1);
            parentMainScaleTween.to = new Vector3(0.3f, 0.3f, 1);
            parentMainScaleTween.duration = 0.3f;
            parentMainScaleTween.Play(true);
			#endregion

			#region Alpha 1 To 0
			parentMainAlphaTween.enabled = true;
            parentMainAlphaTween.from = 1;
            parentMainAlphaTween.to = 0;
            parentMainAlphaTween.delay = 0.3f;
            parentMainAlphaTween.duration = 0.3f;
            parentMainAlphaTween.onFinished += BringOutAnimationMain;
            parentMainAlphaTween.Play(true);
			#endregion
			stateAnim = 25;
			break;
			#endregion

			// Polls every frame until ReceiveResultFromServer sets the flag. GotTypeMonkeyCard[0]
			// then holds the result, and 0 or less means the combine failed.
			case 30:
			if (receivedResponFromServer)
			{
				#region Colliders
				btOkResult.enabled = true;
				btShareResult.enabled = true;
				#endregion

				#region Parent Deactive
				// The panels are swapped by moving the main panel off to x 5000 rather than
				// deactivating it, so its objects and tweens stay live.
				parentMain.transform.localPosition = new Vector3 (5000,0,-1);
				parentResult.transform.localPosition = new Vector3 (0,0,-1);
				#endregion
				#region Reset Flag
				// Resets the starting scales so the result panel, buttons and glow grow in from
				// nothing.
				parentResultScaleTween.transform.localScale = new Vector3 (0.3f, 0.3f, 1);
                btOkResult.transform.localScale = new Vector3(0, 0, 0);
                btShareResult.transform.localScale = new Vector3(0, 0, 0);
				glowResultScaleTween.gameObject.transform.localScale = new Vector3 (0,0,0);
				#endregion

				#region Comeback
				#region Alpha 0 to 1
				// Timing of the result panel: alpha 0→1 over 0–0.3s, then scale 0.3→1 over
				// 0.3–0.6s.
				parentResultAlphaTween.enabled = true;
				parentResultAlphaTween.from = 0;
				parentResultAlphaTween.to = 1;
				parentResultAlphaTween.duration = 0.3f;
				parentResultAlphaTween.Play (true);
				#endregion

				#region Scale 0.3 to 1
				parentResultScaleTween.enabled = true;
				parentResultScaleTween.from = new Vector3 (0.3f, 0.3f, 1);
				parentResultScaleTween.to = new Vector3 (1, 1, 1);
				parentResultScaleTween.delay = 0.3f;
				parentResultScaleTween.duration = 0.3f;
				parentResultScaleTween.onFinished += BringInAnimationResult;
				parentResultScaleTween.Play (true);
				#endregion
				#endregion
				// Failure path: only the OK button appears, at x 180, scaling in after 0.6s.
				if (LocalData1ToSky.instance.GotTypeMonkeyCard[0] <= 0)
				{
					goFailedResult.SetActive(true);
					txResult.text = "COMBINATION FAILED";
					glowResultScaleTween.gameObject.SetActive(false);
					btOkResult.gameObject.SetActive (true);
					btOkResult.transform.localPosition = new Vector3(180,btOkResult.transform.localPosition.y,btOkResult.transform.localPosition.z);
					#region BTOK
					btOkScaleTween.style = UITweener.Style.Once;
					btOkScaleTween.from = new Vector3 (0,0,0);
					btOkScaleTween.to = new Vector3 (0.8f,0.8f,0.8f);
					btOkScaleTween.delay = 0.6f;
					btOkScaleTween.duration = 0.3f;
					btOkScaleTween.Play (true);
					#endregion
				}else
				{
					btOkResult.gameObject.SetActive (true);
					btShareResult.gameObject.SetActive (true);

					goFailedResult.SetActive(false);
					#region Load Prefab
					// Prefab index is the card type minus one, so type 1 uses collections[0].
					GameObject cardPrefabs = (GameObject)prefabCardsSmall.GetComponent<CardCollections> ().collections[LocalData1ToSky.instance.GotTypeMonkeyCard[0]-1];
					#endregion

					#region Instantiate Prefabs
					cardResult = NGUITools.AddChild (goInstantiateResult, cardPrefabs);
					cardResult.transform.localPosition = new Vector3 (0,185,-0.95f);
					cardResult.transform.localScale = new Vector3 (0,0,0);
					#endregion

					#region Scale In
					// The card scales in at 0.6–0.9s, after the panel has finished, and the OK
					// button follows at 0.9–1.2s.
					TweenScale TS = cardResult.AddComponent<TweenScale> ();
                    TS.style = UITweener.Style.Once;
                    TS.from = new Vector3(0, 0, 0);
                    TS.to = new Vector3(1, 1, 1);
                    TS.delay = 0.6f;
                    TS.duration = 0.3f;
                    TS.onFinished += ScaleToBringInCardResult;
                    TS.Play(true);
					#endregion

					#region Glow Active
					glowResultScaleTween.gameObject.SetActive (true);
					glowResultScaleTween.style = UITweener.Style.Once;
					glowResultScaleTween.from = new Vector3 (0,0,0);
					glowResultScaleTween.to = new Vector3 (382,411,1);
					glowResultScaleTween.delay = 0.6f;
					glowResultScaleTween.duration = 0.3f;
					glowResultScaleTween.Play (true);
					#endregion

					#region BTOK
					// In the first-login tutorial the OK button is centered, the share button is
					// not animated in, and the result is stored in cardSlot1.
					if (!GlobalDefine.Instance.FIRST_LOGIN)
					btOkResult.transform.localPosition = new Vector3(180,btOkResult.transform.localPosition.y,btOkResult.transform.localPosition.z);
					else
					{
						LocalData1ToSky.instance.cardSlot1 = LocalData1ToSky.instance.GotTypeMonkeyCard[0];
						btOkResult.transform.localPosition = new Vector3(0,btOkResult.transform.localPosition.y,btOkResult.transform.localPosition.z);
					}
					btOkScaleTween.style = UITweener.Style.Once;
					btOkScaleTween.from = new Vector3 (0,0,0);
					btOkScaleTween.to = new Vector3 (0.8f,0.8f,0.8f);
					btOkScaleTween.delay = 0.9f;
					btOkScaleTween.duration = 0.3f;
					btOkScaleTween.Play (true);
					#endregion

					#region BTShare
					if (!GlobalDefine.Instance.FIRST_LOGIN)
					{
						btShareScaleTween.transform.localPosition = new Vector3(-180,btShareScaleTween.transform.localPosition.y,btShareScaleTween.transform.localPosition.z);
						btShareScaleTween.style = UITweener.Style.Once;
						btShareScaleTween.from = new Vector3 (0,0,0);
						btShareScaleTween.to = new Vector3 (0.8f,0.8f,0.8f);
						btShareScaleTween.delay = 0.9f;
						btShareScaleTween.duration = 0.3f;
						btShareScaleTween.Play (true);
					}
					#endregion

					txResult.text = "COMBINATION SUCCESSFUL";
				}

				if (GlobalDefine.Instance.FIRST_LOGIN)
				{
					GlobalDefine.Instance.CURRENT_TUTORIAL += 1;
					tutorialScene.instance.ArrangeTutorialScene ();
				}
				// State 35 waits for ClickOKResult, which sets 40.
				stateAnim = 35;
			}
			break;

			#region Show Result
			// On failure this goes straight to 50. On success the glow is hidden and the card
			// flies down to y -240 in 0.3s, after which MoveTheCardResult sets 50.
			case 40:
			if (LocalData1ToSky.instance.GotTypeMonkeyCard[0] <= 0)
				stateAnim = 50;
			else
			{
				glowResultScaleTween.gameObject.SetActive (false);

				if (GlobalDefine.Instance.FIRST_LOGIN)
				{
					GlobalDefine.Instance.CURRENT_TUTORIAL += 1;
					tutorialScene.instance.ArrangeTutorialScene ();
				}
				
				#region Fly Card
				TweenPosition TP = cardResult.AddComponent<TweenPosition> ();
				TP.style = UITweener.Style.Once;
				TP.from = new Vector3 (cardResult.transform.localPosition.x,cardResult.transform.localPosition.y,-2);
				TP.to = new Vector3 (cardResult.transform.localPosition.x,-240,-2);
				TP.duration = 0.3f;
				TP.onFinished += MoveTheCardResult;
				TP.Play (true);
				#endregion

				#region Buttons Deactive
				btOkResult.gameObject.SetActive (false);
				btShareResult.gameObject.SetActive (false);
				#endregion
				stateAnim = 45;
			}
			break;
			#endregion

			#region Comeback On Main
			// Ends the result screen: destroys the shown card, pops the result just shown and
			// rebuilds the scroll from the updated inventory.
			case 50:
			btOkResult.enabled = false;
			btShareResult.enabled = false;
			if (cardResult != null)
			{
				#region Destroy Card
				 Destroy(cardResult);
				#endregion
				
			}
			
			#region Server LocalData1ToSky
			// The two lists are consumed together, one entry per result. Both must still hold the
			// entry that state 30 read.
			LocalData1ToSky.instance.showOnceMonkeyCard.RemoveAt (0);
			LocalData1ToSky.instance.GotTypeMonkeyCard.RemoveAt (0);
			#endregion

			RestartArrangePanelCard();

			stateAnim = 60;
			break;
			// Mirrors state 20 for the result panel: shrink, then fade. BringOutAnimationResult
			// sets 70.
			case 60:
			#region Scale 1 to 0.3
			parentResultScaleTween.enabled = true;
			parentResultScaleTween.from = new Vector3 (1, 1, 1);
			parentResultScaleTween.to = new Vector3 (0.3f, 0.3f, 1);
			parentResultScaleTween.duration = 0.3f;
			parentResultScaleTween.Play (true);
			#endregion

			#region Alpha 1 To 0
			parentResultAlphaTween.enabled = true;
			parentResultAlphaTween.from = 1;
			parentResultAlphaTween.to = 0;
			parentResultAlphaTween.delay = 0.3f;
			parentResultAlphaTween.duration = 0.3f;
			parentResultAlphaTween.onFinished += BringOutAnimationResult;
			parentResultAlphaTween.Play (true);
			#endregion
			stateAnim = 65;
			break;
			// Brings the main panel back on screen, starting at 0.3 scale: it fades in, then grows
			// to 1 after 0.3s. BringInAnimationMain sets 80.
			case 70:
			#region Parent Active
			parentMain.transform.localPosition = new Vector3 (0,0,-1);
			parentResult.transform.localPosition = new Vector3 (5000,0,-1);
			#endregion

			#region Set Scale 0.3
			parentMainScaleTween.transform.localScale = new Vector3 (0.3f, 0.3f, 1);
			#endregion

			#region Alpha 0 to 1
			parentMainAlphaTween.enabled = true;
			parentMainAlphaTween.duration = 0.3f;
			parentMainAlphaTween.from = 0;
			parentMainAlphaTween.to = 1;
			parentMainAlphaTween.Play (true);
			#endregion	

			#region Scale 0.3 to 1
			parentMainScaleTween.enabled = true;
			parentMainScaleTween.from = new Vector3 (0.3f, 0.3f, 1);
			parentMainScaleTween.to = new Vector3 (1, 1, 1);
			parentMainScaleTween.delay = 0.3f;
			parentMainScaleTween.duration = 0.3f;
			parentMainScaleTween.onFinished += BringInAnimationMain;
			parentMainScaleTween.Play (true);
			#endregion
			stateAnim = 75;
			break;
			// Fans the slot parents out from (0,5,0) to (-180 + 90i, 65 - 30i). Slot 0 lands at
			// (-180,65) and slot 4 at (180,-55).
			case 80:
			#region Set to Specific Parent
			for (int i = 0; i < parentSlotCard.Length; i++)
			{
				tweenPosParent[i] = parentSlotCard[i].AddComponent<TweenPosition> ();
				tweenPosParent[i].style = UITweener.Style.Once;
				tweenPosParent[i].from = new Vector3 (0,5,0);
				tweenPosParent[i].to = new Vector3 (-180 + i*90, 65 - i*30, 0);
				tweenPosParent[i].duration = 0.3f;
				tweenPosParent[i].Play(true);
				if (i <= 0)
					tweenPosParent[i].onFinished += BackToCurrentPosition;
			}
			#endregion
			stateAnim = 85;
			break;
			// The final step turns input back on and returns to idle.
			case 90:
			if (GlobalDefine.Instance.FIRST_LOGIN)
			{
				GlobalDefine.Instance.CURRENT_TUTORIAL += 1;
					tutorialScene.instance.ArrangeTutorialScene ();
			}

			#region Colliders True
				btCombine.enabled = true;
				btReset.enabled = true;
				totalCard = goScrollItem.Count;
				for (int i =0; i < totalCard; i++)
				{
					goScrollItem[i].collider.enabled = true;
				}
				#endregion
			stateAnim = 0;
			break;
			#endregion
		}
	}

	/// <summary>
	/// Destroys the TweenPosition components added in state 10, so state 80 and later combines add
	/// fresh ones.
	/// </summary>
	private void FinishCollectAllCard(UITweener tween)
	{
		tween.onFinished -= FinishCollectAllCard;
		for (int i = 0; i < parentSlotCard.Length; i++)
		{
			Destroy(parentSlotCard[i].GetComponent<TweenPosition>());
		}
		stateAnim = 20;
	}

	/// <summary>
	/// Unsubscribing matters because parentMainAlphaTween is reused in state 70; if it stayed
	/// subscribed, that fade-in would jump back to state 30.
	/// </summary>
	private void BringOutAnimationMain(UITweener tween)
	{
		parentMainAlphaTween.onFinished -= BringOutAnimationMain;
		parentMainAlphaTween.enabled = false;
		parentMainScaleTween.enabled = false;
		stateAnim = 30;
	}

	#region bring in animation Result
	/// <summary>
	/// Unsubscribes so the state 60 shrink of the same tween does not run this again. The state is
	/// not changed here.
	/// </summary>
	private void BringInAnimationResult(UITweener tween)
	{

		parentResultScaleTween.onFinished -= BringInAnimationResult;
		parentResultScaleTween.enabled = false;
		parentResultAlphaTween.enabled = false;

		
	}

	/// <summary>
	/// Removes the scale tween once the card has grown in. State 40 adds a separate position tween.
	/// </summary>
	private void ScaleToBringInCardResult (UITweener tween)
	{
		tween.onFinished -= ScaleToBringInCardResult;
		TweenScale TS = cardResult.GetComponent<TweenScale> ();
		Destroy(TS);
	}

	/// <summary>
	/// After the card finishes flying off, its tween is removed and state 50 tears down the result.
	/// </summary>
	private void MoveTheCardResult (UITweener tween)
	{
		tween.onFinished -= MoveTheCardResult;
		TweenPosition TP = cardResult.GetComponent<TweenPosition> ();
		Destroy(TP);
		stateAnim = 50;
	}
	#endregion

	/// <summary>
	/// Clears the result tweens after the fade-out and moves on to bringing the main panel back in
	/// state 70.
	/// </summary>
	private void BringOutAnimationResult(UITweener tween)
	{

		parentResultAlphaTween.onFinished -= BringOutAnimationResult;
		parentResultScaleTween.enabled = false;
		parentResultAlphaTween.enabled = false;

		stateAnim = 70;
	}

	#region bring In Animation Main
	/// <summary>
	/// Unsubscribes before state 20 reuses parentMainScaleTween, then starts the fan-out in state
	/// 80.
	/// </summary>
	private void BringInAnimationMain(UITweener tween)
	{

		parentMainScaleTween.onFinished -= BringInAnimationMain;
		parentMainAlphaTween.enabled = false;
		parentMainScaleTween.enabled = false;

		stateAnim = 80;
	}
	#endregion

	/// <summary>
	/// Removes the state 80 tweens so the slot parents stay at their fanned positions, then moves
	/// to state 90.
	/// </summary>
	private void BackToCurrentPosition(UITweener tween)
	{
		 tween.onFinished -= BackToCurrentPosition;
		for (int i = 0; i < parentSlotCard.Length; i++)
		{
			Destroy(parentSlotCard[i].GetComponent<TweenPosition>());
		}

		stateAnim = 90;
	}

	#region Buttons Use
	/// <summary>
	/// The OK collider is enabled only between states 30 and 50, so this click fires only while a
	/// result is shown.
	/// </summary>
	private void ClickOKResult(GameObject go)
	{
		stateAnim = 40;
	}

	/// <summary>
	/// Sharing needs a successful result, shown by a positive type, and a non-guest user.
	/// </summary>
	private void ClickShareResult (GameObject go)
	{
		if (LocalData1ToSky.instance.GotTypeMonkeyCard[0] > 0 && !LocalData1ToSky.instance.isGuest)
			facebookHelper.instance.shareMonkeyCardRequest();
	}
	#endregion

	/// <summary>
	/// State 30 reads GotTypeMonkeyCard[0] on the first frame this flag is true, so that list must
	/// already hold the result when this is called.
	/// </summary>
	public void ReceiveResultFromServer()
	{
		receivedResponFromServer = true;
	}

	/// <summary>
	/// Same teardown and rebuild as RestartArrangePanelCard, but with a fixed scroll of card IDs 1
	/// and 5, one of each. After sorting they show as 5, then 1.
	/// </summary>
	public void ArrangePanelForTutorial()
	{
		totalCard = goCardSlot.Count;
		for (int i = 0; i < totalCard; i++)
		{
			Destroy (spriteBGCardSlot[i].gameObject);
			Destroy (spriteMonkeyCardSlot[i].gameObject);
			Destroy (goCardSlot[i]);
		}

		spriteBGCardSlot.Clear ();
		spriteMonkeyCardSlot.Clear ();
		goCardSlot.Clear ();
		typeCardSlot.Clear ();
		refIdxItemScroll.Clear ();

		totalCard = goScrollItem.Count;
		for (int i = 0; i < totalCard; i++)
		{
			Destroy (goScrollItem[i].gameObject);
		}
		goScrollItem.Clear ();

		monkeyCardID.Clear ();
		monkeyCardAmount.Clear ();

		monkeyCardID.Add (1);
		monkeyCardID.Add (5);
		monkeyCardAmount.Add (1);
		monkeyCardAmount.Add (1);

		UrutkanDariKecilKeBesar();
		totalCard = monkeyCardID.Count;
		for (int i =0; i < totalCard; i++)
		{
			goScrollItem.Add (Instantiate (Resources.Load (pathResources + "cardAtCardCombinerScroll", typeof (cardCombiner_scrollItem))) as cardCombiner_scrollItem);
			goScrollItem[i].name = "card_" + i;
			goScrollItem[i].transform.parent = gridParent.transform;
			goScrollItem[i].transform.localScale  = new Vector3 (1,1,1);
			goScrollItem[i].transform.localPosition  = new Vector3 (i*gridParent.cellWidth,0,0);
			goScrollItem[i].ApplyValue(monkeyCardID[i], monkeyCardAmount[i]);
		}

		CheckEmptyCardSlot();
	}

	/// <summary>
	/// Destroys every slot card and scroll item, clears all parallel lists, then rebuilds the
	/// scroll from the current inventory. Any slot selection is lost.
	/// </summary>
	public void RestartArrangePanelCard()
	{
		totalCard = goCardSlot.Count;
		for (int i = 0; i < totalCard; i++)
		{
			Destroy (spriteBGCardSlot[i].gameObject);
			Destroy (spriteMonkeyCardSlot[i].gameObject);
			Destroy (goCardSlot[i]);
		}

		spriteBGCardSlot.Clear ();
		spriteMonkeyCardSlot.Clear ();
		goCardSlot.Clear ();
		typeCardSlot.Clear ();
		refIdxItemScroll.Clear ();

		totalCard = goScrollItem.Count;
		for (int i = 0; i < totalCard; i++)
		{
			Destroy (goScrollItem[i].gameObject);
		}
		goScrollItem.Clear ();

		monkeyCardID.Clear ();
		monkeyCardAmount.Clear ();
		foreach(KeyValuePair<string, int> item in LocalData1ToSky.instance.monkeyCard)
		{
			int.TryParse (item.Key, out totalCard);
			if(totalCard < 55 && item.Value > 0)
			{
				monkeyCardID.Add(totalCard);
				monkeyCardAmount.Add(item.Value);
			}
			
		}
		
		UrutkanDariKecilKeBesar();
		totalCard = monkeyCardID.Count;
		for (int i =0; i < totalCard; i++)
		{
			goScrollItem.Add (Instantiate (Resources.Load (pathResources + "cardAtCardCombinerScroll", typeof (cardCombiner_scrollItem))) as cardCombiner_scrollItem);
			goScrollItem[i].name = "card_" + i;
			goScrollItem[i].transform.parent = gridParent.transform;
			goScrollItem[i].transform.localScale  = new Vector3 (1,1,1);
			goScrollItem[i].transform.localPosition  = new Vector3 (i*gridParent.cellWidth,0,0);
			goScrollItem[i].ApplyValue(monkeyCardID[i], monkeyCardAmount[i]);
		}

		CheckEmptyCardSlot();
	}

	/// <summary>
	/// Sorts the card IDs in descending order and swaps the amounts alongside them. Example:
	/// [3,7,5] → i=0 swaps 3 and 7 → [7,3,5]; i=1 swaps 3 and 5 → [7,5,3].
	/// </summary>
	private void UrutkanDariKecilKeBesar()
	{
		totalCard = monkeyCardID.Count;
		int tempId = 0;
		int tempAmount = 0;
		int idxNext = 0;
		for (int i = 0; i < totalCard; i++)
		{
			idxNext = i + 1;
			if (idxNext < totalCard)
			{
				for (int j = idxNext; j < totalCard; j++)
				{
					if (monkeyCardID[i] < monkeyCardID[j])
					{
						tempId = monkeyCardID[i];
						tempAmount = monkeyCardAmount[i];
						monkeyCardID[i] = monkeyCardID[j];
						monkeyCardAmount[i] = monkeyCardAmount[j];

						monkeyCardID[j] = tempId;
						monkeyCardAmount[j] = tempAmount;
					}
				}
			}
		}
	}

	/// <summary>
	/// Hides the item instead of destroying it, so "card_N" indices and refIdxItemScroll stay
	/// valid. "card_3" gives index 3.
	/// </summary>
	public void RemoveThisItemScroll (string contentName)
	{
		string tempString = contentName.Replace ("card_", string.Empty);
		int tempInt = 0;
		int.TryParse (tempString, out tempInt);
		goScrollItem [tempInt].gameObject.SetActive (false);

		RearrangeScrollItem ();
	}

	/// <summary>
	/// Packs the visible items to the left. With items 0, 1 and 2 and item 1 hidden, item 0 sits at
	/// x 0 and item 2 at one cellWidth.
	/// </summary>
	public void RearrangeScrollItem()
	{
		totalCard = goScrollItem.Count;
		int newIdxPos = 0;
		for (int i = 0; i < totalCard; i++)
		{
			if (goScrollItem[i].gameObject.activeSelf == true)
			{
				goScrollItem [i].transform.localPosition = new Vector3 (newIdxPos * gridParent.cellWidth, 0, 0);
				newIdxPos += 1;
			}

		}
	}

	/// <summary>
	/// Returns whether the card was placed. The first card fixes gradeMonkeyCard, and only grades
	/// up to 5 are allowed; later cards must match that grade. No more than five slots can be
	/// filled.
	/// </summary>
	public bool FillCardSlot (int typeMonkey, string strItemScroll)
	{
		bool permitToCondition = false;
		if (goCardSlot.Count < 5)
		{
			if (goCardSlot.Count <= 0)
			{
				gradeMonkeyCard = returnGradeMonkey (typeMonkey);
				if (gradeMonkeyCard <= 5)
					permitToCondition = true;
			}else
			{
				if (returnGradeMonkey(typeMonkey) == gradeMonkeyCard)
					permitToCondition = true;
			}

			if (permitToCondition)
			{
				int idxRef = -5;
				string tempString = strItemScroll.Replace ("card_", string.Empty);
				int.TryParse (tempString, out idxRef);

				int idx = 0;
				#region Load Prefab
				GameObject bubbles = (GameObject)prefabCardsSmall.GetComponent<CardCollections> ().collections[typeMonkey-1];
				#endregion
				// The new card goes under the next free slot parent: the first card under
				// parentSlotCard[0], the second under [1], and so on.
				goCardSlot.Add (NGUITools.AddChild (parentSlotCard[goCardSlot.Count],bubbles));
				idx = goCardSlot.Count -1;
				goCardSlot [idx].name = "goCardSlot_" + idx;
				goCardSlot [idx].AddComponent<BoxCollider> ().size = new Vector3 (210,335,-2);
				goCardSlot [idx].AddComponent<DragDropContainer> ();

				goCardSlot [idx].transform.localScale = new Vector3 (0.7f,0.7f,1);
				goCardSlot [idx].transform.localPosition = new Vector3 (0,0,-1);

				// GameObject.Find looks the sprites up by the path of the name just set, so slot
				// names must stay unique and numbered by position.
				spriteBGCardSlot.Add (GameObject.Find (goCardSlot [idx].name + "/BG").GetComponent<UISprite> ());
				// Earlier slots draw on top: slot 0 uses depths 20/21 and slot 1 uses 18/19.
				spriteBGCardSlot [idx].depth = 20 - (idx*2);

				spriteMonkeyCardSlot.Add (GameObject.Find (goCardSlot [idx].name + "/monkeyImg").GetComponent<UISprite> ());
				spriteMonkeyCardSlot [idx].depth = 21 - (idx*2);

				UIEventListener.Get (goCardSlot [goCardSlot.Count-1].gameObject).onClick += ClickToReturnScroll;
				typeCardSlot.Add (typeMonkey);

				refIdxItemScroll.Add (idxRef);
				FillInfoCombineCard();
			}
		}
		return permitToCondition;
	}

	/// <summary>
	/// Finds the clicked slot by name, sends its card back to the scroll and removes that index
	/// from all five lists. It then renumbers and reparents the rest to close the gap.
	/// </summary>
	private void ClickToReturnScroll(GameObject go)
	{
		int max = goCardSlot.Count;
		for (int i = 0; i < max; i++)
		{
			if (goCardSlot[i].name == go.name)
			{
				#region Beck to Scroll Item
				goScrollItem[refIdxItemScroll[i]].BackToScrollItem();
				#endregion
				#region Remove Ref Local
				Destroy (spriteBGCardSlot[i].gameObject);
				Destroy (spriteMonkeyCardSlot[i].gameObject);
				Destroy (goCardSlot[i].gameObject);

				spriteBGCardSlot.RemoveAt(i);
				spriteMonkeyCardSlot.RemoveAt(i);
				goCardSlot.RemoveAt(i);
				refIdxItemScroll.RemoveAt(i);
				typeCardSlot.RemoveAt(i);
				#endregion
				break;
			}
		}

		max = goCardSlot.Count;
		for (int i = 0; i < max; i++)
		{
			// Removing slot 1 of three moves the old slot 2 under parentSlotCard[1] as
			// "goCardSlot_1", keeping names, parents and depths tied to the index.
			goCardSlot[i].name = "goCardSlot_" + i;
			goCardSlot[i].transform.parent = parentSlotCard[i].transform;
			goCardSlot[i].transform.localPosition = new Vector3 (0,0,-1);

			spriteBGCardSlot[i].depth = 20 - (i*2);
			spriteMonkeyCardSlot[i].depth = 21 - (i*2);
		}

		// With slots left, only the info is refreshed. With none left, the price and grade are
		// also cleared.
		if (max > 0)
			FillInfoCombineCard ();
		else
			CheckEmptyCardSlot();

		Resources.UnloadUnusedAssets ();
	}

	/// <summary>
	/// Maps a card type to a grade by range: 1–12 → 1, 13–24 → 2, 25–34 → 3, 35–44 → 4, 45–54 → 5,
	/// above 55 → 6. Any other value gives 0.
	/// </summary>
	private int returnGradeMonkey (int typeMonkey)
	{
		int grade = 0;
		if (typeMonkey <=12)
		{
			grade = 1;
		}else if (typeMonkey > 12 && typeMonkey <= 24)
		{
			grade = 2;
		}else if (typeMonkey > 24 && typeMonkey <= 34)
		{
			grade = 3;
		}else if (typeMonkey > 34 && typeMonkey <= 44)
		{
			grade = 4;
		}else if (typeMonkey > 44 && typeMonkey <= 54)
		{
			grade = 5;
		}else if (typeMonkey > 55)
		{
			grade = 6;
		}

		return grade;
	}

	private void FillInfoCombineCard()
	{
		// The base chance comes from the user's data. Filling 2, 3, 4 or 5 slots adds 10, 50, 70
		// or 100, and 0 or 1 slots add nothing.
		valueBar = LocalData1ToSky.instance.userData ["chanceCombine"];
		switch (goCardSlot.Count)
		{
			case 2:
			valueBar += 10;
			break;

			case 3:
			valueBar += 50;
			break;

			case 4:
			valueBar += 70;
			break;

			case 5:
			valueBar += 100;
			break;
		}

		// Caps the chance at 100. Example: base 30 with 3 cards gives 80, so the slider is set to
		// 0.8 and the label shows "80%".
		if (valueBar > 100)
			valueBar = 100;

		sliderBar.sliderValue = (valueBar /100);
		txBarValue.text = valueBar.ToString () + "%";

		// The price is written only while its label is empty, so it reflects the first card's
		// grade. Grade 3 shows 5300.
		if (goCardSlot.Count >= 1 && txPrice.text == string.Empty)
		{
			txPrice.text ="PRICE         [FFD801]"+ facebookHelper.instance.FormatNominal( costCombineMonkey[(gradeMonkeyCard-1)]);
			iconCost.SetActive (true);

			txKetStarCard.text = gradeMonkeyCard.ToString();
			icoStar.SetActive(true);
		}

		if (goCardSlot.Count >= 1 )
		{
			txCountCard.text = "CARD : [FFD801]" + goCardSlot.Count;
		}

		// In the tutorial, each refresh with two or more cards advances the tutorial.
		if (GlobalDefine.Instance.FIRST_LOGIN && goCardSlot.Count >= 2 )
		{
			GlobalDefine.Instance.CURRENT_TUTORIAL += 1;
			tutorialScene.instance.ArrangeTutorialScene ();
		}
	}

	/// <summary>
	/// When the slots are empty, this clears the price so the next first card writes a new one, and
	/// resets the grade to 0 so any grade is accepted again.
	/// </summary>
	private void CheckEmptyCardSlot ()
	{
		if (goCardSlot.Count <= 0)
		{
			txPrice.text ="";
			txKetStarCard.text = "";
			iconCost.SetActive (false);

			txCountCard.text = "";
			icoStar.SetActive(false);
			gradeMonkeyCard = 0;
		}

		FillInfoCombineCard();
	}

	#region Buttons action Result
	/// <summary>
	/// Sends every slotted card back to the scroll and clears all slot lists together. The button
	/// is disabled while this runs.
	/// </summary>
	private void ResetMonkeyCard (GameObject go)
	{
		btReset.enabled = false;
		
		int max = goCardSlot.Count;
		for (int i = 0; i < max; i++)
		{
			#region Beck to Scroll Item
			goScrollItem[refIdxItemScroll[i]].BackToScrollItem();
			#endregion
			#region Remove Ref Local
			Destroy (spriteBGCardSlot[i].gameObject);
			Destroy (spriteMonkeyCardSlot[i].gameObject);
			Destroy (goCardSlot[i].gameObject);
			#endregion
		}
		spriteBGCardSlot.Clear();
		spriteMonkeyCardSlot.Clear();
		goCardSlot.Clear();
		refIdxItemScroll.Clear();
		typeCardSlot.Clear();

		CheckEmptyCardSlot();

		btReset.enabled = true;
	}
	/// <summary>
	/// Needs a grade and at least two cards. Without enough coins it opens the PopUpMoreCoin scene
	/// additively, except in the first-login tutorial, which sends the request anyway.
	/// </summary>
	private void CombineThisMonkeyCard(GameObject go)
	{
		if (gradeMonkeyCard <= 0)
			return;

		if (typeCardSlot.Count <= 1)
			return;

		// Example: with a grade 2 selection, a balance below 4200 coins counts as not enough.
		if (LocalData1ToSky.instance.userData ["coin"] < costCombineMonkey[(gradeMonkeyCard-1)] )
		{
			if (GlobalDefine.Instance.FIRST_LOGIN)
			{
				SendCombineMonkeyCardToServer();
			}else
			{
				GlobalDefine.Instance.PANEL_SHOP2SCENE = 1;
                Application.LoadLevelAdditive("PopUpMoreCoin");
			}
		}else
		{
			SendCombineMonkeyCardToServer();
		}
		
	}

	/// <summary>
	/// Copies the slot card types into an int array and sends them as an extension request, using
	/// the keys as they are written. The tutorial flag records whether this is a first login.
	/// </summary>
	private void SendCombineMonkeyCardToServer()
	{
		btCombine.enabled = false;
		btReset.enabled = false;
		int [] tempData;
		tempData = new int [typeCardSlot.Count];
		int max = typeCardSlot.Count;
		for (int i =0; i < max; i++)
		{
			tempData[i] = typeCardSlot[i];
		}

		#region Send Request To Server
		SFSObject dataToLogBus = new SFSObject ();
        dataToLogBus.PutUtfString("1", "520");
		dataToLogBus.PutIntArray ("521", tempData);

		if (GlobalDefine.Instance.FIRST_LOGIN)
		{
			GlobalDefine.Instance.CURRENT_TUTORIAL += 1;
			tutorialScene.instance.ArrangeTutorialScene ();

			dataToLogBus.PutBool ("529", true);
		}else
			dataToLogBus.PutBool ("529", false);
        SmartFoxManager.instance.smartFox.Send(new ExtensionRequest("1", dataToLogBus));

		// The animation starts without waiting for the reply. State 30 holds until
		// ReceiveResultFromServer is called.
		stateAnim = 10;
		#endregion
	}

	#endregion

	#region Show Info Card
	/// <summary>
	/// Places the tooltip at the given world position, then clamps its local x to the range -160 to
	/// 160 and sets its local y to 0.
	/// </summary>
	public void ShowInfoCard(int typeMonkeyCard, Vector3 pos)
	{
		panelInfoCard.transform.position = new Vector3(pos.x,pos.y,panelInfoCard.transform.position.z);
		if (panelInfoCard.transform.localPosition.x > -160 && panelInfoCard.transform.localPosition.x < 160)
		{
			panelInfoCard.transform.localPosition = new Vector3(panelInfoCard.transform.localPosition.x,0,panelInfoCard.transform.localPosition.z);
		}else if (panelInfoCard.transform.localPosition.x <= -160)
		{
			panelInfoCard.transform.localPosition = new Vector3(-160,0,panelInfoCard.transform.localPosition.z);
		}else if (panelInfoCard.transform.localPosition.x >= 160)
		{
			panelInfoCard.transform.localPosition = new Vector3(160,0,panelInfoCard.transform.localPosition.z);
		}
		txInfoCard.text = facebookHelper.instance.returnStringMonkeyCard(typeMonkeyCard);
		// The box height is 8 plus the printed text height times 25, so a height of 2 gives 58.
		int height = (int)fontCount.CalculatePrintedSize (txInfoCard.processedText, true, UIFont.SymbolStyle.None).y;
		int toAdd = 25;

		goBoxInfoCard.transform.localScale = new Vector3 (goBoxInfoCard.transform.localScale.x,(8+(height*toAdd)),goBoxInfoCard.transform.localScale.z);
		if (!alreadyShowInfo)
		{
			panelInfoCard.from = 0;
			panelInfoCard.to = 1;
			panelInfoCard.Play(true);
		}
		alreadyShowInfo = true;
	}

	/// <summary>
	/// Sets the fade duration to 1. ShowInfoCard never resets it, so later fade-ins also take 1s.
	/// </summary>
	public void HideInfoCard()
	{
		if (alreadyShowInfo)
		{
			panelInfoCard.duration = 1;
			panelInfoCard.from = 1;
			panelInfoCard.to = 0;
			panelInfoCard.Play(true);
			alreadyShowInfo = false;
		}
	}
	#endregion

	#region Destroy and On Destroy
	/// <summary>
	/// Closing is ignored during the first-login tutorial. Otherwise the whole screen root is
	/// destroyed.
	/// </summary>
	private void DestroyThis(GameObject go)
	{
		if (!GlobalDefine.Instance.FIRST_LOGIN)
		{
			Destroy (parentDestroy);
			Resources.UnloadUnusedAssets ();
		}
        
			
	}

    /// <summary>
    /// Clears the static reference so nothing reaches a destroyed screen through it.
    /// </summary>
    void OnDestroy()
    {
        instance = null;
    }
	#endregion
}
