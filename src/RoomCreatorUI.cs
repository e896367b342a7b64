/*
 * Runs a three-seat room lobby screen in which the local player always sits at seat 0, set up by
 * Start as either random mode (roomStyle 1) or invite mode (roomStyle 2). Server callbacks such as
 * SetAllData, AddUsers, UserReady, UserLeave, SetUserCard and ReceiveChat fill and update the seat
 * widgets, while button handlers send SmartFox extension requests and mostly wait for those
 * callbacks to change the screen. The dictionary slot maps each user id to a seat index, and that
 * index selects the matching entry in the per-seat lists userBoard, userReady, imgHost, bgChat and
 * chatObj. totalPlayers, nOther, userData and invitedID must be kept in step with slot whenever a
 * player joins, leaves or is removed. Awake publishes the static instance, and Update counts down
 * the chat bubbles.
 */
using UnityEngine;
using Sfs2X.Entities.Data;
using System.Collections.Generic;

public class RoomCreatorUI : MonoBehaviour {
	/// <summary>
	/// Static access point set in Awake and cleared in OnDestroy, so it is null whenever no screen
	/// is loaded.
	/// </summary>
	public static RoomCreatorUI instance;
	public GameObject btnStart;
	public GameObject btnReady;
	public GameObject btnCancel;
	public GameObject coverImg;
	public GameObject txtInput;
	/// <summary>
	/// Number of occupied seats, counting the local player. Ready, start and chat compare it
	/// against 1.
	/// </summary>
	private int totalPlayers;
	/// <summary>
	/// Per-seat widget lists. Loops here run from 0 to 2, so each list needs at least three
	/// entries, ordered by seat.
	/// </summary>
	public List<GameObject> userBoard = new List<GameObject>();
	public List<GameObject> userReady = new List<GameObject>();
	public List<GameObject> imgHost = new List<GameObject>();
	public List<GameObject> bgChat = new List<GameObject>();
	public List<GameObject> chatObj = new List<GameObject>();
	public List<GameObject> emptyMonkey = new List<GameObject>();
	/// <summary>
	/// User id to seat index. The local user is added at seat 0, and Dictionary.Add throws if an id
	/// is added twice.
	/// </summary>
	private Dictionary<int, int> slot = new Dictionary<int, int>();
	/// <summary>
	/// Each other player's received SFSObject, kept so UserLeave can redraw a player who moves from
	/// seat 2 to seat 1.
	/// </summary>
	private Dictionary<int, SFSObject> userData = new Dictionary<int, SFSObject>(); 
	/// <summary>
	/// Count of other players placed in order; in invite mode the next free seat is nOther+1.
	/// </summary>
	private int nOther;
	int roomStyle; //1 : random , 2: invite
	
	/// <summary>
	/// Per-seat flag and seconds left for a chat bubble, read by Update.
	/// </summary>
	private bool[] isDisplayChat = new bool[3];
	private float[] displayChaTime = new float[3];

	/// <summary>
	/// Ids of other players currently seated; entries are removed on leave or removal.
	/// </summary>
	public List<int> invitedID = new List<int>();

