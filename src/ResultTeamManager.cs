/*
 * Builds the result screen after a team battle and applies its rewards to the shared
 * LocalData1ToSky state. Start either fills fixed tutorial values or walks the flat per-player
 * battle arrays two players per team. It shows names, emblems and pictures, adds coins, placing
 * counts and won monkey cards, and starts the card reveal tweens. It also caches the player's team
 * data in fields that CalculateRankUp reads right after to rebuild the rank-up list.
 * tweenDoneFirst chains the second card reveal after the first, and OnOkDown uses the
 * canShowRankUp flag set by CalculateRankUp to choose the next scene.
 */
using UnityEngine;
using System.Collections.Generic;

public class ResultTeamManager : MonoBehaviour {
	/// <summary>
	/// Panels for the second and third team rows; Start hides them when battleTotal says fewer
	/// teams played.
	/// </summary>
	public GameObject userCompo2,userCompo3;
	/// <summary>
	/// txtName is indexed per player slot (two per team, six in all), while txtNumber is indexed
	/// per team.
	/// </summary>
	public List<UILabel> txtName,txtNumber;
	public List<UISprite> emblem;
	public List<UITexture> profilePic;
	public List<GameObject> labelRank;
	public UILabel txtScore,txtCoin;
	public GameObject btnShare,btnOk;
	/// <summary>
	/// Names and ids of the player's two-member team, copied in Start and written into the rank-up
	/// list by CalculateRankUp.
	/// </summary>
	string name1 = string.Empty,name2 = string.Empty,facebook1 = string.Empty,facebook2 = string.Empty;
	/// <summary>
	/// monkeyCover blocks the screen while a card is shown, and tapping it skips the animation;
	/// prefabMonkey carries the CardCollections used to pick card prefabs.
	/// </summary>
	public GameObject panelMonkey,monkeyCover,prefabMonkey;
	/// <summary>
	/// Index 0 is the first team's card and index 1 the second's; each smallMonkey object marks the
	/// thumbnail position that its large card shrinks toward.
	/// </summary>
	public List<GameObject> smallMonkey = new List<GameObject>(), btnSmallMonkey = new List<GameObject>();
	public List<GameObject> parentMonkey = new List<GameObject>();
	public Texture2D imgGuest;
	public bool isWinner = false;
	/// <summary>
	/// Stays 0 when the player's id is not found among battleWinners, so CalculateRankUp then
	/// compares a zero score.
	/// </summary>
	private int myCurrentScore;
	/// <summary>
	/// Player ids and emblem levels of the player's team, in battle order; CalculateRankUp matches
	/// the ids against the rank-up list in either order.
	/// </summary>
	private int user1,user2,league1,league2;

