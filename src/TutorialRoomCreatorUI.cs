/*
 * Runs a scripted tutorial on the pre-battle room screen, with the player's own board in seat 0
 * beside two assistant boards, where taps on the black cover step through speech-balloon
 * explanations. The int state drives it: Update runs each even state once, setting up tweens, the
 * professor image, the balloon layout and its text, then moves to an odd state that waits. From a
 * waiting state, OnCoverClick first finishes any balloon text still typing and only on a later tap
 * moves to the next even state. Tweens added in one step are looked up and destroyed by the next,
 * so the steps must run in this order. The last step wires the tutorial's ready button, which sets
 * a shared flag and loads the Loading scene.
 */
using UnityEngine;
using System.Collections.Generic;

public class TutorialRoomCreatorUI : MonoBehaviour
{	
	public GameObject btnStart;
	public GameObject btnReady;
	public GameObject tutorReady;
	public GameObject coverImg;
	public GameObject txtInput;

	public List<GameObject> bgChat;
	public List<GameObject> chatObj;

	public GameObject BlackCover;
	public UISprite imgProf;
	public List<GameObject> userBoard = new List<GameObject>();
	public List<GameObject> userReady = new List<GameObject>();
	public GameObject imgBallon;
	public GameObject txtBallon;
	public GameObject lblTapToContinue;

	public GameObject imgHand;
	public GameObject imgMonkeyBar;
	public GameObject imgMonkeyBarFull;
	/// <summary>
	/// True while a submitted chat message is on screen; Update counts displayChaTime down and
	/// hides the message when it reaches zero.
	/// </summary>
	private bool isDisplayChat = false;
	private float displayChaTime = 0.0f;
	/// <summary>
	/// Tutorial step: 0, 10, 12, 14, 16 and 20 are one-shot setup steps run by Update, 5, 11, 13,
	/// 15 and 17 wait for a cover tap, and 25 is the end, where taps do nothing.
	/// </summary>
	private int state = 0;

	void Start () 
	{	
		// Seat 0 shows the local player's real data, and seats 1 and 2 get fixed assistant
		// profiles whose close buttons are hidden.
		LoadOwnData(0);
		userBoard[1].GetComponent<RoomUserComponent>().SetOpenActive("Assistant1","Assistant 1",0,0,0,0,0,0,1);
		userBoard[2].GetComponent<RoomUserComponent>().SetOpenActive("Assistant2","Assistant 2",0,0,0,0,0,0,1);

		userBoard[1].GetComponent<RoomUserComponent>().btnClose.SetActive(false);
		userBoard[2].GetComponent<RoomUserComponent>().btnClose.SetActive(false);

		userReady[0].SetActive(false);
		btnStart.SetActive(false);
		btnReady.SetActive(true);
		coverImg.SetActive(false);

		tutorReady.SetActive(false);
		imgHand.SetActive(false);

		UIEventListener.Get(BlackCover).onClick += OnCoverClick;

		// Turns off clicks on seat 0's chat button for the tutorial.
		userBoard[0].GetComponent<RoomUserComponent>().btnChat.collider.enabled = false;

		state = 0;
	}