	// Use this for initialization
	void Start () {
		btnCancel.SetActive(false);
		UIEventListener.Get(btnCancel).onClick += RequestCancel;
		// The room style is read once here, and SetAllData may later switch it to 1.
		roomStyle = LocalData1ToSky.instance.createRoomStyle;
		if(roomStyle == 1)
		{//random mode

			// Both modes draw the local player at seat 0 and differ only in how the other seats
			// and buttons start.
			LoadOwnData(0);
			userBoard[1].GetComponent<RoomUserComponent>().SetIdle();
			userBoard[2].GetComponent<RoomUserComponent>().SetIdle();
			for(int i = 0; i < 3; i++)
			{
				imgHost[i].SetActive(false);
				userReady[i].SetActive(false);
			}
			totalPlayers = 1;
			slot.Add(LocalData1ToSky.instance.userId, 0);
			//ready & start
			btnReady.SetActive(false);
			btnStart.SetActive(true);
			imgHost[0].SetActive(true);
		}
		else if(roomStyle == 2)
		{//invitation mode
			LoadOwnData(0);
			userBoard[1].GetComponent<RoomUserComponent>().SetWaitingUsers();
			userBoard[2].GetComponent<RoomUserComponent>().SetWaitingUsers();
			userBoard[1].GetComponent<RoomUserComponent>().btnClose.SetActive(false);
			userBoard[2].GetComponent<RoomUserComponent>().btnClose.SetActive(false);
			for(int i = 0; i < 3; i++)
			{
				imgHost[i].SetActive(false);
				userReady[i].SetActive(false);
			}
			totalPlayers = 1;
			nOther = 0;
			slot.Add(LocalData1ToSky.instance.userId, 0);
			//ready
			btnStart.SetActive(false);
			btnReady.SetActive(true);
		}
	    
		// The tutorial scene is loaded additively on top of this screen, so this screen keeps
		// running under it.
		if(GlobalDefine.Instance.FIRST_LOGIN)
		{
			Application.LoadLevelAdditive("tutorialScene");
		}

		if(LocalData1ToSky.instance.backFromResult)
		{
			// The flag is cleared before the request is sent, so the request goes out once per
			// return from the result screen.
			LocalData1ToSky.instance.backFromResult = false;
			SFSObject getItemObj = new SFSObject();
			getItemObj.PutUtfString("15", "76");
			SmartFoxManager.instance.smartFox.Send(new Sfs2X.Requests.ExtensionRequest("15", getItemObj));
		}
		for(int i = 0; i < 3; i++)
		{
			// OnMonkeyBarDown turns each object's name into a seat number, so these objects must
			// be named by seat.
			UIEventListener.Get(emptyMonkey[i]).onPress += OnMonkeyBarDown;
		}
		coverImg.SetActive(false);
	}

	void Update()
	{
		for(int i = 0; i < 3; i++)
		{
			if(isDisplayChat[i])
			{
				// A bubble set to 5 seconds hides on the first frame where the remaining time is
				// at or below zero, about 300 frames at 60 fps.
				displayChaTime[i] -= Time.deltaTime;
				if(displayChaTime[i] <= 0)
				{
					bgChat[i].SetActive(false);
					chatObj[i].SetActive(false);
					isDisplayChat[i] = false;
					displayChaTime[i] = 0f;
				}
			}
		}
	}
	
	private void LoadOwnData(int seat)
	{
		//check out
		long expireT = LocalData1ToSky.instance.userData["cardSocketTime"];
		long startT = LocalData1ToSky.instance.userData["cardSocketStart"];
		// If start plus duration is earlier than the network time, the second card is set to 0 in
		// the shared data before it is read below, so the board shows it as empty.
		if(expireT + startT < ServerTimeManager.instance.NetworkTime)
		{
			LocalData1ToSky.instance.userData["slotCard2"] = (long)0;
		}
		
		string loginId = LocalData1ToSky.instance.loginId;
		string loginName = LocalData1ToSky.instance.userName;
		long league = LocalData1ToSky.instance.userData["league"];
		long card1 = LocalData1ToSky.instance.userData["slotCard1"];
		long card2 = LocalData1ToSky.instance.userData["slotCard2"];
		long firstWin = LocalData1ToSky.instance.userData["n1st"];
		long secondWin = LocalData1ToSky.instance.userData["n2nd"];
		long thirdWin = LocalData1ToSky.instance.userData["n3rd"];
		long winStrk =LocalData1ToSky.instance.userData["winStreak"];


		// The stats come from the locally cached user data, not from the server payload used for
		// the other seats.
		userBoard[seat].GetComponent<RoomUserComponent>().SetOpenActive(loginId,loginName,league, card1, card2,firstWin,secondWin,thirdWin, winStrk);
		userBoard[seat].GetComponent<RoomUserComponent>().SetPicture(loginId);
	}


	void Awake()
	{
		// Awake runs before any Start, so other scripts can reach instance from their own Start.
		instance = this;
	}

