/*
 * Runs a six-slot team room screen in which slots form three seats of two sides each, and a slot
 * index is always seat*2+side. Server results come in through public methods such as SetAllData,
 * AddUsers, UserLeave, SwapUser, UserReady and ReceiveChat. These keep posIds, userPos, userData
 * and userReady in step and switch the board, host, ready, swap and chat widgets on or off. Button
 * handlers and the per-slot click scripts send ExtensionRequests over SmartFox, and several of
 * them leave the visible change to the matching callback. roomStyle picks the private (1) or
 * random (2) branches, and a random room turns private once the local user is reported as leader.
 */
using UnityEngine;
using System.Collections.Generic;
using Sfs2X.Entities.Data;
using Sfs2X.Requests;
using System.Linq;

public class DuetCreateRoomUI : MonoBehaviour {

	/// <summary>
	/// Set in Awake and cleared in OnDestroy; the slot click scripts reach this screen only through
	/// it.
	/// </summary>
	public static DuetCreateRoomUI instance;

	/// <summary>
	/// Indexed by slot 0-5; Start and SetAllData touch six entries.
	/// </summary>
	public List<DuetRoomUserComponent> userBoard;

	public GameObject btnReady;
	public GameObject btnStart;
	public GameObject btnCancel;

	/// <summary>
	/// imgReady, btnSwap and imgHost are indexed by seat (0-2), one per pair; bgChat and txtChat
	/// are indexed by slot (0-5).
	/// </summary>
	public List<GameObject> imgReady;
	public List<GameObject> btnSwap;
	public List<GameObject> bgChat;
	public List<GameObject> txtChat;
	public List<GameObject> imgHost;

	/// <summary>
	/// txtInput1 serves even slots (side 0) and txtInput2 serves odd slots; onChatDown moves the
	/// matching one just above the local player's chat label.
	/// </summary>
	public GameObject txtInput1;
	public GameObject txtInput2;

	/// <summary>
	/// Shown while the local player is ready in a random room; ResetReady and UserCancelReady hide
	/// it.
	/// </summary>
	public GameObject coverReady;

	/// <summary>
	/// Read in Start; AddUsers can change it from 2 to 1 when the local user is leader, after which
	/// every method takes the private-room branches.
	/// </summary>
	private int roomStyle;	//1 => PRIVTE ROOM, 2 => RANDOM ROOM
	/// <summary>
	/// Counts users added since the last SetAllData, minus those removed by UserLeave or
	/// OnCloseDown; chat and readiness compare it with 1 to detect a lone player.
	/// </summary>
	private int totalPlayers;

	/// <summary>
	/// userId per slot, where 0 means empty. Start fills it with six zeros, so callbacks that index
	/// it rely on Start having run.
	/// </summary>
	private List<int> posIds = new List<int>();
	// key => userId, value => slot position (0 - 5), start from left & top
	private Dictionary<int, int> userPos = new Dictionary<int, int>();
	// key => userId, value => userData
	private Dictionary<int, SFSObject> userData = new Dictionary<int, SFSObject>();
	// key => userId, value => userReady
	private Dictionary<int, bool> userReady = new Dictionary<int, bool>();

	/// <summary>
	/// Per-slot chat bubble state; Update counts displayChaTime down only while isDisplayChat is
	/// true and hides the bubble at zero.
	/// </summary>
	private bool[] isDisplayChat = new bool[6];
	private float[] displayChaTime = new float[6];

	//untuk mempermudah check new invited player
	public List<int> invitedID = new List<int>();



	void Awake() {
		instance = this;
	}

	void Start () {
		// Private rooms start with idle slots and no Ready button; random rooms start with waiting
		// slots and no Start button.
		roomStyle = LocalData1ToSky.instance.createRoomStyle;
		if(roomStyle == 1) {
			for(int i=0; i<6; i++) {
				userBoard[i].SetIdle();
			}
			btnReady.SetActive(false);
		}
		else {
			for(int i=0; i<6; i++) {
				userBoard[i].SetWait();
			}
			btnStart.SetActive(false);
		}

		// One host icon per seat; AddUsers shows the leader's.
		imgHost[0].SetActive(false);
		imgHost[1].SetActive(false);
		imgHost[2].SetActive(false);

		for(int i=0; i<6; i++) {
			// This is where posIds gets its six entries.
			posIds.Add(0);
			userBoard[i].btnClose.SetActive(false);

			UIEventListener.Get(userBoard[i].btnChat).onClick += onChatDown;
		}

		// The flag is cleared before the request is sent, so it is sent at most once per return
		// from the result screen.
		if(LocalData1ToSky.instance.backFromTeamResult)
		{
			LocalData1ToSky.instance.backFromTeamResult = false;
			SFSObject data = new SFSObject();
			data.PutUtfString("79", "76");
			SmartFoxManager.instance.smartFox.Send(new ExtensionRequest("79", data));
		}

		coverReady.SetActive(false);
		btnCancel.SetActive(false);

		// Ready, Start and Cancel are wired once here; their handlers send requests rather than
		// change the board directly.
		UIEventListener.Get(btnReady).onClick += OnReadyDown;
		UIEventListener.Get(btnStart).onClick += OnStartDown;
		UIEventListener.Get(btnCancel).onClick += OnCancelDown;
	}


