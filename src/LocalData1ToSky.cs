/*
 * Holds the client's session state in one scene object that other scripts reach through the static
 * instance: login identity, user dictionaries, messages, leaderboard, team, tournament, battle and
 * rank-up data, mostly as groups of lists. Start publishes the instance and restores a saved login
 * from PlayerPrefs. setAndSaveUserLoginData and resetLoginStatus write that login back.
 * resetAllData and ClearAllLeaderBoardData empty the lists in bulk, and SaveMessage replaces the
 * message lists from server arrays. Two coroutines download rank-up profile pictures one at a time
 * into a texture cache keyed by id, which both of them share.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Must sit on an active GameObject, because Start sets the singleton and the image coroutines run
/// on this component.
/// </summary>
public class LocalData1ToSky : MonoBehaviour {
	
	/// <summary>
	/// Assigned in Start rather than Awake, so it stays null for any script that reads it before
	/// this component's first Start; if several copies exist, the last one to start overwrites it.
	/// </summary>
	public static LocalData1ToSky instance;

	//local data
	
	public int loginSatus;
	public int userId;
	/// <summary>
	/// Restored from PlayerPrefs only when the stored LoginStatus is 1; otherwise it keeps its
	/// prior value until setAndSaveUserLoginData assigns it.
	/// </summary>
	public string loginId;
	public string userName;
	public bool isGuest;
	/// <summary>
	/// Start forces this back to false, so a value set in the Inspector has no effect once Start
	/// has run.
	/// </summary>
	public bool isDebug = false;
	/// <summary>
	/// Start sets this to a fixed literal, overriding any Inspector value.
	/// </summary>
	public string gameVersion;
	public long MainMenuResetTime;
	
	public Sfs2X.Entities.SFSUser smartFoxUser;
	//users
	public Dictionary<string, long> userData = new Dictionary<string, long>();
	/// <summary>
	/// resetAllData empties userData, monkeyCard and finishMission, but nothing in this class
	/// clears the three userSkin dictionaries.
	/// </summary>
	public Dictionary<string, int> monkeyCard = new Dictionary<string, int>();
	public Dictionary<string, int> finishMission = new Dictionary<string, int>();
	public Dictionary<string, int> userSkin = new Dictionary<string, int>();
	public Dictionary<string, long> userSkinTime = new Dictionary<string, long>();
	public Dictionary<string, long> userSkinStart = new Dictionary<string, long>();
	
	//ingame data
	
	public List<string> invitedFriend = new List<string>();
	
	//message	
	public int totalMessage;
	/// <summary>
	/// SaveMessage rebuilds MessageText, MessageIndex, MessageSenderID, MessageSenderName and
	/// MessageIsSenderGuest together, so an index i refers to the same message in all five, and
	/// totalMessage holds their count.
	/// </summary>
	public List<string> MessageText = new List<string>();
	public List<long> MessageIndex = new List<long>();
	public List<string> MessageSenderID = new List<string>();
	public List<string> MessageSenderName = new List<string>();
	public List<bool> MessageIsSenderGuest = new List<bool>();
	
	public int tempCardChoose;
	public int createRoomStyle;
	
	//player send to player
	//[int] = sender fb id, ex: Banana from a friend
	//[Text] = Join|Banana string as return based on sender fb id
	public List<int> IdFBBananaRequest = new List<int>();
	public int cardSlot1 = -5;
	/// <summary>
	/// Both reset methods clear this block together with the score, invite, friend-score, team and
	/// rank lists below.
	/// </summary>
	public List<int> allIDLeaderBoard = new List<int>();
	public List<string> allNameLeaderBoard = new List<string>();
	public List<string> allFBIDLeaderBoard = new List<string>();
	public List<bool> allIsGuestLeaderBoard = new List<bool>();
	public List<long> allLeagueLeaderBoard = new List<long>();
	public List<int> UserReceivedBanana = new List<int>();
	public List<int> UserReceivedBananaAnim = new List<int>();
	public List<bool> allIsUserActive = new List<bool>();
	public List<long> all1stScore = new List<long>();
	public List<long> all2ndScore = new List<long>();
	public List<long> all3rdScore = new List<long>();
	public List<long> allSlot1 = new List<long>();
	public List<long> allRankLeague = new List<long>();
	public List<long> allRankStatus = new List<long>();
	public List<string> allUserStatus = new List<string>();
	
	public List<long> submitClassicCurrent = new List<long>();
	public List<long> submitClassicBest = new List<long>();
	public List<long> submitInfiniteCurrent = new List<long>();
	public List<long> submitInfiniteBest = new List<long>();
	public List<long> submitScoreCurrent = new List<long>();
	public List<long> submitScoreBest = new List<long>();
	public List<long> scoreBest = new List<long>();
	public List<int> refScoreBest = new List<int>();
	public List<long> scoreCurrent = new List<long>();
	public List<int> refScoreCurrent = new List<int>();
	public List<long> infiniteBest = new List<long>();
	public List<int> refInfiniteBest = new List<int>();
	public List<long> infiniteCurrent = new List<long>();
	public List<int> refInfiniteCurrent = new List<int>();
	public List<long> classicBest = new List<long>();
	public List<int> refClassicBest = new List<int>();
	public List<long> classicCurrent = new List<long>();
	public List<int> refClassicCurrent = new List<int>();
	public List<int> refDivisionLeaderboard = new List<int>();
	public List<int> refDivisionScore = new List<int>();
	
	public List<int> refInviteBattlePlayer = new List<int>();
	public List<int> invitePlayerID = new List<int>();
	public List<string> invitePlayerStatus = new List<string>();
	
	public List<int> FriendRefToMain = new List<int>();
	public List<int> refFriendScoreClassic = new List<int>();
	public List<long> FriendScoreClassic = new List<long>();
	public List<int> refFriendScoreInfinite = new List<int>();
	public List<long> FriendScoreInfinite = new List<long>();
	public List<int> refFriendScoreBattle = new List<int>();
	public List<long> FriendScoreBattle = new List<long>();
	
	/// <summary>
	/// The team lists from allTeamID to allTeamSubmit are cleared by both resetAllData and
	/// ClearAllLeaderBoardData.
	/// </summary>
	public List<long> allTeamID = new List<long>();
	public List<int> allTeamUser1 = new List<int>();
	public List<int> allTeamUser2 = new List<int>();
	public List<string> allTeamUserName1 = new List<string>();
	public List<string> allTeamUserName2 = new List<string>();
	public List<string> allTeamUserLogin1 = new List<string>();
	public List<string> allTeamUserLogin2 = new List<string>();
	public List<int> allTeamScoreType = new List<int>();
	public List<int> allTeamScore = new List<int>();
	public List<long> allTeamSubmit = new List<long>();
	
	public List<long> refTeamAllTime = new List<long>();
	public List<int> scoreTeamAllTimer = new List<int>();
	
	public List<long> refTeamWorld = new List<long>();
	public List<int> scoreTeamWorld = new List<int>();

	public List<long> refTeamFB = new List<long>();
	public List<int> scoreTeamFB = new List<int>();
	public List<string> CongratTypeMessage = new List<string>();
	public List<int> CongratAmountReward = new List<int>();
	public List<string> CongratTypeReward = new List<string>();
	public List<long> CongratTotalAmount = new List<long>();
	public List<bool> CongratIsSuperMonkeyCard = new List<bool>();
	public List<int> GotTypeMonkeyCard = new List<int>();
	public List<bool> showOnceMonkeyCard = new List<bool>();
	
	// World Tournament Game
	
	public List<int> idWorldClassicTournament = new List<int>();
	/// <summary>
	/// Neither reset method clears the world tournament id and score lists, so their entries
	/// survive a reset.
	/// </summary>
	public List<int> idWorldInfiniteTournament = new List<int>();
	public List<int> idWorldBattleTournament = new List<int>();
	public List<int> idWorldBattleTeam1Tournament = new List<int>();
	public List<int> idWorldBattleTeam2Tournament = new List<int>();
	
	public List<int> ScoreWorldClassicTournament = new List<int>();
	public List<int> ScoreWorldInfiniteTournament = new List<int>();
	public List<int> ScoreWorldBattleTournament = new List<int>();
	public List<int> ScoreWorldBattleTeamTournament = new List<int>();
	
	// battle result
	public List<int> battleWinners = new List<int>();
	/// <summary>
	/// resetAllData clears the battle result lists, but ClearAllLeaderBoardData does not.
	/// </summary>
	public List<int> battleScores = new List<int>();
	public List<int> battleCoins = new List<int>();
	public List<int> battleNumbers = new List<int>();
	public List<int> battleEmblems = new List<int>();
	public List<int> battleCards = new List<int>();
	public List<string> battleNames = new List<string>();
	public List<string> battleIds = new List<string>();
	
	//single game
	public long singleResult;
	public int singleRewardCoin;
	public int singleRewardCard;
	public bool singlePassBest;
	public int singleGameType;
	
	//battle game
	public int battleTotal;
	
	public string jokerChar = string.Empty;
	
	public string infoWarning;
	
	public string inviteType = string.Empty;
	public string inviteerId = null;
	public bool SpecialLoadingAcceptInvite = false;
	public string inviteRoomName = null;
	
	/// <summary>
	/// Neither reset method touches these navigation flags, so each one keeps its value until some
	/// other code changes it.
	/// </summary>
	public bool backFromResult = false;
	public bool backFromTeamResult = false;
	public bool isGameToLobby = false;
	
	public bool TutorToBattle = false;
	public bool TutorToResult = false;
	
	public bool loadingToClassic = false;
	public bool loadingToInfinite = false;
	public bool loadingToSoloRoom = false;
	public bool loadingToTeamRoom = false;
	
	public int rankUpTotalFriend = 0;
	public int rankUpType;
	public bool canShowRankUp = false;
	public int rankUpLastRank;
	public int rankUpCurRank;
	
	/// <summary>
	/// Both reset methods leave the rank-up lists alone; the image coroutines read
	/// rankUpFacebookId1 and rankUpFacebookId2 to decide which pictures to fetch.
	/// </summary>
	public List<int> rankUpUserId1 = new List<int>();
	public List<int> rankUpUserId2 = new List<int>();
	public List<int> rankUpLeague1 = new List<int>();
	public List<int> rankUpLeague2 = new List<int>();
	public List<long> rankUpScore = new List<long>();
	public List<long> rankUpSubmit = new List<long>();
	
	public List<string> rankUpFacebookId1 = new List<string>();
	public List<string> rankUpFacebookId2 = new List<string>();
	public List<string> rankUpName1 = new List<string>();
	public List<string> rankUpName2 = new List<string>();
	/// <summary>
	/// Texture cache keyed by id that both image coroutines share. This class only ever adds
	/// entries and never removes them, so a picture downloaded once is reused on later runs.
	/// </summary>
	public Dictionary<string,Texture2D> facebookRankUpCollection = new Dictionary<string, Texture2D>();
	
	public bool updateProgress = false;
	
	//online support
	
	[HideInInspector]
	public List<string> facebookFriendId = new List<string>();
	[HideInInspector]
	public List<string> facebookFriendName = new List<string>();
	
	//new monkey card
	public Texture2D newMonkeyInfo;
	public string newMonkeyString;
	public bool showNewMonkey;
	
	//mainmenu
	public List<string> ArrangePopUpMainMenu = new List<string>();
	
	/// <summary>
	/// Fixed-size arrays of three entries, so any index above 2 throws.
	/// </summary>
	public int[] progressWd = new int[3];
	public int[] progressFb = new int[3];
	
	//sticky anim
	public int shopJump = -1;
	
	/// <summary>
	/// Runs once before this object's first Update. It also disables screen sleep and multi-touch
	/// for the whole app, because the Screen and Input settings are global.
	/// </summary>
	void Start () {
		
		instance = this;
		
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
		Input.multiTouchEnabled = false;
		
		isDebug = false;
		
		gameVersion = "1.91";
		
		// The login fields are restored only when the stored value is exactly 1; with no saved
		// key, the default 0 leaves them untouched.
		loginSatus = PlayerPrefs.GetInt("LoginStatus", 0);
		if(loginSatus == 1) {
			loginId = PlayerPrefs.GetString("LoginId");
			userName = PlayerPrefs.GetString("UserName");
			// A missing IsGuest key reads as 0, so an absent value means the user is not a guest.
			isGuest = PlayerPrefs.GetInt("IsGuest") > 0 ? true : false;
		}
		
	}
	
	/// <summary>
	/// Writes the same four PlayerPrefs keys that Start reads, with LoginStatus set to 1 so the
	/// next launch restores this login; the in-memory loginSatus field is not changed here.
	/// </summary>
	public void setAndSaveUserLoginData(string id, string name, bool guest) {
		
		loginId = id;
		userName = name;
		isGuest = guest;
		PlayerPrefs.SetString("LoginId", loginId);
		PlayerPrefs.SetString("UserName", userName);
		PlayerPrefs.SetInt("IsGuest", isGuest ? 1 : 0);
		PlayerPrefs.SetInt("LoginStatus", 1);
		
		// Save writes the values to disk right away, instead of waiting for Unity's usual save
		// when the application quits.
		PlayerPrefs.Save();
		
	}
	
	/// <summary>
	/// Empties the session collections, including the battle, message, congratulation and user
	/// dictionary data that ClearAllLeaderBoardData keeps. It leaves the userSkin dictionaries,
	/// world tournament lists, rank-up data, the texture cache and scalar fields such as
	/// totalMessage as they are.
	/// </summary>
	public void resetAllData() {
		
		CongratTypeMessage.Clear();
		CongratAmountReward.Clear();
		CongratTypeReward.Clear();
		CongratTotalAmount.Clear();
		CongratIsSuperMonkeyCard.Clear();
		GotTypeMonkeyCard.Clear();
		showOnceMonkeyCard.Clear();

		battleWinners.Clear();
		battleScores.Clear();
		battleCoins.Clear();
		battleNumbers.Clear();
		battleEmblems.Clear();
		battleCards.Clear();
		battleNames.Clear();
		battleIds.Clear();
		
		userData.Clear();
		monkeyCard.Clear();
		finishMission.Clear();
		
		invitedFriend.Clear();
	
		MessageText.Clear();
		MessageIndex.Clear();
		MessageSenderID.Clear();
		MessageSenderName.Clear();
		MessageIsSenderGuest.Clear();
		
		allIDLeaderBoard.Clear();
		allNameLeaderBoard.Clear();
		allFBIDLeaderBoard.Clear();
		allIsGuestLeaderBoard.Clear();
		allLeagueLeaderBoard.Clear();
		UserReceivedBanana.Clear();
		UserReceivedBananaAnim.Clear();
		allIsUserActive.Clear();
		all1stScore.Clear();
		all2ndScore.Clear();
		all3rdScore.Clear();
		allSlot1.Clear();
		allUserStatus.Clear();
		
		submitClassicCurrent.Clear();
		submitClassicBest.Clear();
		submitInfiniteCurrent.Clear();
		submitInfiniteBest.Clear();
		submitScoreCurrent.Clear();
		submitScoreBest.Clear();
		scoreBest.Clear();
		refScoreBest.Clear();
		scoreCurrent.Clear();
		refScoreCurrent.Clear();
		infiniteBest.Clear();
		refInfiniteBest.Clear();
		infiniteCurrent.Clear();
		refInfiniteCurrent.Clear();
		classicBest.Clear();
		refClassicBest.Clear();
		classicCurrent.Clear();
		refClassicCurrent.Clear();
		refDivisionLeaderboard.Clear();
		refDivisionScore.Clear();
		
		
		refInviteBattlePlayer.Clear();
		invitePlayerID.Clear();
		invitePlayerStatus.Clear();
		
		FriendRefToMain.Clear();
		refFriendScoreClassic.Clear();
		FriendScoreClassic.Clear();
		refFriendScoreInfinite.Clear();
		FriendScoreInfinite.Clear();
		refFriendScoreBattle.Clear();
		FriendScoreBattle.Clear();
		
		allTeamID.Clear();
		allTeamUser1.Clear();
		allTeamUser2.Clear();
		allTeamUserName1.Clear();
		allTeamUserName2.Clear();
		allTeamUserLogin1.Clear();
		allTeamUserLogin2.Clear();
		
		allTeamScoreType.Clear();
		allTeamScore.Clear();
		allTeamSubmit.Clear();
		
		refTeamAllTime.Clear();
		refTeamWorld.Clear();
		refTeamFB.Clear();
		scoreTeamAllTimer.Clear();
		scoreTeamWorld.Clear();
		scoreTeamFB.Clear();
		
		allRankLeague.Clear();
		allRankStatus.Clear();
		
		IdFBBananaRequest.Clear();
		
		//reset  
		
		facebookHelper.instance.inviteFriendId.Clear();
		// These facebookHelper calls, together with the one just above, go through
		// facebookHelper.instance, so that object must exist when resetAllData runs. Otherwise a
		// NullReferenceException stops the reset after all local lists have already been cleared.
		facebookHelper.instance.inviteFriendName.Clear();
		facebookHelper.instance.QueueLeaderboardID.Clear();
		facebookHelper.instance.PhotoLeaderboardID.Clear();
		facebookHelper.instance.alreadyDownloadLeaderboardID.Clear();
	}
	
	/// <summary>
	/// Clears only the leaderboard, score, invite, friend-score, team and rank groups, the same set
	/// resetAllData clears, so leaderboard data can be refreshed without losing messages, battle
	/// results or user dictionaries.
	/// </summary>
	public void ClearAllLeaderBoardData(){
		allIDLeaderBoard.Clear();
		allNameLeaderBoard.Clear();
		allFBIDLeaderBoard.Clear();
		allIsGuestLeaderBoard.Clear();
		allLeagueLeaderBoard.Clear();
		UserReceivedBanana.Clear();
		UserReceivedBananaAnim.Clear();
		allIsUserActive.Clear();
		all1stScore.Clear();
		all2ndScore.Clear();
		all3rdScore.Clear();
		allSlot1.Clear();
		allUserStatus.Clear();
		
		submitClassicCurrent.Clear();
		submitClassicBest.Clear();
		submitInfiniteCurrent.Clear();
		submitInfiniteBest.Clear();
		submitScoreCurrent.Clear();
		submitScoreBest.Clear();
		scoreBest.Clear();
		refScoreBest.Clear();
		scoreCurrent.Clear();
		refScoreCurrent.Clear();
		infiniteBest.Clear();
		refInfiniteBest.Clear();
		infiniteCurrent.Clear();
		refInfiniteCurrent.Clear();
		classicBest.Clear();
		refClassicBest.Clear();
		classicCurrent.Clear();
		refClassicCurrent.Clear();
		refDivisionLeaderboard.Clear();
		refDivisionScore.Clear();
		
		
		refInviteBattlePlayer.Clear();
		invitePlayerID.Clear();
		invitePlayerStatus.Clear();
		
		FriendRefToMain.Clear();
		refFriendScoreClassic.Clear();
		FriendScoreClassic.Clear();
		refFriendScoreInfinite.Clear();
		FriendScoreInfinite.Clear();
		refFriendScoreBattle.Clear();
		FriendScoreBattle.Clear();
		
		allTeamID.Clear();
		allTeamUser1.Clear();
		allTeamUser2.Clear();
		allTeamUserName1.Clear();
		allTeamUserName2.Clear();
		allTeamUserLogin1.Clear();
		allTeamUserLogin2.Clear();
		
		allTeamScoreType.Clear();
		allTeamScore.Clear();
		allTeamSubmit.Clear();
		
		refTeamAllTime.Clear();
		refTeamWorld.Clear();
		refTeamFB.Clear();
		scoreTeamAllTimer.Clear();
		scoreTeamWorld.Clear();
		scoreTeamFB.Clear();
		
		allRankLeague.Clear();
		allRankStatus.Clear();
		
		IdFBBananaRequest.Clear();
		
	}
	
	/// <summary>
	/// Resets only LoginStatus. LoginId, UserName and IsGuest stay stored and stay in the fields,
	/// but Start ignores them while LoginStatus is 0.
	/// </summary>
	public void resetLoginStatus() {
		
		loginSatus = 0;
		PlayerPrefs.SetInt("LoginStatus", 0);
		PlayerPrefs.Save();
	}
	
	/// <summary>
	/// Replaces rather than appends: all five lists are cleared and refilled in array order, so a
	/// call with three messages leaves each list holding exactly three entries. A null txMsg throws
	/// before anything is cleared. A null or shorter other array throws inside the loop and leaves
	/// the lists partly filled.
	/// </summary>
	public void SaveMessage(string[] txMsg, long[] idMsg, string[] senderID, bool[] isSenderGuest,string[] senderName){
		totalMessage = txMsg.Length;
		MessageIndex.Clear();
		MessageText.Clear();
		MessageSenderID.Clear();
		MessageIsSenderGuest.Clear();
		MessageSenderName.Clear();
		
		for(int i = 0, iLen = txMsg.Length ; i < iLen ; i++){
			MessageIndex.Add(idMsg[i]);
			MessageText.Add(txMsg[i]);
			MessageSenderID.Add(senderID[i]);
			MessageIsSenderGuest.Add(isSenderGuest[i]);
			MessageSenderName.Add(senderName[i]);
		}
	}
	
	/// <summary>
	/// Each call starts a new coroutine, so two overlapping runs may fetch the same id; the second
	/// ContainsKey check after the download prevents a duplicate key.
	/// </summary>
	public void StartRankUpFacebookImage1(){		
		StartCoroutine(LoadRankUpFacebookImage1());
	}
	
	public void StartRankUpFacebookImage2(){		
		StartCoroutine(LoadRankUpFacebookImage2());
	}
	
	/// <summary>
	/// Visits rankUpFacebookId1 in order, skipping cached ids and downloading the others one at a
	/// time. A failed request leaves the id uncached and moves on, so that id is tried again on the
	/// next run.
	/// </summary>
	private IEnumerator LoadRankUpFacebookImage1(){
		// The count is read once, so ids appended while downloads are pending are not visited in
		// this run.
		int totalData = rankUpFacebookId1.Count;
		int current = 0;
		while(current < totalData){
			string facebookId = rankUpFacebookId1[current];
			if(facebookRankUpCollection.ContainsKey(facebookId)) {
				current++;
			} else {
				WWW webImg = new WWW("https://graph.facebook.com/"+facebookId+"/picture?width=90&height=90"); 
				yield return webImg;
			
				// The key is checked again because the other coroutine can add the same id while
				// this one waits on the download, and Dictionary.Add throws on a duplicate key.
				if(string.IsNullOrEmpty(webImg.error) && webImg.texture != null && !facebookRankUpCollection.ContainsKey(facebookId)) {
					facebookRankUpCollection.Add(facebookId,webImg.texture);
				}
				
				current++;
			}
		}
	}
	
	/// <summary>
	/// Walks rankUpFacebookId1 and then rankUpFacebookId2, one download at a time. In the first
	/// list, ids "Guest7", "GuestBot3" and "12345" give, in turn, a skip, a png download from a
	/// separate image server, and a Graph API download. The second list skips every id containing
	/// "uest", bot ids included.
	/// </summary>
	private IEnumerator LoadRankUpFacebookImage2(){
		
		
		int totalData = rankUpFacebookId1.Count;
		int current = 0;
		while(current < totalData){
			string facebookId = rankUpFacebookId1[current];
			
			// string.Contains is case-sensitive, so an id spelled with "UEST" falls through to the
			// Graph API branch.
			if(facebookId.Contains("uest")) { // kalo image nya guest
				if(facebookId.Contains("Bot")){ // kalo image nya bot
					if(facebookRankUpCollection.ContainsKey(facebookId)) {
						current++;
					} else {
						WWW webImg = new WWW("http://203.0.113.10/bot1tosky/"+facebookId+".png"); 
						yield return webImg;
					
						if(string.IsNullOrEmpty(webImg.error) && webImg.texture != null && !facebookRankUpCollection.ContainsKey(facebookId)) {
							facebookRankUpCollection.Add(facebookId,webImg.texture);
						}
						
						current++;
					}
				} else { // not bot
					// Such ids never get a cache entry, so any lookup for them in
					// facebookRankUpCollection finds nothing.
					current++;
				}
			} else if(facebookRankUpCollection.ContainsKey(facebookId)) { // kalo gambar nya facebook
				current++;
			} else {
				WWW webImg = new WWW("https://graph.facebook.com/"+facebookId+"/picture?width=90&height=90"); 
				yield return webImg;
			
				if(string.IsNullOrEmpty(webImg.error) && webImg.texture != null && !facebookRankUpCollection.ContainsKey(facebookId)) {
					facebookRankUpCollection.Add(facebookId,webImg.texture);
				}
				current++;
			}
		}
		
		// This loop starts only after the first one has finished, so every picture for the first
		// list is requested before any for the second.
		int totalData2 = rankUpFacebookId2.Count;
		int current2 = 0;
		while(current2 < totalData2){
			string facebookId = rankUpFacebookId2[current2];
			
			if(facebookId.Contains("uest")){ // kalo image nya guest
				current2++;
			} else if(facebookRankUpCollection.ContainsKey(facebookId)) {
				current2++;
			} else {
				WWW webImg = new WWW("https://graph.facebook.com/"+facebookId+"/picture?width=90&height=90"); 
				yield return webImg;
			
				if(string.IsNullOrEmpty(webImg.error) && webImg.texture != null && !facebookRankUpCollection.ContainsKey(facebookId)) {
					facebookRankUpCollection.Add(facebookId,webImg.texture);
				}
				current2++;
			}
		}
		
		
	}
}
