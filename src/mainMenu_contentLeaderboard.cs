/*
 * Fills and drives one leaderboard row. SetValue reads the row's user from parallel lists on the
 * LocalData1ToSky singleton, with typeContent choosing which rank list and score list to use and
 * currentRank the position in them. It then sets the rank badge, name, score, status, banana
 * button state, drag collider and league emblem, and last the photo. The banana state held in
 * animasiBanana decides what a tap on boxBanana does: a SmartFox extension request, a Facebook
 * request or opening the status editor. receivedResponFRomServer re-reads that state after the
 * server answers, and a tap on the user area opens the friend profile scene.
 */
using UnityEngine;
using Sfs2X.Entities.Data;

public class mainMenu_contentLeaderboard : MonoBehaviour 
{
	public UILabel txScore,txRank,txUserName;
	public GameObject animEmblem;
	public My2dAnimasi animSendBanana,animRank;
	public BoxCollider boxBanana,dragContentCollider,boxUser;
	public UITexture texPhotoUser;
	
    /// <summary>
    /// currentRank is a zero-based position in the selected rank list and must be below its Count;
    /// typeContent picks that list in SetValue's switch, 0 to 11.
    /// </summary>
    public int currentRank,typeContent;
	public int ThisUserID;
	/// <summary>
	/// When true, SetValue treats the row as the photo-tile variant: the banana button always shows
	/// frame 3 and opens the status editor.
	/// </summary>
	public bool isTempelan;
	int loop;
	public bool isUserGuest;
	public string fbID;
	/// <summary>
	/// Set when ThisUserID is found in UserReceivedBanana; read only by SetValue's search.
	/// </summary>
	bool sama;
	/// <summary>
	/// Compared against 0 to 5 in SetValue to choose the emblem sprite.
	/// </summary>
	long league;
	public MyChildPanel thisChildPanel;
	/// <summary>
	/// Count of the selected rank list; four or fewer turns off the drag collider. It stays 0 if
	/// typeContent matches no case on the first call.
	/// </summary>
	int lengthContent;
	/// <summary>
	/// Banana button state: 0 or less sends a banana through the server, 1 makes ClickToSendBanana
	/// do nothing, 2 sends a Facebook request, 3 opens the status editor. Values come from
	/// UserReceivedBananaAnim or are set directly in SetValue.
	/// </summary>
	int animasiBanana;
	
	public UILabel txStatus;
	
	// Use this for initialization
	void Start () 
	{
		// Listeners are attached once here, so boxBanana and boxUser must be assigned before Start
		// runs.
		UIEventListener.Get(boxBanana.gameObject).onClick += ClickToSendBanana;
		UIEventListener.Get(boxUser.gameObject).onClick += showThisFriendProfile;
	}
	
    /// <summary>
    /// Opens the profile only for a positive ID that is not the signed-in user's.
    /// FRIEND_PROFILE_USER_ID at zero or below means no profile is pending; while it stays
    /// positive, further taps do nothing.
    /// </summary>
    private void showThisFriendProfile(GameObject go){

        if (ThisUserID > 0)
        {
            if (ThisUserID == LocalData1ToSky.instance.userId){
                //Can't check your account from leaderboard
                return;
            }
            if (GlobalDefine.Instance.FRIEND_PROFILE_USER_ID <= 0)
            {
                GlobalDefine.Instance.FRIEND_PROFILE_USER_ID = ThisUserID;
                // The scene is loaded by name through the legacy Application.LoadLevel, which
                // replaces the current scene and its objects, this row included.
                Application.LoadLevel("FriendProfile");
            }

        }
    }
    /// <summary>
    /// Set data(name,score,etc) to 1-slot widget(UBD's Panel online/friend/specific scene Leaderboard).
    /// </summary>
   