	//initial
	public void SetAllData(int total, SFSObject allData)
	{
		// Only slot is rebuilt here; nOther and totalPlayers keep their current values and are
		// added to.
		slot.Clear();
		slot.Add(LocalData1ToSky.instance.userId, 0);

		foreach(string userId in allData.GetKeys())
		{
			int id = int.Parse(userId);
			SFSObject user = allData.GetSFSObject(userId);
			int leader = user.GetInt("leader");
		    
		    // Other players take seats in the key order of allData. Example: the first one goes to
		    // seat nOther+1 = 1, and nOther becomes 1.
		    if(id != LocalData1ToSky.instance.userId)
			{
				string loginId = user.GetUtfString("loginId");
			    string loginName = user.GetUtfString("loginName");
				long league = user.GetLong("league");
				long card1 = user.GetLong("slotCard1");
				long card2 = user.GetLong("slotCard2");
				long firstWin = user.GetLong("n1st");
				long secondWin = user.GetLong("n2nd");
				long thirdWin = user.GetLong("n3rd");
				long winStrk =user.GetLong("winStreak");
				bool isReady = user.GetBool("ready");
				userBoard[nOther+1].GetComponent<RoomUserComponent>().SetOpenActive(loginId,loginName,league,card1,card2,firstWin, secondWin, thirdWin, winStrk);
				userBoard[nOther+1].GetComponent<RoomUserComponent>().SetPicture(loginId);

				// The host icon is shown when a user's own "leader" value equals their id.
				if(leader == id)
				{
					imgHost[nOther+1].SetActive(true);
				}

				slot.Add(id, nOther+1);
				totalPlayers++;
				nOther++;
				
				userData.Add(id, user);
				// Because nOther was already increased, userReady[nOther] is the seat just filled.
				if (isReady)
					userReady[nOther].SetActive(true);
				else
					userReady[nOther].SetActive(false);

				invitedID.Add(id);
				
			}
			else if(leader == LocalData1ToSky.instance.userId)
			{
				imgHost[0].SetActive(true);
				if(totalPlayers == 1)
				{
					userBoard[1].GetComponent<RoomUserComponent>().SetIdle();
					userBoard[2].GetComponent<RoomUserComponent>().SetIdle();
				}
				else if(totalPlayers == 2)
					{
						userBoard[2].GetComponent<RoomUserComponent>().SetIdle();
					}
				//ready & start
				btnReady.SetActive(false);
				btnStart.SetActive(true);
				userBoard[1].GetComponent<RoomUserComponent>().btnClose.SetActive(false);
				userBoard[2].GetComponent<RoomUserComponent>().btnClose.SetActive(false);
				// Switching to 1 makes later AddUsers calls use the server-given seat instead of
				// filling in order.
				roomStyle = 1;
			}
		}
		if(LoadingUI.instance != null)
			LoadingUI.instance.RemoveLoading();
	}

	//invite
	public void AddUsers(int total, SFSObject allData)
	{
		// Random mode places each joiner at the "seat" value sent by the server, read as a long
		// and cast to int.
		if(roomStyle == 1)
		{
			foreach(string userId in allData.GetKeys())
			{
				int id = int.Parse(userId);
				if(id != LocalData1ToSky.instance.userId)
				{
					SFSObject user = allData.GetSFSObject(userId);
					string loginId = user.GetUtfString("loginId");
					string loginName = user.GetUtfString("loginName");
					long league = user.GetLong("league");
					long card1 = user.GetLong("slotCard1");
					long card2 = user.GetLong("slotCard2");
					long firstWin = user.GetLong("n1st");
					long secondWin = user.GetLong("n2nd");
					long thirdWin = user.GetLong("n3rd");
					long winStrk =user.GetLong("winStreak");
					int seat = (int)user.GetLong("seat");
					bool isReady = user.GetBool("ready");
					
					
					
					userBoard[seat].GetComponent<RoomUserComponent>().SetOpenActive(loginId,loginName,league,card1,card2,firstWin,secondWin,thirdWin, winStrk);
					userBoard[seat].GetComponent<RoomUserComponent>().SetPicture(loginId);

					// An id already in slot makes Add throw, so the server must not resend a
					// seated user.
					slot.Add(id, seat);
					totalPlayers++;
					userData.Add(id, user);
					if (isReady)
						userReady[seat].SetActive(true);
					else
						userReady[seat].SetActive(false);

					invitedID.Add(id);
				}
			}	
		}
		else if(roomStyle == 2)
		{
			// Invite mode ignores any server seat and fills seats 1 and 2 in arrival order, as
			// SetAllData does.
			foreach(string userId in allData.GetKeys())
			{
				int id = int.Parse(userId);
				SFSObject user = allData.GetSFSObject(userId);
				if(id != LocalData1ToSky.instance.userId)
				{
					string loginId = user.GetUtfString("loginId");
					string loginName = user.GetUtfString("loginName");
					long league = user.GetLong("league");
					long card1 = user.GetLong("slotCard1");
					long card2 = user.GetLong("slotCard2");
					long firstWin = user.GetLong("n1st");
					long secondWin = user.GetLong("n2nd");
					long thirdWin = user.GetLong("n3rd");
					long winStrk =user.GetLong("winStreak");
					bool isReady = user.GetBool("ready");
					int leader = user.GetInt("leader");
					if(leader == id)
					{
						imgHost[nOther+1].SetActive(true);
					}

					userBoard[nOther+1].GetComponent<RoomUserComponent>().SetOpenActive(loginId,loginName,league,card1,card2,firstWin,secondWin,thirdWin, winStrk);
					userBoard[nOther+1].GetComponent<RoomUserComponent>().SetPicture(loginId);

					slot.Add(id, nOther+1);
					totalPlayers++;
					nOther++;
					userData.Add(id, user);

					if (isReady)
					{
						userReady[nOther].SetActive(true);
					}
					else
					{
						userReady[nOther].SetActive(false);
					}
					
					invitedID.Add(id);
				}
			}
		}
		
		if(LoadingUI.instance != null)
			LoadingUI.instance.RemoveLoading();
	}

