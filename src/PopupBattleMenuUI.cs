/*
 * Runs the battle mode popup, where the player picks single or co-op play and then quick battle or
 * create room. Picking a panel slides it aside and pulses its status box with NGUI tweens; tapping
 * the panel already picked acts as quick battle. Quick and create set a flag and createRoomStyle
 * in LocalData1ToSky and load the Loading scene, where LoadingUI acts on them. On first login the
 * GlobalDefine tutorial counter steers the flow into tutorial scenes instead.
 */
using UnityEngine;

public class PopupBattleMenuUI : MonoBehaviour {
	
	public GameObject btnQuick;
	public GameObject btnCreate;
	public GameObject btnClose;
	
	public GameObject imgSingle;
	public GameObject imgCoop;
	
	public GameObject statusSingle;
	public GameObject statusCoop;
	
	public GameObject glowSingle;
	public GameObject glowCoop;
	
	/// <summary>
	/// True for single play, false for co-op; set to true in Start.
	/// </summary>
	private bool isSinglePlay;
	
	/// <summary>
	/// Latched false after quick or create so a second tap cannot start another scene load; close
	/// is not gated by it.
	/// </summary>
	private bool canClick = true;
	
	void Start () {
		imgSingle.transform.localPosition = new Vector3(0, 184f, 0);
		imgCoop.transform.localPosition = new Vector3(0, -21f, 0);
		
		SingleAnim();
		
		statusCoop.transform.localScale = Vector3.one;
		statusSingle.transform.localScale = Vector3.one;
		
		glowCoop.SetActive(false);
		glowSingle.SetActive(false);
		
		isSinglePlay = true;
		
		// First login advances the tutorial step and loads the tutorial overlay on top of this
		// popup.
		if(GlobalDefine.Instance.FIRST_LOGIN) {
			GlobalDefine.Instance.CURRENT_TUTORIAL++;
			Application.LoadLevelAdditive("tutorialScene");
		}
		
		UIEventListener.Get(btnQuick).onClick += OnQuickDown;
		UIEventListener.Get(btnCreate).onClick += OnCreateDown;
		UIEventListener.Get(imgSingle).onClick += OnSingleDown;
		UIEventListener.Get(imgCoop).onClick += OnCoopDown;
		UIEventListener.Get(statusSingle).onClick += OnSingleDown;
		UIEventListener.Get(statusCoop).onClick += OnCoopDown;
		UIEventListener.Get(btnClose).onClick += OnCloseDown;
	}
	
	void SingleAnim()
	{
		TweenPosition tp = imgSingle.GetComponent<TweenPosition>();
		// Removing any existing tween first keeps a single TweenPosition on the panel for this
		// slide.
		if(tp) {
			Destroy(tp);
		}
		
		tp = imgSingle.AddComponent<TweenPosition>();
		tp.style = UITweener.Style.Once;
		tp.from = new Vector3(0, 184f, 0);
		tp.to = new Vector3(-81f, 184f, 0);
		tp.duration = 0.1f;
		// The slide starts after 0.1 s, and its finish calls TweenSingleDone, which pulses the
		// status box.
		tp.delay = 0.1f;
		tp.onFinished += TweenSingleDone;
		tp.Play(true);
	}
	
	void OnSingleDown(GameObject go)
	{
		SoundManager.instance.PlaySfx("sfxBtnGeneral");
		
		// Only a switch from co-op runs the swap; old tweens are removed first so they do not
		// fight the new ones.
		if(!isSinglePlay) {
			glowCoop.SetActive(false);
			
			TweenPosition tp = imgCoop.GetComponent<TweenPosition>();
			if(tp) Destroy(tp);
			
			tp = imgSingle.GetComponent<TweenPosition>();
			if(tp) Destroy(tp);
			
			TweenScale[] ts = statusCoop.GetComponents<TweenScale>();
			foreach(TweenScale t in ts) {
				if(t != null) {
					Destroy(t);
				}
			}
			
			TweenPosition _tp = imgSingle.AddComponent<TweenPosition>();
			_tp.style = UITweener.Style.Once;
			_tp.from = new Vector3(0, 184f, 0);
			_tp.to = new Vector3(-81f, 184f, 0);
			_tp.duration = 0.1f;
			_tp.delay = 0.1f;
			_tp.onFinished += TweenSingleDone;
			_tp.Play(true);
			
			_tp = imgCoop.AddComponent<TweenPosition>();
			_tp.style = UITweener.Style.Once;
			_tp.from = new Vector3(81f, -21f, 0);
			_tp.to = new Vector3(0, -21f, 0);
			_tp.duration = 0.1f;
			_tp.Play(true);
			
			// Collapses the co-op status box from its settled 497 × 199 size back to 1 while the
			// single panel moves aside.
			TweenScale _ts = statusCoop.AddComponent<TweenScale>();
			_ts.style = UITweener.Style.Once;
			_ts.from = new Vector3(497f, 199f, 1f);
			_ts.to = Vector3.one;
			_ts.duration = 0.1f;
			_ts.Play(true);
			
			isSinglePlay = true;
		} else {
			OnQuickDown(btnQuick);
		}
	}
	
