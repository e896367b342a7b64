/*
 * Builds the battle result screen from LocalData1ToSky. The tutorial path fills fixed values.
 * Otherwise the code walks battleWinners for battleTotal players, filling names, numbers, emblems
 * and pictures, plus the local player's score, coins and placement counter. When battleCards[0]
 * holds a card, the matching prefab is spawned under parentMonkey, tweened in, then shrunk toward
 * the smallMonkey icon; the small button and monkeyCover replay or cancel that animation. Start
 * ends with CalculateRankUp, which reorders the friend ranking by the new score and sets
 * canShowRankUp. OnOkDown reads that flag to pick the next scene and adds rewardCoin to the coin
 * total.
 */
using UnityEngine;
using System.Collections.Generic;

public class ResultBattleManager : MonoBehaviour {

	public GameObject userCompo2;
	public GameObject userCompo3;

	public List<UILabel> txtName;
	public List<UILabel> txtNumber;
	public List<UISprite> emblem;
	public List<UITexture> profilePic;
	public List<GameObject> labelRank;

	public UILabel txtScore;
	public UILabel txtCoin;

	public GameObject btnShare;
	public GameObject btnOk;
	public GameObject smallMonkey;
	public GameObject smallMonkeyBtn;
	public GameObject panelMonkey;
	public GameObject monkeyCover;

	public GameObject parentMonkey;
	public GameObject prefabMonkey;

	public Texture2D imgGuest;


	public bool isWinner = false;
	/// <summary>
	/// Zero-based place of the local player, used by onShareDown; the tutorial sets it to -5 so
	/// sharing is skipped.
	/// </summary>
	private int rankForFB;
	private string scoreForFB;
	/// <summary>
	/// Coins added to userData["coin"] in OnOkDown; set only when the local player is found among
	/// the battle results.
	/// </summary>
	private int rewardCoin;
	/// <summary>
	/// Raw battle score of the local player, used by CalculateRankUp as the new friend-ranking
	/// score.
	/// </summary>
	private int myCurrentScore;


