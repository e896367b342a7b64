/*
 * Runs one timed single-player round of number buttons against the friend ranked just above the
 * player, using the server clock for all timing. Start builds the board skin and shows that
 * friend's time and picture. Update first waits for button data, plays a three-image countdown,
 * then stamps and reports the start time. While the clock runs it shows elapsed time, and it sends
 * an idle notice after 15 seconds without a click. notifServerNumberClicked reports clicks, and
 * value 50 ends the round, after which Update reorders the shared rank lists once and submits the
 * final score.
 */
using UnityEngine;
using System.Collections.Generic;
using Sfs2X.Requests;
using Sfs2X.Util;
using Sfs2X.Entities.Data;

public class GameClassicManager : MonoBehaviour {
	public static GameClassicManager instance = null;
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

	public GameObject nextTargetObj = null;
	public UITexture nextPic = null;
	public UILabel nextLabel = null;
	public Texture2D defaultPic = null;

	public bool gameStart = false;
	/// <summary>
	/// Update's step when the clock is not running: 0 waits for button data, 15/20/25 are countdown
	/// images, 30 is the running round, 50 finishes it and 55 is done. States 30 and 55 have no
	/// case, so a paused or finished round does nothing here.
	/// </summary>
	int preState = 0;
	float counter = 0f;
	float timer = 0f;
	float hintTime = 0f;

	/// <summary>
	/// These stamps are milliseconds of ServerTimeManager.NetworkTime; differences are divided by
	/// 1000 to get seconds.
	/// </summary>
	long startNetworkTime;
	long savedNetworkTime;
	long endGameTime;
	/// <summary>
	/// Elapsed milliseconds of the target friend; lower is better, so an equal or smaller own score
	/// counts as passing it.
	/// </summary>
	long targetScore;

	int rankNow = 0;
	string targetFacebook;

	bool showNextTarget = false;

	/// <summary>
	/// Time of the last click, or of the start, used to measure idle time.
	/// </summary>
	long clickTime;
	/// <summary>
	/// Set once the idle notice is sent; only Start clears it, so the notice goes out at most once
	/// per scene.
	/// </summary>
	bool isNoBonus;

	// Use this for initialization
	void Awake () {
		instance = this;
	}


	void Start () {
		// The stored skin number is 1-based, so skin 1 picks collect[0].
		int skin = (int)LocalData1ToSky.instance.userData["skinUse"];
		GameObject prefabSkin = boardPrefab.GetComponent<ArrayCollections>().collect[skin-1];
		GameObject boardtmp = GameObject.Instantiate (prefabSkin) as GameObject;
		boardtmp.transform.parent = boardObject.transform;
		boardtmp.transform.localPosition = new Vector3(0f,0f,1f);
		boardtmp.transform.localScale = prefabSkin.transform.localScale;

		lblNextNumber.text = "0";
		lblTimerMinutes.text = "00";
		lblTimerSecond.text = "00";
		lblTimerMilis.text = "00";

		hint.SetActive (false);
		UIEventListener.Get(btnPause).onClick += PauseTime;
		
		img1.SetActive(false);
		img2.SetActive(false);
		imgGo.SetActive(false);
		imgFinish.SetActive(false);
		
		preState = 0;
		isNoBonus = false;

		if (LocalData1ToSky.instance.rankUpTotalFriend >= 1){
			// Above position 0 the target is the entry one place higher; otherwise index rankNow
			// itself is used, which at position 0 is the player's own entry.
			rankNow = LocalData1ToSky.instance.rankUpUserId1.IndexOf(LocalData1ToSky.instance.userId);
			if (rankNow>0){
				targetScore = LocalData1ToSky.instance.rankUpScore[rankNow-1];
				targetFacebook = LocalData1ToSky.instance.rankUpFacebookId1[rankNow-1];
			} else {
				targetScore = LocalData1ToSky.instance.rankUpScore[rankNow];
				targetFacebook = LocalData1ToSky.instance.rankUpFacebookId1[rankNow];
			}

			// Milliseconds to "mm.ss.cc": 83456 gives tms 83.456, menit 1, detik 23, milis 45,
			// shown as "01.23.45".
			float tms = targetScore/1000f;
			int menit = ((int)tms)/60;
			int detik = ((int)tms)%60;
			int milis = (int)((tms-(int)tms)*100f);

			nextLabel.text = string.Format("{0}.{1}.{2}",(menit>=10?""+menit:"0"+menit),(detik>=10?""+detik:"0"+detik),(milis>=10?""+milis:"0"+milis));

			// A cached picture is drawn through the blend shader with the mask and blend textures.
			// Otherwise a coroutine on facebookHelper fetches it at size 130, passing defaultPic.
			if (LocalData1ToSky.instance.facebookRankUpCollection.ContainsKey(targetFacebook)){
				nextPic.mainTexture = null;
				nextPic.material = new Material(facebookHelper.instance.blendShader);
				nextPic.mainTexture = (LocalData1ToSky.instance.facebookRankUpCollection[targetFacebook] as Texture2D);

				nextPic.material.SetTexture ("_MainTex" , LocalData1ToSky.instance.facebookRankUpCollection[targetFacebook] as Texture2D);
				nextPic.material.SetTexture("_AlphaTex", facebookHelper.instance.maskTexture);
				nextPic.material.SetTexture("_BlendTex", facebookHelper.instance.blendTexture);
				nextPic.gameObject.transform.localScale = new Vector3(130f,130f,1f);
			} else {
				StartCoroutine(facebookHelper.instance.SetFacebookProfilePicture(nextPic, targetFacebook, 130, defaultPic));
			}

			// This gates the pass-the-target animation in state 50.
			showNextTarget = true;
		} else {
			nextLabel.text = "00.00.00";
			showNextTarget = false;
		}
	}