	// USER DATA PARSING
	// ======================================================================
	public void SetAllData(int total, SFSObject allData)
	{
		// Full refresh: each occupied slot goes back to idle (private) or waiting (random), every
		// seat indicator is hidden and the three maps are emptied before AddUsers refills them.
		// Clearing first matters because AddUsers uses Dictionary.Add, which throws on a userId
		// that is already present.
		totalPlayers = 0;
		for(int i=0; i<6; i++) {
			if(posIds[i] != 0) {
				if(roomStyle == 1) {
					userBoard[i].btnClose.SetActive(false);
					userBoard[i].SetIdle();
				}
				else
					userBoard[i].SetWait();
			}
			posIds[i] = 0;
		}
		for(int i=0; i<3; i++) {
			imgHost[i].SetActive(false);
			imgReady[i].SetActive(false);
			btnSwap[i].SetActive(false);
		}
		userPos.Clear();
		userData.Clear();
		userReady.Clear();
		AddUsers(total, allData);
	}

	/// <summary>
	/// Each key of allData is a userId in text form, and its value holds that user's profile. The
	/// slot is seat*2+side; for example, seat 1 with side 0 gives slot 2. AddUsers can also be
	/// called on its own for newcomers, but it throws if a userId is already in userPos or
	/// userData.
	/// </summary>
	public void AddUsers(int total, SFSObject allData)
	{
		// int.Parse throws FormatException on a key that is not a plain integer.
		foreach (string key in allData.GetKeys())
		{
			// get the persons data
			int userId = int.Parse(key);
			SFSObject data = (SFSObject)allData.GetSFSObject(key);

			string facebookId = data.GetUtfString("loginId");
			string nickname = data.GetUtfString("loginName");
			long league = data.GetLong ("league");
			long currentCard = data.GetLong("slotCard1");
			long win = data.GetLong("n1st");
			long lose1 = data.GetLong("n2nd");
			long lose2 = data.GetLong("n3rd");
			int isLeader = data.GetInt("leader");

			// The win rate is first places as a percentage of first, second and third places. For
			// example, 3, 2 and 1 give 3/6*100 = 50, and the cast truncates it to an int. With no
			// games the rate is 0, which avoids a division by zero.
			float winRate;
			if(win + lose1 + lose2 == 0)
				winRate = 0f;
			else
				winRate = (float)win / (float)(win + lose1 + lose2) * 100f;

			int seat = (int)data.GetLong("seat");
			int side = (int)data.GetLong("side");
			bool ready = data.GetBool("ready");
			//UNTUK KONFIRMASI WIN STREAK BONUS
			long winStreak = data.GetLong("winStreak");
			//------------------------------------

			int pos = seat * 2 + side;

			// The board shows this user at once, before the maps below record the slot.
			userBoard[pos].SetActiveData(facebookId, nickname, (int)winRate, (int)currentCard, (int)league, winStreak);

			posIds[pos] = userId;
			userPos.Add(userId, pos);
			totalPlayers++;
			userData.Add(userId, data);

			// check leader (if receive leader slot is same as host/leader then create host icon)
			if(isLeader == userId) {
				if(isLeader == LocalData1ToSky.instance.userId) {
					imgHost[seat].SetActive(true);
					// On the leader's own record, when that leader is the local user in a random
					// room, the screen switches to host controls. Start replaces Ready, empty
					// slots turn idle, and every other occupied slot gets a close button.
					// roomStyle then becomes 1, so this takeover happens once.
					if(roomStyle == 2) {
						btnReady.SetActive(false);
						btnStart.SetActive(true);
						for(int i=0; i<6; i++)
						{
							if(posIds[i] == 0) {	//if position is empty, set idle
								userBoard[i].SetIdle();
								userBoard[i].btnClose.SetActive(false);
							}
							else {
								// The leader's own slot gets no close button.
								if(pos != i)
									userBoard[i].btnClose.SetActive(true);
							}
						}
						roomStyle = 1;
					}
				}
				else
					imgHost[seat].SetActive(true);
			}

			// An existing flag is overwritten and a missing one is added, so the line never
			// throws.
			if(userReady.ContainsKey(userId))
				userReady[userId] = ready;
			else
				userReady.Add(userId, ready);

			// For any other user, the chat button is hidden because only the local player chats
			// from their own slot. In a private room the slot also gets a close button, and the
			// user is recorded in invitedID.
			if(userId != LocalData1ToSky.instance.userId) {
				userBoard[pos].btnChat.SetActive(false);

				if(roomStyle == 1) {	//HANYA PRIVATE ROOM
					userBoard[pos].btnClose.SetActive(true);
				}

				// The partner slot is the other side of the same seat; for example, slot 3 (seat
				// 1, side 1) has partner slot 2. The swap icon appears when that partner is the
				// local user.
				int swapPos = seat * 2;
				if(side == 0)
					swapPos = seat * 2 + 1;
				if(posIds[swapPos] == LocalData1ToSky.instance.userId) {
					btnSwap[seat].SetActive(true);
				}

				invitedID.Add(userId);
			}
			else {
				// For the local user, the swap icon appears when anyone occupies the partner slot.
				int swapPos = seat * 2;
				if(side == 0)
					swapPos = seat * 2 + 1;
				if(posIds[swapPos] > 0) {
					btnSwap[seat].SetActive(true);
				}
			}

			// The pair icon needs both members ready. Whichever partner is processed second sees
			// both flags, because each iteration stores its own flag before this check, so the
			// order of keys does not matter.
			if(ready) {
				if(userId == LocalData1ToSky.instance.userId && roomStyle == 2)
				{
					coverReady.SetActive(true);
					btnReady.SetActive(false);
				}
				
				// When the maps are consistent, side2Pos equals pos, so side2seat and side2 equal
				// seat and side.
				int side2Pos = userPos[userId];
				int side2seat = side2Pos / 2;
				int side2 = side2Pos % 2;
				if(side2 == 0)
				{
					int cekPos = posIds[side2seat * 2 + 1];
					if(cekPos > 0)
					{
						if(userReady[cekPos])
							imgReady[side2seat].SetActive(true);
					}
				}
				else if(side2 == 1)
				{
					int cekPos = posIds[side2seat * 2];
					if(cekPos > 0)
					{
						if(userReady[cekPos])
							imgReady[side2seat].SetActive(true);
					}
				}
			}
		}

		// The loading overlay is removed once the whole batch is processed, even when allData is
		// empty.
		if(LoadingUI.instance != null) {
			LoadingUI.instance.RemoveLoading();
		}
	}