	private void ResetReady()
	{
		// Every ready mark is cleared, the other players' marks as well, and the Ready button
		// returns only in invite mode.
		btnCancel.SetActive(false);

		coverImg.SetActive(false);
		for(int i = 0; i < 3; i++)
		{
			userReady[i].SetActive(false);
		}
		if(roomStyle == 2)
			btnReady.SetActive(true);
	}

	public void UserReady(int userId)
	{
		// Unknown ids are ignored. Only the local user's own ready state shows the cancel button.
		if(slot.ContainsKey(userId))
		{
			int index = slot[userId];
			userReady[index].SetActive(true);
			if(userId == LocalData1ToSky.instance.userId)
				btnCancel.SetActive(true);
		}
	}

	public void RequestReady()
	{
		//check banana enough
		long banana = (long)LocalData1ToSky.instance.userData["banana"];
		// Needs a positive banana count and at least one other player. Seat 0 is marked ready
		// before any server reply, and coverImg is shown.
		if(banana > 0)
		{
			if(totalPlayers > 1)
			{
				userReady[0].SetActive(true);//local user
				SFSObject ready = new SFSObject();
				ready.PutUtfString("15", "63");
				SmartFoxManager.instance.smartFox.Send(new Sfs2X.Requests.ExtensionRequest("15", ready));
				coverImg.SetActive(true);
				btnReady.SetActive(false);
			}
			else
			{
				//alert
				LocalData1ToSky.instance.infoWarning = "Someone is not ready yet.";
				Application.LoadLevelAdditive("WarningOkScene");
				                           
			}

		}
		else
		{
			//alert
			Application.LoadLevelAdditive("needBanana");
		}

		
	}

	public void UserCancelReady(int userId)
	{
		if(slot.ContainsKey(userId))
		{
			int index = slot[userId];
			userReady[index].SetActive(false);
			if(userId == LocalData1ToSky.instance.userId)
			{
				coverImg.SetActive(false);
				btnReady.SetActive(true);
			}
		}
	}

	/// <summary>
	/// Attached in Start. Only the cancel button is hidden here; seat 0's mark and the Ready button
	/// are reset when UserCancelReady arrives.
	/// </summary>
	private void RequestCancel(GameObject go)
	{
		SFSObject ready = new SFSObject();
		ready.PutUtfString("15", "cancelReady");
		SmartFoxManager.instance.smartFox.Send(new Sfs2X.Requests.ExtensionRequest("15", ready));
		btnCancel.SetActive(false);
	}