	/// <summary>
	/// Only a running round is paused. It records when the pause began, hides and disables the
	/// buttons, and loads the pause scene additively unless it is already open.
	/// </summary>
	void PauseTime(GameObject go){
		if (gameStart){
			savedNetworkTime = (long)ServerTimeManager.instance.NetworkTime;
			BtnNumberObject.GetComponent<BtnNumberCollection>().SetVisible(false);
			BtnNumberObject.GetComponent<BtnNumberCollection>().SetCollider(false);
			if (SingleGamePauseUI.instance == null){
				Application.LoadLevelAdditive("GamePauseSingle");
			}
			gameStart = false;
		}
	}

	/// <summary>
	/// Shifts both stamps forward by the paused span so neither elapsed nor idle time counts the
	/// pause: paused at 10000 and resumed at 13000 moves both by 3000.
	/// </summary>
	public void Resume(){
		BtnNumberObject.GetComponent<BtnNumberCollection>().SetVisible(true);
		BtnNumberObject.GetComponent<BtnNumberCollection>().SetCollider(true);
		
		long timeTemp = ((long)ServerTimeManager.instance.NetworkTime - savedNetworkTime);
		startNetworkTime += timeTemp;
		clickTime += timeTemp;
		
		gameStart = true;
	}
	
	// Update is called once per frame
	void Update () {

		if (gameStart){
			BtnNumberCollection num = BtnNumberObject.GetComponent<BtnNumberCollection>();
			long currTime = (long)ServerTimeManager.instance.NetworkTime;
			timer = ((float)(currTime - startNetworkTime))/1000f;
			int menit = ((int)timer)/60;
			int detik = ((int)timer)%60;
			int milis = (int)((timer-(int)timer)*100f);

			// The labels hold two digits, so past 99 minutes the display sticks at 99:99:99.
			if (menit > 99){
				menit = 99;
				detik = 99;
				milis = 99;
			}


			lblTimerMinutes.text = (menit>=10?""+menit:"0"+menit);
			lblTimerSecond.text = (detik>=10?""+detik:"0"+detik);
			lblTimerMilis.text =(milis>=10?""+milis:"0"+milis);

			lblNextNumber.text = num.waitNumber.ToString();

			//	SAFEGUARD jika nobonus
			if (!isNoBonus && ((currTime - clickTime) > 15000)){
				SFSObject outObj = new SFSObject ();
				outObj.PutUtfString("7", "nobonus");
				SmartFoxManager.instance.smartFox.Send( new ExtensionRequest("7", outObj));
				isNoBonus = true;
			}
		} else {
			switch (preState){
			case 0:
				// The buttons stay hidden and unclickable until the countdown ends.
				if (BtnNumberObject.GetComponent<BtnNumberCollection>().dataReceived){
					BtnNumberObject.GetComponent<BtnNumberCollection>().SetCollider(false);
					BtnNumberObject.GetComponent<BtnNumberCollection>().SetVisible(false);
					if (LoadingUI.instance!=null){
						LoadingUI.instance.RemoveLoading();
					}
					
					// Alternates two battle tracks across plays. A stored 0 plays BGMBattle and
					// stores 1; anything else plays BGMBattle2 and stores 0. The default of 1
					// makes the first play BGMBattle2.
					int currBgm = PlayerPrefs.GetInt("battleSound", 1);
					if (currBgm==0){
						SoundManager.instance.PlayBgm ("BGMBattle");
						PlayerPrefs.SetInt("battleSound", 1);
					} else {
						SoundManager.instance.PlayBgm ("BGMBattle2");
						PlayerPrefs.SetInt("battleSound", 0);
					}
					PlayerPrefs.Save();
					
					img2.SetActive (true);
					// Each countdown image gets a fresh TweenScale from scale 1 up to its display
					// size over 0.3 s.
					TweenScale tweenScale = img2.AddComponent<TweenScale>();
					tweenScale.style = UITweener.Style.Once;
					tweenScale.from = Vector3.one;
					tweenScale.to = new Vector3 (138f,158f,1f);
					tweenScale.duration = 0.3f;
					tweenScale.Play(true);
					counter = 0f;
					preState = 15;
				}
				break;
				
			case 15:
				// counter adds frame time, so each image stays about one second before the next.
				counter+=Time.deltaTime;
				if (counter >= 1f){
					counter = 0f;
					img2.SetActive (false);
					img1.SetActive (true);
					TweenScale tweenScale = img1.AddComponent<TweenScale>();
					tweenScale.style = UITweener.Style.Once;
					tweenScale.from = Vector3.one;
					tweenScale.to = new Vector3 (108f,157f,1f);
					tweenScale.duration = 0.3f;
					tweenScale.Play(true);
					preState = 20;
				}
				break;
				
			case 20:
				counter+=Time.deltaTime;
				if (counter >= 1f){
					counter = 0f;
					img1.SetActive (false);
					imgGo.SetActive (true);
					TweenScale tweenScale = imgGo.AddComponent<TweenScale>();
					tweenScale.style = UITweener.Style.Once;
					tweenScale.from = Vector3.one;
					tweenScale.to = new Vector3 (447f,155f,1f);
					tweenScale.duration = 0.3f;
					tweenScale.Play(true);
					preState = 25;
				}
				break;
				
			case 25:
				counter+=Time.deltaTime;
				if (counter >= 1f){
					imgGo.SetActive(false);
					
					//Sinkron waktu mulai
					startNetworkTime = (long)ServerTimeManager.instance.NetworkTime;
					SFSObject obj = new SFSObject ();
					obj.PutUtfString("7", "102");
					obj.PutLong("105",startNetworkTime);
					SmartFoxManager.instance.smartFox.Send( new ExtensionRequest("7", obj));
					
					gameStart = true;
					timer = 0f;
					BtnNumberCollection num = BtnNumberObject.GetComponent<BtnNumberCollection>();
					// The expected number restarts at 1 before the buttons are enabled.
					num.waitNumber = 1;
					num.SetCollider(true);
					num.SetVisible (true);
					
					num.ResetAllNumbers();

					// Idle time is counted from the start until the first click.
					clickTime = startNetworkTime;
					
					preState = 30;
				}
				break;

			case 50:
				// Elapsed milliseconds from the start stamp to the click on 50.
				long myScore = (long)(endGameTime - startNetworkTime);

				// On passing the target, the friend's picture flies off to (1200,1200) over one
				// second and their time label is cleared.
				if (showNextTarget && myScore <= targetScore){
					TweenPosition tp = nextPic.gameObject.AddComponent<TweenPosition>();
					tp.style = UITweener.Style.Once;
					tp.to = new Vector3 (1200f, 1200f, -1f);
					tp.from = nextPic.gameObject.transform.localPosition;
					tp.duration = 1f;
					tp.Play(true);
					nextLabel.text = string.Empty;
					SoundManager.instance.PlaySfx("sfxPassScore");
				}



				// The list is rebuilt only with more than one friend, unlike Start, which already
				// uses a single entry as target.
				if (LocalData1ToSky.instance.rankUpTotalFriend > 1){
					LocalData1ToSky.instance.rankUpLastRank = LocalData1ToSky.instance.rankUpUserId1.IndexOf(LocalData1ToSky.instance.userId);
					
					//sort collection
					List<int> users = new List<int>();
					List<int> leagues = new List<int>();
					List<long> scores = new List<long>();
					List<long> submits = new List<long>();
					List<string> facebooks = new List<string>();
					List<string> names = new List<string>();
					
					// The player's current row is captured before the lists are cleared.
					int newPos = LocalData1ToSky.instance.rankUpLastRank;
					int userId = LocalData1ToSky.instance.rankUpUserId1[newPos];
					int league = LocalData1ToSky.instance.rankUpLeague1[newPos];
					string facebook = LocalData1ToSky.instance.rankUpFacebookId1[newPos];
					string name = LocalData1ToSky.instance.rankUpName1[newPos];
					long temp_score = LocalData1ToSky.instance.rankUpScore[newPos];
					
					// The rows are reordered only when the new time beats the stored one.
					if (myScore < temp_score){
						
						bool isInserted = false;
						
						// Copies the old order, inserting the player's new row before the first
						// row whose score is not below myScore and skipping the old row. Scores
						// 40000, 52000 (player), 60000 with myScore 38000 give player, 40000,
						// 60000, so newPos 0.
						for (int i=0;i<LocalData1ToSky.instance.rankUpTotalFriend ; i++){
							if (!isInserted && myScore <= LocalData1ToSky.instance.rankUpScore[i]){
								users.Add(userId);
								leagues.Add(league);
								scores.Add(myScore);
								submits.Add((long)ServerTimeManager.instance.NetworkTime);
								facebooks.Add(facebook);
								names.Add(name);
								
								newPos = i;
								
								isInserted=true;
							}
							
							if (LocalData1ToSky.instance.rankUpUserId1[i] == LocalData1ToSky.instance.userId){
								// If the old row comes before any insertion point, it is kept
								// unchanged at its place.
								if (!isInserted){
									newPos = i;
									isInserted = true;
									users.Add(LocalData1ToSky.instance.rankUpUserId1[i]);
									leagues.Add(LocalData1ToSky.instance.rankUpLeague1[i]);
									scores.Add(LocalData1ToSky.instance.rankUpScore[i]);
									submits.Add(LocalData1ToSky.instance.rankUpSubmit[i]);
									facebooks.Add(LocalData1ToSky.instance.rankUpFacebookId1[i]);
									names.Add(LocalData1ToSky.instance.rankUpName1[i]);
								}
								
							} else {
								users.Add(LocalData1ToSky.instance.rankUpUserId1[i]);
								leagues.Add(LocalData1ToSky.instance.rankUpLeague1[i]);
								scores.Add(LocalData1ToSky.instance.rankUpScore[i]);
								submits.Add(LocalData1ToSky.instance.rankUpSubmit[i]);
								facebooks.Add(LocalData1ToSky.instance.rankUpFacebookId1[i]);
								names.Add(LocalData1ToSky.instance.rankUpName1[i]);
							}
						}
						
						// The shared lists are cleared and refilled in place. When the player
						// appears once, one row is inserted and one dropped, or the old row kept,
						// so the temp lists hold rankUpTotalFriend rows.
						LocalData1ToSky.instance.rankUpUserId1.Clear();
						LocalData1ToSky.instance.rankUpLeague1.Clear();
						LocalData1ToSky.instance.rankUpScore.Clear();
						LocalData1ToSky.instance.rankUpSubmit.Clear();
						LocalData1ToSky.instance.rankUpFacebookId1.Clear();
						LocalData1ToSky.instance.rankUpName1.Clear();
						
						for (int i=0;i<LocalData1ToSky.instance.rankUpTotalFriend;i++){
							LocalData1ToSky.instance.rankUpUserId1.Add(users[i]);
							LocalData1ToSky.instance.rankUpLeague1.Add(leagues[i]);
							LocalData1ToSky.instance.rankUpScore.Add(scores[i]);
							LocalData1ToSky.instance.rankUpSubmit.Add(submits[i]);
							LocalData1ToSky.instance.rankUpFacebookId1.Add(facebooks[i]);
							LocalData1ToSky.instance.rankUpName1.Add(names[i]);
						}
						
						// A rank-up is flagged only when the player lands at a smaller index than
						// before.
						if (newPos >= LocalData1ToSky.instance.rankUpLastRank){
							LocalData1ToSky.instance.canShowRankUp = false;
						} else {
							LocalData1ToSky.instance.rankUpCurRank = newPos;
							LocalData1ToSky.instance.canShowRankUp = true;
						}
						
					} else {
						LocalData1ToSky.instance.canShowRankUp = false;
					}
					
					// The final report reuses the click message "103" with value 50, but "105"
					// carries elapsed milliseconds rather than a timestamp.
					SFSObject dataObject = new SFSObject ();
					dataObject.PutUtfString("7", "103");
					dataObject.PutLong("105",myScore);
					dataObject.PutInt("108",50);
					SmartFoxManager.instance.smartFox.Send( new ExtensionRequest("7", dataObject));
					
				} else {
					SFSObject dataObject = new SFSObject ();
					dataObject.PutUtfString("7", "103");
					dataObject.PutLong("105",myScore);
					dataObject.PutInt("108",50);
					SmartFoxManager.instance.smartFox.Send( new ExtensionRequest("7", dataObject));
					
					LocalData1ToSky.instance.canShowRankUp = false;
				}
				
				// Moving to 55 makes this finishing step run once.
				preState = 55;	
				break;
			}
			
			
		}
	}