    public Texture profPhoto;
    /// <summary>
    /// Zero-based team placing for sharing; the tutorial sets -5, which keeps onShareDown from
    /// sharing.
    /// </summary>
    private int rankForFB;
    private string scoreForFB;
	// Use this for initialization
	void Start () {
		SoundManager.instance.PlayBgm("BGMOpening");
		// Button and thumbnail handlers; the thumbnails replay their card's reveal animation.
		UIEventListener.Get(btnOk).onClick += OnOkDown;
		UIEventListener.Get(btnShare).onClick += onShareDown;
		UIEventListener.Get(monkeyCover).onClick += OnMonkeyCoverDown;
		UIEventListener.Get(btnSmallMonkey[0]).onClick += onShowMonkey1;
		UIEventListener.Get(btnSmallMonkey[1]).onClick += onShowMonkey2;

		// load winners data.
		if(LocalData1ToSky.instance.TutorToResult){
			SoundManager.instance.PlaySfx("sfxResultWin");
			labelRank[0].SetActive(true);

			txtScore.text = "100";
			txtCoin.text = "6";

			// The tutorial still counts as a first-place finish in the player's statistics.
			LocalData1ToSky.instance.userData["n1st"] = LocalData1ToSky.instance.userData["n1st"]+1;

			labelRank[1].SetActive(false);
			labelRank[2].SetActive(false);

			txtName[0].text = LocalData1ToSky.instance.userName;
			txtName[1].text = "Professor";
            profilePic[1].mainTexture = profPhoto;
			txtName[2].text = "Assistant";
			txtName[3].text = "Assistant";
			txtName[4].text = "Assistant";
			txtName[5].text = "Assistant";

			txtNumber[0].text = LocalData1ToSky.instance.battleNumbers[0].ToString();
			txtNumber[1].text = LocalData1ToSky.instance.battleNumbers[1].ToString();
			txtNumber[2].text = LocalData1ToSky.instance.battleNumbers[2].ToString();

			emblem[0].spriteName = "emblem_novice";
			emblem[0].MakePixelPerfect();
			emblem[1].spriteName = "emblem_titanium";
			emblem[1].MakePixelPerfect();
			emblem[2].spriteName = "emblem_novice";
			emblem[2].MakePixelPerfect();
			emblem[3].spriteName = "emblem_novice";
			emblem[3].MakePixelPerfect();
			emblem[4].spriteName = "emblem_novice";
			emblem[4].MakePixelPerfect();
			emblem[5].spriteName = "emblem_novice";
			emblem[5].MakePixelPerfect();

			#region Facebook Profile Picture
			// Only the player's own picture is loaded here, and only for logged-in, non-guest
			// users.
			if (LocalData1ToSky.instance.isGuest == false)
				StartCoroutine(facebookHelper.instance.SetFacebookProfilePicture(profilePic[0], LocalData1ToSky.instance.loginId, 64,imgGuest));	
			#endregion
			// no monkey card 
			smallMonkey[0].SetActive(false);
			smallMonkey[1].SetActive(false);

            rankForFB = -5;
            scoreForFB = "100";
		}else{
			// battleTotal is the number of teams; one team hides rows two and three, two teams
			// hide row three.
			int i = LocalData1ToSky.instance.battleTotal;
			if(i == 1){
				userCompo2.SetActive(false);
				userCompo3.SetActive(false);
			}else if(i == 2){
				userCompo3.SetActive(false);
				labelRank[2].SetActive(false);
			}

			// All rank labels start hidden, and only the row holding the player's team is shown
			// again in the loop below.
			for(int j=0;j<3;j++){
				labelRank[j].SetActive(false);
			}
			
			// The battle arrays are flat, with two consecutive entries per team, so j/2 gives the
			// team. For example, j=3 is team 1, whose players sit at indices 2 and 3.
			int total = i*2;
			for(int j=0;j<total;j++){

				int winnerIdx = j/2;
				int w2 = LocalData1ToSky.instance.battleWinners[j];
				// The win or normal sound is picked by whether the player is on the first team.
				if(winnerIdx==0){
					if(w2 == LocalData1ToSky.instance.userId){
						SoundManager.instance.PlaySfx("sfxResultWin");
					}else{
						SoundManager.instance.PlaySfx("sfxResultNormal");
					}
				}

				// Found the player's own slot; the team's data is read from both of its slots
				// through winnerIdx, whichever of the two j is.
				if(w2 == LocalData1ToSky.instance.userId){
					
					labelRank[winnerIdx].SetActive(true);
					// "N0" formats with digit grouping and no decimals, for example 12345 as
					// "12,345" under an English culture; scoreForFB reuses this text.
					txtScore.text = LocalData1ToSky.instance.battleScores[j].ToString("N0");
					txtCoin.text = LocalData1ToSky.instance.battleCoins[j].ToString();
					myCurrentScore = LocalData1ToSky.instance.battleScores[j];

					user1 = LocalData1ToSky.instance.battleWinners[winnerIdx*2];
					user2 = LocalData1ToSky.instance.battleWinners[(winnerIdx*2)+1];
					
					league1 = LocalData1ToSky.instance.battleEmblems[winnerIdx*2];
					league2 = LocalData1ToSky.instance.battleEmblems[(winnerIdx*2)+1];
					
					name1 = LocalData1ToSky.instance.battleNames[winnerIdx*2];
					name2 = LocalData1ToSky.instance.battleNames[(winnerIdx*2)+1];
				
					facebook1 = LocalData1ToSky.instance.battleIds[winnerIdx*2];
					facebook2 = LocalData1ToSky.instance.battleIds[(winnerIdx*2)+1];

					// Adds the battle's coins and bumps the counter for the placing, where team
					// index 0, 1 and 2 map to 1st, 2nd and 3rd.
					LocalData1ToSky.instance.userData["coin"] += LocalData1ToSky.instance.battleCoins[j];
					if(winnerIdx == 0){
						LocalData1ToSky.instance.userData["n1st"] = LocalData1ToSky.instance.userData["n1st"]+1;
					}else if(winnerIdx == 1){
						LocalData1ToSky.instance.userData["n2nd"] = LocalData1ToSky.instance.userData["n2nd"]+1;
					}else if(winnerIdx == 2){
						LocalData1ToSky.instance.userData["n3rd"] = LocalData1ToSky.instance.userData["n3rd"]+1;
					}

                    rankForFB = winnerIdx;
                    scoreForFB = txtScore.text;
				}

				// Names go per player; the team number is written once for each of the team's two
				// players, with the same value.
				txtName[j].text = LocalData1ToSky.instance.battleNames[j];
				txtNumber[winnerIdx].text = LocalData1ToSky.instance.battleNumbers[winnerIdx].ToString();

				// Emblem codes 0 to 5 pick a sprite; any other code leaves the sprite as it was
				// set in the scene.
				int temp12 = LocalData1ToSky.instance.battleEmblems[j];
				if(temp12 == 0){
					emblem[j].spriteName = "emblem_novice";
					emblem[j].MakePixelPerfect();
				}else if(temp12 == 1){
					emblem[j].spriteName = "emblem_bronze";
					emblem[j].MakePixelPerfect();
				}else if(temp12 == 2){
					emblem[j].spriteName = "emblem_silver";
					emblem[j].MakePixelPerfect();
				}else if(temp12 == 3){
					emblem[j].spriteName = "emblem_gold";
					emblem[j].MakePixelPerfect();
				}else if(temp12 == 4){
					emblem[j].spriteName = "emblem_diamond";
					emblem[j].MakePixelPerfect();
				}else if(temp12 == 5){
					emblem[j].spriteName = "emblem_titanium";
					emblem[j].MakePixelPerfect();
				}
				string idFB = LocalData1ToSky.instance.battleIds[j];
				// Every player's picture is requested asynchronously, with imgGuest passed along
				// as well.
				StartCoroutine(facebookHelper.instance.SetFacebookProfilePicture(profilePic[j], idFB, 64,imgGuest));
			}

			// 1st
			if(LocalData1ToSky.instance.battleCards[0]>0){

				// The card is added to the collection only when the player holds the first slot of
				// battleWinners.
				if(LocalData1ToSky.instance.battleWinners[0] == LocalData1ToSky.instance.userId){
					string idxCard = LocalData1ToSky.instance.battleCards[0].ToString();
					// monkeyCard maps the card number as a string to the count owned, so a new
					// card starts at 1.
					if(LocalData1ToSky.instance.monkeyCard.ContainsKey(idxCard)){
						LocalData1ToSky.instance.monkeyCard[idxCard] = LocalData1ToSky.instance.monkeyCard[idxCard]+1;
					}else{
						LocalData1ToSky.instance.monkeyCard.Add(idxCard,1);
					}
				}

				// The cover stays active until the last reveal tween finishes or the player taps
				// it.
				monkeyCover.SetActive(true);
				parentMonkey[0].SetActive(true);
				GameObject dummy = prefabMonkey.GetComponent<CardCollections>().collections[LocalData1ToSky.instance.battleCards[0]-1];
				// The card prefab is instantiated under parentMonkey and placed at local z -5
				// inside it.
				GameObject cards  = (GameObject) Instantiate(dummy,Vector3.zero,Quaternion.Euler(Vector3.zero));
				cards.transform.parent = parentMonkey[0].transform;
				cards.transform.localPosition = new Vector3(0,0,-5);
				cards.transform.localScale = Vector3.one;

				// Three tweens run on the same object. It grows in 0.3 s, then after a 3 s delay
				// it shrinks and moves to the thumbnail over 0.5 s. The move's finish calls
				// tweenDoneFirst, which chains the second card.
				TweenScale tw = parentMonkey[0].AddComponent<TweenScale>();
				tw.style = UITweener.Style.Once;
				tw.from = Vector3.zero;
				tw.to = Vector3.one;
				tw.duration = 0.3f;
				tw.Play(true);

				TweenScale tw1 = parentMonkey[0].AddComponent<TweenScale>();
				tw1.style = UITweener.Style.Once;
				tw1.from = Vector3.one;
				tw1.to = Vector3.zero;
				tw1.duration = 0.5f;
				tw1.delay = 3f;
				tw1.Play(true);

				TweenPosition tw0 = parentMonkey[0].AddComponent<TweenPosition>();
				tw0.style = UITweener.Style.Once;
				tw0.from = Vector3.zero;
				tw0.to = smallMonkey[0].transform.localPosition;
				tw0.delay = 3f;
				tw0.duration = 0.5f;
				tw0.onFinished += tweenDoneFirst;
				tw0.Play(true);

				// Only a negative value for the second card hides its thumbnail here.
				if(LocalData1ToSky.instance.battleCards[1]<0){
					smallMonkey[1].SetActive(false);
				}
			}else{
				// Without a first-team card, the second card, if any, is revealed directly, and
				// its finish goes straight to tweenDone1.
				smallMonkey[0].SetActive(false);
				//2nd
				if(LocalData1ToSky.instance.battleCards[1]>0){

					monkeyCover.SetActive(true);
					parentMonkey[1].SetActive(true);
					GameObject dummy1 = prefabMonkey.GetComponent<CardCollections>().collections[LocalData1ToSky.instance.battleCards[1]-1];
					GameObject cards1  = (GameObject) Instantiate(dummy1,Vector3.zero,Quaternion.Euler(Vector3.zero));
					cards1.transform.parent = parentMonkey[1].transform;
					cards1.transform.localPosition = new Vector3(0,0,-5);
					cards1.transform.localScale = Vector3.one;

					TweenScale tw1 = parentMonkey[1].AddComponent<TweenScale>();
					tw1.style = UITweener.Style.Once;
					tw1.from = Vector3.zero;
					tw1.to = Vector3.one;
					tw1.duration = 0.3f;
					tw1.Play(true);

					TweenScale tw2 = parentMonkey[1].AddComponent<TweenScale>();
					tw2.style = UITweener.Style.Once;
					tw2.from = Vector3.one;
					tw2.to = Vector3.zero;
					tw2.duration = 0.5f;
					tw2.delay = 3f;
					tw2.Play(true);

					TweenPosition tw3 = parentMonkey[1].AddComponent<TweenPosition>();
					tw3.style = UITweener.Style.Once;
					tw3.from = Vector3.zero;
					tw3.to = smallMonkey[1].transform.localPosition;
					tw3.delay = 3f;
					tw3.duration = 0.5f;
					tw3.onFinished += tweenDone1;
					tw3.Play(true);
				}else{
					smallMonkey[1].SetActive(false);
				}
			}

			// The second card is recorded apart from the animation path, and only when the player
			// holds slot 1 of battleWinners.
			if(LocalData1ToSky.instance.battleCards[1]>0){
				//2nd
				if(LocalData1ToSky.instance.battleWinners[1] == LocalData1ToSky.instance.userId){
					string idxCard = LocalData1ToSky.instance.battleCards[1].ToString();
					if(LocalData1ToSky.instance.monkeyCard.ContainsKey(idxCard)){
						LocalData1ToSky.instance.monkeyCard[idxCard] = LocalData1ToSky.instance.monkeyCard[idxCard]+1;
					}else{
						LocalData1ToSky.instance.monkeyCard.Add(idxCard,1);
					}
				}
			}
		}
		// Must run after the loop above, since it reads user1, user2, myCurrentScore and the other
		// cached team fields.
		CalculateRankUp();
	}
	/// <summary>
	/// The rankUp lists are parallel lists of team entries, and the insertion below assumes they
	/// are sorted by descending score. It finds the team's old index, and if the new score is at
	/// least the stored one, it rebuilds the lists with the team inserted at its new place. Then it
	/// sets canShowRankUp and rankUpCurRank for the RankUp scene.
	/// </summary>
	void CalculateRankUp ()
	{
		// With one entry or none there is nothing to rank against.
		if (LocalData1ToSky.instance.rankUpTotalFriend > 1) {
			// newRank starts at the entry count, which means the team is not yet in the list.
			int newRank = LocalData1ToSky.instance.rankUpTotalFriend;
			for (int i = 0; i < LocalData1ToSky.instance.rankUpTotalFriend; i++) {
				if(LocalData1ToSky.instance.rankUpUserId1[i] == user1 && LocalData1ToSky.instance.rankUpUserId2[i] == user2)
				{
					newRank = i;
					break;
				}
				else if(LocalData1ToSky.instance.rankUpUserId1[i] == user2 && LocalData1ToSky.instance.rankUpUserId2[i] == user1)
				{
					newRank = i;
					break;
				}
			}
			// The old index is stored before the lists are rebuilt.
			LocalData1ToSky.instance.rankUpLastRank = newRank;
			
			int currentRank =newRank;
			long currentScore = myCurrentScore;
			
			
			List<int> dummyUser1 = new List<int>();
			List<int> dummyUser2 = new List<int>();
			List<int> dummyLeague1 = new List<int>();
			List<int> dummyLeague2 = new List<int>();
			List<long> dummyScore = new List<long>();
			List<long> dummySubmit = new List<long>();
			List<string> dummyFb1 = new List<string>();
			List<string> dummyFb2 = new List<string>();
			List<string> dummyNm1 = new List<string>();
			List<string> dummyNm2 = new List<string>();
			
			// A team not yet listed compares against its own score, so the check below passes and
			// it may be inserted as a new entry.
			long targetScore = 0;
			if(newRank < LocalData1ToSky.instance.rankUpTotalFriend)
			{
				targetScore = LocalData1ToSky.instance.rankUpScore[currentRank];
			}
			else
			{
				targetScore = myCurrentScore;
			}
			if(currentScore >= targetScore)
			{
				bool isTargetInsert = false;
				int totalUser = 0;
				for(int i=0;i<LocalData1ToSky.instance.rankUpTotalFriend;i++)
				{
					// Inserts the team's new entry before the first stored score it reaches or
					// beats. For example, with scores [900,700,500], the team at index 2 and a new
					// score of 800, the result is [900,800,700] with currentRank 1.
					if(!isTargetInsert && currentScore >= LocalData1ToSky.instance.rankUpScore[i])
					{
						dummyUser1.Add (user1);
						dummyUser2.Add (user2);
						dummyLeague1.Add (league1);
						dummyLeague2.Add (league2);
						dummyScore.Add (currentScore);
						// The submit time of the new entry comes from the server network time.
						dummySubmit.Add((long)ServerTimeManager.instance.NetworkTime);
						dummyFb1.Add (facebook1);
						dummyFb2.Add (facebook2);
						dummyNm1.Add (name1);
						dummyNm2.Add (name2);
						
						currentRank = i;
						totalUser+=1;
						isTargetInsert = true;
					}
					// Once the new entry has been inserted, the team's old entry is dropped here,
					// so the team appears once.
					if(i==newRank)
					{
						if(!isTargetInsert)
						{
							currentRank = i;
							isTargetInsert = true;
							dummyUser1.Add (LocalData1ToSky.instance.rankUpUserId1[i]);
							dummyUser2.Add (LocalData1ToSky.instance.rankUpUserId2[i]);
							dummyLeague1.Add (LocalData1ToSky.instance.rankUpLeague1[i]);
							dummyLeague2.Add (LocalData1ToSky.instance.rankUpLeague2[i]);
							dummyScore.Add (LocalData1ToSky.instance.rankUpScore[i]);
							dummySubmit.Add (LocalData1ToSky.instance.rankUpSubmit[i]);
							dummyFb1.Add (LocalData1ToSky.instance.rankUpFacebookId1[i]);
							dummyFb2.Add (LocalData1ToSky.instance.rankUpFacebookId2[i]);
							dummyNm1.Add (LocalData1ToSky.instance.rankUpName1[i]);
							dummyNm2.Add (LocalData1ToSky.instance.rankUpName2[i]);
							totalUser+=1;
						}
							
					}
					else
					{
						dummyUser1.Add (LocalData1ToSky.instance.rankUpUserId1[i]);
						dummyUser2.Add (LocalData1ToSky.instance.rankUpUserId2[i]);
						dummyLeague1.Add (LocalData1ToSky.instance.rankUpLeague1[i]);
						dummyLeague2.Add (LocalData1ToSky.instance.rankUpLeague2[i]);
						dummyScore.Add (LocalData1ToSky.instance.rankUpScore[i]);
						dummySubmit.Add (LocalData1ToSky.instance.rankUpSubmit[i]);
						dummyFb1.Add (LocalData1ToSky.instance.rankUpFacebookId1[i]);
						dummyFb2.Add (LocalData1ToSky.instance.rankUpFacebookId2[i]);
						dummyNm1.Add (LocalData1ToSky.instance.rankUpName1[i]);
						dummyNm2.Add (LocalData1ToSky.instance.rankUpName2[i]);
						totalUser+=1;
					}
				}
				
				// The shared lists are cleared and refilled from the temporary lists, so the count
				// grows by one only when the team was not listed before.
				LocalData1ToSky.instance.rankUpUserId1.Clear();
				LocalData1ToSky.instance.rankUpUserId2.Clear();
				LocalData1ToSky.instance.rankUpLeague1.Clear();
				LocalData1ToSky.instance.rankUpLeague2.Clear();
				LocalData1ToSky.instance.rankUpScore.Clear();
				LocalData1ToSky.instance.rankUpSubmit.Clear();
				LocalData1ToSky.instance.rankUpFacebookId1.Clear();
				LocalData1ToSky.instance.rankUpFacebookId2.Clear();
				LocalData1ToSky.instance.rankUpName1.Clear();
				LocalData1ToSky.instance.rankUpName2.Clear();
				
				LocalData1ToSky.instance.rankUpTotalFriend = totalUser;
				
				for(int i=0; i<totalUser; i++)
				{
					LocalData1ToSky.instance.rankUpUserId1.Add (dummyUser1[i]);
					LocalData1ToSky.instance.rankUpUserId2.Add (dummyUser2[i]);
					LocalData1ToSky.instance.rankUpLeague1.Add (dummyLeague1[i]);
					LocalData1ToSky.instance.rankUpLeague2.Add (dummyLeague2[i]);
					LocalData1ToSky.instance.rankUpScore.Add (dummyScore[i]);
					LocalData1ToSky.instance.rankUpSubmit.Add (dummySubmit[i]);
					LocalData1ToSky.instance.rankUpFacebookId1.Add (dummyFb1[i]);
					LocalData1ToSky.instance.rankUpFacebookId2.Add (dummyFb2[i]);
					LocalData1ToSky.instance.rankUpName1.Add (dummyNm1[i]);
					LocalData1ToSky.instance.rankUpName2.Add (dummyNm2[i]);
				}
				
				
				// A rank-up is shown only when the new index is above the old one, for example 1
				// against 2. An unlisted team whose score beats no entry keeps currentRank equal
				// to the count and gets no rank-up.
				if(currentRank >= newRank)
				{
					LocalData1ToSky.instance.canShowRankUp = false;
				}
				else
				{
					
					LocalData1ToSky.instance.rankUpCurRank = currentRank;
					LocalData1ToSky.instance.canShowRankUp = true;
				}
			}
			else
			{
				LocalData1ToSky.instance.canShowRankUp = false;
			}
		}
		else
		{
			LocalData1ToSky.instance.canShowRankUp = false;
		}
	}
	/// <summary>
	/// Runs when the first card reaches its thumbnail. It detaches itself, then reveals the second
	/// card with the same timing, or hides the cover if there is no second card.
	/// </summary>
	void tweenDoneFirst(UITweener tw){
		tw.onFinished -= tweenDoneFirst;

		if(LocalData1ToSky.instance.battleCards[1]>0){
			//2nd
			parentMonkey[1].SetActive(true);
			GameObject dummy1 = prefabMonkey.GetComponent<CardCollections>().collections[LocalData1ToSky.instance.battleCards[1]-1];
			GameObject cards1  = (GameObject) Instantiate(dummy1,Vector3.zero,Quaternion.Euler(Vector3.zero));
			cards1.transform.parent = parentMonkey[1].transform;
			cards1.transform.localPosition = new Vector3(0,0,-5);
			cards1.transform.localScale = Vector3.one;

			TweenScale tw1 = parentMonkey[1].AddComponent<TweenScale>();
			tw1.style = UITweener.Style.Once;
			tw1.from = Vector3.zero;
			tw1.to = Vector3.one;
			tw1.duration = 0.3f;
			tw1.Play(true);

			TweenScale tw2 = parentMonkey[1].AddComponent<TweenScale>();
			tw2.style = UITweener.Style.Once;
			tw2.from = Vector3.one;
			tw2.to = Vector3.zero;
			tw2.duration = 0.5f;
			tw2.delay =3f;
			tw2.Play(true);

			TweenPosition tw3 = parentMonkey[1].AddComponent<TweenPosition>();
			tw3.style = UITweener.Style.Once;
			tw3.from = Vector3.zero;
			tw3.to = smallMonkey[1].transform.localPosition;
			tw3.delay = 3f;
			tw3.duration = 0.5f;
			tw3.onFinished += tweenDone1;
			tw3.Play(true);
		}else{
			monkeyCover.SetActive(false);
		}
	}

