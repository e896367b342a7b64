/*
 * Displays one row of the invite list and holds its invite toggle. SetValue maps a list position
 * through refInviteBattlePlayer to a leaderboard index, then fills the name, online state, scores,
 * league emblem, photo and first card slot from LocalData1ToSky's parallel arrays. Because rows
 * are recycled, it also restores the toggle from the shared idInviteBattle list, which the
 * toggle's click handler edits.
 */
using UnityEngine;
using System.Text.RegularExpressions;


public class inviteBattlePlayer_content : MonoBehaviour {



	public GameObject 					
		parentMonkeyCard, 
		prefabMonkeyCard, 
		prefabEmptyMonkeyCard;

	private GameObject 					spMonkeyCard;

	public UILabel 						txUsername, txScore;

	public UITexture 					spPhoto;
	
	public UISprite 					spEmblem;
	
	public My2dAnimasi 					animState, animInvite;
	/// <summary>
	/// 0 when this row is unticked and 1 when it is ticked; it follows the toggle animation.
	/// </summary>
	private int 						frameAnim;

	/// <summary>
	/// currentRank is a position in refInviteBattlePlayer, not a leaderboard index.
	/// </summary>
	private int currentRank, league;

	// Use this for initialization
	void Start () {

		UIEventListener.Get(animInvite.gameObject).onClick		+= ClickToInvite;

	}


	public void SetValue (int rank) {

		currentRank 						= rank;

		ApplyText(LocalData1ToSky.instance.allNameLeaderBoard[LocalData1ToSky.instance.refInviteBattlePlayer[currentRank]]);
		
		if(LocalData1ToSky.instance.allIsUserActive[LocalData1ToSky.instance.refInviteBattlePlayer[currentRank]]) {
			animState.PlayAnimasi("on");
		}else{
			animState.PlayAnimasi("off");
		}

		txScore.text 							= LocalData1ToSky.instance.all1stScore[LocalData1ToSky.instance.refInviteBattlePlayer[currentRank]] + "\n" + LocalData1ToSky.instance.all2ndScore[LocalData1ToSky.instance.refInviteBattlePlayer[currentRank]];
		txScore.text 							+= "\n" + LocalData1ToSky.instance.all3rdScore[LocalData1ToSky.instance.refInviteBattlePlayer[currentRank]];
		
		// League values 0 to 5 each pick an emblem. Any other value leaves the sprite from the
		// row's previous entry.
		league									= (int)LocalData1ToSky.instance.allLeagueLeaderBoard[LocalData1ToSky.instance.refInviteBattlePlayer[currentRank]];
		if (league == 0) {
			spEmblem.GetComponent<UISprite>().spriteName = "emblem_novice";
			spEmblem.GetComponent<UISprite>().MakePixelPerfect();
		}
		else if (league == 1) {
			spEmblem.GetComponent<UISprite>().spriteName = "emblem_bronze";
			spEmblem.GetComponent<UISprite>().MakePixelPerfect();
		}
		else if (league == 2) {
			spEmblem.GetComponent<UISprite>().spriteName = "emblem_silver";
			spEmblem.GetComponent<UISprite>().MakePixelPerfect();
		}
		else if (league == 3) {
			spEmblem.GetComponent<UISprite>().spriteName = "emblem_gold";
			spEmblem.GetComponent<UISprite>().MakePixelPerfect();
		}
		else if (league == 4) {
			spEmblem.GetComponent<UISprite>().spriteName = "emblem_diamond";
			spEmblem.GetComponent<UISprite>().MakePixelPerfect();
		}
		else if (league == 5) {
			spEmblem.GetComponent<UISprite>().spriteName = "emblem_titanium";
			spEmblem.GetComponent<UISprite>().MakePixelPerfect();
		}

		// The tick is restored from the shared selection, since a recycled row may have shown a
		// ticked player before.
		bool boleThis = false;
		int loop = inviteBattlePlayer.instance.idInviteBattle.Count;
		for (int i = 0; i < loop; i++) {
			if(inviteBattlePlayer.instance.idInviteBattle[i] == LocalData1ToSky.instance.allIDLeaderBoard[LocalData1ToSky.instance.refInviteBattlePlayer[currentRank]]) {
				boleThis = true;
				break;
			}
		}

		if(boleThis) {
			animInvite.PlayAnimasi("1");
			frameAnim = 1;
		}
		else {
			animInvite.PlayAnimasi("0");
			frameAnim = 0;
		}

		// Guests get the default texture in place of a Facebook photo.
		if(!LocalData1ToSky.instance.allIsGuestLeaderBoard[LocalData1ToSky.instance.refInviteBattlePlayer[currentRank]]) {
			JustUpdatePhoto(LocalData1ToSky.instance.allFBIDLeaderBoard[LocalData1ToSky.instance.refInviteBattlePlayer[currentRank]]);
		}else{
			spPhoto.mainTexture				= null;
			spPhoto.material				= new Material(facebookHelper.instance.UnlitAlphaColor);
			spPhoto.mainTexture				= facebookHelper.instance.defaultTexture;
		}

		JustUpdateSlotCard ();

	}
	