	/// <summary>
	/// Ignores ids that are not seated. Otherwise it frees the slot in every map, restores the slot
	/// look for the current roomStyle and clears its chat bubble. It then resets every ready flag,
	/// because the pairings have changed.
	/// </summary>
	public void UserLeave(int userId)
	{
		if(userPos.ContainsKey(userId))
		{
			int pos = userPos[userId];
			int seat = pos / 2;
			btnSwap[seat].SetActive(false);

			userData.Remove(userId);
			posIds[pos] = 0;
			userPos.Remove(userId);
			userReady.Remove(userId);
			totalPlayers--;

			if(roomStyle == 1) {
				userBoard[pos].btnClose.SetActive(false);
				userBoard[pos].SetIdle();
			}
			else {
				userBoard[pos].SetWait();
			}

			bgChat[pos].SetActive(false);
			txtChat[pos].SetActive(false);
			txtChat[pos].GetComponent<UILabel>().text = string.Empty;
			isDisplayChat[pos] = false;
			displayChaTime[pos] = 5f;

			// Only the first matching entry is removed. The break matters because RemoveAt shifts
			// the list while countInv keeps the old length.
			int countInv = invitedID.Count;
			for(int i=0; i<countInv; i++)
			{
				if(invitedID[i] == userId)
				{
					invitedID.RemoveAt(i);
					break;
				}
			}

			
			ResetReady();
		}
	}

	// REQUEST SWAP SEAT BERIKUT DATANYA
	public void RequestSwap(int seat)
	{
		// Disables this seat's swap click until SwapUser turns it back on, so repeated clicks send
		// no further requests.
		btnSwap[seat].GetComponent<DuetRoomSwapDown>().canClick = false;

		SFSObject data = new SFSObject();
		data.PutUtfString("79", "swap");
		data.PutInt("4", seat);
		SmartFoxManager.instance.smartFox.Send(new ExtensionRequest("79", data));
	}