	//	agar ada pemberitahuan kepada server bahwa sudah dihancurkan
	public void notifServerQuitGame(){
		// Sends "quit" to the same extension.
		SFSObject dataObject = new SFSObject ();
		dataObject.PutUtfString("7", "quit");
		SmartFoxManager.instance.smartFox.Send( new ExtensionRequest("7", dataObject));
	}

	/// <summary>
	/// Every click resets the idle stamp. Values other than 50 are reported with their server
	/// timestamp; 50 ends the round.
	/// </summary>
	public void notifServerNumberClicked(int v){
		long clickServerTime = (long)ServerTimeManager.instance.NetworkTime;
		clickTime = clickServerTime;
		if (v!=50){
			SFSObject dataObject = new SFSObject ();
			dataObject.PutUtfString("7", "103");
			dataObject.PutLong("105",clickServerTime);
			dataObject.PutInt("108",v);
			SmartFoxManager.instance.smartFox.Send( new ExtensionRequest("7", dataObject));
		} else {
			
			endGameTime = clickServerTime;
			
			gameStart = false;
			
			//Matikan tombol
			BtnNumberObject.GetComponent<BtnNumberCollection>().SetCollider(false);
			
			lblNextNumber.text = string.Empty;
			
			//Mainkan animasi finish
			imgFinish.SetActive(true);
			TweenScale tweenScale = imgFinish.AddComponent<TweenScale>();
			tweenScale.style = UITweener.Style.Once;
			tweenScale.from = Vector3.one;
			tweenScale.to = new Vector3 (396f,133f,1f);
			tweenScale.duration = 0.3f;
			tweenScale.Play(true);
			
			
			// This is the same formatting as Update, computed from endGameTime, so the frozen
			// display matches the submitted score.
			timer = ((float)(endGameTime - startNetworkTime))/1000f;
			int menit = ((int)timer)/60;
			int detik = ((int)timer)%60;
			int milis = (int)((timer-(int)timer)*100f);
			
			if (menit > 99){
				menit = 99;
				detik = 99;
				milis = 99;
			}
			
			
			lblTimerMinutes.text = (menit>=10?""+menit:"0"+menit);
			lblTimerSecond.text = (detik>=10?""+detik:"0"+detik);
			lblTimerMilis.text =(milis>=10?""+milis:"0"+milis);
			
			// gameStart is now false, so the next Update runs the finishing step of state 50.
			preState = 50;
		}
	}
	
	void OnDestroy(){
		// Clears the singleton so no caller reaches a destroyed manager.
		instance = null;
	}

	/// <summary>
	/// Going to the background pauses a running round through the same path as the pause button.
	/// Nothing here resumes it on return.
	/// </summary>
	void OnApplicationPause(bool pauseStatus) {                               
		if(pauseStatus) {                                                     
			// Application Paused     
			PauseTime(btnPause);

		}                                                                     
	}    
}
