/*
 * Builds and runs a pop-up list of players who can be invited to a battle, using the leaderboard
 * data held in LocalData1ToSky. Start clears old leaderboard data, sends a server extension
 * request and shows a loading animation. When the reply arrives, GetResponFromServer wires the
 * send button, and ArrangeScrollContent fills refInviteBattlePlayer with leaderboard indices and
 * creates up to nine pooled rows. As the list scrolls, two inviteBattlePlayer_focus sentinels call
 * addAboveandRemoveBottom or addBottomandRemoveAbove, which move rows from one end of the pool to
 * the other and renumber them. Rows add or remove player IDs in idInviteBattle, and
 * ClickToSendInvitation sends that list and closes the pop-up.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Sfs2X.Entities.Data;
using Sfs2X.Requests;

public class inviteBattlePlayer : MonoBehaviour {

	/// <summary>
	/// Set in Awake and cleared in OnDestroy, so it points at the most recently awakened pop-up or
	/// is null; rows and sentinels reach the list through it.
	/// </summary>
	public static inviteBattlePlayer instance;
	/// <summary>
	/// Row pool with nine slots. A slot stays null until ArrangeScrollContent fills it, and when
	/// there are fewer than nine players only the first slots are ever filled.
	/// </summary>
	inviteBattlePlayer_content[] scrollContent = new inviteBattlePlayer_content [9];
	public GameObject 
		btClose, 
		goParentDestroy, 
		goParentDragDestroy;
	public inviteBattlePlayer_content 		prefabContent;
	/// <summary>
	/// Sentinels kept just outside the first and last rows. Their status string ("veryTop",
	/// "veryBottom", empty or "wait") decides whether scrolling past them recycles rows.
	/// </summary>
	public inviteBattlePlayer_focus 
		topContent,
		bottomContent;
	public UIGrid 							gridScroll;
	/// <summary>
	/// lengthGameobject is the number of entries in refInviteBattlePlayer once it is built.
	/// onlyShowGameobject is the pool size in use, lowered to the list length when that is under
	/// nine. idxTop and idxBottom are the list positions shown in the highest and lowest rows.
	/// </summary>
	private int 
		lengthGameobject 					= 100,
		onlyShowGameobject 					= 9,
		idxTop,
		idxBottom;
	/// <summary>
	/// Local y of the highest and lowest rows, refreshed by getTopAndBottom.
	/// </summary>
	private float 
		yTop,
		yBottom;
	private int 							thisContentID;
	/// <summary>
	/// Leaderboard user IDs currently ticked for invitation. Rows add and remove entries here, and
	/// ClickToSendInvitation sends the list and then clears it.
	/// </summary>
	public List<int> 						idInviteBattle 	= new List<int>();
	public My2dAnimasi 						prefabMiniLoading;
	private My2dAnimasi 					animLoading;
	public UIDraggablePanel 				panelScroll;
	public BoxCollider 						btSendInvite;
	public GameObject 						prefabNoData;

	// Use this for initialization
	void Awake () {
		instance = this;
	}

	void Start () {

		LocalData1ToSky.instance.ClearAllLeaderBoardData();	
		
		ISFSObject objOut = new SFSObject();
		objOut.PutUtfString ("1", "530");
		SmartFoxManager.instance.smartFox.Send( new ExtensionRequest ("1", objOut));

		UIEventListener.Get( btClose ).onClick	+= DestroyThisPopUp;

		// The loading animation stays up until ArrangeScrollContent destroys it.
		animLoading = NGUITools.AddChild(gameObject, prefabMiniLoading.gameObject).GetComponent<My2dAnimasi>();
		animLoading.PlayAnimasi("loop");

	}

	/// <summary>
	/// Runs once the server data has arrived. The send button is wired only here, so it does
	/// nothing before the list exists.
	/// </summary>
	public void GetResponFromServer () {

		UIEventListener.Get( btSendInvite.gameObject ).onClick	+= ClickToSendInvitation;

		StartCoroutine(ArrangeScrollContent());

	}

	/// <summary>
	/// Sends the IDs of friends who have the game installed, as a string array, in a server
	/// extension request.
	/// </summary>
	public void FinishGetFriendLeaderBoard () {

		ISFSObject objOut = new SFSObject();
		objOut.PutUtfString ("1", "550");
		objOut.PutUtfStringArray("551", facebookHelper.instance.IDFriendInstalledGame.ToArray());

		SmartFoxManager.instance.smartFox.Send( new ExtensionRequest ("1", objOut));

	}

	IEnumerator ArrangeScrollContent() {

		topContent.gameObject.SetActive(true);
		bottomContent.gameObject.SetActive(true);
		bottomContent.status = "veryBottom";
		topContent.status = "veryTop";

		// The list is rebuilt only when it is empty, so an existing list is reused. Players
		// already invited in whichever room UI is open are first copied into invitePlayerID, so
		// the filter below leaves them out.
		if (LocalData1ToSky.instance.refInviteBattlePlayer.Count <= 0) {

			int loop = 0;
			if (RoomCreatorUI.instance != null) {
				
				loop = RoomCreatorUI.instance.invitedID.Count;
				for(int i = 0; i < loop; i++) {
					LocalData1ToSky.instance.invitePlayerID.Add(RoomCreatorUI.instance.invitedID[i]);
				}
			}
			else if (DuetCreateRoomUI.instance != null) {
				loop = DuetCreateRoomUI.instance.invitedID.Count;
				for(int i = 0; i < loop; i++) {
					LocalData1ToSky.instance.invitePlayerID.Add(DuetCreateRoomUI.instance.invitedID[i]);
				}
			}

			// FriendRefToMain holds indices into the leaderboard arrays. The first pass adds
			// active friends and the second adds inactive ones; both skip the local user and any
			// ID in invitePlayerID. Example: friends at indices 4 (inactive), 7 (active) and 9
			// (active) give the list 7, 9, 4.
			loop = LocalData1ToSky.instance.FriendRefToMain.Count;
			int loopAgain = LocalData1ToSky.instance.invitePlayerID.Count;
			bool boleAdd = true;
			for(int i = 0; i < loop; i++) {
				
				if(LocalData1ToSky.instance.allIDLeaderBoard[LocalData1ToSky.instance.FriendRefToMain[i]] != LocalData1ToSky.instance.userId && LocalData1ToSky.instance.allIsUserActive[LocalData1ToSky.instance.FriendRefToMain[i]]) {
					
					boleAdd = true;
					for(int j = 0; j < loopAgain; j++) {
						if(LocalData1ToSky.instance.allIDLeaderBoard[LocalData1ToSky.instance.FriendRefToMain[i]] == LocalData1ToSky.instance.invitePlayerID[j]) {
							boleAdd = false;
							break;
						}
					}
					
					if(boleAdd) {
						LocalData1ToSky.instance.refInviteBattlePlayer.Add(LocalData1ToSky.instance.FriendRefToMain[i]);
					}
					
				}
				
			}
			
			for(int i = 0; i < loop; i++) {
				
				if(LocalData1ToSky.instance.allIDLeaderBoard[LocalData1ToSky.instance.FriendRefToMain[i]] != LocalData1ToSky.instance.userId && !LocalData1ToSky.instance.allIsUserActive[LocalData1ToSky.instance.FriendRefToMain[i]]) {
					
					boleAdd = true;
					for(int j = 0; j < loopAgain; j++) {
						if(LocalData1ToSky.instance.allIDLeaderBoard[LocalData1ToSky.instance.FriendRefToMain[i]] == LocalData1ToSky.instance.invitePlayerID[j]) {
							boleAdd = false;
							break;
						}
					}
					
					if(boleAdd) {
						LocalData1ToSky.instance.refInviteBattlePlayer.Add(LocalData1ToSky.instance.FriendRefToMain[i]);
					}
					
				}
				
			}
		
		}

		
		Destroy(animLoading.gameObject);
		
		lengthGameobject = LocalData1ToSky.instance.refInviteBattlePlayer.Count;

		if (lengthGameobject > 0) {

			// With fewer players than the pool, recycling is never needed, so the sentinels are
			// destroyed and the pool shrinks to the list length. For example, 5 players give 5
			// rows.
			if (lengthGameobject < onlyShowGameobject) {
				Destroy(topContent.gameObject);
				Destroy(bottomContent.gameObject);
				onlyShowGameobject = lengthGameobject;
			}
			
			// Row i shows list entry i and is placed i cellHeights down. Its name "user_i" is how
			// the recycling code later reads back which entry the row holds. One row is created
			// per frame.
			for (int i = 0; i < onlyShowGameobject; i++) {
				
				scrollContent[i] 					= NGUITools.AddChild( gridScroll.gameObject, prefabContent.gameObject).GetComponent<inviteBattlePlayer_content>();
				scrollContent[i].transform.localPosition 	= new Vector3 (0, - (i * gridScroll.cellHeight), 0);
				scrollContent[i].SetValue(i);
				scrollContent[i].name 				= "user_" + i;
				
				yield return new WaitForEndOfFrame();
				
			}
			
			idxTop = 0;
			idxBottom = onlyShowGameobject - 1;
			
			// After the per-frame yields, sentinels destroyed above read as null here. The top
			// sentinel keeps "veryTop" because the list starts at entry 0, and clearing the bottom
			// status arms it.
			if (bottomContent != null) {
				topContent.transform.localPosition 		= new Vector3 (0, 0 - gridScroll.cellHeight, 0);
				bottomContent.transform.localPosition 	= new Vector3 (0, - ((onlyShowGameobject - 2) * gridScroll.cellHeight), 0);
				bottomContent.status 					= string.Empty;
			}

		} else {

			NGUITools.AddChild(gameObject, prefabNoData);

		}

		Resources.UnloadUnusedAssets ();
		
	}

	public void UpdateInviteBattleList() {

		StartCoroutine(ReArrangeScrollContent());

	}

	/// <summary>
	/// Unlike the first build, this rebuild always runs and restarts the view from entry 0.
	/// </summary>
	IEnumerator ReArrangeScrollContent() {

		List<string> toUserSend = new List<string>();

		// Sentinels are reset only if they still exist. Each pool row goes back to its starting
		// slot at -i * cellHeight.
		if (topContent != null) {
			
			topContent.gameObject.SetActive(true);
			bottomContent.gameObject.SetActive(true);
			bottomContent.status = "veryBottom";
			topContent.status = "veryTop";
			
			topContent.transform.localPosition = new Vector3 (0, 0, 0);
			bottomContent.transform.localPosition = new Vector3 (0, 0, 0);
			
		}
		panelScroll.ResetPosition();
		gridScroll.Reposition();

		for (int i = 0; i < scrollContent.Length; i++) {
			
			if(scrollContent[i] != null) {
				scrollContent[i].transform.localPosition = new Vector3 (0, - (i * gridScroll.cellHeight), 0);
			}
			
		}

		// This pass scans every leaderboard entry rather than FriendRefToMain. As before, active
		// players come before inactive ones and the local user is skipped.
		LocalData1ToSky.instance.refInviteBattlePlayer.Clear();
		
		int loop = LocalData1ToSky.instance.allIDLeaderBoard.Count;
		int loopAgain = LocalData1ToSky.instance.invitePlayerID.Count;
		bool boleAdd = true;
		for(int i = 0; i < loop; i++) {
			
			if(LocalData1ToSky.instance.allIDLeaderBoard[i] != LocalData1ToSky.instance.userId && LocalData1ToSky.instance.allIsUserActive[i]) {
				
				boleAdd = true;
				for(int j = 0; j < loopAgain; j++) {
					// An entry that is already invited is left out of the list. invitePlayerStatus
					// is read at the same index j as invitePlayerID. An "offline", non-guest
					// invitee has its Facebook ID queued for the request sent at the end.
					if(LocalData1ToSky.instance.allIDLeaderBoard[i] == LocalData1ToSky.instance.invitePlayerID[j]) {
						if( LocalData1ToSky.instance.invitePlayerStatus[j] == "offline" && !LocalData1ToSky.instance.allIsGuestLeaderBoard[i] ) {
							toUserSend.Add(LocalData1ToSky.instance.allFBIDLeaderBoard[i]);
						}
						boleAdd = false;
						break;
					}
				}
				
				if(boleAdd) {
					LocalData1ToSky.instance.refInviteBattlePlayer.Add(i);
				}
				
			}
			
		}
		
		for(int i = 0; i < loop; i++) {
			
			if(LocalData1ToSky.instance.allIDLeaderBoard[i] != LocalData1ToSky.instance.userId && !LocalData1ToSky.instance.allIsUserActive[i]) {
				
				boleAdd = true;
				for(int j = 0; j < loopAgain; j++) {
					if(LocalData1ToSky.instance.allIDLeaderBoard[i] == LocalData1ToSky.instance.invitePlayerID[j]) {
						if( LocalData1ToSky.instance.invitePlayerStatus[j] == "offline" && !LocalData1ToSky.instance.allIsGuestLeaderBoard[i] ) {
							toUserSend.Add(LocalData1ToSky.instance.allFBIDLeaderBoard[i]);
						}
						boleAdd = false;
						break;
					}
				}
				
				if(boleAdd) {
					LocalData1ToSky.instance.refInviteBattlePlayer.Add(i);
				}
				
			}
			
		}
		
		lengthGameobject = LocalData1ToSky.instance.refInviteBattlePlayer.Count;
		
		// Shrinking works as in ArrangeScrollContent. Rows past the new length are hidden and
		// moved to the origin; for example, 6 entries with 9 rows hides rows 6 to 8.
		if(lengthGameobject < onlyShowGameobject) {
			
			if(topContent != null) {
				Destroy(topContent.gameObject);
				Destroy(bottomContent.gameObject);
			}
			
			onlyShowGameobject = lengthGameobject;
			
		}
		
		for(int i = 0; i < scrollContent.Length; i++) {
			
			if(scrollContent[i] != null) {

				if(i < onlyShowGameobject) {
					
					scrollContent[i].SetValue(i);
					scrollContent[i].transform.localPosition = new Vector3 (0, - (i * gridScroll.cellHeight), 0);

				} else {
					
					scrollContent[i].gameObject.SetActive(false);
					scrollContent[i].transform.localPosition = new Vector3 (0, 0, 0);

				}
				scrollContent[i].name = "user_" + i;

			}

		}

		idxTop = 0;
		idxBottom = onlyShowGameobject - 1;
		
		if (bottomContent != null) {
			topContent.transform.localPosition = new Vector3 (0, 0 - gridScroll.cellHeight, 0);
			bottomContent.transform.localPosition = new Vector3 (0, - ((onlyShowGameobject - 2) * gridScroll.cellHeight), 0);
			bottomContent.status = string.Empty;
		}

		// Waits one frame, then unloads assets and re-enables the send button that
		// ClickToSendInvitation disabled.
		yield return new WaitForEndOfFrame ();
		Resources.UnloadUnusedAssets ();

		// free again
		btSendInvite.enabled = true;

		if (toUserSend.Count > 0) {
			facebookHelper.instance.sendInviteBattleRequest(toUserSend);
		}
		
	}

	void ClickToSendInvitation (GameObject go) {

		// Does nothing when no player is ticked.
		if (idInviteBattle.Count <= 0) {
			return;
		}

		// Disabling the collider blocks repeat taps from sending the request twice.
		btSendInvite.enabled	= false;

		int[] arr_idInvite 	= idInviteBattle.ToArray();
		
		ISFSObject dataObject 	= new SFSObject();
		dataObject.PutUtfString("1", "590");//cmd

		// The "type" field is "solo" or "duet" depending on which room UI instance exists, and it
		// is left out if neither exists.
		if(RoomCreatorUI.instance != null) { 
			dataObject.PutUtfString("type", "solo");
		}
		else if(DuetCreateRoomUI.instance != null) { 
			dataObject.PutUtfString("type", "duet");
		}

		dataObject.PutIntArray("591", arr_idInvite);
		
		SmartFoxManager.instance.smartFox.Send( new ExtensionRequest ( "1", dataObject ));

		idInviteBattle.Clear();


		

		DestroyThisPopUp(btClose);

	}

	/// <summary>
	/// Scrolling up moves up to a third of the pool (9 / 3 = 3 rows) from the bottom to above the
	/// top row. The count is capped by how many entries lie above idxTop. Example: top 5 and bottom
	/// 13 give overbottom 10, so the rows showing 11, 12 and 13 become 4, 3 and 2, placed one, two
	/// and three cellHeights above the old top. When idxTop is 0, sent is 0 and no row moves.
	/// </summary>
	public void addAboveandRemoveBottom () {

		getTopAndBottom ();

		// check idx atas
		int sent = onlyShowGameobject / 3;

		int overtop = idxTop - sent;
		if (overtop <= 0) {
			sent = idxTop;
		}
		
		int overbottom = idxBottom - sent;
		
		int idxNewTop = idxTop - 1;
		int scrLen = 0;
		thisContentID = -5;
		
		// sent is reused here as the placement step, so each recycled row lands one more
		// cellHeight up.
		sent = 1;
		string str = string.Empty;
		scrLen = scrollContent.Length;
		for (int i = 0; i < scrLen; i++) {
			
			str = scrollContent[i].name.Replace("user_", string.Empty);
			int.TryParse(str, out thisContentID);
			
			if(thisContentID > overbottom) {
				
				scrollContent[i].name = "user_" + idxNewTop;
				scrollContent[i].SetValue(idxNewTop);
				scrollContent[i].transform.localPosition = new Vector3 (0, yTop + (sent * gridScroll.cellHeight), 0);
				sent ++;
				idxNewTop--;
				
			}
			
		}

		// Recomputed after the move, so the sentinels land one cellHeight outside the new ends.
		getTopAndBottom ();

		topContent.transform.localPosition = new Vector3 (0, yTop - gridScroll.cellHeight, 200);
		// Hitting the cap means entry 0 is shown, so the top sentinel is parked. A bottom sentinel
		// parked at "veryBottom" is re-armed, because rows now lie below it again.
		if (overtop <= 0) {
			topContent.status = "veryTop";
		} else {
			topContent.status = string.Empty;
		}
		
		bottomContent.transform.localPosition = new Vector3 (0, yBottom + gridScroll.cellHeight, 200);
		if (bottomContent.status == "veryBottom") {
			bottomContent.status = string.Empty;
		}
		
	}
	
	/// <summary>
	/// Scrolling down mirrors addAboveandRemoveBottom, moving rows from the top to below the
	/// bottom. The count is capped so idxBottom never passes the last entry. Example: 20 entries,
	/// top 0 and bottom 8 give overtop 3, so rows 0, 1 and 2 become 9, 10 and 11. With 12 entries,
	/// top 2 and bottom 10, sent becomes 1 and only row 2 moves, to 11.
	/// </summary>
	public void addBottomandRemoveAbove () {
		
		getTopAndBottom ();
		
		// check idx atas
		int sent = onlyShowGameobject / 3;
		
		int overbottom = idxBottom + sent;
		if(overbottom >= lengthGameobject) {
			sent = lengthGameobject - idxBottom - 1;
		}
		
		int overtop = idxTop + sent;
		
		int idxNewBottom = idxBottom + 1;
		int scrLen = 0;
		thisContentID = -5;
		
		sent = 1;
		string str = string.Empty;
		scrLen = scrollContent.Length;
		for(int i = 0; i < scrLen; i++) {
			
			str = scrollContent[i].name.Replace("user_", string.Empty);
			int.TryParse(str, out thisContentID);

			if(thisContentID < overtop) {
				
				scrollContent[i].name = "user_" + idxNewBottom;
				scrollContent[i].SetValue(idxNewBottom);
				scrollContent[i].transform.localPosition = new Vector3 (0, yBottom - (sent * gridScroll.cellHeight), 0);
				sent ++;
				idxNewBottom++;
				
			}
			
		}
		
		getTopAndBottom ();
		
		topContent.transform.localPosition = new Vector3 (0, yTop - gridScroll.cellHeight, 200);
		if (topContent.status == "veryTop") {
			topContent.status = string.Empty;
		}
		
		bottomContent.transform.localPosition = new Vector3 (0, yBottom + gridScroll.cellHeight, 200);
		// Reaching the last entry parks the bottom sentinel.
		if (overbottom >= lengthGameobject) {
			bottomContent.status = "veryBottom";
		}else {
			bottomContent.status = string.Empty;
		}
		
	}
	
	/// <summary>
	/// Finds the highest and lowest rows by local y and reads their list positions from the
	/// "user_N" names. This is needed because recycling leaves array order unrelated to screen
	/// order. It expects every pool slot to be filled.
	/// </summary>
	void getTopAndBottom () {

		int scrLen = -5;
		string str = string.Empty;
		thisContentID = -5;

		yTop = scrollContent[0].transform.localPosition.y;
		yBottom = scrollContent[0].transform.localPosition.y;

		scrLen = scrollContent.Length;
		str = scrollContent[0].name.Replace("user_", string.Empty);
		int.TryParse(str, out thisContentID);
		idxTop = thisContentID;
		idxBottom = thisContentID;
		for(int i = 0; i < scrLen; i++) {
			str = scrollContent[i].name.Replace("user_", string.Empty);
			int.TryParse(str, out thisContentID);

			if(scrollContent[i].transform.localPosition.y < yBottom) {
				yBottom = scrollContent[i].transform.localPosition.y;
				idxBottom = thisContentID;
			}
			
			if(scrollContent[i].transform.localPosition.y > yTop) {
				yTop = scrollContent[i].transform.localPosition.y;
				idxTop = thisContentID;
			}
		}
		
	}

	/// <summary>
	/// Clears the global pop-up flag and destroys both parent objects. It also serves as the
	/// close-button handler, which is why it takes the clicked object.
	/// </summary>
	void DestroyThisPopUp (GameObject go) {
		GlobalDefine.Instance.POP_UP_INVITE_BATTLE = false;
		Destroy(goParentDragDestroy.gameObject);
		Destroy(goParentDestroy.gameObject);
		Resources.UnloadUnusedAssets ();
	}

	public void DestroyThis () {
		DestroyThisPopUp(btClose);
	}

	/// <summary>
	/// Forwards the ID to JustUpdatePhoto on each row that has been created.
	/// </summary>
	public void UpdatePhoto (string fbID) {

		int scrLen = scrollContent.Length;
		
		for(int i = 0; i < scrLen; i++) {
			
			if(scrollContent[i] != null) {
				scrollContent[i].JustUpdatePhoto(fbID);
			}
			
		}

	}
	
	void OnDestroy () {
		instance = null;
	}

}
