/*
 * Fills one team row of a leaderboard with its two members: a rank badge or number, the team
 * score, names, league emblems and masked photos. A caller sets currentRank and typeContent and
 * then calls SetValue. SetValue reads the team's two user IDs from LocalData1ToSky, finds each
 * user's index in the parallel leaderboard lists, and passes the results to UpdateLeague,
 * ApplyText and JustUpdatePhoto. Clicking either member's collider opens that member's profile
 * scene.
 */
using UnityEngine;
using Sfs2X;
using Sfs2X.Core;
using Sfs2X.Entities;
using Sfs2X.Entities.Data;
using Sfs2X.Requests;
using Sfs2X.Util;
using System.Text.RegularExpressions;

public class mainMenu_contentTeam : MonoBehaviour {
	
	#region Variable
	public UILabel txScore;
	public UISprite animEmblem0;
	public UISprite animEmblem1;
	public UILabel txUserName0;
	public UILabel txUserName1;
	public My2dAnimasi animRank;
	public UILabel txRank;
	public UITexture texPhotoUser0;
	public UITexture texPhotoUser1;
	
	public BoxCollider boxUser1;
	public BoxCollider boxUser2;
	
	/// <summary>
	/// Zero-based position in the chosen leaderboard; SetValue uses it for the displayed rank and
	/// as the index into the ref and score lists.
	/// </summary>
	public int currentRank = -1;
	/// <summary>
	/// Holds a newLeaderBoardEnum value that picks which team list SetValue reads; any other value
	/// leaves the user IDs and score as they were.
	/// </summary>
	public int typeContent = -1;
	
	public int ThisUserID0;
	public int ThisUserID1;
	
	int loop;
	
	public bool isUserGuest0 = false;
	public bool isUserGuest1 = false;
	
	public string fbID0 ="";
	public string fbID1 = "";
	
	long league0 = 0;
	long league1 = 0;
	
	/// <summary>
	/// Indexes of the two members in the index-aligned allIDLeaderBoard, guest, league, fbID and
	/// name lists, found by SetValue's scan.
	/// </summary>
	int firstRef, secondRef;
	#endregion
	
	#region drag
	public BoxCollider dragContentCollider;
	#endregion
	
	void Start () {
		
		// Both colliders share one handler, which tells them apart by GameObject name.
		UIEventListener.Get(boxUser1.gameObject).onClick += showThisFriendProfile;
		UIEventListener.Get(boxUser2.gameObject).onClick += showThisFriendProfile;
	}
	
	void showThisFriendProfile(GameObject go){
		
		// The -5 stays when the clicked object matches neither collider name, so the checks below
		// do nothing for it.
		int uID = -5;	
		
		if(go.name == boxUser1.name){
			uID = ThisUserID0;
		}else if(go.name == boxUser2.name){
			uID = ThisUserID1;
		}
		
		// tidak bisa klik lihat diri sendiri
		if(uID == LocalData1ToSky.instance.userId){
			return;
		}
		
		if(uID > 0){
			
		
		// The profile scene is loaded only when no profile ID is already pending; a positive
		// stored value blocks this click.
		if(GlobalDefine.Instance.FRIEND_PROFILE_USER_ID <= 0)
		{
			GlobalDefine.Instance.FRIEND_PROFILE_USER_ID = uID;
			Application.LoadLevel("FriendProfile");
			
		}
		}
			
	}
	
