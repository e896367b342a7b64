/*
 * Shows another player's profile: Start reads the target user ID from GlobalDefine, sends a server
 * extension request carrying it, and fills the name, status, league, photo ID and guest flag from
 * the cached leaderboard lists in LocalData1ToSky. The labels are drawn at once with the remaining
 * stats still zero. When GetValueFromServer is called, it overwrites the stat fields and redraws
 * through SetValue and ChangeMonkeyCard. The static instance lets other code reach this panel.
 * OnDestroy writes -5 back into the shared user ID and clears the instance.
 */
using UnityEngine;
using Sfs2X.Entities.Data;
using Sfs2X.Requests;

public class FriendProfile : MonoBehaviour
{
	/// <summary>
	/// Guest flag copied from the cached leaderboard; UpdatePhoto uses it to decide whether a photo
	/// is requested.
	/// </summary>
	bool isFriendGuest;

	public string fbID;

	public UILabel txUserName;
	public UILabel txStatus;
	public UISprite spEmblem;
	public BoxCollider boxEmblem;
	/// <summary>
	/// The one card object currently parented under this panel; ChangeMonkeyCard destroys it before
	/// spawning the next.
	/// </summary>
	private GameObject goMonkeyCard;
	public UITexture spPhoto;
	public UILabel txClassicRecord;
	public UILabel txInfiniteRecord;
	public UILabel txBattleRecord;
	public GameObject prefabEmptyMonkeyCard;
	public GameObject prefabMonkeyCard;
	/// <summary>
	/// Label i shows the count for card i+1, e.g. txMonkeyCard[0] shows countCard1.
	/// </summary>
	public UILabel[] txMonkeyCard = new UILabel[6];
	/// <summary>
	/// Start replaces this with GlobalDefine's value; -5 is also the value OnDestroy writes back
	/// there.
	/// </summary>
	public int currentFriendUserID = -5;

	/// <summary>
	/// Index of the matched user in the leaderboard lists; it stays 0 when no entry matches.
	/// </summary>
	int refToAllIDLeaderboard;

	long league;
	long cardSlot1;
	long classicBest;
	long classicWorst;
	long infiniteBest;
	long infiniteWorst;
	long AverageInfinite;
	long n1;
	long n2;
	long n3;
	long scoreBest;
	long countCard1;
	long countCard2;
	long countCard3;
	long countCard4;
	long countCard5;
	long countCard6;
	public AudioClip prefabAudioClick;

	public static FriendProfile instance;

	void Awake ()
	{
		// Set in Awake so the instance exists before Start sends the request.
		instance = this;
	}

	void Start ()
	{
		currentFriendUserID = GlobalDefine.Instance.FRIEND_PROFILE_USER_ID;
		UIEventListener.Get (boxEmblem.gameObject).onClick += new UIEventListener.VoidDelegate (GoToDivision);

		// Send does not wait for a reply, so the SetValue call below still sees zero for every
		// stat except the cached league.
		ISFSObject obj = new SFSObject ();
		obj.PutUtfString ("1", "655");
		obj.PutInt ("591", currentFriendUserID);
		SmartFoxManager.instance.smartFox.Send (new ExtensionRequest ("1", obj));

		// Linear scan of parallel lists that share index q; with no match, fbID, the guest flag
		// and both labels keep their previous values.
		for (int i = LocalData1ToSky.instance.allIDLeaderBoard.Count, q =0; q<i; q++) {
			if(currentFriendUserID == LocalData1ToSky.instance.allIDLeaderBoard[q]){
				refToAllIDLeaderboard = q;
				league = LocalData1ToSky.instance.allLeagueLeaderBoard [q];
				fbID = LocalData1ToSky.instance.allFBIDLeaderBoard[q];
				isFriendGuest = LocalData1ToSky.instance.allIsGuestLeaderBoard[q];
				txUserName.text = ApplyText(LocalData1ToSky.instance.allNameLeaderBoard[q]);
				txStatus.text = ApplyText(LocalData1ToSky.instance.allUserStatus[q]);
				break;
			}
		}

		// Order matters: UpdatePhoto needs the fbID and guest flag set by the loop, and
		// ChangeMonkeyCard with cardSlot1 still 0 spawns the empty card.
		SetValue ();
		UpdatePhoto ();
		ChangeMonkeyCard ();
	}