	/// <summary>
	/// End of the last reveal tween: the cover is hidden so the screen's buttons can be reached
	/// again.
	/// </summary>
	void tweenDone1(UITweener tw){
		monkeyCover.SetActive(false);
		tw.onFinished -= tweenDone1;
	}

	/// <summary>
	/// Replays the first card. Existing tweens are destroyed so old and new tweens do not drive the
	/// same transform. The card then moves from its thumbnail to the centre while growing, and
	/// after 3 s shrinks back.
	/// </summary>
	void onShowMonkey1(GameObject go){

		monkeyCover.SetActive(true);

		TweenScale[] tw1 = parentMonkey[0].GetComponents<TweenScale>();
		if(tw1 != null){
			foreach(TweenScale dum in tw1){
				Destroy(dum);
			}
		}

		TweenPosition[] tw2 = parentMonkey[0].GetComponents<TweenPosition>();
		if(tw2!= null){
			foreach(TweenPosition dum in tw2){
				Destroy(dum);
			}
		}
		TweenPosition tw3 = parentMonkey[0].AddComponent<TweenPosition>();
		tw3.style = UITweener.Style.Once;
		tw3.from = smallMonkey[0].transform.localPosition;
		tw3.to = Vector3.zero;
		tw3.duration = 0.3f;
		tw3.Play(true);

		TweenScale tw4 = parentMonkey[0].AddComponent<TweenScale>();
		tw4.style = UITweener.Style.Once;
		tw4.from = Vector3.zero;
		tw4.to = Vector3.one;
		tw4.duration = 0.3f;
		tw4.Play(true);

		TweenScale tw5 = parentMonkey[0].AddComponent<TweenScale>();
		tw5.style = UITweener.Style.Once;
		tw5.from = Vector3.one;
		tw5.to = Vector3.zero;
		tw5.duration = 0.5f;
		tw5.delay = 3f;
		tw5.Play(true);

		TweenPosition tw6 = parentMonkey[0].AddComponent<TweenPosition>();
		tw6.style = UITweener.Style.Once;
		tw6.from = Vector3.zero;
		tw6.to = smallMonkey[0].transform.localPosition;
		tw6.delay = 3f;
		tw6.duration = 0.5f;
		tw6.onFinished += tweenDone1;
		tw6.Play(true);
	}