	public void SetValue(){
		
		// Ranks 0 to 2 play an animation named after the rank (rank 1 plays "1") and blank the
		// number label.
		if(currentRank >= 0 && currentRank <= 2){
			
			 if (!animRank.gameObject.activeSelf) {
					animRank.gameObject.SetActive (true);
			}
			
			animRank.PlayAnimasi(currentRank.ToString());
			txRank.text = string.Empty;
			
		}else {
			 if (animRank.gameObject.activeSelf) {
					animRank.gameObject.SetActive (false);
			}
			
			if (!txRank.gameObject.activeSelf) {
					txRank.gameObject.SetActive (true);
			}
			
			// Lower ranks are shown one-based: currentRank 7 displays "8".
			txRank.text = (currentRank + 1).ToString();
			
		}
		
		switch (typeContent) {
		case (int)newLeaderBoardEnum.teamFriends :
			
			// refTeamFB maps a rank to a team index, and allTeamUser1 and allTeamUser2 at that
			// index give the team's two user IDs.
			ThisUserID0 = LocalData1ToSky.instance.allTeamUser1[(int)LocalData1ToSky.instance.refTeamFB[currentRank]];
			ThisUserID1 = LocalData1ToSky.instance.allTeamUser2[(int)LocalData1ToSky.instance.refTeamFB[currentRank]];
			txScore.text = facebookHelper.instance.FormatNominal(LocalData1ToSky.instance.scoreTeamFB[currentRank]);
			
			break;
		case (int)newLeaderBoardEnum.teamWorld :
			
			ThisUserID0 = LocalData1ToSky.instance.allTeamUser1[(int)LocalData1ToSky.instance.refTeamWorld[currentRank]];
			ThisUserID1 = LocalData1ToSky.instance.allTeamUser2[(int)LocalData1ToSky.instance.refTeamWorld[currentRank]];
			txScore.text = facebookHelper.instance.FormatNominal(LocalData1ToSky.instance.scoreTeamWorld[currentRank]);
			
			break;
		case (int)newLeaderBoardEnum.teamAllTime :
			
			ThisUserID0 = LocalData1ToSky.instance.allTeamUser1[(int)LocalData1ToSky.instance.refTeamAllTime[currentRank]];
			ThisUserID1 = LocalData1ToSky.instance.allTeamUser2[(int)LocalData1ToSky.instance.refTeamAllTime[currentRank]];
			txScore.text = facebookHelper.instance.FormatNominal(LocalData1ToSky.instance.scoreTeamAllTimer[currentRank]);
			
			break;
		}
		
		// This is a linear scan over all leaderboard IDs. The else-if stops one entry from
		// matching both members, and a later match overwrites an earlier one.
		int total = LocalData1ToSky.instance.allIDLeaderBoard.Count;
		for(int loop = 0;loop < total;loop++){
			
			if(LocalData1ToSky.instance.allIDLeaderBoard[loop] == ThisUserID0)
			{
				firstRef = loop;
			}
			else if(LocalData1ToSky.instance.allIDLeaderBoard[loop] == ThisUserID1)
			{
				secondRef = loop;
			}
		}
		
		// The remaining details come from lists kept index-aligned with allIDLeaderBoard.
		isUserGuest0 = LocalData1ToSky.instance.allIsGuestLeaderBoard[firstRef];
		isUserGuest1 = LocalData1ToSky.instance.allIsGuestLeaderBoard[secondRef];
		
		league0 = LocalData1ToSky.instance.allLeagueLeaderBoard[firstRef];
		league1 = LocalData1ToSky.instance.allLeagueLeaderBoard[secondRef];
		
		fbID0 = LocalData1ToSky.instance.allFBIDLeaderBoard[firstRef];
		fbID1 = LocalData1ToSky.instance.allFBIDLeaderBoard[secondRef];
		
		txUserName0.text = ApplyText(LocalData1ToSky.instance.allNameLeaderBoard[firstRef]);
		txUserName1.text = ApplyText(LocalData1ToSky.instance.allNameLeaderBoard[secondRef]);
		
		UpdateLeague(league0, animEmblem0);
		UpdateLeague(league1, animEmblem1);
		
		JustUpdatePhoto(fbID0);
		JustUpdatePhoto(fbID1);
	}
	
	
	
	/// <summary>
	/// Maps leagues 0 to 5 onto emblem sprite names and resizes the sprite with MakePixelPerfect;
	/// any other value leaves the current emblem unchanged.
	/// </summary>
	void UpdateLeague(long league, UISprite animEmblem) {
		if(league == 0)
		{
			animEmblem.GetComponent<UISprite>().spriteName  = "emblem_novice";
			animEmblem.GetComponent<UISprite>().MakePixelPerfect();
		}
		else if(league == 1)
		{
			animEmblem.GetComponent<UISprite>().spriteName  = "emblem_bronze";
			animEmblem.GetComponent<UISprite>().MakePixelPerfect();
		}
		else if(league == 2)
		{
			animEmblem.GetComponent<UISprite>().spriteName  = "emblem_silver";
			animEmblem.GetComponent<UISprite>().MakePixelPerfect();
		}
		else if(league == 3)
		{
			animEmblem.GetComponent<UISprite>().spriteName  = "emblem_gold";
			animEmblem.GetComponent<UISprite>().MakePixelPerfect();
		}
		else if(league == 4)
		{
			animEmblem.GetComponent<UISprite>().spriteName  = "emblem_diamond";
			animEmblem.GetComponent<UISprite>().MakePixelPerfect();
		}
		else if(league == 5)
		{
			animEmblem.GetComponent<UISprite>().spriteName  = "emblem_titanium";
			animEmblem.GetComponent<UISprite>().MakePixelPerfect();
		}
	}
	
	/// <summary>
	/// Regex.Unescape turns escape sequences stored in the name into their characters; for example,
	/// a backslash followed by n becomes a newline.
	/// </summary>
	string ApplyText (string Str)
	{
		string myString = Regex.Unescape(Str);
		return myString;
	}
	