	/// <summary>
	/// Replaces every stat, including the cached league, with the reply's values, then refreshes
	/// the status label, the record labels and the card.
	/// </summary>
	public void GetValueFromServer (SFSObject data, string status)
	{
		league=data.GetLong ("league");
		cardSlot1 = data.GetLong ("slotCard1");
		classicBest = data.GetLong ("classicBest");
		classicWorst = data.GetLong ("classicWorst");
		infiniteBest = data.GetLong ("infiniteBest");
		infiniteWorst = data.GetLong ("infiniteWorst");
		AverageInfinite =  data.GetLong ("league");
		n1 = data.GetLong ("n1st");
		n2 = data.GetLong ("n2nd");
		n3 = data.GetLong ("n3rd");
		scoreBest = data.GetLong ("scoreBest");
		countCard1 = data.GetLong ("count1");
		countCard2 = data.GetLong ("count2");
		countCard3 = data.GetLong ("count3");
		countCard4 = data.GetLong ("count4");
		countCard5 = data.GetLong ("count5");
		countCard6 = data.GetLong ("count6");

		UpdateStatus (status);
		SetValue ();
		ChangeMonkeyCard ();
	}
	public void UpdateStatus(string status)
	{
		txStatus.text = ApplyText (status);
	}
	private void SetValue ()
	{
		// Integer division truncates, e.g. best 9 and worst 4 give (9+4)/2 = 6.
		AverageInfinite = (infiniteBest + infiniteWorst) / 2;
		txInfiniteRecord.text = facebookHelper.instance.FormatNominal (infiniteWorst) + "\n" + facebookHelper.instance.FormatNominal (infiniteBest) + "\n" + facebookHelper.instance.FormatNominal (AverageInfinite);		
		// Battle lines are total, 1st, 2nd, 3rd and best score; e.g. n1=2, n2=3, n3=5 shows 10 on
		// the first line.
		txBattleRecord.text = facebookHelper.instance.FormatNominal (n1 + n2 + n3) + "\n" + facebookHelper.instance.FormatNominal (n1) + "\n" + facebookHelper.instance.FormatNominal (n2);	
		txBattleRecord.text += "\n" + facebookHelper.instance.FormatNominal (n3) + "\n" + facebookHelper.instance.FormatNominal (scoreBest);
		txClassicRecord.text = facebookHelper.instance.changeMiliSecondToMinSecMsSeparateByWord (classicBest) + "\n" + facebookHelper.instance.changeMiliSecondToMinSecMsSeparateByWord (classicWorst);
		// Leagues 0 to 5 each pick one emblem; any other value leaves the sprite unchanged.
		if (league == 0) {
			spEmblem.GetComponent<UISprite>().spriteName = "emblem_novice";
			spEmblem.GetComponent<UISprite>().MakePixelPerfect();
		} else if (league == 1) {
			spEmblem.GetComponent<UISprite>().spriteName = "emblem_bronze";
			spEmblem.GetComponent<UISprite>().MakePixelPerfect();
		} else if (league == 2) {
			spEmblem.GetComponent<UISprite>().spriteName = "emblem_silver";
			spEmblem.GetComponent<UISprite>().MakePixelPerfect();
		} else if (league == 3) {
			spEmblem.GetComponent<UISprite>().spriteName = "emblem_gold";
			spEmblem.GetComponent<UISprite>().MakePixelPerfect();
		} else if (league == 4) {
			spEmblem.GetComponent<UISprite>().spriteName = "emblem_diamond";
			spEmblem.GetComponent<UISprite>().MakePixelPerfect();
		} else if (league == 5) {
			spEmblem.GetComponent<UISprite>().spriteName = "emblem_titanium";
			spEmblem.GetComponent<UISprite>().MakePixelPerfect();
		}


		txMonkeyCard [0].text = countCard1.ToString ();
		txMonkeyCard [1].text = countCard2.ToString ();
		txMonkeyCard [2].text = countCard3.ToString ();
		txMonkeyCard [3].text = countCard4.ToString ();
		txMonkeyCard [4].text = countCard5.ToString ();
		txMonkeyCard [5].text = countCard6.ToString ();
	}