	/// <summary>
	/// Same replay for the second card, using parentMonkey[1] and smallMonkey[1].
	/// </summary>
	void onShowMonkey2(GameObject go){

		monkeyCover.SetActive(true);

		TweenScale[] tw1 = parentMonkey[1].GetComponents<TweenScale>();
		if(tw1 != null){
			foreach(TweenScale dum in tw1){
				Destroy(dum);
			}
		}

		TweenPosition[] tw2 = parentMonkey[1].GetComponents<TweenPosition>();
		if(tw2!= null){
			foreach(TweenPosition dum in tw2){
				Destroy(dum);
			}
		}
		TweenPosition tw3 = parentMonkey[1].AddComponent<TweenPosition>();
		tw3.style = UITweener.Style.Once;
		tw3.from = smallMonkey[1].transform.localPosition;
		tw3.to = Vector3.zero;
		tw3.duration = 0.3f;
		tw3.Play(true);

		TweenScale tw4 = parentMonkey[1].AddComponent<TweenScale>();
		tw4.style = UITweener.Style.Once;
		tw4.from = Vector3.zero;
		tw4.to = Vector3.one;
		tw4.duration = 0.3f;
		tw4.Play(true);

		TweenScale tw5 = parentMonkey[1].AddComponent<TweenScale>();
		tw5.style = UITweener.Style.Once;
		tw5.from = Vector3.one;
		tw5.to = Vector3.zero;
		tw5.duration = 0.5f;
		tw5.delay = 3f;
		tw5.Play(true);

		TweenPosition tw6 = parentMonkey[1].AddComponent<TweenPosition>();
		tw6.style = UITweener.Style.Once;
		tw6.from = Vector3.zero;
		tw6.to = smallMonkey[1].transform.localPosition;
		tw6.delay = 3f;
		tw6.duration = 0.5f;
		tw6.onFinished += tweenDone1;
		tw6.Play(true);
	}