	void Update () 
	{
		switch(state)
		{
		case 0:
			// The pulse tween added here is found again with GetComponent in case 10, which stops
			// and removes it. Leaving state 0 at once keeps a second tween from being added on the
			// next frame.
			TweenScale selfanim = userBoard[0].AddComponent<TweenScale>();
			selfanim.style = UITweener.Style.PingPong;
			selfanim.from = Vector3.one;
			selfanim.to = new Vector3(1.05f,1.05f,1f);
			selfanim.duration = 0.3f;
			selfanim.Play(true);

			txtBallon.transform.localPosition = new Vector3(121f,60f,0f);
			txtBallon.GetComponent<TextAnimated>().text = @"In the
pre-battle screen,
you can see the details
of other participants.
You can also chat
with them by pressing
TALK icon";
			txtBallon.GetComponent<TextAnimated>().StartAnimate();
			state = 5;
			break;

		case 10:
			TweenScale selfstop = userBoard[0].GetComponent<TweenScale>();
			selfstop.Play(false);
			Destroy(selfstop);
			userBoard[0].transform.localScale = Vector3.one;

			userBoard[0].GetComponent<RoomUserComponent>().ChangeCard(1,1);
			userBoard[0].GetComponent<RoomUserComponent>().ChangeCard(5,2);
			
			// Both card pulses scale between 0.5 and 0.55; case 12 destroys them and restores
			// scale 0.5, so those values must stay in step.
			TweenScale card1anim = userBoard[0].GetComponent<RoomUserComponent>().card1.AddComponent<TweenScale>();
			card1anim.style = UITweener.Style.PingPong;
			card1anim.from = new Vector3(0.5f,0.5f,1f);
			card1anim.to = new Vector3(0.55f,0.55f,1f);
			card1anim.duration = 0.3f;
			card1anim.Play(true);
			
			TweenScale card2anim = userBoard[0].GetComponent<RoomUserComponent>().card2.AddComponent<TweenScale>();
			card2anim.style = UITweener.Style.PingPong;
			card2anim.from = new Vector3(0.5f,0.5f,1f);
			card2anim.to = new Vector3(0.55f,0.55f,1f);
			card2anim.duration = 0.3f;
			card2anim.Play(true);

			//Ballon
			imgBallon.transform.localPosition = new Vector3(118f,-35f,imgBallon.transform.localPosition.z);
			// Negative x mirrors the balloon image horizontally; the magnitudes set its width and
			// height.
			imgBallon.transform.localScale = new Vector3(-360f,260f,1f);
			txtBallon.transform.localPosition = new Vector3(124f,45f,0f);			
			txtBallon.GetComponent<TextAnimated>().text = @"To start you off,
I will give you
2 ""Basic Monkey Cards""
and temporarily unlock
the second card slot.";
			txtBallon.GetComponent<TextAnimated>().StartAnimate();
			state = 11;
			break;

		case 12:
			TweenScale card1stop = userBoard[0].GetComponent<RoomUserComponent>().card1.GetComponent<TweenScale>();
			TweenScale card2stop = userBoard[0].GetComponent<RoomUserComponent>().card2.GetComponent<TweenScale>();
			card1stop.Play(false);
			card2stop.Play(false);
			Destroy(card1stop);
			Destroy(card2stop);
			userBoard[0].GetComponent<RoomUserComponent>().card1.transform.localScale = new Vector3(0.5f,0.5f,1f);
			userBoard[0].GetComponent<RoomUserComponent>().card2.transform.localScale = new Vector3(0.5f,0.5f,1f);

			// Moves the professor image for the monkey bar steps; case 20 switches the sprite and
			// position back.
			imgProf.spriteName = "img_prof3";
			imgProf.MakePixelPerfect();
			imgProf.transform.localPosition = new Vector3(80f,-80f,imgProf.transform.localPosition.z);
			
			//Ballon
			imgBallon.transform.localPosition = new Vector3(-145f,-275f,imgBallon.transform.localPosition.z);
			// Turns the balloon 180 degrees; case 20 resets the angle to 0.
			imgBallon.transform.localEulerAngles = new Vector3(0f,0f,180f);			
			txtBallon.transform.localPosition = new Vector3(-150f,-195f,txtBallon.transform.localPosition.z);
			
			// Both bar tweens pulse 10 percent above the base scale of 120 by 43 (132 by 47.3);
			// case 20 destroys them and restores exactly that base.
			TweenScale monkeyBarAnimate = imgMonkeyBar.AddComponent<TweenScale>();
			monkeyBarAnimate.style = UITweener.Style.PingPong;
			monkeyBarAnimate.from = new Vector3(120f,43f,1f);
			monkeyBarAnimate.to = new Vector3(132f,47.3f,1f);
			monkeyBarAnimate.duration = 0.3f;
			monkeyBarAnimate.Play(true);
			
			TweenScale monkeyBarFullAnimate = imgMonkeyBarFull.AddComponent<TweenScale>();
			monkeyBarFullAnimate.style = UITweener.Style.PingPong;
			monkeyBarFullAnimate.from = new Vector3(120f,43f,1f);
			monkeyBarFullAnimate.to = new Vector3(132f,47.3f,1f);
			monkeyBarFullAnimate.duration = 0.3f;
			monkeyBarFullAnimate.Play(true);
			
			txtBallon.GetComponent<TextAnimated>().text = @"This yellow
progress bar here
is the Reward Indicator
for earning a new
Monkey Card";
			txtBallon.GetComponent<TextAnimated>().StartAnimate();
			
			state = 13;
			break;

		case 14:
			imgBallon.transform.localScale = new Vector3(-380,360,1f);
			
			txtBallon.transform.localPosition = new Vector3(-150,-162,txtBallon.transform.localPosition.z);			
			txtBallon.GetComponent<TextAnimated>().text = @"The more you fill up
this bar, the higher your
chance of earning
a Monkey Card
if you win the Battle.
Going on winning streaks
will increase
your chances!";
			txtBallon.GetComponent<TextAnimated>().StartAnimate();
			state = 15;
			break;

		case 16:
			txtBallon.transform.localPosition = new Vector3(-148,-138,txtBallon.transform.localPosition.z);			
			txtBallon.GetComponent<TextAnimated>().text = @"However,
this progress bar
will reset once you earn
a Monkey Card.
Note that only
QUICK START BATTLE
games have this reward
indicator for earning
Monkey Cards.";
			txtBallon.GetComponent<TextAnimated>().StartAnimate();
			state = 17;
			break;

		case 20:
			//Animate
			TweenScale stopAnimate = imgMonkeyBar.GetComponent<TweenScale>();
			stopAnimate.Play(false);
			Destroy(stopAnimate);
			imgMonkeyBar.transform.localScale = new Vector3(120,43,1f);
			
			TweenScale stopFullAnimate = imgMonkeyBarFull.GetComponent<TweenScale>();
			stopFullAnimate.Play(false);
			Destroy(stopFullAnimate);
			imgMonkeyBarFull.transform.localScale = new Vector3(120,43,1f);
			
			imgProf.spriteName = "img_prof1";
			imgProf.MakePixelPerfect();
			imgProf.transform.localPosition = new Vector3(-160f,-245f,imgProf.transform.localPosition.z);
			
			//Ballon
			imgBallon.transform.localPosition = new Vector3(118f,-50.39844f,imgBallon.transform.localPosition.z);
			imgBallon.transform.localEulerAngles = new Vector3(0f,0f,0f);
			imgBallon.transform.localScale = new Vector3(-350,300,1f);
			
			txtBallon.transform.localPosition = new Vector3(121,60,txtBallon.transform.localPosition.z);
			txtBallon.GetComponent<TextAnimated>().text = @"That’s
enough explaining.
Are you ready?

Press the
READY button
to start the game!";
			txtBallon.GetComponent<TextAnimated>().StartAnimate();

			// The final step hides the tap hint and the normal ready button and shows the
			// tutorial's own ready button, with a hand sliding toward it; HandAnimDone runs when
			// the slide ends.
			lblTapToContinue.SetActive(false);
			tutorReady.SetActive(true);			
			imgHand.SetActive(true);
			btnReady.SetActive(false);

			TweenPosition showTutorAnim = imgHand.AddComponent<TweenPosition>();
			showTutorAnim.style = UITweener.Style.Once;
			showTutorAnim.from = new Vector3(420f,170f,-10f);
			showTutorAnim.to = new Vector3(190f,-410f,-10f);
			showTutorAnim.duration = 0.5f;
			showTutorAnim.onFinished += HandAnimDone;
			showTutorAnim.Play(true);

			// RequestReady is wired only here, so the battle cannot be started before the last
			// explanation.
			UIEventListener.Get(tutorReady).onClick += RequestReady;
			
			state = 25;
			break;
		}

		// Counts down the chat bubble's time; after a submit sets 5 seconds, at 60 frames per
		// second it hides after about 300 frames.
		if(isDisplayChat)
		{
			displayChaTime -= Time.deltaTime;
			if(displayChaTime <= 0.0f)
			{
				bgChat[0].SetActive(false);
				chatObj[0].SetActive(false);
				isDisplayChat = false;
				displayChaTime = 0;
			}
		}
	}

