/*
 * Scripts the duet-mode tutorial room. Start fills six user boards with the player's own stats and
 * scripted teammates. Update then runs a state machine: states 0, 10 and 20 set up balloon text
 * and tweens, then step to idle states 5, 15 and 25. Taps on tutorCover either finish the typing
 * in progress or, once typing is done, move 5 to 10 and 15 to 20. State 20 hides btnReady, shows
 * btnFakeReady, slides a hand toward it and pulses it. Tapping btnFakeReady loads the tutorial
 * battle scene.
 */
using UnityEngine;
using System.Collections.Generic;
using Sfs2X.Requests;
using Sfs2X.Entities.Data;

public class TutorialDuetRoomUI : MonoBehaviour {
	
	/// <summary>
	/// Index 0 is the player and Start fills 1 to 5, so the list needs at least six entries.
	/// </summary>
	public List<DuetRoomUserComponent> userBoard;
	
	public GameObject btnReady;
	public GameObject imgReady;
	
	public GameObject board1;
	public GameObject tapContinue;
	public GameObject imgBallon;
	public GameObject txtBallon;
	
	public GameObject imgHand;
	public GameObject imgProf1;
	public GameObject imgProf2;
	
	public GameObject btnFakeReady;
	
	public GameObject tutorCover;
	
	public Texture photoProf;
	
	
	private int state;

	
	// Use this for initialization
	void Start () {

		LoadOwnData();
	
		// Arguments follow the order used in LoadOwnData: id, name, win rate, card slot, league,
		// win streak.
		userBoard[1].SetActiveData( "Professor Numbers" ,"Professor Numbers", 100, 0, 5, 0);
		userBoard[1].picture.mainTexture = photoProf;

		userBoard[2].SetActiveData( "Assistant 1","Assistant 1", 0, 0, 0, 0);
		userBoard[3].SetActiveData( "Assistant 2","Assistant 2", 0, 0, 0, 0);
		userBoard[4].SetActiveData( "Assistant 3","Assistant 3", 0, 0, 0, 0);
		userBoard[5].SetActiveData( "Assistant 4","Assistant 4", 0, 0, 0, 0);

		btnFakeReady.SetActive(false);

		//add listener to cover
		UIEventListener.Get(tutorCover).onClick += CoverTutorDown;

		state = 0;
	}

	private void LoadOwnData()
	{
		string ownId = LocalData1ToSky.instance.loginId;
		string ownName = LocalData1ToSky.instance.userName;
		
		long league = LocalData1ToSky.instance.userData["league"];
		// cardSlot1 is copied into userData before being read back, so the board shows the locally
		// chosen card.
		LocalData1ToSky.instance.userData["slotCard1"] = LocalData1ToSky.instance.cardSlot1;
		long cSlot = LocalData1ToSky.instance.userData["slotCard1"];
		long win1st = LocalData1ToSky.instance.userData["n1st"];
		long win2nd = LocalData1ToSky.instance.userData["n2nd"];
		long win3rd = LocalData1ToSky.instance.userData["n3rd"];
		long winStreak = LocalData1ToSky.instance.userData["winStreak"];
		
		float winRate ;
		// Win rate is first places as a percentage of all placements, or 0 when there are none.
		// For example, 3, 1 and 2 give 50, truncated to an int.
		if( (win1st + win2nd + win3rd) == 0 ){
			winRate = 0f;
		}else{
			winRate = ( (float)win1st / ((float)win1st + (float)win2nd + (float)win3rd ) ) * 100f;
		}
		userBoard[0].SetActiveData( ownId, ownName,(int)winRate,(int)cSlot,(int)league,winStreak);
	}