	/// <summary>
	/// The RankUp scene takes priority. Otherwise the game loads Loading, with backFromTeamResult
	/// false after the tutorial and true after a real battle.
	/// </summary>
	void OnOkDown(GameObject go){
		if (LocalData1ToSky.instance.canShowRankUp) {
			Application.LoadLevel ("RankUp");
		}
		else if(LocalData1ToSky.instance.TutorToResult){
			LocalData1ToSky.instance.backFromTeamResult = false;
			Application.LoadLevel("Loading");
		}else{
			LocalData1ToSky.instance.backFromTeamResult = true;
			Application.LoadLevel("Loading");
		}
	}
	void onShareDown (GameObject go){
		print("share to fb");
        if (rankForFB >= 0)
        {
            // Adds 1 to turn the zero-based team index into a 1-based placing, for example index 0
            // shares as 1st.
            facebookHelper.instance.ShareMessage(rankForFB + 1, scoreForFB);
        }
	}
	/// <summary>
	/// Skips any card animation by destroying all tweens on both cards and collapsing them at their
	/// thumbnails. Because the tweens are destroyed, their onFinished callbacks never run, so a tap
	/// during the first reveal also skips the second card's reveal; the card itself was already
	/// recorded in Start.
	/// </summary>
	void OnMonkeyCoverDown (GameObject go){
				
		TweenScale[] tw1 = parentMonkey[0].GetComponents<TweenScale>();
		if(tw1 != null){
			foreach(TweenScale dum in tw1){
				Destroy(dum);
			}
		}
		
		TweenPosition[] tw2 = parentMonkey[0].GetComponents<TweenPosition>();
		if(tw2!= null){
			foreach(TweenPosition dum in tw2){
				Destroy(dum);
			}
		}

		TweenScale[] tw3 = parentMonkey[1].GetComponents<TweenScale>();
		if(tw3 != null){
			foreach(TweenScale dum in tw3){
				Destroy(dum);
			}
		}
		
		TweenPosition[] tw4 = parentMonkey[1].GetComponents<TweenPosition>();
		if(tw4!= null){
			foreach(TweenPosition dum in tw4){
				Destroy(dum);
			}
		}

		// Scale zero hides the large cards, while the thumbnails stay available for onShowMonkey1
		// and onShowMonkey2.
		parentMonkey[0].transform.localScale = Vector3.zero;
		parentMonkey[0].transform.localPosition = smallMonkey[0].transform.localPosition;
		parentMonkey[1].transform.localScale = Vector3.zero;
		parentMonkey[1].transform.localPosition = smallMonkey[1].transform.localPosition;
		monkeyCover.SetActive(false);
	}
}