	/// <summary>
	/// Applies a swap result for one seat: user 1 goes to slot seat*2 and user 2 to seat*2+1. Chat
	/// bubbles on both slots are cleared first so that text does not stay over the wrong player.
	/// </summary>
	public void SwapUser(SFSObject data)
	{
		int seat = data.GetInt("seat");
		//SEBELUM MENGANTI DATA TERLEBIH DAHULU BERSIHKAN CHAT JIKA ADA
		bgChat[seat * 2].SetActive(false);
		txtChat[seat * 2].SetActive(false);
		isDisplayChat[seat * 2] = false;
		displayChaTime[seat * 2] = 0f;
		bgChat[seat * 2 + 1].SetActive(false);
		txtChat[seat * 2 + 1].SetActive(false);
		isDisplayChat[seat * 2 + 1] = false;
		displayChaTime[seat * 2 + 1] = 0f;

		//SET UI
		btnSwap[seat].GetComponent<DuetRoomSwapDown>().canClick = true;

		// Every field has a 1 or 2 suffix for the target slot; card ids use slotCard1 and
		// slotCard2 instead.
		int userId1 = data.GetInt("userId1");
		int userId2 = data.GetInt("userId2");
		string facebookId1 = data.GetUtfString("loginId1");
		string nickname1 = data.GetUtfString("loginName1");
		long league1 = data.GetLong ("league1");
		long currentCard1 = data.GetLong("slotCard1");
		long win1 = data.GetLong("n1st1");
		long lose11 = data.GetLong("n2nd1");
		long lose21 = data.GetLong("n3rd1");

		string facebookId2 = data.GetUtfString("loginId2");
		string nickname2 = data.GetUtfString("loginName2");
		long league2 = data.GetLong ("league2");
		long currentCard2 = data.GetLong("slotCard2");
		long win2 = data.GetLong("n1st2");
		long lose12 = data.GetLong("n2nd2");
		long lose22 = data.GetLong("n3rd2");

		// Same win-rate formula as AddUsers, with 0 when a player has no games.
		float winRate1;
		if(win1 + lose11 + lose21 == 0)
			winRate1 = 0f;
		else
			winRate1 = (float)win1 / (float)(win1 + lose11 + lose21) * 100f;

		float winRate2;
		if(win2 + lose12 + lose22 == 0)
			winRate2 = 0f;
		else
			winRate2 = (float)win2 / (float)(win2 + lose12 + lose22) * 100f;

		bool ready1 = data.GetBool("ready1");
		bool ready2 = data.GetBool("ready2");

		//UNTUK IMPL WIN STREAK BONUS
		long winStreak1 = data.GetLong("winStreak1");
		long winStreak2 = data.GetLong("winStreak2");
		//-------------------------------

		userBoard[seat * 2].SetActiveData(facebookId1, nickname1, (int)winRate1, (int)currentCard1, (int)league1, winStreak1);
		userBoard[seat * 2 + 1].SetActiveData(facebookId2, nickname2, (int)winRate2, (int)currentCard2, (int)league2, winStreak2);

		posIds[seat * 2] = userId1;
		posIds[seat * 2 + 1] = userId2;
		// The indexer overwrites both users' existing entries; userData is keyed by userId and so
		// needs no change.
		userPos[userId1] = seat * 2;
		userPos[userId2] = seat * 2 + 1;

		userReady[userId1] = ready1;
		userReady[userId2] = ready2;

		//REMOVE CLOSE BUTTON IF THAT DATA IS YOU
		if(userId1 != LocalData1ToSky.instance.userId) {
			userBoard[seat * 2].btnChat.SetActive(false);
			if(roomStyle == 1) {	//HANYA PRIVATE ROOM
				userBoard[seat * 2].btnClose.SetActive(true);
			}
		}
		else {
			userBoard[seat * 2].btnChat.SetActive(true);
			userBoard[seat * 2].btnClose.SetActive(false);
		}

		if(userId2 != LocalData1ToSky.instance.userId) {
			userBoard[seat * 2 + 1].btnChat.SetActive(false);
			if(roomStyle == 1) {	//HANYA PRIVATE ROOM
				userBoard[seat * 2 + 1].btnClose.SetActive(true);
			}
		}
		else {
			userBoard[seat * 2 + 1].btnChat.SetActive(true);
			userBoard[seat * 2 + 1].btnClose.SetActive(false);
		}

		// A local player who was already ready before the swap keeps the ready cover in a random
		// room.
		if(userId1 == LocalData1ToSky.instance.userId && ready1 && roomStyle == 2)
		{
			coverReady.SetActive(true);
			btnReady.SetActive(false);
		}

		if(userId2 == LocalData1ToSky.instance.userId && ready2 && roomStyle == 2)
		{
			coverReady.SetActive(true);
			btnReady.SetActive(false);
		}

		// Shows the pair icon when both members are ready; this method does not hide it otherwise.
		if(ready1 && ready2)
			imgReady[seat].SetActive(true);
	}
	// ======================================================================

	// ADD NEW USER or OPEN SLOT HANDLER
	// ======================================================================
	public void OpenRandomSlot(int pos)
	{
		// Sends the open-slot request and immediately shows the slot as waiting with a close
		// button, without waiting for a reply.
		SFSObject data = new SFSObject();
		data.PutUtfString ("79", "69");
		data.PutInt ("4", pos);
		SmartFoxManager.instance.smartFox.Send (new ExtensionRequest ("79", data));

		userBoard [pos].btnClose.SetActive (true);
		userBoard [pos].SetWait ();
	}

	public void OpenInviteFriend(int pos)
	{
		// While the global flag is set, further invite clicks do nothing, so the popup scene is
		// loaded additively at most once.
		if(!GlobalDefine.Instance.POP_UP_INVITE_BATTLE)
		{
			GlobalDefine.Instance.POP_UP_INVITE_BATTLE = true;
			Application.LoadLevelAdditive("inviteBattlePlayer");
		}
	}
	// ======================================================================