	/// <summary>
	/// Plays one press pulse on the ready button: it shrinks to 0.9 over 0.2 s, then a second
	/// tween, delayed 0.2 s, grows it back, and that tween's finish calls TapAnim.
	/// </summary>
	void HandAnimDone(UITweener tw)
	{
		TweenScale playNow = tutorReady.AddComponent<TweenScale>();
		playNow.style = UITweener.Style.Once;
		playNow.from = Vector3.one;
		playNow.to = new Vector3(0.9f,0.9f,0.9f);
		playNow.duration = 0.2f;
		playNow.Play(true);

		TweenScale playNow2 = tutorReady.AddComponent<TweenScale>();
		playNow2.style = UITweener.Style.Once;
		playNow2.from = new Vector3(0.9f,0.9f,0.9f);
		playNow2.to = Vector3.one;
		playNow2.duration = 0.2f;
		playNow2.delay = 0.2f;
		playNow2.onFinished += TapAnim;
		playNow2.Play(true);
	}

	void TapAnim ( UITweener tw )
	{
		// Unsubscribes first, then removes every TweenScale on the ready button, the finished pair
		// included, which leaves the button at scale one.
		tw.onFinished -= TapAnim;

		TweenScale[] anim = tutorReady.GetComponents<TweenScale>();
		if(anim != null)
		{
			foreach(TweenScale t in anim)
			{
				Destroy(t);
			}
		}
	}
	