	void OnCoopDown(GameObject go)
	{
		SoundManager.instance.PlaySfx("sfxBtnGeneral");
		
		if(isSinglePlay) {
			glowSingle.SetActive(false);
			
			TweenPosition tp = imgCoop.GetComponent<TweenPosition>();
			if(tp) Destroy(tp);
			
			tp = imgSingle.GetComponent<TweenPosition>();
			if(tp) Destroy(tp);
			
			TweenScale[] ts = statusSingle.GetComponents<TweenScale>();
			foreach(TweenScale t in ts) {
				if(t != null) {
					Destroy(t);
				}
			}
			
			TweenPosition _tp = imgSingle.AddComponent<TweenPosition>();
			_tp.style = UITweener.Style.Once;
			_tp.from = new Vector3(-81f, 184f, 0);
			_tp.to = new Vector3(0, 184f, 0);
			_tp.duration = 0.1f;
			_tp.Play(true);
			
			_tp = imgCoop.AddComponent<TweenPosition>();
			_tp.style = UITweener.Style.Once;
			_tp.from = new Vector3(0, -21f, 0);
			_tp.to = new Vector3(81f, -21f, 0);
			_tp.onFinished += TweenCoopDone;
			_tp.duration = 0.1f;
			_tp.delay = 0.1f;
			_tp.Play(true);
			
			TweenScale _ts = statusSingle.AddComponent<TweenScale>();
			_ts.style = UITweener.Style.Once;
			_ts.from = new Vector3(497f, 199f, 1f);
			_ts.to = Vector3.one;
			_ts.duration = 0.1f;
			_ts.Play(true);
			
			isSinglePlay = false;
		} else {
			OnQuickDown(btnQuick);
		}
	}
	
	void TweenSingleDone(UITweener tween)
	{
		tween.onFinished -= TweenSingleDone;
		glowSingle.SetActive(true);
		
		TweenScale[] ts = statusSingle.GetComponents<TweenScale>();
		foreach(TweenScale t in ts) {
			if(t != null) {
				Destroy(t);
			}
		}
		
		// Four tweens play in sequence by delay: grow to 504 × 206 over 0.2 s, settle to 497 × 199
		// at 0.2 s, bounce back at 0.3 s and settle again at 0.4 s, ending at the size the
		// collapse tweens start from.
		TweenScale _ts = statusSingle.AddComponent<TweenScale>();
		_ts.style = UITweener.Style.Once;
		_ts.from = Vector3.one;
		_ts.to = new Vector3(504f, 206f, 1f);
		_ts.duration = 0.2f;
		_ts.Play(true);
		
		_ts = statusSingle.AddComponent<TweenScale>();
		_ts.style = UITweener.Style.Once;
		_ts.from = new Vector3(504f, 206f, 1f);
		_ts.to = new Vector3(497f, 199f, 1f);
		_ts.duration = 0.1f;
		_ts.delay = 0.2f;
		_ts.Play(true);
		
		_ts = statusSingle.AddComponent<TweenScale>();
		_ts.style = UITweener.Style.Once;
		_ts.from = new Vector3(497f, 199f, 1f);
		_ts.to = new Vector3(504f, 206f, 1f);
		_ts.duration = 0.1f;
		_ts.delay = 0.3f;
		_ts.Play(true);
		
		_ts = statusSingle.AddComponent<TweenScale>();
		_ts.style = UITweener.Style.Once;
		_ts.from = new Vector3(504f, 206f, 1f);
		_ts.to = new Vector3(497f, 199f, 1f);
		_ts.duration = 0.1f;
		_ts.delay = 0.4f;
		_ts.Play(true);
	}
	