	// LEAVE ROOM & READY FROM PLAYER
	// ======================================================================
	public void OnCloseDown(int pos)
	{
		// Reads the slot state from the board component. In the player case only a request is
		// sent; in the invited-friend case local state is cleared as well. In both cases the slot
		// ends idle with no close button.
		int status = userBoard[pos].status;

		if(status == 2) 		//PLAYER
		{
			SFSObject data = new SFSObject();
			data.PutUtfString("79", "70");
			data.PutInt("4", pos);
			SmartFoxManager.instance.smartFox.Send(new ExtensionRequest("79", data));
		}
		else if(status == 1) 	//INVITED FRIEND
		{
			// 0 means the slot records no user, so nothing is sent or removed.
			int invitedId = posIds[pos];

			if(invitedId > 0)
			{
				SFSObject dataInv = new SFSObject();
				dataInv.PutUtfString("79", "66");
				dataInv.PutInt ("4", invitedId);
				SmartFoxManager.instance.smartFox.Send(new ExtensionRequest("79", dataInv));

				// Runs before the maps change, clearing every ready flag and hiding all pair
				// icons.
				ResetReady();

				userData.Remove(invitedId);
				posIds[pos] = 0;
				// Read from userPos, so the chat bubble that is cleared is the one at the removed
				// user's recorded slot.
				int invitedPos = userPos[invitedId];
				userPos.Remove(invitedId);
				totalPlayers--;

				int seat = pos/2;
				btnSwap[seat].SetActive(false);

				bgChat[invitedPos].SetActive(false);
				txtChat[invitedPos].SetActive(false);
				txtChat[invitedPos].GetComponent<UILabel>().text = string.Empty;
				isDisplayChat[invitedPos] = false;
				displayChaTime[invitedPos] = 5f;

				int countInv = invitedID.Count;
				for(int i=0; i<countInv; i++)
				{
					if(invitedID[i] == invitedId)
					{
						invitedID.RemoveAt(i);
						break;
					}
				}
			}
		}

		userBoard[pos].btnClose.SetActive(false);
		userBoard[pos].SetIdle();
	}

	/// <summary>
	/// Hides Cancel, the ready cover and all pair icons, shows Ready again in random rooms and sets
	/// every ready flag to false.
	/// </summary>
	private void ResetReady()
	{
		btnCancel.SetActive(false);
		coverReady.SetActive(false);
		for(int i=0; i<3; i++)
			imgReady[i].SetActive(false);
		if(roomStyle == 2)
			btnReady.SetActive(true);

		// The loop walks a copy of the keys because it writes values through the indexer, which
		// would otherwise change the dictionary being enumerated.
		List<int> keys = new List<int>(userReady.Keys);
		foreach(int key in keys)
		{
			userReady[key] = false;	//RESET ALL READY
		}
	}

	/// <summary>
	/// Runs the local player's ready checks in order: bananas above 0, then more than one player,
	/// then the card rules. Only when all pass is the flag set and the request sent. When the
	/// partner slot is empty, teamCard stays 0, and checkYourCardWithTeamCard treats 0 as no
	/// conflict.
	/// </summary>
	private void OnReadyDown(GameObject go)
	{
		long currentBanana = (long)LocalData1ToSky.instance.userData["banana"];
		if(currentBanana > 0)
		{
			if(totalPlayers > 1)
			{
				int myCard = 0;
				int teamCard = 0;
				SFSObject data = userData[LocalData1ToSky.instance.userId];
				myCard = (int)data.GetLong ("slotCard1");

				// userPos indexing throws if the local user is not seated.
				int myPos = userPos[LocalData1ToSky.instance.userId];
				int mySeat = myPos / 2;
				int mySide = myPos % 2;
				SFSObject dataUser;
				if(mySide == 0)
				{
					int cekUserId = posIds[mySeat * 2 + 1];
					if(cekUserId > 0) {
						dataUser = userData[cekUserId];
						teamCard = (int)dataUser.GetLong ("slotCard1");
					}
				}
				else if(mySide == 1)
				{
					int cekUserId = posIds[mySeat * 2];
					if(cekUserId > 0) {
						dataUser = userData[cekUserId];
						teamCard = (int)dataUser.GetLong ("slotCard1");
					}
				}

				bool passUnlockCard = CekPaintCard(myCard);

				// The && skips the team check when CekPaintCard already failed, so at most one
				// warning scene loads per click.
				bool sameCard = passUnlockCard && checkYourCardWithTeamCard(myCard, teamCard);

				if(passUnlockCard && !sameCard)
				{
					//USER READY CHANGE TERLEBIH DAHULU
					userReady[LocalData1ToSky.instance.userId] = true;

					//BARULAH KIRIM SINYAL KE SERVER
					SFSObject dataSend = new SFSObject();
					dataSend.PutUtfString("79", "63");
					SmartFoxManager.instance.smartFox.Send(new ExtensionRequest("79", dataSend));

					coverReady.SetActive(true);
					btnReady.SetActive(false);
				}
			}
			else
			{
				LocalData1ToSky.instance.infoWarning = "Cannot start alone.";
				Application.LoadLevelAdditive("WarningOkScene");
			}
		}
		else
		{
			Application.LoadLevelAdditive("needBanana");
		}
	}

	// uptade UI saja untuk semua user (JUGA USERNYA SENDIRING)
	public void UserReady(int userId)
	{
		// Ignores ids that are not seated. It marks the user ready and lights the seat's pair icon
		// only if the partner slot is occupied and that partner is ready as well.
		if(userPos.ContainsKey(userId))
		{
			userReady[userId] = true;

			int pos = userPos[userId];
			int seat = pos / 2;
			int side = pos % 2;
			if(side == 0)
			{
				int cekPos = posIds[seat * 2 + 1];
				if(cekPos > 0 && userReady[cekPos])
					imgReady[seat].SetActive(true);;
			}
			else if(side == 1)
			{
				int cekPos = posIds[seat * 2];
				if(cekPos > 0 && userReady[cekPos])
					imgReady[seat].SetActive(true);;
			}

			//UNTUK KONFIRMASI BAHWA USER INI (ME) TELAH READY
			if(userId == LocalData1ToSky.instance.userId && roomStyle == 2)
			{
				btnCancel.SetActive(true);
			}
		}
	}