	// Use this for initialization
	void Start () {
		// set BGM
		SoundManager.instance.PlayBgm("BGMOpening");
		// set button callback
		UIEventListener.Get(btnOk).onClick += OnOkDown;
		UIEventListener.Get(btnShare).onClick += onShareDown;
		UIEventListener.Get(monkeyCover).onClick += OnMonkeyCoverDown;
		UIEventListener.Get(smallMonkeyBtn).onClick += onShowGetMonkey;

		// set init value
		if (LocalData1ToSky.instance.TutorToResult) {
			SoundManager.instance.PlaySfx("sfxResultWin");
			labelRank[0].SetActive(true);
			txtScore.text = "100";
			txtCoin.text = "5";
			LocalData1ToSky.instance.userData["n1st"] = LocalData1ToSky.instance.userData["n1st"] + 1;
			labelRank[1].SetActive(false);
			labelRank[2].SetActive(false);
			txtName[0].text = LocalData1ToSky.instance.userName;
			txtName[1].text = "Assistant 1";
			txtName[2].text = "Assistant 2";
			txtNumber[0].text = LocalData1ToSky.instance.battleNumbers[0].ToString();
			txtNumber[1].text = LocalData1ToSky.instance.battleNumbers[1].ToString();
			txtNumber[2].text = LocalData1ToSky.instance.battleNumbers[2].ToString();
			emblem[0].spriteName = "emblem_novice";
			emblem[0].MakePixelPerfect();
			emblem[1].spriteName = "emblem_novice";
			emblem[1].MakePixelPerfect();
			emblem[2].spriteName = "emblem_novice";
			emblem[2].MakePixelPerfect();
			if (!LocalData1ToSky.instance.isGuest) {
				// Guests keep the picture already on profilePic[0]; other players load their
				// Facebook picture at size 64, passing imgGuest.
				StartCoroutine(facebookHelper.instance.SetFacebookProfilePicture(profilePic[0], LocalData1ToSky.instance.loginId, 64, imgGuest));
			}
			smallMonkey.SetActive(false);
			rankForFB = -5;
			scoreForFB = "100";
		}
		else {
			// battleTotal is the number of players; with 1 or 2 the unused rows are hidden, and
			// the loop below fills only that many slots.
			int total = LocalData1ToSky.instance.battleTotal;
			if (total == 1) {
				userCompo2.SetActive(false);
				userCompo3.SetActive(false);
			}
			if (total == 2) {
				userCompo3.SetActive(false);
				labelRank[2].SetActive(false);
			}

			for (int n = 0; n < total; ++n) {
				// Index n in the battle lists is place n+1, so the sound played for slot 0 depends
				// on whether the local player is first.
				int userId = LocalData1ToSky.instance.battleWinners[n];
				if (n == 0) {
					if (userId == LocalData1ToSky.instance.userId) {
						SoundManager.instance.PlaySfx("sfxResultWin");
					}
					else {
						SoundManager.instance.PlaySfx("sfxResultNormal");
					}
				}

				// Only the local player's row shows its rank label; the score uses the "N0"
				// format, so 12345 shows as 12,345 in an English culture.
				if (userId == LocalData1ToSky.instance.userId) {
					labelRank[n].SetActive(true);
					txtScore.text = LocalData1ToSky.instance.battleScores[n].ToString("N0");
					txtCoin.text = LocalData1ToSky.instance.battleCoins[n].ToString();
					myCurrentScore = LocalData1ToSky.instance.battleScores[n];
					// Increments the stored counter for 1st, 2nd or 3rd place.
					if (n == 0) {
						LocalData1ToSky.instance.userData["n1st"] = LocalData1ToSky.instance.userData["n1st"] + 1;
					}
					else if (n == 1) {
						LocalData1ToSky.instance.userData["n2nd"] = LocalData1ToSky.instance.userData["n2nd"] + 1;
					}
					else if (n == 2) {
						LocalData1ToSky.instance.userData["n3rd"] = LocalData1ToSky.instance.userData["n3rd"] + 1;
					}
					rewardCoin = LocalData1ToSky.instance.battleCoins[n];
					rankForFB = n;
					scoreForFB = txtScore.text;
				}
				else {
					labelRank[n].SetActive(false);
				}
				txtName[n].text = LocalData1ToSky.instance.battleNames[n];
				txtNumber[n].text = LocalData1ToSky.instance.battleNumbers[n].ToString();
				// Emblem codes 0 to 5 map to novice through titanium; any other code leaves the
				// sprite as it is in the scene.
				int em = LocalData1ToSky.instance.battleEmblems[n];
				if (em == 0) {
					emblem[n].spriteName = "emblem_novice";
					emblem[n].MakePixelPerfect();
				}
				else if (em == 1) {
					emblem[n].spriteName = "emblem_bronze";
					emblem[n].MakePixelPerfect();
				}
				else if (em == 2) {
					emblem[n].spriteName = "emblem_silver";
					emblem[n].MakePixelPerfect();
				}
				else if (em == 3) {
					emblem[n].spriteName = "emblem_gold";
					emblem[n].MakePixelPerfect();
				}
				else if (em == 4) {
					emblem[n].spriteName = "emblem_diamond";
					emblem[n].MakePixelPerfect();
				}
				else if (em == 5) {
					emblem[n].spriteName = "emblem_titanium";
					emblem[n].MakePixelPerfect();
				}

				string userStrId = LocalData1ToSky.instance.battleIds[n];
				StartCoroutine(facebookHelper.instance.SetFacebookProfilePicture(profilePic[n], userStrId, 64, imgGuest));
			}

			// normal
			if (LocalData1ToSky.instance.battleCards[0] > 0) {
				if (LocalData1ToSky.instance.battleWinners[0] == LocalData1ToSky.instance.userId) {
					string id = LocalData1ToSky.instance.battleCards[0].ToString();
					if (LocalData1ToSky.instance.monkeyCard.ContainsKey(id)) {
						LocalData1ToSky.instance.monkeyCard[id] = LocalData1ToSky.instance.monkeyCard[id] + 1;
					}
					else {
						LocalData1ToSky.instance.monkeyCard.Add(id, 1);
					}
				}
				panelMonkey.SetActive(true);
				// Card ids are 1-based, so id 3 selects collections[2] from the CardCollections on
				// prefabMonkey.
				GameObject prefab = prefabMonkey.GetComponent<CardCollections>().collections[LocalData1ToSky.instance.battleCards[0] - 1];
				GameObject o = (GameObject)Instantiate(prefab, Vector3.zero, Quaternion.Euler(Vector3.zero));
				o.transform.parent = parentMonkey.transform;
				o.transform.localPosition = new Vector3(0, 0, -5);
				o.transform.localScale = Vector3.one;
				// scale
				TweenScale ts0 = parentMonkey.AddComponent<TweenScale>();
				ts0.style = UITweener.Style.Once;
				ts0.from = Vector3.zero;
				ts0.to = Vector3.one;
				ts0.duration = 0.3f;
				ts0.Play(true);

				TweenScale ts = parentMonkey.AddComponent<TweenScale>();
				ts.style = UITweener.Style.Once;
				ts.from = Vector3.one;
				ts.to = Vector3.zero;
				ts.duration = 0.5f;
				ts.delay = 3f;
				ts.Play(true);

				// position:
				TweenPosition tp = parentMonkey.AddComponent<TweenPosition>();
				tp.style = UITweener.Style.Once;
				tp.from = Vector3.zero;
				tp.to = smallMonkey.transform.localPosition;
				tp.delay = 3f;
				tp.duration = 0.5f;
				tp.onFinished += tweenDone;
				tp.Play(true);
			}
			else {
				smallMonkey.SetActive(false);
			}
		}
		// Runs on both paths, after myCurrentScore has been set on the normal path.
		CalculateRankUp();
	}