	public void RequestStart()
	{
		//check banana enough
		long banana = (long)LocalData1ToSky.instance.userData["banana"];
		if(banana > 0)
		{
			// Counts active ready marks on all three seats and adds one for the local player.
			// Example: three players with seats 1 and 2 ready gives 2+1 = 3, which is at least 3,
			// so the request is sent.
			int conut = 0;
			for(int i = 0; i < 3; i++)
			{
				if(userReady[i].activeSelf)
				{
					conut++;
				}
			}
			conut++;
			if(conut >= totalPlayers && totalPlayers > 1) 
			{
				SFSObject ready = new SFSObject();
				ready.PutUtfString("15", "75");
				SmartFoxManager.instance.smartFox.Send(new Sfs2X.Requests.ExtensionRequest("15", ready));
			}
			else
			{
				if(totalPlayers == 1)
				{
					//alert
					LocalData1ToSky.instance.infoWarning = "Cannot start alone.";
					Application.LoadLevelAdditive("WarningOkScene");

				}
				else
				{
					//alert
					LocalData1ToSky.instance.infoWarning = "Someone is not ready yet.";
					Application.LoadLevelAdditive("WarningOkScene");
				}

				
			}
		}
		else
		{
			//alert
			Application.LoadLevelAdditive("needBanana");
		}
	}

	public void UserLeave(int userId)
	{
		if(slot.ContainsKey(userId))
		{
			// A departure clears every ready mark through ResetReady before the seat is updated.
			ResetReady();
			int index = slot[userId];
			totalPlayers--;
			// Random mode frees the seat in place. Invite mode puts the seat back to waiting and
			// lowers nOther so the next joiner fills it.
			if(roomStyle == 1)
			{
				userBoard[index].GetComponent<RoomUserComponent>().SetIdle();
				slot.Remove(userId);
				userData.Remove(userId);
				userReady[index].SetActive(false);
			}
			else if(roomStyle == 2)
			{
				userBoard[index].GetComponent<RoomUserComponent>().SetWaitingUsers();
				nOther--;
				userReady[index].SetActive(false);
				// When seat 1 empties and two players remain, the player at seat 2 moves to seat
				// 1. This keeps seats filled in order, which the nOther+1 placement depends on.
				if(index == 1 && totalPlayers == 2)
				{//leader** must move userId2 to userId1
					// The remaining player is found by scanning userData for an id that is neither
					// the local user's nor the leaving user's.
					int secondUserId = -1;
					foreach(int k in userData.Keys)
					{
						if(k != LocalData1ToSky.instance.userId && k != userId)
						{
							secondUserId = k;
							break;
						}
					}
					if(secondUserId > 0)
					{
						//change slot
						slot[secondUserId] = 1;
						//changeObj
						SFSObject user = userData[secondUserId];

						string loginId = user.GetUtfString("loginId");
						string loginName = user.GetUtfString("loginName");
						long league = user.GetLong("league");
						long card1 = user.GetLong("slotCard1");
						long card2 = user.GetLong("slotCard2");
						long firstWin = user.GetLong("n1st");
						long secondWin = user.GetLong("n2nd");
						long thirdWin = user.GetLong("n3rd");
						long winStrk =user.GetLong("winStreak");

						userBoard[2].GetComponent<RoomUserComponent>().SetEmpty();
						userBoard[1].GetComponent<RoomUserComponent>().SetOpenActive(loginId,loginName,league,card1,card2,firstWin,secondWin,thirdWin, winStrk);
						userBoard[1].GetComponent<RoomUserComponent>().SetPicture(loginId);
						userBoard[2].GetComponent<RoomUserComponent>().SetWaitingUsers();
						// The ready and host marks move with the player from seat 2 to seat 1.
						if(userReady[2].activeSelf)
						{
							userReady[1].SetActive(true);
						}
						userReady[2].SetActive(false);
						if(imgHost[2].activeSelf)
						{
							imgHost[1].SetActive(true);
						}
						imgHost[2].SetActive(false);
					}
				}
				//remove from slot
				slot.Remove(userId);
				userData.Remove(userId);
			}
			// The leaving seat's chat bubble is cleared. The timer is set back to 5, but it does
			// not run while isDisplayChat is false.
			bgChat[index].SetActive(false);
			chatObj[index].SetActive(false);
			chatObj[index].GetComponent<UILabel>().text = string.Empty;
			isDisplayChat[index] = false;
			displayChaTime[index] = 5f;
			int countId = invitedID.Count;
			for(int i = 0; i < countId; i++)
			{
				if(invitedID[i] == userId)
				{
					invitedID.RemoveAt(i);
					break;
				}
			}
		}
	}

