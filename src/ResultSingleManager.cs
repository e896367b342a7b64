/*
 * Shows a single-game result and its rewards from LocalData1ToSky. Game type 1 displays
 * singleResult as a time; other types show it as a plain number. A won card is reported to
 * SmartFoxManager with its new count. OK adds singleRewardCoin to the coin total and opens RankUp
 * or the main menu; share posts code 4 for a new best and 5 otherwise.
 */
using UnityEngine;

public class ResultSingleManager : MonoBehaviour {

	public GameObject btnShare;
	public GameObject btnOk;
	public GameObject lblClassic;
	public GameObject lblInfinite;

	public UILabel txtReward;
	public UILabel txtResult;

	// Use this for initialization
	void Start () {
		// set BGM
		SoundManager.instance.PlayBgm("BGMOpening");
		// set button callback
		UIEventListener.Get(btnOk).onClick += OnOkDown;
		UIEventListener.Get(btnShare).onClick += onShareDown;

		if (LocalData1ToSky.instance.singlePassBest) {
			SoundManager.instance.PlaySfx("sfxHighscore");
		}

		// set result
		if (LocalData1ToSky.instance.singleGameType == 1) {
			lblInfinite.SetActive(false);
			// singleResult is treated as milliseconds and split into mm.ss.cc, each part padded to
			// two digits; for example 83456 gives f = 83.456 and shows 01.23.45.
			float f = LocalData1ToSky.instance.singleResult / 1000f;
			int mm = ((int)f) / 60;
			int ss = ((int)f) % 60;
			int mss = (int)((f - (int)f) * 100);
			txtResult.text = string.Format("{0}.{1}.{2}", (mm >= 10 ? (string.Empty + mm) : ("0" + mm)), (ss >= 10 ? (string.Empty + ss) : ("0" + ss)), (mss >= 10 ? (string.Empty + mss) : ("0" + mss)));
		}
		else {
			lblClassic.SetActive(false);
			txtResult.text = LocalData1ToSky.instance.singleResult.ToString();
		}

		// set rewardcoin
		txtReward.text = LocalData1ToSky.instance.singleRewardCoin.ToString();
		
		// set reward card
		if (LocalData1ToSky.instance.singleRewardCard > 0) {
			string key = LocalData1ToSky.instance.singleRewardCard.ToString();
			if (LocalData1ToSky.instance.monkeyCard.ContainsKey(key)) {
				// Sends the card's next count: one more than the stored count, or 1 for a card not
				// yet held.
				SmartFoxManager.instance.GotMonkeyCardFunction(key, LocalData1ToSky.instance.monkeyCard[key] + 1);
			}
			else {
				SmartFoxManager.instance.GotMonkeyCardFunction(key, 1);
			}
		}
	}
	
	private void OnOkDown (GameObject go) {
		if (LocalData1ToSky.instance.canShowRankUp) {
			Application.LoadLevel("RankUp");
		}
		else {
			Application.LoadLevel("mainMenu");
		}
		LocalData1ToSky.instance.userData["coin"] += LocalData1ToSky.instance.singleRewardCoin;
	}
	
	private void onShareDown (GameObject go) {
		Debug.Log("share to fb");
		if (!LocalData1ToSky.instance.isGuest) {
			if (LocalData1ToSky.instance.singlePassBest) {
				facebookHelper.instance.ShareMessage(4, txtResult.text);
			}
			else {
				facebookHelper.instance.ShareMessage(5, txtResult.text);
			}
		}
	}
}