	/// <summary>
	/// Reads the player's id, name, league, two slot cards and first, second and third counts from
	/// shared local data, then shows them and the profile picture on the given seat.
	/// </summary>
	private void LoadOwnData ( int seat )
	{
		string fbID = LocalData1ToSky.instance.loginId;
		string nickName = LocalData1ToSky.instance.userName;
		long league = LocalData1ToSky.instance.userData["league"];
		long card1 = LocalData1ToSky.instance.userData["slotCard1"];
		long card2 = LocalData1ToSky.instance.userData["slotCard2"];
		long first = LocalData1ToSky.instance.userData["n1st"];
		long second = LocalData1ToSky.instance.userData["n2nd"];
		long third = LocalData1ToSky.instance.userData["n3rd"];

		userBoard[seat].GetComponent<RoomUserComponent>().SetOpenActive(fbID,nickName,league,card1,card2,first,second,third,210);
		userBoard[seat].GetComponent<RoomUserComponent>().SetPicture(fbID);
	}
	
	/// <summary>
	/// Marks the player ready, hides every tutorial overlay and sets the shared TutorToBattle flag
	/// before loading the Loading scene.
	/// </summary>
	void RequestReady(GameObject go)
	{
		userReady[0].SetActive(true);
		coverImg.SetActive(true);	
		
		tutorReady.SetActive(false);
		imgProf.gameObject.SetActive(false);
		imgHand.SetActive(false);
		imgBallon.SetActive(false);
		BlackCover.SetActive(false);
		txtBallon.SetActive(false);
		LocalData1ToSky.instance.TutorToBattle = true;
		Application.LoadLevel("Loading");
	}

	/// <summary>
	/// Opens the text input cleared and focused; TextInputDone removes itself from onSubmit, so
	/// each opening handles one submission.
	/// </summary>
	public void OnChatDown (GameObject go)
	{
		txtInput.SetActive(true);
		txtInput.GetComponent<UIInput>().text = string.Empty;
		txtInput.GetComponent<UIInput>().selected = true;
		txtInput.GetComponent<UIInput>().onSubmit += TextInputDone;
	}
	
	public void TextInputDone(string txt)
	{
		// Empty input only closes the box; any other text appears in the first chat bubble for 5
		// seconds.
		if(!string.IsNullOrEmpty(txt))
		{
			bgChat[0].SetActive(true);
			chatObj[0].SetActive(true);
			chatObj[0].GetComponent<UILabel>().text = txt;
			isDisplayChat = true;
			displayChaTime = 5;
		}
		
		txtInput.GetComponent<UIInput>().onSubmit -= TextInputDone;
		txtInput.GetComponent<UIInput>().text = string.Empty;
		txtInput.SetActive(false);
	}

	private void OnCoverClick(GameObject go)
	{
		// While the text is still typing, a tap only completes it, and the next tap moves on.
		// These are separate ifs, but each moves to an even state that no later check matches, so
		// one tap advances at most one step.
		if(state == 5)
		{
			if(txtBallon.GetComponent<TextAnimated>().isAnimated)
			{
				txtBallon.GetComponent<TextAnimated>().ForceFinish();
			}
			else
			{
				state = 10;
			}
		}
		
		if(state == 11)
		{
			if(txtBallon.GetComponent<TextAnimated>().isAnimated)
			{
				txtBallon.GetComponent<TextAnimated>().ForceFinish();
			}
			else
			{
				state = 12;
			}
		}
		
		if(state == 13)
		{
			if(txtBallon.GetComponent<TextAnimated>().isAnimated)
			{
				txtBallon.GetComponent<TextAnimated>().ForceFinish();
			}
			else
			{
				state = 14;
			}
		}
		
		if(state == 15)
		{
			if(txtBallon.GetComponent<TextAnimated>().isAnimated)
			{
				txtBallon.GetComponent<TextAnimated>().ForceFinish();
			}
			else
			{
				state = 16;
			}
		}
		
		if(state == 17)
		{
			if(txtBallon.GetComponent<TextAnimated>().isAnimated)
			{
				txtBallon.GetComponent<TextAnimated>().ForceFinish();
			}
			else
			{
				// After the last explanation the tutorial jumps to 20, the ready step.
				state = 20;
			}
		}
	}
}