	/// <summary>
	/// Matches IDFB against the stored fbIDs to pick the photo slot, checking slot 1 first. When
	/// fbID0 and fbID1 are equal, both calls update only texPhotoUser1.
	/// </summary>
	public void JustUpdatePhoto(string IDFB){
		
		// No photos are requested while FIRST_LOGIN is set and CURRENT_TUTORIAL is below 300.
		if(GlobalDefine.Instance.FIRST_LOGIN && GlobalDefine.Instance.CURRENT_TUTORIAL < 300)
			return;
		
		int refNumber = -5;
		
		if(IDFB == fbID1 && !isUserGuest1){
			
			// A non-negative result is an index into PhotoLeaderboardID for a photo that is ready
			// to show. Otherwise the slot gets the default texture on an UnlitAlphaColor material.
			refNumber = facebookHelper.instance.AddFBIDToQueue(IDFB);
		if(refNumber >= 0)
		{
			UpdateThisUserPhoto(texPhotoUser1,refNumber);
		}
		else
		{
			texPhotoUser1.mainTexture = null;
			texPhotoUser1.material = new Material(facebookHelper.instance.UnlitAlphaColor);
			texPhotoUser1.mainTexture = facebookHelper.instance.defaultTexture;

		}
		}
		else if(IDFB == fbID0 && !isUserGuest0){
			
			refNumber = facebookHelper.instance.AddFBIDToQueue(IDFB);
		if(refNumber >= 0)
		{
			UpdateThisUserPhoto(texPhotoUser0,refNumber);
		}
		else
		{
			texPhotoUser0.mainTexture = null;
			texPhotoUser0.material = new Material(facebookHelper.instance.UnlitAlphaColor);
			texPhotoUser0.mainTexture = facebookHelper.instance.defaultTexture;

		}
		}
		else if(IDFB == fbID1 && isUserGuest1){
			
	
			// For guests, only IDs containing "Bot" request a photo; other guests get the default
			// texture.
			if(IDFB.Contains("Bot"))
			{
				
				refNumber = facebookHelper.instance.AddFBIDToQueue(IDFB);
			if(refNumber >= 0)
			{
				UpdateThisUserPhoto(texPhotoUser1,refNumber);
			}
			else
			{
				texPhotoUser1.mainTexture = null;
				texPhotoUser1.material = new Material(facebookHelper.instance.UnlitAlphaColor);
				texPhotoUser1.mainTexture = facebookHelper.instance.defaultTexture;

			}
				
			}
			else
			{
				// guest
				texPhotoUser1.mainTexture = null;
				texPhotoUser1.material = new Material(facebookHelper.instance.UnlitAlphaColor);
				texPhotoUser1.mainTexture = facebookHelper.instance.defaultTexture;


			}
		}
		else if(IDFB == fbID0 && isUserGuest0){
			
			if(IDFB.Contains("Bot"))
			{
				
				refNumber = facebookHelper.instance.AddFBIDToQueue(IDFB);
			if(refNumber >= 0)
			{
				UpdateThisUserPhoto(texPhotoUser0,refNumber);
			}
			else
			{
				texPhotoUser0.mainTexture = null;
				texPhotoUser0.material = new Material(facebookHelper.instance.UnlitAlphaColor);
				texPhotoUser0.mainTexture = facebookHelper.instance.defaultTexture;

			}
				
			}
			else
			{
				// guest
				texPhotoUser0.mainTexture = null;
				texPhotoUser0.material = new Material(facebookHelper.instance.UnlitAlphaColor);
				texPhotoUser0.mainTexture = facebookHelper.instance.defaultTexture;

			}
		}
		
	}
	
	/// <summary>
	/// Reapplies both photos from the stored fbIDs without re-reading leaderboard data, so SetValue
	/// must have run first.
	/// </summary>
	public void StartUpdatePhoto(){
		JustUpdatePhoto(fbID0);
		JustUpdatePhoto(fbID1);
	}
	
	
	/// <summary>
	/// Each call creates a new blendShader material. The photo goes into _MainTex, the shared mask
	/// into _AlphaTex and the blend texture into _BlendTex.
	/// </summary>
	void UpdateThisUserPhoto(UITexture spPhoto, int refPhoto){
		
		spPhoto.mainTexture = null;
		spPhoto.material = new Material(facebookHelper.instance.blendShader);
		spPhoto.mainTexture = facebookHelper.instance.PhotoLeaderboardID[refPhoto];
		spPhoto.material.SetTexture("_MainTex",facebookHelper.instance.PhotoLeaderboardID[refPhoto]);
		spPhoto.material.SetTexture("_AlphaTex",facebookHelper.instance.maskTexture);
		spPhoto.material.SetTexture("_BlendTex",facebookHelper.instance.blendTexture);
		
	}
	
}