	public void SetValue()
	{
        #region Set data name
        //Set Rank 
        if (currentRank >= 0 && currentRank < 3)
        {
            // Ranks 0 to 2 show a medal animation named by the rank number and blank the rank
            // text; txRank is emptied, not hidden.
            if (!animRank.gameObject.activeSelf)
            {
                animRank.gameObject.SetActive(true);
            }
            animRank.PlayAnimasi(currentRank.ToString());
            txRank.text = string.Empty;

        }
        else
        {
            if (animRank.gameObject.activeSelf)
            {
                animRank.gameObject.SetActive(false);
            }
            if (!txRank.gameObject.activeSelf)
            {
                txRank.gameObject.SetActive(true);
            }

            // Ranks shown to the player are one-based: currentRank 7 displays 8.
            txRank.text = (currentRank + 1).ToString();
        }

        //Set Name and score
		switch(typeContent)
		{
		// Each case does the same lookup on a different pair of lists: the rank list maps the
		// position to an index into the shared name, ID, guest, Facebook ID, league and status
		// lists, while the score list is indexed by the position itself. For example, in case 2
		// with currentRank 2 and refScoreBest[2] equal to 15, the name comes from
		// allNameLeaderBoard[15] and the score from scoreBest[2].
		case 0:
                ApplyText(LocalData1ToSky.instance.allNameLeaderBoard[LocalData1ToSky.instance.refFriendScoreBattle[currentRank]]);
				ThisUserID = LocalData1ToSky.instance.allIDLeaderBoard[LocalData1ToSky.instance.refFriendScoreBattle[currentRank]];
				isUserGuest = LocalData1ToSky.instance.allIsGuestLeaderBoard[LocalData1ToSky.instance.refFriendScoreBattle[currentRank]];
				fbID = LocalData1ToSky.instance.allFBIDLeaderBoard[LocalData1ToSky.instance.refFriendScoreBattle[currentRank]];
				league = LocalData1ToSky.instance.allLeagueLeaderBoard[LocalData1ToSky.instance.refFriendScoreBattle[currentRank]];
				txScore.text = facebookHelper.instance.FormatNominal(LocalData1ToSky.instance.FriendScoreBattle[currentRank]);
				lengthContent = LocalData1ToSky.instance.refFriendScoreBattle.Count;

				// Regex.Unescape turns escape sequences stored in the text, such as \n, into real
				// characters, and throws ArgumentException on an invalid escape.
				txStatus.text = System.Text.RegularExpressions.Regex.Unescape(LocalData1ToSky.instance.allUserStatus[LocalData1ToSky.instance.refFriendScoreBattle[currentRank]]);
		break;
		case 1:
                ApplyText(LocalData1ToSky.instance.allNameLeaderBoard[LocalData1ToSky.instance.refScoreCurrent[currentRank]]);
				ThisUserID = LocalData1ToSky.instance.allIDLeaderBoard[LocalData1ToSky.instance.refScoreCurrent[currentRank]];
				isUserGuest = LocalData1ToSky.instance.allIsGuestLeaderBoard[LocalData1ToSky.instance.refScoreCurrent[currentRank]];
				fbID = LocalData1ToSky.instance.allFBIDLeaderBoard[LocalData1ToSky.instance.refScoreCurrent[currentRank]];
				league = LocalData1ToSky.instance.allLeagueLeaderBoard[LocalData1ToSky.instance.refScoreCurrent[currentRank]];
				txScore.text = facebookHelper.instance.FormatNominal(LocalData1ToSky.instance.scoreCurrent[currentRank]);
				lengthContent = LocalData1ToSky.instance.refScoreCurrent.Count;
				txStatus.text = System.Text.RegularExpressions.Regex.Unescape(LocalData1ToSky.instance.allUserStatus[LocalData1ToSky.instance.refScoreCurrent[currentRank]]);
				break;
		case 2:
                ApplyText(LocalData1ToSky.instance.allNameLeaderBoard[LocalData1ToSky.instance.refScoreBest[currentRank]]);
				ThisUserID = LocalData1ToSky.instance.allIDLeaderBoard[LocalData1ToSky.instance.refScoreBest[currentRank]];
				isUserGuest = LocalData1ToSky.instance.allIsGuestLeaderBoard[LocalData1ToSky.instance.refScoreBest[currentRank]];
				fbID = LocalData1ToSky.instance.allFBIDLeaderBoard[LocalData1ToSky.instance.refScoreBest[currentRank]];
				league = LocalData1ToSky.instance.allLeagueLeaderBoard[LocalData1ToSky.instance.refScoreBest[currentRank]];
				txScore.text = facebookHelper.instance.FormatNominal(LocalData1ToSky.instance.scoreBest[currentRank]);
				lengthContent = LocalData1ToSky.instance.refScoreBest.Count;
				
				txStatus.text = System.Text.RegularExpressions.Regex.Unescape(LocalData1ToSky.instance.allUserStatus[LocalData1ToSky.instance.refScoreBest[currentRank]]);
				break;
		case 3:
                ApplyText(LocalData1ToSky.instance.allNameLeaderBoard[LocalData1ToSky.instance.refFriendScoreClassic[currentRank]]);
				ThisUserID = LocalData1ToSky.instance.allIDLeaderBoard[LocalData1ToSky.instance.refFriendScoreClassic[currentRank]];
				isUserGuest = LocalData1ToSky.instance.allIsGuestLeaderBoard[LocalData1ToSky.instance.refFriendScoreClassic[currentRank]];
				fbID = LocalData1ToSky.instance.allFBIDLeaderBoard[LocalData1ToSky.instance.refFriendScoreClassic[currentRank]];
				league = LocalData1ToSky.instance.allLeagueLeaderBoard[LocalData1ToSky.instance.refFriendScoreClassic[currentRank]];
				// Cases 3 to 5 show the score as a time built from milliseconds and split by
				// colons, instead of FormatNominal.
				txScore.text = facebookHelper.instance.changeMiliSecondToMinSecMsSeparateByColon(LocalData1ToSky.instance.FriendScoreClassic[currentRank]);
				lengthContent = LocalData1ToSky.instance.refFriendScoreClassic.Count;
				
				txStatus.text = System.Text.RegularExpressions.Regex.Unescape(LocalData1ToSky.instance.allUserStatus[LocalData1ToSky.instance.refFriendScoreClassic[currentRank]]);
				break;
			case 4:
                ApplyText(LocalData1ToSky.instance.allNameLeaderBoard[LocalData1ToSky.instance.refClassicCurrent[currentRank]]);
				ThisUserID = LocalData1ToSky.instance.allIDLeaderBoard[LocalData1ToSky.instance.refClassicCurrent[currentRank]];
				isUserGuest = LocalData1ToSky.instance.allIsGuestLeaderBoard[LocalData1ToSky.instance.refClassicCurrent[currentRank]];
				fbID = LocalData1ToSky.instance.allFBIDLeaderBoard[LocalData1ToSky.instance.refClassicCurrent[currentRank]];
				league = LocalData1ToSky.instance.allLeagueLeaderBoard[LocalData1ToSky.instance.refClassicCurrent[currentRank]];
				txScore.text = facebookHelper.instance.changeMiliSecondToMinSecMsSeparateByColon(LocalData1ToSky.instance.classicCurrent[currentRank]);
				lengthContent = LocalData1ToSky.instance.refClassicCurrent.Count;
				
				txStatus.text = System.Text.RegularExpressions.Regex.Unescape(LocalData1ToSky.instance.allUserStatus[LocalData1ToSky.instance.refClassicCurrent[currentRank]]);
				break;
			case 5:
                ApplyText(LocalData1ToSky.instance.allNameLeaderBoard[LocalData1ToSky.instance.refClassicBest[currentRank]]);
				ThisUserID = LocalData1ToSky.instance.allIDLeaderBoard[LocalData1ToSky.instance.refClassicBest[currentRank]];
				isUserGuest = LocalData1ToSky.instance.allIsGuestLeaderBoard[LocalData1ToSky.instance.refClassicBest[currentRank]];
				fbID = LocalData1ToSky.instance.allFBIDLeaderBoard[LocalData1ToSky.instance.refClassicBest[currentRank]];
				league = LocalData1ToSky.instance.allLeagueLeaderBoard[LocalData1ToSky.instance.refClassicBest[currentRank]];
				txScore.text = facebookHelper.instance.changeMiliSecondToMinSecMsSeparateByColon(LocalData1ToSky.instance.classicBest[currentRank]);
				lengthContent = LocalData1ToSky.instance.refClassicBest.Count;
				
				txStatus.text = System.Text.RegularExpressions.Regex.Unescape(LocalData1ToSky.instance.allUserStatus[LocalData1ToSky.instance.refClassicBest[currentRank]]);
				break;
		case 6:
                ApplyText(LocalData1ToSky.instance.allNameLeaderBoard[LocalData1ToSky.instance.refFriendScoreInfinite[currentRank]]);
				ThisUserID = LocalData1ToSky.instance.allIDLeaderBoard[LocalData1ToSky.instance.refFriendScoreInfinite[currentRank]];
				isUserGuest = LocalData1ToSky.instance.allIsGuestLeaderBoard[LocalData1ToSky.instance.refFriendScoreInfinite[currentRank]];
				fbID = LocalData1ToSky.instance.allFBIDLeaderBoard[LocalData1ToSky.instance.refFriendScoreInfinite[currentRank]];
				league = LocalData1ToSky.instance.allLeagueLeaderBoard[LocalData1ToSky.instance.refFriendScoreInfinite[currentRank]];
				txScore.text = facebookHelper.instance.FormatNominal(LocalData1ToSky.instance.FriendScoreInfinite[currentRank]);
				lengthContent = LocalData1ToSky.instance.refFriendScoreInfinite.Count;
				
				txStatus.text = System.Text.RegularExpressions.Regex.Unescape(LocalData1ToSky.instance.allUserStatus[LocalData1ToSky.instance.refFriendScoreInfinite[currentRank]]);
				break;
		case 7:
                ApplyText(LocalData1ToSky.instance.allNameLeaderBoard[LocalData1ToSky.instance.refInfiniteCurrent[currentRank]]);
				ThisUserID = LocalData1ToSky.instance.allIDLeaderBoard[LocalData1ToSky.instance.refInfiniteCurrent[currentRank]];
				isUserGuest = LocalData1ToSky.instance.allIsGuestLeaderBoard[LocalData1ToSky.instance.refInfiniteCurrent[currentRank]];
				fbID = LocalData1ToSky.instance.allFBIDLeaderBoard[LocalData1ToSky.instance.refInfiniteCurrent[currentRank]];
				league = LocalData1ToSky.instance.allLeagueLeaderBoard[LocalData1ToSky.instance.refInfiniteCurrent[currentRank]];
				txScore.text = facebookHelper.instance.FormatNominal(LocalData1ToSky.instance.infiniteCurrent[currentRank]);
				lengthContent = LocalData1ToSky.instance.refInfiniteCurrent.Count;
				
				txStatus.text = System.Text.RegularExpressions.Regex.Unescape(LocalData1ToSky.instance.allUserStatus[LocalData1ToSky.instance.refInfiniteCurrent[currentRank]]);
				break;
			case 8:
				ApplyText(LocalData1ToSky.instance.allNameLeaderBoard[LocalData1ToSky.instance.refInfiniteBest[currentRank]]);
				ThisUserID = LocalData1ToSky.instance.allIDLeaderBoard[LocalData1ToSky.instance.refInfiniteBest[currentRank]];
				isUserGuest = LocalData1ToSky.instance.allIsGuestLeaderBoard[LocalData1ToSky.instance.refInfiniteBest[currentRank]];
				fbID = LocalData1ToSky.instance.allFBIDLeaderBoard[LocalData1ToSky.instance.refInfiniteBest[currentRank]];
				league = LocalData1ToSky.instance.allLeagueLeaderBoard[LocalData1ToSky.instance.refInfiniteBest[currentRank]];
				txScore.text = facebookHelper.instance.FormatNominal(LocalData1ToSky.instance.infiniteBest[currentRank]);
				lengthContent = LocalData1ToSky.instance.refInfiniteBest.Count;
				
				txStatus.text = System.Text.RegularExpressions.Regex.Unescape(LocalData1ToSky.instance.allUserStatus[LocalData1ToSky.instance.refInfiniteBest[currentRank]]);
				break;
			// Cases 9, 10 and 11 read exactly the same lists and formatting as 0, 1 and 2. Any
			// other typeContent leaves the row's fields as they were before this call.
			case 9:
				ApplyText(LocalData1ToSky.instance.allNameLeaderBoard[LocalData1ToSky.instance.refFriendScoreBattle[currentRank]]);
				ThisUserID = LocalData1ToSky.instance.allIDLeaderBoard[LocalData1ToSky.instance.refFriendScoreBattle[currentRank]];
				isUserGuest = LocalData1ToSky.instance.allIsGuestLeaderBoard[LocalData1ToSky.instance.refFriendScoreBattle[currentRank]];
				fbID = LocalData1ToSky.instance.allFBIDLeaderBoard[LocalData1ToSky.instance.refFriendScoreBattle[currentRank]];
				league = LocalData1ToSky.instance.allLeagueLeaderBoard[LocalData1ToSky.instance.refFriendScoreBattle[currentRank]];
				txScore.text = facebookHelper.instance.FormatNominal(LocalData1ToSky.instance.FriendScoreBattle[currentRank]);
				lengthContent = LocalData1ToSky.instance.refFriendScoreBattle.Count;
				
				txStatus.text = System.Text.RegularExpressions.Regex.Unescape(LocalData1ToSky.instance.allUserStatus[LocalData1ToSky.instance.refFriendScoreBattle[currentRank]]);
				break;
			case 10:
				ApplyText(LocalData1ToSky.instance.allNameLeaderBoard[LocalData1ToSky.instance.refScoreCurrent[currentRank]]);
				ThisUserID = LocalData1ToSky.instance.allIDLeaderBoard[LocalData1ToSky.instance.refScoreCurrent[currentRank]];
				isUserGuest = LocalData1ToSky.instance.allIsGuestLeaderBoard[LocalData1ToSky.instance.refScoreCurrent[currentRank]];
				fbID = LocalData1ToSky.instance.allFBIDLeaderBoard[LocalData1ToSky.instance.refScoreCurrent[currentRank]];
				league = LocalData1ToSky.instance.allLeagueLeaderBoard[LocalData1ToSky.instance.refScoreCurrent[currentRank]];
				txScore.text = facebookHelper.instance.FormatNominal(LocalData1ToSky.instance.scoreCurrent[currentRank]);
				lengthContent = LocalData1ToSky.instance.refScoreCurrent.Count;
				
				txStatus.text = System.Text.RegularExpressions.Regex.Unescape(LocalData1ToSky.instance.allUserStatus[LocalData1ToSky.instance.refScoreCurrent[currentRank]]);
				break;
		case 11:
				ApplyText(LocalData1ToSky.instance.allNameLeaderBoard[LocalData1ToSky.instance.refScoreBest[currentRank]]);
				ThisUserID = LocalData1ToSky.instance.allIDLeaderBoard[LocalData1ToSky.instance.refScoreBest[currentRank]];
				isUserGuest = LocalData1ToSky.instance.allIsGuestLeaderBoard[LocalData1ToSky.instance.refScoreBest[currentRank]];
				fbID = LocalData1ToSky.instance.allFBIDLeaderBoard[LocalData1ToSky.instance.refScoreBest[currentRank]];
				league = LocalData1ToSky.instance.allLeagueLeaderBoard[LocalData1ToSky.instance.refScoreBest[currentRank]];
				txScore.text = facebookHelper.instance.FormatNominal(LocalData1ToSky.instance.scoreBest[currentRank]);
				lengthContent = LocalData1ToSky.instance.refScoreBest.Count;
				
				txStatus.text = System.Text.RegularExpressions.Regex.Unescape(LocalData1ToSky.instance.allUserStatus[LocalData1ToSky.instance.refScoreBest[currentRank]]);
				break;
		}
		
		#endregion
		// Normal rows: the signed-in user's own row gets banana frame 3 and a clickable box so a
		// tap opens the status editor; other users get the state recorded for them in
		// UserReceivedBanana.
		if(!isTempelan)
		{
            #region Configure Banana Animation/Communication
			if(ThisUserID == LocalData1ToSky.instance.userId)
			{
                //Show golden banana
	            animSendBanana.PlayAnimasi("3");
			    boxBanana.enabled = true;
			    animasiBanana = 3;	
            }
			else
			{
                //Check UserReceivedBanana
				sama = false;
				// isYou is cleared here for other users; the own-user branch leaves it untouched.
				thisChildPanel.isYou = false;
				// UserReceivedBanana and UserReceivedBananaAnim are read as parallel lists: the
				// first match's state picks the animation frame, and state 1 disables the box so
				// taps are ignored.
				loop = LocalData1ToSky.instance.UserReceivedBanana.Count;
				for(int a = 0; a < loop;a++)
				{
					if(ThisUserID == LocalData1ToSky.instance.UserReceivedBanana[a])
					{
						if(LocalData1ToSky.instance.UserReceivedBananaAnim[a] == 1)
						{
							boxBanana.enabled = false;
						}
						else
						{
							boxBanana.enabled = true;
						}
						sama = true;
						animasiBanana = LocalData1ToSky.instance.UserReceivedBananaAnim[a];
						animSendBanana.PlayAnimasi(animasiBanana.ToString());
						break;
					}
				}
				
                // A user absent from the received list gets state 0, so the next tap sends a
                // banana through the server.
                if(!sama)
				{
					animSendBanana.PlayAnimasi("0");
					boxBanana.enabled = true;
					animasiBanana = 0;
				}
			}
            #endregion
		}
		else
		{
			//Ini berarti script ini menempel di UIPhototile_leaderboard (prefab maskotPool UIPhototile_leaderboard)
			animSendBanana.PlayAnimasi("3");
			boxBanana.enabled = true;
			// This listener runs alongside ClickToSendBanana; with animasiBanana at 1 that handler
			// matches no branch, so this one alone reacts to the tap.
			UIEventListener.Get(boxBanana.gameObject).onClick += ClickToChangeStatus;
            animasiBanana = 1;
		}
        
        #region Uihash 
		// Lists of four entries or fewer switch off the drag collider; nothing in this class turns
		// it back on.
		if(lengthContent <= 4)
		{
			dragContentCollider.enabled = false;
		}

		// League values 0 to 5 pick an emblem sprite and resize it to its native pixel size; any
		// other value keeps the current sprite.
		if(league == 0)
		{
			animEmblem.GetComponent<UISprite>().spriteName = "emblem_novice";
			animEmblem.GetComponent<UISprite>().MakePixelPerfect();
		}
		else if (league == 1)
		{
			animEmblem.GetComponent<UISprite>().spriteName = "emblem_bronze";
			animEmblem.GetComponent<UISprite>().MakePixelPerfect();
		}
		else if (league == 2)
		{
			animEmblem.GetComponent<UISprite>().spriteName = "emblem_silver";
			animEmblem.GetComponent<UISprite>().MakePixelPerfect();
		}
		else if (league == 3)
		{
			animEmblem.GetComponent<UISprite>().spriteName = "emblem_gold";
			animEmblem.GetComponent<UISprite>().MakePixelPerfect();
		}
		else if (league == 4)
		{
			animEmblem.GetComponent<UISprite>().spriteName = "emblem_diamond";
			animEmblem.GetComponent<UISprite>().MakePixelPerfect();
		}
		else if (league == 5)
		{
			animEmblem.GetComponent<UISprite>().spriteName = "emblem_titanium";
			animEmblem.GetComponent<UISprite>().MakePixelPerfect();
		}
		#endregion
		
		// The photo comes last because it relies on the fbID and isUserGuest values set above.
		JustUpdatePhoto();
	}
	