	/// <summary>
	/// The pair icon is hidden because at least one member is no longer ready. For the local user,
	/// the cover and the Ready button are restored in either room style.
	/// </summary>
	public void UserCancelReady(int userId)
	{
		if(userPos.ContainsKey(userId))
		{
			userReady[userId] = false;

			int pos = userPos[userId];
			int seat = pos / 2;
			imgReady[seat].SetActive(false);
			if(userId == LocalData1ToSky.instance.userId)
			{
				coverReady.SetActive(false);
				btnReady.SetActive(true);
			}
		}
	}

	/// <summary>
	/// Sends the cancel request and hides Cancel and the pair icon at once; restoring the cover and
	/// Ready is left to UserCancelReady.
	/// </summary>
	private void OnCancelDown(GameObject go)
	{
		SFSObject data = new SFSObject();
		data.PutUtfString("79", "cancelReady");
		SmartFoxManager.instance.smartFox.Send(new ExtensionRequest("79", data));
		btnCancel.SetActive(false);
		int pos = userPos[LocalData1ToSky.instance.userId];
		int seat = pos / 2;
		imgReady[seat].SetActive(false);
	}

	/// <summary>
	/// The host's start check. After the banana and card checks, countReady counts ready flags and
	/// seatReady counts visible pair icons. The request goes out only when every player is ready
	/// and at least two pairs are complete. For example, two full seats all ready give 4 &gt;= 4
	/// and 2 &gt; 1, so the request is sent. Exactly one complete pair shows the alone warning, and
	/// every other case shows the not-ready warning.
	/// </summary>
	private void OnStartDown(GameObject go)
	{
		long currentBanana = (long)LocalData1ToSky.instance.userData["banana"];
		if(currentBanana > 0)
		{
            // Uses the local profile's card, not the copy in userData.
            bool passPaintCard = CekPaintCard((int)LocalData1ToSky.instance.userData["slotCard1"]);

			if(passPaintCard)
			{
				//TERLEBIH DAHULU CEK APAKAH SEMUA USER READY ATAU TIDAK
				int countReady = 0;
				foreach(int key in userReady.Keys)
				{
					if(userReady[key])
						countReady++;
				}
				
				int seatReady = 0;
				for(int i=0; i<3; i++) {
					if(imgReady[i].activeSelf)
						seatReady++;
				}
				
				if(countReady >= totalPlayers && seatReady > 1)
				{
					//LLU PROSES DATA KE SERVER
					SFSObject data = new SFSObject();
					data.PutUtfString("79", "75");
					SmartFoxManager.instance.smartFox.Send(new ExtensionRequest("79", data));
				}
				else if(seatReady == 1) {
					LocalData1ToSky.instance.infoWarning = "Cannot start alone.";
					Application.LoadLevelAdditive("WarningOkScene");
				}
				else {
					LocalData1ToSky.instance.infoWarning = "Someone is not ready yet.";
					Application.LoadLevelAdditive("WarningOkScene");
				}
			}
		}
		else
		{
			Application.LoadLevelAdditive("needBanana");
		}
	}

	/// <summary>
	/// Acts only on the local player's own slot. It opens the card picker and sends status 1, which
	/// other clients show through ShowCheckCard; DoneChooseCard sends 0 to close it.
	/// </summary>
	public void OnCardDown(int seat, int side)
	{
		int pos = seat * 2 + side;
		if(posIds[pos] == LocalData1ToSky.instance.userId)
		{
			Application.LoadLevelAdditive ("cardSelectSingle");
			SFSObject data = new SFSObject ();
			data.PutUtfString ("79", "cekCard");
			data.PutInt("4", 1);
			SmartFoxManager.instance.smartFox.Send (new ExtensionRequest ("79", data));
		}
	}

	public void DoneChooseCard()
	{
		SFSObject data = new SFSObject ();
		data.PutUtfString ("79", "cekCard");
		data.PutInt("4", 0);
		SmartFoxManager.instance.smartFox.Send (new ExtensionRequest ("79", data));
	}

	/// <summary>
	/// Status 1 puts "checking cards" in the slot's chat bubble without starting the countdown, so
	/// the bubble stays until status 0 or a later chat replaces it.
	/// </summary>
	public void ShowCheckCard(int userId, int status)
	{
		if(userPos.ContainsKey(userId))
		{
			int pos = userPos[userId];
			if(status == 1) {	//1 => CHECKING
				bgChat[pos].SetActive(true);
				txtChat[pos].SetActive(true);
				txtChat[pos].GetComponent<UILabel>().text = "checking cards";
			}
			else if(status == 0) {	//0 => CLOSE CHECK CARD
				bgChat[pos].SetActive(false);
				txtChat[pos].SetActive(false);
				txtChat[pos].GetComponent<UILabel>().text = string.Empty;
				isDisplayChat[pos] = false;
				displayChaTime[pos] = 5f;
			}
		}
	}
	/// <summary>
	/// Updates the board and the cached profile, so OnReadyDown's team-card check sees the new
	/// card. For the local user the card is also stored under "slotCard" + slotCard; for example,
	/// slotCard 1 writes key "slotCard1".
	/// </summary>
	public void SetUserCard(int userId, int cardId, int slotCard)
	{
		if(userPos.ContainsKey(userId))
		{
			int pos = userPos[userId];
			userBoard[pos].ChangeCard(cardId);

			SFSObject data = userData[userId];
			data.PutLong("slotCard1", cardId);
			userData[userId] = data;

			if(userId == LocalData1ToSky.instance.userId)
				LocalData1ToSky.instance.userData["slotCard" + slotCard] = cardId;
		}
	}