	public void OnCloseUserDown(int seat)
	{
		//close user's panel at seat...
		int status = userBoard[seat].GetComponent<RoomUserComponent>().GetStatus();
		// The seat's state comes from RoomUserComponent.GetStatus. Status 2 sends the seat number,
		// and status 3 sends the id of the user sitting there.
		if(status == 2)
		{//2:close
			SFSObject open = new SFSObject();
			open.PutUtfString("15", "70"); //open Command********
			open.PutInt("4",seat);
			SmartFoxManager.instance.smartFox.Send(new Sfs2X.Requests.ExtensionRequest("15", open));
		}
		else if(status == 3)
		{
			SFSObject close = new SFSObject();
			close.PutUtfString("15", "66");
			int userIdRemove = -1;
			// A full scan of slot finds the user at this seat; if more than one matches, the last
			// one found wins.
			foreach(int key in slot.Keys)
			{
				if(slot[key] == seat)
				{
					userIdRemove = key;
				}
			}
			close.PutInt("4",userIdRemove);
		    SmartFoxManager.instance.smartFox.Send(new Sfs2X.Requests.ExtensionRequest("15", close));
			userReady[seat].SetActive(false);
			// After the request the local state is cleared right away, without waiting for a
			// UserLeave callback.
			int slotId = slot[userIdRemove];
			slot.Remove(userIdRemove);
			userData.Remove(userIdRemove);
			ResetReady();
			totalPlayers--;

			bgChat[slotId].SetActive(false);
			chatObj[slotId].SetActive(false);
			chatObj[slotId].GetComponent<UILabel>().text = string.Empty;
			isDisplayChat[slotId] = false;
			displayChaTime[slotId] = 5f;
			int countId = invitedID.Count;
			for(int i = 0; i < countId; i++)
			{
				if(invitedID[i] == userIdRemove)
				{
					invitedID.RemoveAt(i);
					break;
				}
			}
		}
		//open to idle
		userBoard[seat].GetComponent<RoomUserComponent>().SetIdle();
		
	}

	public void OpenRandomSlot(int roomSlot)
	{
		SFSObject open = new SFSObject();
		open.PutUtfString("15", "69"); //open Command********
		// The seat index is sent, and the board is set to waiting without waiting for a reply.
		open.PutInt("4",roomSlot);
		SmartFoxManager.instance.smartFox.Send(new Sfs2X.Requests.ExtensionRequest("15", open));
		//open to idle
		userBoard[roomSlot].GetComponent<RoomUserComponent>().SetWaitingUsers();
	}

	public void OnCardDown(int cardSlot, int userSlot)
	{
		// Finds which user sits at the pressed seat, so only presses on the local player's own
		// cards open the card picker.
		int userId = -1;
		foreach(int key in slot.Keys)
		{
			if(slot[key] == userSlot)
			{
				userId = key;
			}
		}

		if(userId == LocalData1ToSky.instance.userId)
		{
			// The card slot is kept in shared data for the cardSelect scene. The request carries 1
			// here, and DoneChooseCard later sends the same request with 0.
			LocalData1ToSky.instance.tempCardChoose = cardSlot;
			Application.LoadLevelAdditive("cardSelect");
			SFSObject getCard = new SFSObject();
			getCard.PutUtfString("15", "cekCard");
			getCard.PutInt("4",1);
			SmartFoxManager.instance.smartFox.Send(new Sfs2X.Requests.ExtensionRequest("15", getCard));
		}
	}

	public void DoneChooseCard()
	{
		SFSObject getCard = new SFSObject();
		getCard.PutUtfString("15", "cekCard");
		getCard.PutInt("4",0);
		SmartFoxManager.instance.smartFox.Send(new Sfs2X.Requests.ExtensionRequest("15", getCard));
	}

	public void ShowCheckCard(int userId, int status)
	{
		if(slot.ContainsKey(userId))
		{
			int slotId = slot[userId];
			// The "checking cards" text is shown without setting isDisplayChat, so Update does not
			// time it out; it stays until status 0 arrives.
			if(status == 1)//show
			{
				bgChat[slotId].SetActive(true);
				chatObj[slotId].SetActive(true);
				chatObj[slotId].GetComponent<UILabel>().text = "checking cards";
			}
			else if(status == 0)//hide
			{
				bgChat[slotId].SetActive(false);
				chatObj[slotId].SetActive(false);
				chatObj[slotId].GetComponent<UILabel>().text = string.Empty;
				isDisplayChat[slotId] = false;
				displayChaTime[slotId] = 5f;
			}
		}
	}