	/// <summary>
	/// Replaces the card child. A slot value of 0 uses the empty-card prefab; any other value n
	/// picks collections[n - 1], so 3 gives collections[2].
	/// </summary>
	void JustUpdateSlotCard() {

		if(spMonkeyCard != null) {
			Destroy(spMonkeyCard);
		}
		
		GameObject getOBJ;
		
		if(LocalData1ToSky.instance.allSlot1[LocalData1ToSky.instance.refInviteBattlePlayer[currentRank]] == 0) {
			getOBJ								= prefabEmptyMonkeyCard;
		}else{
			getOBJ 								= prefabMonkeyCard.GetComponent<CardCollections>().collections[(int)LocalData1ToSky.instance.allSlot1[LocalData1ToSky.instance.refInviteBattlePlayer[currentRank]]-1];
		}

		spMonkeyCard							= NGUITools.AddChild(parentMonkeyCard.gameObject, getOBJ);

		Resources.UnloadUnusedAssets();
		
	}

	void ClickToInvite (GameObject go) {

		// An unticked row is ticked and its ID appended. A ticked row is unticked only while the
		// animation frame is above 0, and then the first matching ID is removed.
		if (frameAnim <= 0) {

			animInvite.PlayAnimasi("1");
			frameAnim = 1;
			inviteBattlePlayer.instance.idInviteBattle.Add(LocalData1ToSky.instance.allIDLeaderBoard[LocalData1ToSky.instance.refInviteBattlePlayer[currentRank]]);

		}
		else if(animInvite.currentFrame > 0) {

			animInvite.PlayAnimasi("0");
			frameAnim 	= 0;

			int loop = inviteBattlePlayer.instance.idInviteBattle.Count;
			for(int i = 0; i < loop; i++) {
				if( inviteBattlePlayer.instance.idInviteBattle[i] == LocalData1ToSky.instance.allIDLeaderBoard[LocalData1ToSky.instance.refInviteBattlePlayer[currentRank]] ) {
					inviteBattlePlayer.instance.idInviteBattle.RemoveAt(i);
					break;
				}
			}

		}

	}

	public void JustUpdatePhoto (string fbID) {

		// The result is an index into PhotoLeaderboardID. A negative result falls back to the
		// default texture, and each call builds a new material.
		int register					= facebookHelper.instance.AddFBIDToQueue(fbID);

		if(register>=0) {
			spPhoto.mainTexture				= null;
			spPhoto.material				= new Material(facebookHelper.instance.blendShader);
			spPhoto.mainTexture				= facebookHelper.instance.PhotoLeaderboardID[register];
			spPhoto.material.SetTexture("_MainTex", facebookHelper.instance.PhotoLeaderboardID[register]);
			spPhoto.material.SetTexture("_AlphaTex", 					facebookHelper.instance.maskTexture);
			spPhoto.material.SetTexture("_BlendTex", 					facebookHelper.instance.blendTexture);
		}else{
			spPhoto.mainTexture				= null;
			spPhoto.material				= new Material(facebookHelper.instance.UnlitAlphaColor);
			spPhoto.mainTexture				= facebookHelper.instance.defaultTexture;
		}

	}

	private void ApplyText (string Str) {
		string tempStr 							= Regex.Unescape(Str);
		txUsername.text 						= tempStr;
	}

}