    public void OnChooseCard(int cardId)
    {
       SFSObject data = new SFSObject ();
       data.PutUtfString ("79", "57");
       data.PutInt("59", 1);
       data.PutInt("58", cardId);
       SmartFoxManager.instance.smartFox.Send (new ExtensionRequest ("79", data));
    }

    /// <summary>
    /// Unlike the other requests here, this one goes to the "1" extension with both card ids.
    /// </summary>
    public void OnChooseCardSecond(int cardId1, int cardId2)
    {
        SFSObject data = new SFSObject ();
        data.PutUtfString ("1", "580");
        data.PutInt ("581", cardId1);
        data.PutInt ("582", cardId2);
        SmartFoxManager.instance.smartFox.Send (new ExtensionRequest ("1", data));
    }
	// ======================================================================


	// LOCAL CHAT FUNC
	// ======================================================================
	private void onChatDown(GameObject go)
	{
		// Hides the player's own bubble and opens the input for their side just above their chat
		// label.
		int pos = userPos[LocalData1ToSky.instance.userId];
		bgChat[pos].SetActive(false);
		txtChat[pos].SetActive(false);
		isDisplayChat[pos] = false;
		displayChaTime[pos] = 0f;

		//IF POS = 0, 2, 4 THEN SIDE = 0 ELSE SIDE = 1
		if(pos % 2 == 0)
		{
			// Unsubscribing before subscribing keeps exactly one onSubmit handler, however often
			// the chat button is pressed.
			txtInput1.GetComponent<UIInput>().onSubmit -= TextInput1Done;
			txtInput1.SetActive(true);
			txtInput1.transform.localPosition = txtChat[pos].transform.localPosition + new Vector3(0f, 31f, 0f);
			txtInput1.GetComponent<UIInput>().text = string.Empty;
			txtInput1.GetComponent<UIInput>().selected = true;
			txtInput1.GetComponent<UIInput>().onSubmit += TextInput1Done;
		}
		else {
			txtInput2.GetComponent<UIInput>().onSubmit -= TextInput2Done;
			txtInput2.SetActive(true);
			txtInput2.transform.localPosition = txtChat[pos].transform.localPosition + new Vector3(0f, 31f, 0f);
			txtInput2.GetComponent<UIInput>().text = string.Empty;
			txtInput2.GetComponent<UIInput>().selected = true;
			txtInput2.GetComponent<UIInput>().onSubmit += TextInput2Done;
		}
	}

	/// <summary>
	/// With other players present, the text goes to the server and the bubble waits for
	/// ReceiveChat; alone, it is shown locally for 5 seconds. In every case, including empty text,
	/// the input is unsubscribed, cleared and hidden.
	/// </summary>
	public void TextInput1Done(string txt)
	{
		if(!string.IsNullOrEmpty(txt))
		{
			if(totalPlayers > 1)
			{
				//SEND TO SERVER AND WAITING RESPONE THEN UI ACTIVE & TRANSLATE LOCAL
				SFSObject data = new SFSObject ();
				data.PutUtfString ("79", "72");
				data.PutUtfString ("4", txt);
				SmartFoxManager.instance.smartFox.Send (new ExtensionRequest ("79", data));
			}
			else
			{
				//ACTIVATE UI AND TRANLATE TO LOCAL DISPLAY
				int pos = userPos[LocalData1ToSky.instance.userId];
				bgChat[pos].SetActive(true);
				txtChat[pos].SetActive(true);
				txtChat[pos].GetComponent<UILabel>().text = txt;
				isDisplayChat[pos] = true;
				displayChaTime[pos] = 5f;
			}
		}

		txtInput1.GetComponent<UIInput>().onSubmit -= TextInput1Done;
		txtInput1.GetComponent<UIInput>().text = string.Empty;
		txtInput1.SetActive(false);
	}

	/// <summary>
	/// Same as TextInput1Done, except that in the multiplayer case it also hides the own bubble
	/// background until ReceiveChat shows it.
	/// </summary>
	public void TextInput2Done(string txt)
	{
		if(!string.IsNullOrEmpty(txt))
		{
			if(totalPlayers > 1)
			{
				SFSObject data = new SFSObject ();
				data.PutUtfString ("79", "72");
				data.PutUtfString ("4", txt);
				SmartFoxManager.instance.smartFox.Send (new ExtensionRequest ("79", data));

				int pos = userPos[LocalData1ToSky.instance.userId];
				bgChat[pos].SetActive(false);
			}
			else
			{
				int pos = userPos[LocalData1ToSky.instance.userId];
				bgChat[pos].SetActive(true);
				txtChat[pos].SetActive(true);
				txtChat[pos].GetComponent<UILabel>().text = txt;
				isDisplayChat[pos] = true;
				displayChaTime[pos] = 5f;
			}
		}

		txtInput2.GetComponent<UIInput>().onSubmit -= TextInput2Done;
		txtInput2.GetComponent<UIInput>().text = string.Empty;
		txtInput2.SetActive(false);
	}