	/// <summary>
	/// Public so the photo can be refreshed on its own. During the first-login tutorial, before
	/// step 300, the current texture is left as it is.
	/// </summary>
	public void JustUpdatePhoto()
	{
		if(GlobalDefine.Instance.FIRST_LOGIN)
		{
			if(GlobalDefine.Instance.CURRENT_TUTORIAL<300)
			{
				return;
			}
		}
		// Non-guests and guest bots, whose fbID contains Bot, both go through the photo queue;
		// AddFBIDToQueue returns an index into PhotoLeaderboardID, and a negative result falls
		// back to the default texture with the UnlitAlphaColor shader.
		if(!isUserGuest)
		{
			int num = facebookHelper.instance.AddFBIDToQueue(fbID);
			if(num >= 0)
			{
				texPhotoUser.mainTexture = null;
				// Every call builds a new Material from the blend shader and sets its photo, mask
				// and blend textures through the _MainTex, _AlphaTex and _BlendTex properties.
				texPhotoUser.material = new Material(facebookHelper.instance.blendShader);
				texPhotoUser.mainTexture = facebookHelper.instance.PhotoLeaderboardID[num];
				texPhotoUser.material.SetTexture("_MainTex",facebookHelper.instance.PhotoLeaderboardID[num]);
				texPhotoUser.material.SetTexture("_AlphaTex",facebookHelper.instance.maskTexture);
				texPhotoUser.material.SetTexture("_BlendTex",facebookHelper.instance.blendTexture);
			}
			else
			{
				texPhotoUser.mainTexture = null;
				texPhotoUser.material = new Material(facebookHelper.instance.UnlitAlphaColor);
				texPhotoUser.mainTexture = facebookHelper.instance.defaultTexture;
			}
		}
		else
		{
			// Guest rows call Contains on fbID, so fbID must not be null for them.
			if(fbID.Contains("Bot"))
			{
				int num = facebookHelper.instance.AddFBIDToQueue(fbID);
				if(num >= 0)
				{
					texPhotoUser.mainTexture = null;
					texPhotoUser.material = new Material(facebookHelper.instance.blendShader);
					texPhotoUser.mainTexture = facebookHelper.instance.PhotoLeaderboardID[num];
					texPhotoUser.material.SetTexture("_MainTex",facebookHelper.instance.PhotoLeaderboardID[num]);
					texPhotoUser.material.SetTexture("_AlphaTex",facebookHelper.instance.maskTexture);
					texPhotoUser.material.SetTexture("_BlendTex",facebookHelper.instance.blendTexture);
				}
				else
				{
					texPhotoUser.mainTexture = null;
					texPhotoUser.material = new Material(facebookHelper.instance.UnlitAlphaColor);
					texPhotoUser.mainTexture = facebookHelper.instance.defaultTexture;
				}
			}	
			else
			{
				// All other guests show the default picture.
				texPhotoUser.mainTexture = null;
				texPhotoUser.material = new Material(facebookHelper.instance.UnlitAlphaColor);
				texPhotoUser.mainTexture = facebookHelper.instance.defaultTexture;
			}
		}
	}
	