	/// <summary>
	/// Places the local player in the friend ranking by the new score and rebuilds the six
	/// index-aligned rankUp lists. When the player's index improves, the new index is stored in
	/// rankUpCurRank and canShowRankUp is set. The lists must hold the local player's userId, found
	/// through IndexOf.
	/// </summary>
	private void CalculateRankUp() {
		// A move needs at least two entries; otherwise canShowRankUp is cleared.
		if (LocalData1ToSky.instance.rankUpTotalFriend > 1) {
			LocalData1ToSky.instance.rankUpLastRank = LocalData1ToSky.instance.rankUpUserId1.IndexOf(LocalData1ToSky.instance.userId);
			int tmpIndex = LocalData1ToSky.instance.rankUpLastRank;
			long mySc = (long)myCurrentScore;
			List<int> tmpUserId = new List<int>();
			List<int> tmpLeague = new List<int>();
			List<long> tmpScore = new List<long>();
			List<long> tmpSubmit = new List<long>();
			List<string> tmpFbId = new List<string>();
			List<string> tmpName = new List<string>();
			int backUserId = LocalData1ToSky.instance.rankUpUserId1[tmpIndex];
			int backLeague = LocalData1ToSky.instance.rankUpLeague1[tmpIndex];
			string backFbId = LocalData1ToSky.instance.rankUpFacebookId1[tmpIndex];
			string backName = LocalData1ToSky.instance.rankUpName1[tmpIndex];
			long backScore = LocalData1ToSky.instance.rankUpScore[tmpIndex];

			// A score below the player's stored score leaves the ranking untouched.
			if (mySc >= backScore) {
				bool flag = false;
				// Copies every entry, insert the player with the new score and the current server
				// time before the first entry it ties or beats, and drop the old entry. Example:
				// scores 900, 500, 300, with the player at index 2 and a new score of 600, become
				// 900, 600, 500 with tmpIndex 1.
				for (int n = 0; n < LocalData1ToSky.instance.rankUpTotalFriend; ++n) {
					if (!flag && mySc >= LocalData1ToSky.instance.rankUpScore[n]) {
						tmpUserId.Add(backUserId);
						tmpLeague.Add(backLeague);
						tmpScore.Add(mySc);
						tmpSubmit.Add((long)ServerTimeManager.instance.NetworkTime);
						tmpFbId.Add(backFbId);
						tmpName.Add(backName);
						tmpIndex = n;
						flag = true;
					}
					// The player's old entry is skipped here; because the new score is at least
					// the old one, the insertion has already happened at or before this index.
					if (LocalData1ToSky.instance.rankUpUserId1[n] == LocalData1ToSky.instance.userId) {
						if (!flag) {
							tmpIndex = n;
							flag = true;
							tmpUserId.Add(LocalData1ToSky.instance.rankUpUserId1[n]);
							tmpLeague.Add(LocalData1ToSky.instance.rankUpLeague1[n]);
							tmpScore.Add(LocalData1ToSky.instance.rankUpScore[n]);
							tmpSubmit.Add(LocalData1ToSky.instance.rankUpSubmit[n]);
							tmpFbId.Add(LocalData1ToSky.instance.rankUpFacebookId1[n]);
							tmpName.Add(LocalData1ToSky.instance.rankUpName1[n]);
						}
					}
					else {
						tmpUserId.Add(LocalData1ToSky.instance.rankUpUserId1[n]);
						tmpLeague.Add(LocalData1ToSky.instance.rankUpLeague1[n]);
						tmpScore.Add(LocalData1ToSky.instance.rankUpScore[n]);
						tmpSubmit.Add(LocalData1ToSky.instance.rankUpSubmit[n]);
						tmpFbId.Add(LocalData1ToSky.instance.rankUpFacebookId1[n]);
						tmpName.Add(LocalData1ToSky.instance.rankUpName1[n]);
					}
				}

				// Refills the same list objects in place; the temporary lists hold exactly
				// rankUpTotalFriend entries, because one entry was added and one skipped.
				LocalData1ToSky.instance.rankUpUserId1.Clear();
				LocalData1ToSky.instance.rankUpLeague1.Clear();
				LocalData1ToSky.instance.rankUpScore.Clear();
				LocalData1ToSky.instance.rankUpSubmit.Clear();
				LocalData1ToSky.instance.rankUpFacebookId1.Clear();
				LocalData1ToSky.instance.rankUpName1.Clear();

				for (int n = 0; n < LocalData1ToSky.instance.rankUpTotalFriend; ++n) {
					LocalData1ToSky.instance.rankUpUserId1.Add(tmpUserId[n]);
					LocalData1ToSky.instance.rankUpLeague1.Add(tmpLeague[n]);
					LocalData1ToSky.instance.rankUpScore.Add(tmpScore[n]);
					LocalData1ToSky.instance.rankUpSubmit.Add(tmpSubmit[n]);
					LocalData1ToSky.instance.rankUpFacebookId1.Add(tmpFbId[n]);
					LocalData1ToSky.instance.rankUpName1.Add(tmpName[n]);
				}
				// In the example, index 1 is above the old index 2, so RankUp will show rank index
				// 1; keeping the same index shows nothing.
				if (tmpIndex >= LocalData1ToSky.instance.rankUpLastRank) {
					LocalData1ToSky.instance.canShowRankUp = false;
				}
				else {
					LocalData1ToSky.instance.rankUpCurRank = tmpIndex;
					LocalData1ToSky.instance.canShowRankUp = true;
				}
			}
			else {
				LocalData1ToSky.instance.canShowRankUp = false;
			}
		}
		else {
			LocalData1ToSky.instance.canShowRankUp = false;
		}
	}

