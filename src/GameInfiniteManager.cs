using UnityEngine;
using System.Collections.Generic;
using Sfs2X.Requests;
using Sfs2X.Entities.Data;

/// <summary>
/// Drives one infinite round: the same board and three-step countdown as the classic round, then PLAY_TIME seconds of
/// play in which the numbers go on past fifty. The clock runs only while the round runs, so a pause is left out, and
/// each wrong tap costs WRONG_PENALTY seconds. When the time is up the server is asked for the result; its "205"
/// reply ends the round (SmartFoxManager.HandleInfiniteGameResponse).
/// </summary>
public class GameInfiniteManager : MonoBehaviour {
	public const float PLAY_TIME = 60f;
	public const float WRONG_PENALTY = 1f;
	public const float HINT_TIME = 3f;
	public const string INFINITE_QUIT_GAME = "quit";

	public static GameInfiniteManager instance = null;
	public GameObject BtnNumberObject;
	public UILabel lblNextNumber;
	public UILabel lblTimerMinutes;
	public UILabel lblTimerSecond;
	public UILabel lblTimerMilis;

	public GameObject hint = null;

	public GameObject imgGo = null;
	public GameObject img1 = null;
	public GameObject img2 = null;
	public GameObject imgFinish = null;

	public GameObject boardObject = null;
	public GameObject boardPrefab = null;
	public GameObject btnPause = null;

	public UITexture nextPic = null;
	public UILabel nextLabel = null;
	public Texture2D defaultPic = null;

	public bool gameStart = false;
	int preState = 0;
	float counter = 0f;
	float playTime = 0f;
	float hintTime = 0f;

	long targetScore;
	bool showNextTarget = false;

	void Awake () {
		instance = this;
	}

	void Start () {
		int skin = (int)LocalData1ToSky.instance.userData["skinUse"];
		GameObject prefabSkin = boardPrefab.GetComponent<ArrayCollections>().collect[skin-1];
		GameObject boardtmp = GameObject.Instantiate (prefabSkin) as GameObject;
		boardtmp.transform.parent = boardObject.transform;
		boardtmp.transform.localPosition = new Vector3(0f,0f,1f);
		boardtmp.transform.localScale = prefabSkin.transform.localScale;

		lblNextNumber.text = "0";
		ShowTime(PLAY_TIME);

		hint.SetActive (false);
		UIEventListener.Get(btnPause).onClick += PauseTime;

		img1.SetActive(false);
		img2.SetActive(false);
		imgGo.SetActive(false);
		imgFinish.SetActive(false);

		// Higher numbers rank first. The target is the friend ranked just above the player, or the player's own
		// entry when already first.
		if (LocalData1ToSky.instance.rankUpTotalFriend >= 1){
			int rankNow = LocalData1ToSky.instance.rankUpUserId1.IndexOf(LocalData1ToSky.instance.userId);
			int target = rankNow > 0 ? rankNow-1 : rankNow;
			targetScore = LocalData1ToSky.instance.rankUpScore[target];
			nextLabel.text = targetScore.ToString();
			StartCoroutine(facebookHelper.instance.SetFacebookProfilePicture(nextPic, LocalData1ToSky.instance.rankUpFacebookId1[target], 130, defaultPic));
			showNextTarget = true;
		} else {
			nextLabel.text = "0";
			showNextTarget = false;
		}
	}

	void PauseTime(GameObject go){
		if (gameStart){
			BtnNumberObject.GetComponent<BtnNumberCollection>().SetVisible(false);
			BtnNumberObject.GetComponent<BtnNumberCollection>().SetCollider(false);
			if (SingleGamePauseUI.instance == null){
				Application.LoadLevelAdditive("GamePauseSingle");
			}
			gameStart = false;
		}
	}

	public void Resume(){
		BtnNumberObject.GetComponent<BtnNumberCollection>().SetVisible(true);
		BtnNumberObject.GetComponent<BtnNumberCollection>().SetCollider(true);
		gameStart = true;
	}

	void Update () {
		BtnNumberCollection num = BtnNumberObject.GetComponent<BtnNumberCollection>();
		if (gameStart){
			playTime += Time.deltaTime;
			hintTime += Time.deltaTime;
			// A player stuck for HINT_TIME seconds sees the tile of the number wanted shake.
			if (hintTime >= HINT_TIME && !hint.activeSelf){
				hint.SetActive(true);
				num.arrayButton[num.findPosition(num.waitNumber)].GetComponent<BtnNumberEvent>().StartShake();
			}
			lblNextNumber.text = num.waitNumber.ToString();
			if (playTime >= PLAY_TIME){
				TimeUp(num);
			} else {
				ShowTime(PLAY_TIME - playTime);
			}
		} else {
			switch (preState){
			case 0:
				if (num.dataReceived){
					num.SetCollider(false);
					num.SetVisible(false);
					if (LoadingUI.instance!=null){
						LoadingUI.instance.RemoveLoading();
					}
					// The two battle tracks take turns, as in the classic round.
					int currBgm = PlayerPrefs.GetInt("battleSound", 1);
					SoundManager.instance.PlayBgm(currBgm==0 ? "BGMBattle" : "BGMBattle2");
					PlayerPrefs.SetInt("battleSound", currBgm==0 ? 1 : 0);
					PlayerPrefs.Save();
					ShowCount(null, img2, new Vector3 (138f,158f,1f));
					preState = 15;
				}
				break;
			case 15:
				if (Counted()){
					ShowCount(img2, img1, new Vector3 (108f,157f,1f));
					preState = 20;
				}
				break;
			case 20:
				if (Counted()){
					ShowCount(img1, imgGo, new Vector3 (447f,155f,1f));
					preState = 25;
				}
				break;
			case 25:
				if (Counted()){
					imgGo.SetActive(false);
					SendToServer(CommandList.INFINITE_START_GAME, new SFSObject());
					gameStart = true;
					playTime = 0f;
					hintTime = 0f;
					num.waitNumber = 1;
					num.SetCollider(true);
					num.SetVisible(true);
					num.ResetAllNumbers();
					preState = 30;
				}
				break;
			}
		}
	}