	/// <summary>
	/// Ignores ids that are not seated; otherwise it shows the text in that slot for 5 seconds.
	/// </summary>
	public void ReceiveChat(int userId, string text)
	{
		if(userPos.ContainsKey(userId))
		{
			int pos = userPos[userId];
			bgChat[pos].SetActive(true);
			txtChat[pos].SetActive(true);
			txtChat[pos].GetComponent<UILabel>().text = text;
			isDisplayChat[pos] = true;
			displayChaTime[pos] = 5f;
		}
	}

	/// <summary>
	/// Counts each active bubble down by frame time; a 5-second bubble at 60 frames per second
	/// closes after about 300 frames.
	/// </summary>
	void Update()
	{
		for(int i=0; i<6; i++)
		{
			if(isDisplayChat[i])
			{
				displayChaTime[i] -= Time.deltaTime;
				if(displayChaTime[i] <= 0f)
				{
					bgChat[i].SetActive(false);
					txtChat[i].SetActive(false);
					isDisplayChat[i] = false;
					displayChaTime[i] = 0f;
				}
			}
		}
	}

	void OnDestroy()
	{
		// Click scripts that fire after this find instance null.
		instance = null;
	}
	// ======================================================================

	//========================================================================
	private bool CekPaintCard(int card)
	{
        // Returns false for the two listed card ids and shows the warning only when infoWarning is
        // empty, so a warning that is already pending is not replaced.
        if(card == 55 || card == 47)
		{
			if(LocalData1ToSky.instance.infoWarning == string.Empty) {
				LocalData1ToSky.instance.infoWarning = "You can’t use this card in team battle";
				Application.LoadLevelAdditive("WarningOkScene");
			}
			return false;
		}
		else
			return true;
	}

	/// <summary>
	/// True means the pair is rejected: both ids are positive and either equal or in the same
	/// listed group. For example, 24 and 44 share a group and give true, while 24 and 30 give
	/// false. An id of 0 or less, such as an empty partner slot, always gives false.
	/// </summary>
	private bool checkYourCardWithTeamCard(int yourCard, int teamCard)	//true => sama card ilegal, false => legal
	{
		bool bl = false;

		if(yourCard > 0 && teamCard > 0) {
            if(yourCard == teamCard) {
				bl = true;
			}
            else if(yourCard != teamCard) {
                // 12 + 24 + 34 + 44 + 54
                if(yourCard == 12 || yourCard == 24 || yourCard == 34 || yourCard == 44 || yourCard == 54) {
                    if(teamCard == 12 || teamCard == 24 || teamCard == 34 || teamCard == 44 || teamCard == 54) {
                        bl = true;
                    }
                }
                // 30 + 40 + 50
                else if(yourCard == 30 || yourCard == 40 || yourCard == 50) {
                    if(teamCard == 30 || teamCard == 40 || teamCard == 50) {
                        bl = true;
                    }
                }
                // 10 + 22 + 32 + 42 + 52 + 58
                else if(yourCard == 10 || yourCard == 22 || yourCard == 32 || yourCard == 42 || yourCard == 52 || yourCard == 58) {
                    if(teamCard == 10 || teamCard == 22 || teamCard == 32 || teamCard == 42 || teamCard == 52 || teamCard == 58) {
                        bl = true;
                    }
                }
                // 11 + 23 + 33 + 43 + 53 + 59
                else if(yourCard == 11 || yourCard == 23 || yourCard == 33 || yourCard == 43 || yourCard == 53 || yourCard == 59) {
                    if(teamCard == 11 || teamCard == 23 || teamCard == 33 || teamCard == 43 || teamCard == 53 || teamCard == 59) {
                        bl = true;
                    }
                }
                // 48 + 56
                else if(yourCard == 48 || yourCard == 56) {
                    if(teamCard == 48 || teamCard == 56) {
                        bl = true;
                    }
                }
                // 47 + 55
                else if(yourCard == 47 || yourCard == 55) {
                    if(teamCard == 47 || teamCard == 55) {
                        bl = true;
                    }
                }
                // 9 + 21 + 31 + 41 + 51 + 57
                else if(yourCard == 9 || yourCard == 21 || yourCard == 31 || yourCard == 41 || yourCard == 51 || yourCard == 57) {
                    if(teamCard == 9 || teamCard == 21 || teamCard == 31 || teamCard == 41 || teamCard == 51 || teamCard == 57) {
                        bl = true;
                    }
                }
			}
		}

		// Uses the same empty-infoWarning rule as CekPaintCard before loading the warning scene.
		if(bl && LocalData1ToSky.instance.infoWarning == string.Empty) {
			LocalData1ToSky.instance.infoWarning = "You can’t use these cards together";
			Application.LoadLevelAdditive("WarningOkScene");
		}

		return bl;
	}
	// =======================================================================
}