	public void OnChooseCard(int cardId, int cardSlotID)
	{
		SFSObject getCard = new SFSObject();
		getCard.PutUtfString("15", "57");
		// Slot ids here start at 0 but are sent starting at 1, e.g. 0 is sent as 1.
		getCard.PutInt("59",cardSlotID+1);
		getCard.PutInt("58",cardId);
		SmartFoxManager.instance.smartFox.Send(new Sfs2X.Requests.ExtensionRequest("15", getCard));
	}

	public void SetUserCard(int userId, int cardId, int slotCard)
	{
		if(slot.ContainsKey(userId))
		{
			int pos = slot[userId];
			userBoard[pos].GetComponent<RoomUserComponent>().ChangeCard(cardId, slotCard);
			if(userId == LocalData1ToSky.instance.userId)
			{
				// slotCard is added to the key name, so 1 updates "slotCard1", the same key
				// LoadOwnData reads.
				LocalData1ToSky.instance.userData["slotCard"+slotCard] = (long)cardId;
			}
		}
	}
	//===Chat====
	public void OnChatDown() 
	{
		
		// The handler is removed before being added, so opening the input again does not attach
		// TextInputDone twice.
		txtInput.GetComponent<UIInput>().onSubmit -= TextInputDone;
		txtInput.SetActive(true);
		txtInput.GetComponent<UIInput>().text = string.Empty;
		txtInput.GetComponent<UIInput>().selected = true;
		txtInput.GetComponent<UIInput>().onSubmit += TextInputDone;

		//close chat
		bgChat[0].SetActive(false);
		chatObj[0].SetActive(false);
		chatObj[0].GetComponent<UILabel>().text = string.Empty;
		isDisplayChat[0] = false;
		displayChaTime[0] = 5f;
	}
	public void TextInputDone (string txt) {
		
		
		//post chat
		if (!string.IsNullOrEmpty(txt))
		{
			// With others present the text only goes to the server. The local bubble is set
			// directly only when alone, where the field chatObj is used because the local variable
			// of that name lives only in the if block.
			if(totalPlayers > 1)
			{
				SFSObject chatObj = new SFSObject();
				chatObj.PutUtfString("15", "72");
				chatObj.PutUtfString("4", txt);
				SmartFoxManager.instance.smartFox.Send(new Sfs2X.Requests.ExtensionRequest("15", chatObj));
			}
			else
			{//alone
				bgChat[0].SetActive(true);
				chatObj[0].SetActive(true);
				chatObj[0].GetComponent<UILabel>().text = txt;
				isDisplayChat[0] = true;
				displayChaTime[0] = 5f;
			}
		}
		
		// The input is cleared and hidden whether or not anything was sent.
		txtInput.GetComponent<UIInput>().text = string.Empty;
		txtInput.SetActive(false);
	}

	public void ReceiveChat(int userId, string text)
	{
		if(slot.ContainsKey(userId))
		{
			// Messages from users not in slot are dropped; a shown bubble lasts 5 seconds through
			// Update.
			int pos = slot[userId];
			bgChat[pos].SetActive(true);
			chatObj[pos].SetActive(true);
			chatObj[pos].GetComponent<UILabel>().text = text;
			isDisplayChat[pos] = true;
			displayChaTime[pos] = 5f;
		}
	}

	void OnMonkeyBarDown(GameObject go, bool state)
	{
		// int.Parse throws FormatException unless the pressed object's name is a number; pressing
		// shows the seat's info bar and releasing hides it.
		int seatId = int.Parse(go.name);

		if(state)
			userBoard[seatId].GetComponent<RoomUserComponent>().infoBar.SetActive(true);
		else
			userBoard[seatId].GetComponent<RoomUserComponent>().infoBar.SetActive(false);

	}

	void OnDestroy()
	{
		// Clearing the static stops callers from reaching a destroyed screen through instance.
		instance = null;
	}
}