	/// <summary>
	/// Runs when the move-to-icon tween ends; it hides monkeyCover and detaches itself from that
	/// tween.
	/// </summary>
	private void tweenDone(UITweener tw) {
		monkeyCover.SetActive(false);
		tw.onFinished -= tweenDone;
	}

	/// <summary>
	/// Small card button: cancels any running card tweens and replays the reveal from the icon
	/// position, with monkeyCover shown until the card returns.
	/// </summary>
	private void onShowGetMonkey(GameObject go) {
		// button click
		monkeyCover.SetActive(true);
		// stop tween
		// scale:
		TweenScale[] ett = parentMonkey.GetComponents<TweenScale>();
		if (ett != null) {
			foreach (TweenScale tss in ett) {
				// Destroy takes effect at the end of the frame; the arrays were read before the
				// new tweens are added, so only the old tweens are removed.
				Destroy(tss);
			}
		}
		// position:
		TweenPosition[] ep = parentMonkey.GetComponents<TweenPosition>();
		if (ep != null) {
			foreach (TweenPosition tps in ep) {
				Destroy(tps);
			}
		}
		// start get tween
		TweenPosition tp = parentMonkey.AddComponent<TweenPosition>();
		tp.style = UITweener.Style.Once;
		tp.from = smallMonkey.transform.localPosition;
		tp.to = Vector3.zero;
		tp.duration = 0.3f;
		tp.Play(true);

		TweenScale ts = parentMonkey.AddComponent<TweenScale>();
		ts.style = UITweener.Style.Once;
		ts.from = Vector3.zero;
		ts.to = Vector3.one;
		ts.duration = 0.3f;
		ts.Play(true);

		TweenScale ts2 = parentMonkey.AddComponent<TweenScale>();
		ts2.style = UITweener.Style.Once;
		ts2.from = Vector3.one;
		ts2.to = Vector3.zero;
		ts2.duration = 0.5f;
		ts2.delay = 3f;
		ts2.Play(true);

		// position:
		TweenPosition tp2 = parentMonkey.AddComponent<TweenPosition>();
		tp2.style = UITweener.Style.Once;
		tp2.from = Vector3.zero;
		tp2.to = smallMonkey.transform.localPosition;
		tp2.delay = 3f;
		tp2.duration = 0.5f;
		tp2.onFinished += tweenDone;
		tp2.Play(true);
	}