	bool Counted(){
		counter += Time.deltaTime;
		if (counter < 1f) return false;
		counter = 0f;
		return true;
	}

	void ShowCount(GameObject hide, GameObject show, Vector3 size){
		if (hide != null) hide.SetActive(false);
		show.SetActive(true);
		TweenScale tweenScale = show.AddComponent<TweenScale>();
		tweenScale.style = UITweener.Style.Once;
		tweenScale.from = Vector3.one;
		tweenScale.to = size;
		tweenScale.duration = 0.3f;
		tweenScale.Play(true);
	}

	// The time left, as minutes.seconds.hundredths.
	void ShowTime(float t){
		lblTimerMinutes.text = (((int)t)/60).ToString("00");
		lblTimerSecond.text = (((int)t)%60).ToString("00");
		lblTimerMilis.text = ((int)((t-(int)t)*100f)).ToString("00");
	}

	void TimeUp(BtnNumberCollection num){
		gameStart = false;
		ShowTime(0f);
		num.SetCollider(false);
		hint.SetActive(false);
		lblNextNumber.text = string.Empty;
		ShowCount(null, imgFinish, new Vector3 (396f,133f,1f));

		int reached = num.waitNumber - 1;
		CalculateRankUp(reached);
		SFSObject obj = new SFSObject ();
		obj.PutInt(CommandList.INFINITE_PRESSED_NUMBER, reached);
		obj.PutLong(CommandList.INFINITE_TIME_PRESSED, (long)(PLAY_TIME*1000f));
		SendToServer(CommandList.INFINITE_GAME_FINISHED, obj);
		preState = 55;
	}

	// Moves the player's entry up the friends' list when the number reached beats the stored one; a higher place
	// than before shows the RankUp scene after the result. Ties rank the player above the friend.
	void CalculateRankUp(long myScore){
		LocalData1ToSky data = LocalData1ToSky.instance;
		data.canShowRankUp = false;
		if (data.rankUpTotalFriend <= 1) return;
		data.rankUpLastRank = data.rankUpUserId1.IndexOf(data.userId);
		int oldPos = data.rankUpLastRank;
		if (myScore <= data.rankUpScore[oldPos]) return;
		int newPos = 0;
		while (newPos < oldPos && data.rankUpScore[newPos] > myScore) newPos++;
		MoveEntry(data.rankUpUserId1, oldPos, newPos);
		MoveEntry(data.rankUpLeague1, oldPos, newPos);
		MoveEntry(data.rankUpFacebookId1, oldPos, newPos);
		MoveEntry(data.rankUpName1, oldPos, newPos);
		MoveEntry(data.rankUpScore, oldPos, newPos);
		MoveEntry(data.rankUpSubmit, oldPos, newPos);
		data.rankUpScore[newPos] = myScore;
		data.rankUpSubmit[newPos] = (long)ServerTimeManager.instance.NetworkTime;
		if (newPos < oldPos){
			data.rankUpCurRank = newPos;
			data.canShowRankUp = true;
		}
	}

	static void MoveEntry<T>(List<T> list, int from, int to){
		T entry = list[from];
		list.RemoveAt(from);
		list.Insert(to, entry);
	}

	void SendToServer(string type, SFSObject obj){
		obj.PutUtfString(CommandList.INFINITE_GAME_REQUEST, type);
		SmartFoxManager.instance.smartFox.Send(new ExtensionRequest(CommandList.INFINITE_GAME_REQUEST, obj));
	}

	public void notifServerQuitGame(){
		SendToServer(INFINITE_QUIT_GAME, new SFSObject());
	}

	// number is the next number wanted: BtnNumberCollection counts the tap before it tells.
	public void notifServerNumberClicked(int number, int row, int col){
		hintTime = 0f;
		hint.SetActive(false);
		SFSObject obj = new SFSObject ();
		obj.PutInt(CommandList.INFINITE_PRESSED_NUMBER, number-1);
		obj.PutIntArray(CommandList.INFINITE_POSITION_PRESSED, new int[]{row, col});
		obj.PutLong(CommandList.INFINITE_TIME_PRESSED, (long)(playTime*1000f));
		SendToServer(CommandList.INFINITE_ON_PRESSED, obj);

		// Reaching the target's number slides its picture off screen and clears its label.
		if (showNextTarget && number-1 >= targetScore){
			showNextTarget = false;
			TweenPosition tp = nextPic.gameObject.AddComponent<TweenPosition>();
			tp.style = UITweener.Style.Once;
			tp.to = new Vector3 (1200f, 1200f, -1f);
			tp.from = nextPic.gameObject.transform.localPosition;
			tp.duration = 1f;
			tp.Play(true);
			nextLabel.text = string.Empty;
			SoundManager.instance.PlaySfx("sfxPassScore");
		}
	}

	public void wrongClick(){
		if (gameStart){
			playTime += WRONG_PENALTY;
		}
	}

	void OnDestroy(){
		instance = null;
	}

	void OnApplicationPause(bool pauseStatus) {
		if (pauseStatus) {
			PauseTime(btnPause);
		}
	}
}