	// Update is called once per frame
	void Update () {
		switch( state )
		{
		case 0:

			// Pulses board1 between scale 1 and 1.05. State 10 stops and removes this tween and
			// resets the scale.
			TweenScale ts = board1.AddComponent<TweenScale>();
			ts.style = UITweener.Style.PingPong;
			ts.from = Vector3.one;
			ts.to = new Vector3(1.05f,1.05f,1f);
			ts.duration = 0.3f;
			ts.Play(true);

			imgProf1.transform.localPosition = new Vector3 (-114.0206f,-128.1458f, 0f);
			// The negative scales flip the balloon sprite.
			imgBallon.transform.localScale = new Vector3(-400f, -320, 1);
			imgBallon.transform.localPosition = new Vector3(118.1829f, -303.0638f, 0f );
			txtBallon.transform.localPosition = new Vector3(125.7233f, -195f, -1f );
			txtBallon.GetComponent<TextAnimated>().text = "In this mode,\nyou play the game\nwith a teammate!\nPlayer 1, on the left,\nalways starts the game first.\nYou can swap position\nusing SWAP BUTTON\nin the middle";
			txtBallon.GetComponent<TextAnimated>().StartAnimate();

			// States 5, 15 and 25 have no case, so only CoverTutorDown or btnFakeReady moves on
			// from them.
			state = 5;
			break;

		case 10:
			TweenScale ts2 = board1.GetComponent<TweenScale>();
			ts2.Play(false);

			Destroy(ts2);
			board1.transform.localScale = Vector3.one;
			imgProf1.SetActive(false);

			imgProf2.transform.localPosition = new Vector3(-178.8652f, -229.1067f, 0f);
			imgBallon.transform.localScale = new Vector3(-360f,340f,1f);
			imgBallon.transform.localPosition = new Vector3(116.0955f, -86.76373f, 0f );
			txtBallon.transform.localPosition = new Vector3(125.7233f, 0f, -1f );
			txtBallon.GetComponent<TextAnimated>().text = "You can pair up\nwith a friend or\na stranger in\nQUICK START MODE.\nFor now, I will be your\nTeammate.";
			txtBallon.GetComponent<TextAnimated>().StartAnimate();
			
			state = 15;
			break;

		case 20:
			txtBallon.transform.localPosition = new Vector3(125.7233f, 20f, -1f );
			txtBallon.GetComponent<TextAnimated>().text = "OK\nlet’s start the game!\nYou are Player 1,\nso you will start\nthe game.\nCome on,\ntap the\nREADY button";
			txtBallon.GetComponent<TextAnimated>().StartAnimate();

			tapContinue.SetActive(false);
			btnReady.SetActive(false);

			btnFakeReady.SetActive(true);            

			// The hand slides in over half a second, and HandFinish then pulses btnFakeReady.
			TweenPosition tp = imgHand.AddComponent<TweenPosition>();
			tp.from = new Vector3(420f,170f,-1f);
			tp.to = new Vector3(190f, -410f, -1f);
			tp.duration = 0.5f;
			tp.onFinished += HandFinish;
			tp.Play(true);

			UIEventListener.Get(btnFakeReady).onClick += this.fakeReadyDown;
			
			state = 25;

			break;
		}
	}

	private void HandFinish(UITweener tw)
	{
		// Two one-shot tweens: the button shrinks to 0.9 over 0.2 s, then grows back after a 0.2 s
		// delay. When the second ends, TapAnim removes both.
		TweenScale ts = btnFakeReady.AddComponent<TweenScale>();
		ts.style = UITweener.Style.Once;
		ts.from = Vector3.one;
		ts.to = new Vector3(0.9f,0.9f,0.9f);
		ts.duration = 0.2f;
		ts.Play(true);

		TweenScale ts2 = btnFakeReady.AddComponent<TweenScale>();
		ts2.style = UITweener.Style.Once;
		ts2.from = new Vector3(0.9f,0.9f,0.9f);
		ts2.to = Vector3.one ;
		ts2.duration = 0.2f;
		ts2.delay = 0.2f;
		ts2.onFinished += TapAnim;
		ts2.Play(true);

		// Unsubscribes so the hand tween's finish no longer calls this method.
		tw.onFinished -= HandFinish;
	}

	private void TapAnim(UITweener tw)
	{
		tw.onFinished -= TapAnim;
		// Removes every TweenScale on btnFakeReady, which covers both halves of the pulse.
		TweenScale[] tsArray = btnFakeReady.GetComponents<TweenScale>();
		if( tsArray != null ){
			foreach( TweenScale ts in tsArray )
			{
				Destroy(ts);
			}
		}
	}

	private void fakeReadyDown(GameObject go)
	{
		Application.LoadLevel("TutorialDuetGameBattle");
	}

	private void CoverTutorDown(GameObject go)
	{
		// The checks run in order, but a tap that sets 10 cannot also match 15, because Update
		// must run state 10 before 15 is reached.
		if( state == 5 ){
			// A tap while text is still typing only completes it, and the next tap advances.
			if( txtBallon.GetComponent<TextAnimated>().isAnimated ){
				txtBallon.GetComponent<TextAnimated>().ForceFinish();
			}else{
				state = 10;
			}
		}
		if( state == 15 ){
			if( txtBallon.GetComponent<TextAnimated>().isAnimated ){
				txtBallon.GetComponent<TextAnimated>().ForceFinish();
			}else{
				state = 20;
			}
		}
	}
}