	private void ChangeMonkeyCard ()
	{
		if (goMonkeyCard != null) {
			Destroy (goMonkeyCard);
		}
		GameObject temp;
		// Slot 0 uses the empty card; otherwise the slot is a 1-based index into
		// CardCollections.collections, so slot 3 reads element 2.
		if (cardSlot1 == 0) {
			temp = prefabEmptyMonkeyCard;
		} else {
			temp = prefabMonkeyCard.GetComponent<CardCollections> ().collections [(int)cardSlot1 - 1];
		}
		// Spawned at the world origin, then reparented and moved to a fixed local spot with unit
		// scale.
		goMonkeyCard = (GameObject)Instantiate (temp, Vector3.zero, Quaternion.Euler (Vector3.zero));
		goMonkeyCard.transform.parent = this.transform;
		goMonkeyCard.transform.localScale = new Vector3 (1, 1, 1);
		goMonkeyCard.transform.localPosition = new Vector3 (-162, -11, -1);
		// Runs after the old card's Destroy, so assets only it used can be released.
		Resources.UnloadUnusedAssets ();
	}
	
	public void UpdatePhoto ()
	{
		// Non-guests and guest IDs containing "Bot" queue a photo request; other guests keep the
		// default texture. A negative k leaves the photo unchanged.
		if (isFriendGuest == false) {
			int k= facebookHelper.instance.AddFBIDToQueue(fbID);
			if(k >=0 ){
				spPhoto.mainTexture = null;
				// A new material is made each time, combining the photo with the mask and blend
				// textures through blendShader.
				spPhoto.material = new Material (facebookHelper.instance.blendShader);
				spPhoto.mainTexture = facebookHelper.instance.PhotoLeaderboardID [k];
				spPhoto.material.SetTexture ("_MainTex", facebookHelper.instance.PhotoLeaderboardID [k]);
				spPhoto.material.SetTexture ("_AlphaTex", facebookHelper.instance.maskTexture);
				spPhoto.material.SetTexture ("_BlendTex", facebookHelper.instance.blendTexture);
			}
		} else if(fbID.Contains("Bot")){
			int k= facebookHelper.instance.AddFBIDToQueue(fbID);
			if(k >=0 ){
				spPhoto.mainTexture = null;
				spPhoto.material = new Material (facebookHelper.instance.blendShader);
				spPhoto.mainTexture = facebookHelper.instance.PhotoLeaderboardID [k];
				spPhoto.material.SetTexture ("_MainTex", facebookHelper.instance.PhotoLeaderboardID [k]);
				spPhoto.material.SetTexture ("_AlphaTex", facebookHelper.instance.maskTexture);
				spPhoto.material.SetTexture ("_BlendTex", facebookHelper.instance.blendTexture);
			}
		} 
	}

	string ApplyText (string Str)
	{
		// Turns escape sequences such as \n into real characters before display.
		string aux = System.Text.RegularExpressions.Regex.Unescape (Str);
		return aux;
	}
	
	void GoToDivision (GameObject go)
	{
		// Loaded additively, so this profile stays loaded underneath.
		Application.LoadLevelAdditive ("divisionScene");
	}

	void OnDestroy(){
		// Resets the shared ID so the next profile opening must set it again.
		GlobalDefine.Instance.FRIEND_PROFILE_USER_ID = -5;
		instance = null;
	}


}