	void TweenCoopDone(UITweener tween)
	{
		tween.onFinished -= TweenCoopDone;
		glowCoop.SetActive(true);
		
		TweenScale[] ts = statusCoop.GetComponents<TweenScale>();
		foreach(TweenScale t in ts) {
			if(t != null) {
				Destroy(t);
			}
		}
		
		TweenScale _ts = statusCoop.AddComponent<TweenScale>();
		_ts.style = UITweener.Style.Once;
		_ts.from = Vector3.one;
		_ts.to = new Vector3(504f, 206f, 1f);
		_ts.duration = 0.2f;
		_ts.Play(true);
		
		_ts = statusCoop.AddComponent<TweenScale>();
		_ts.style = UITweener.Style.Once;
		_ts.from = new Vector3(504f, 206f, 1f);
		_ts.to = new Vector3(497f, 199f, 1f);
		_ts.duration = 0.1f;
		_ts.delay = 0.2f;
		_ts.Play(true);
		
		_ts = statusCoop.AddComponent<TweenScale>();
		_ts.style = UITweener.Style.Once;
		_ts.from = new Vector3(497f, 199f, 1f);
		_ts.to = new Vector3(504f, 206f, 1f);
		_ts.duration = 0.1f;
		_ts.delay = 0.3f;
		_ts.Play(true);
		
		_ts = statusCoop.AddComponent<TweenScale>();
		_ts.style = UITweener.Style.Once;
		_ts.from = new Vector3(504f, 206f, 1f);
		_ts.to = new Vector3(497f, 199f, 1f);
		_ts.duration = 0.1f;
		_ts.delay = 0.4f;
		_ts.Play(true);
		
		// The co-op tutorial step advances only after the co-op panel finishes sliding.
		if(GlobalDefine.Instance.FIRST_LOGIN) {
			GlobalDefine.Instance.CURRENT_TUTORIAL++;
			tutorialScene.instance.ArrangeTutorialScene();
		}
	}
	
	void OnQuickDown(GameObject go)
	{
		if(!canClick)
			return;
		
		// During first login the tutorial counter picks the scene: below 200 sets 200 and loads
		// TutorialRoomCreator, otherwise sets 300 and loads TutorialDuetRoomCreator. Example: 150
		// loads TutorialRoomCreator, 201 loads TutorialDuetRoomCreator.
		if(GlobalDefine.Instance.FIRST_LOGIN) {
			if(GlobalDefine.Instance.CURRENT_TUTORIAL < 200) {
				GlobalDefine.Instance.CURRENT_TUTORIAL = 200;
				Application.LoadLevel("TutorialRoomCreator");
			} else {
				GlobalDefine.Instance.CURRENT_TUTORIAL = 300;
				Application.LoadLevel("TutorialDuetRoomCreator");
			}
		} else {
			// createRoomStyle 2 tells LoadingUI to request a quick battle of the chosen kind.
			if(isSinglePlay) {
				LocalData1ToSky.instance.loadingToSoloRoom = true;
				LocalData1ToSky.instance.createRoomStyle = 2;
				Application.LoadLevel("Loading");
			} else {
				LocalData1ToSky.instance.loadingToTeamRoom = true;
				LocalData1ToSky.instance.createRoomStyle = 2;
				Application.LoadLevel("Loading");
			}
		}
		
		canClick = false;
	}
	
	void OnCreateDown(GameObject go)
	{
		if(!canClick)
			return;
		
		if(isSinglePlay) {
			LocalData1ToSky.instance.loadingToSoloRoom = true;
			// createRoomStyle 1 tells LoadingUI to request a new room; unlike quick battle there
			// is no tutorial branch here.
			LocalData1ToSky.instance.createRoomStyle = 1;
			Application.LoadLevel("Loading");
		} else {
			LocalData1ToSky.instance.loadingToTeamRoom = true;
			LocalData1ToSky.instance.createRoomStyle = 1;
			Application.LoadLevel("Loading");
		}
		
		canClick = false;
	}
	
	void OnCloseDown(GameObject go)
	{
		Application.LoadLevel("playMenu");
	}
}