	/// <summary>
	/// Tapping the cover skips the animation: the tweens are removed and the card goes straight
	/// back to the icon at zero scale.
	/// </summary>
	private void OnMonkeyCoverDown(GameObject go) {
		// stop tween
		// scale:
		TweenScale[] ett = parentMonkey.GetComponents<TweenScale>();
		if (ett != null) {
			foreach (TweenScale tss in ett) {
				Destroy(tss);
			}
		}
		// position:
		TweenPosition[] ep = parentMonkey.GetComponents<TweenPosition>();
		if (ep != null) {
			foreach (TweenPosition tps in ep) {
				Destroy(tps);
			}
		}
		// reset
		parentMonkey.transform.localScale = Vector3.zero;
		parentMonkey.transform.localPosition = smallMonkey.transform.localPosition;
		monkeyCover.SetActive(false);
	}

	private void OnOkDown (GameObject go) {
		// Adds the battle reward to the local coin total; the tutorial and normal paths both go to
		// Loading and differ only in backFromResult.
		LocalData1ToSky.instance.userData["coin"] += rewardCoin;
		if (LocalData1ToSky.instance.canShowRankUp) {
			Application.LoadLevel("RankUp");
		}
		else {
			if (LocalData1ToSky.instance.TutorToResult) {
				LocalData1ToSky.instance.backFromResult = false;
				Application.LoadLevel("Loading");
			}
			else {
				LocalData1ToSky.instance.backFromResult = true;
				Application.LoadLevel("Loading");
			}
		}
	}
	
	private void onShareDown (GameObject go) {
		Debug.Log("share to fb");
		// rankForFB is zero-based, so the share uses places 1 to 3; guests and the tutorial's
		// negative rank share nothing.
		if (!LocalData1ToSky.instance.isGuest && rankForFB >= 0) {
			facebookHelper.instance.ShareMessage(rankForFB + 1, scoreForFB);
		}
	}
	
}