	/// <summary>
	/// Tap handler for boxBanana; what happens depends on animasiBanana, and state 1 does nothing
	/// here.
	/// </summary>
	void ClickToSendBanana(GameObject go)
	{
		//Send banana
		if(animasiBanana <= 0)
		{
			// Disabling the box first stops a repeat tap from sending twice;
			// receivedResponFRomServer turns it back on unless the recorded state is 1.
			boxBanana.enabled = false;
			ISFSObject dataObj = new SFSObject();
			dataObj.PutUtfString("1","540");
			dataObj.PutInt("541",ThisUserID);
			SmartFoxManager.instance.smartFox.Send(new Sfs2X.Requests.ExtensionRequest("1",dataObj));
		}
		//Send banana with facebook
		else if (animasiBanana == 2)
		{
			// State 2 hands the Facebook ID to facebookHelper instead of the server.
			facebookHelper.instance.sendBananaRequest(fbID);
		}
		//Access status
		else if(animasiBanana == 3)
        {
            // State 3 reuses the status editor handler, passing the same clicked object.
            ClickToChangeStatus(go);
        }
	}
	
	/// <summary>
	/// Runs the same lookup as SetValue after the server reply, but a user still missing from the
	/// list keeps its current state, so a box disabled by a send stays disabled.
	/// </summary>
	public void receivedResponFRomServer()
	{
		loop = LocalData1ToSky.instance.UserReceivedBanana.Count;
		for(int a = 0; a < loop;a++)
		{
			if(ThisUserID == LocalData1ToSky.instance.UserReceivedBanana[a])
			{
				if(LocalData1ToSky.instance.UserReceivedBananaAnim[a] == 1)
				{
					boxBanana.enabled = false;
				}
				else
				{
					boxBanana.enabled = true;
				}
				sama = true;
				animasiBanana = LocalData1ToSky.instance.UserReceivedBananaAnim[a];
				animSendBanana.PlayAnimasi(animasiBanana.ToString());
				break;
			}
		}
	}
	
	/// <summary>
	/// Unescapes the name the same way as the status text before showing it.
	/// </summary>
	void ApplyText(string Str)
	{
		string teks;
		teks = System.Text.RegularExpressions.Regex.Unescape(Str);
		txUserName.text = teks;
	}
	
	void ClickToChangeStatus(GameObject go)
	{
		// Hands this row's status label to the main menu's status editor.
		mainMenu.instance.StartEnterStatus(txStatus);
	}
}
