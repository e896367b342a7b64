/*
 * Runs a step-by-step tutorial overlay. An integer step, mirrored into
 * GlobalDefine.Instance.CURRENT_TUTORIAL, tells ArrangeTutorialScene how to place the professor
 * sprite, speech bubble, labels, pointing hand and cover sprites. It also picks which live scene
 * objects are found by name and lifted under this transform so they sit with the overlay. Steps
 * advance through the tap collider, the OK button or a hand-tween callback. Some layouts are
 * deferred to the WaitAwhile coroutine, and LateUpdate starts hand animations once the bubble text
 * reaches a phrase. HandAnimDone unlocks the pointed-at button and plays a press bounce, and
 * TapAnim clears that bounce afterwards.
 */
using UnityEngine;
using System.Collections;

public class tutorialScene : MonoBehaviour {
	
	/// <summary>
	/// Set in Awake and cleared in OnDestroy, so other code can test it for null to learn whether a
	/// tutorial overlay exists.
	/// </summary>
	public static tutorialScene instance;
	/// <summary>
	/// Current tutorial step. Every change here is also written to
	/// GlobalDefine.Instance.CURRENT_TUTORIAL, and ArrangeTutorialScene reloads it from there
	/// before laying out.
	/// </summary>
	private int state;
	
	/// <summary>
	/// Tutorial background pieces. Indices 5 and 6 are the buttons wired to ClickOkTutorial and
	/// ClickNoTutorial in Start, and the switch below uses indices 0 to 6, 8 and 9.
	/// </summary>
	public GameObject[] bgScene;
	public GameObject balonDialog;
	public My2dAnimasi animProf;
	public UILabel[] txBrown;
	public UILabel txBalon;
	public TextAnimated animatedTextBalon;
	/// <summary>
	/// Scratch slots for scene objects that a step lifts or unlocks. Later steps, HandAnimDone and
	/// LateUpdate read the same slot indices, so each step depends on what earlier steps left in
	/// them.
	/// </summary>
	public GameObject[] upperThisGo;
	public GameObject parentDestroy;
	/// <summary>
	/// Parent an object had before it was lifted under this transform, kept so a later step can put
	/// the object back. Most steps that lift something overwrite it, so the order of saves and
	/// restores across steps matters.
	/// </summary>
	private GameObject backToThisParent;
	/// <summary>
	/// Second saved parent, used when two lifted objects from different hierarchies must be
	/// returned: bt_cardCombine from step 204 and PanelMain from WaitAwhile(208).
	/// </summary>
	private GameObject secondBackToThisParent;
	private int loop;
	
	
	/// <summary>
	/// Backdrop that Start wires to ClickToCompleteWord. Each layout puts it at the origin and
	/// parks spBackCoverRoom at x 5000, and steps that frame a region swap the two.
	/// </summary>
	public GameObject spBackCover;
	
	public GameObject spBackCoverRoom;
	
	/// <summary>
	/// Five cover pieces that frame an open area in the steps that use spBackCoverRoom. Tapping any
	/// of them only completes the bubble text, and never advances the step.
	/// </summary>
	public GameObject atasCover;
	public GameObject bawahCover;
	public GameObject kiriCover;
	public GameObject kananCover;
	public GameObject middleCover;
	
	/// <summary>
	/// Full-screen collider whose click runs nextTutorial. Each layout disables it first, and only
	/// the steps meant to advance on a tap enable it again.
	/// </summary>
	public BoxCollider sp_BlackTransparant;
	/// <summary>
	/// Scale tween reused as a container. Step 0 uses it as a one-shot pop-in from zero to full
	/// size, and later steps use it as a ping-pong pulse from 1 to 1.05 for whatever is parented
	/// under it.
	/// </summary>
	public TweenScale parentLoopScale;
	/// <summary>
	/// One-shot guard for the phrase checks in LateUpdate. Each call to ArrangeTutorialScene resets
	/// it to false.
	/// </summary>
	private bool ActiveLoop;
	
	/// <summary>
	/// Local position of sp_risk saved in WaitAwhile(208), so step 209 can return it exactly where
	/// it was.
	/// </summary>
	private Vector3 savePosChild;
	
	
	/// <summary>
	/// Pointing-hand tween. Steps set its from, to and style before playing it, and they assign
	/// onFinished with = so that only one HandAnimDone listener is attached at a time.
	/// </summary>
	public TweenPosition tweenPosHand;
	public TweenAlpha tweenAlphaTapText;
	
	
	/// <summary>
	/// NGUI camera for the tutorial. Step 207 disables it.
	/// </summary>
	public UICamera cameraTutorial;
	public GameObject parentInstantiateBack;
	
	
	/// <summary>
	/// Set in Awake rather than Start, so other scripts' Start methods can already find the
	/// instance.
	/// </summary>
	void Awake () {
		instance = this;
	}
	
	/// <summary>
	/// Wires the handlers once per component. ArrangeTutorialScene can then be called any number of
	/// times without stacking listeners.
	/// </summary>
	void Start () {
		UIEventListener.Get(sp_BlackTransparant.gameObject).onClick += nextTutorial;
		UIEventListener.Get(bgScene[5]).onClick += ClickOkTutorial;
		UIEventListener.Get(bgScene[6]).onClick += ClickNoTutorial;
		
		UIEventListener.Get(spBackCover).onClick += ClickToCompleteWord;
		UIEventListener.Get(atasCover).onClick += ClickToCompleteWord;
		UIEventListener.Get(bawahCover).onClick += ClickToCompleteWord;
		UIEventListener.Get(kiriCover).onClick += ClickToCompleteWord;
		UIEventListener.Get(kananCover).onClick += ClickToCompleteWord;
		UIEventListener.Get(middleCover).onClick += ClickToCompleteWord;
		
		// ArrangeTutorialScene reads the same global value again, so this assignment is repeated
		// immediately.
		state = GlobalDefine.Instance.CURRENT_TUTORIAL;
		
		ArrangeTutorialScene();
	}
	
	/// <summary>
	/// Public entry point that rebuilds the overlay for the stored step. It first parks every
	/// tutorial piece, turns off the tap collider, the tweens and the ActiveLoop guard, and only
	/// then applies the step's own layout. Callers therefore get the same result whatever was on
	/// screen before, apart from objects still held in upperThisGo and the saved parents.
	/// </summary>
	public void ArrangeTutorialScene () {
		state = GlobalDefine.Instance.CURRENT_TUTORIAL;
		loop = bgScene.Length;
		// Parks each piece at x 10000, keeping its y and z, and hands it back to this transform.
		// Assigning Transform.parent keeps the world position, so the parked offset is measured in
		// whatever parent the piece had from an earlier step, such as parentLoopScale.
		for (int i = 0; i < loop; i++) {
			bgScene[i].transform.localPosition = new Vector3(10000,bgScene[i].transform.localPosition.y,bgScene[i].transform.localPosition.z);
			bgScene[i].transform.parent = transform;
		}
		
		loop = txBrown.Length;
		for (int i = 0; i < loop; i++) {
			txBrown[i].transform.localPosition = new Vector3(10000,txBrown[i].transform.localPosition.y,txBrown[i].transform.localPosition.z);
			txBrown[i].transform.parent = transform;
		}
		
		animProf.transform.localPosition = new Vector3(10000,animProf.transform.localPosition.y,animProf.transform.localPosition.z);
		animProf.transform.parent = transform;
		
		balonDialog.transform.localPosition = new Vector3(10000,balonDialog.transform.localPosition.y,balonDialog.transform.localPosition.z);
		balonDialog.transform.parent = transform;
		txBalon.transform.localPosition = new Vector3(10000,txBalon.transform.localPosition.y,txBalon.transform.localPosition.z);
		txBalon.transform.parent = transform;
		
		// Off by default. Only steps that advance on a plain tap re-enable it below, which keeps
		// taps from skipping steps that wait for a button.
		sp_BlackTransparant.enabled = false;
		sp_BlackTransparant.transform.localPosition = new Vector3(0,0,0);
		
		spBackCover.transform.localPosition = new Vector3(0,0,0);
		spBackCoverRoom.transform.localPosition = new Vector3(5000,0,0);
		
		// Stops the tween components so a tween from the previous step cannot keep moving pieces
		// during the new layout.
		parentLoopScale.enabled = false;
		parentLoopScale.transform.localPosition = new Vector3(0,0,0);
		tweenPosHand.enabled = false;
		tweenAlphaTapText.enabled = false;
		ActiveLoop = false;
		// A stored step with no case below ends with everything parked and the tap collider off.
		// Nothing in this method moves such a step forward.
		switch (state) {
				
			// Welcome screen. The tap collider is raised to z -2, and the background, professor,
			// labels and bubble are gathered under parentLoopScale so they grow from zero to full
			// size together.
			case 0:
			{
				sp_BlackTransparant.enabled = true;
				sp_BlackTransparant.transform.localPosition = new Vector3(0,0,-2);
				
				parentLoopScale.enabled = true;
				parentLoopScale.style = UITweener.Style.Once;
				parentLoopScale.from = Vector3.zero;
				parentLoopScale.to = new Vector3(1,1,1);
				parentLoopScale.duration = 0.3f;
				// FinishScale runs when the 0.3 s pop-in ends and starts the greeting text only
				// after the group has reached full size.
				parentLoopScale.onFinished = FinishScale;
				
				
				bgScene[0].transform.localPosition = new Vector3(0,0,0);
				// The local position is set before the reparent, so it is in this transform's
				// space. The reparent keeps the world position, so the piece stays where it was
				// placed and then scales with parentLoopScale.
				bgScene[0].transform.parent = parentLoopScale.transform;
				bgScene[1].transform.localPosition = new Vector3(0,-10,0);
				bgScene[1].transform.parent = parentLoopScale.transform;
				bgScene[2].transform.localPosition = new Vector3(0,286,-1);
				bgScene[2].transform.parent = parentLoopScale.transform;
				bgScene[3].transform.localPosition = new Vector3(0,115,-1);
				bgScene[3].transform.parent = parentLoopScale.transform;
				
				
				animProf.PlayAnimasi("0");
				animProf.transform.localPosition = new Vector3(-175,-175,-1);
				animProf.transform.parent = parentLoopScale.transform;
				
				// The label scale doubles as its size, 24 here and 32 for the title line below,
				// and tweenAlphaTapText is switched on for this step only.
				txBrown[0].transform.localPosition = new Vector3(100,-268,-1);
				txBrown[0].transform.localScale = new Vector3(24,24,1);
				txBrown[0].text = "Tap screen to continue...";
				tweenAlphaTapText.enabled = true;
				txBrown[0].transform.parent = parentLoopScale.transform;
				
				txBrown[1].transform.localPosition = new Vector3(0,210,-1);
				txBrown[1].transform.localScale = new Vector3(32,32,1);
				txBrown[1].text = "WELCOME TO";
				txBrown[1].transform.parent = parentLoopScale.transform;
				
				
				balonDialog.transform.localPosition = new Vector3(137,-113,-1);
				balonDialog.transform.localScale = new Vector3(360,245,1);
				balonDialog.transform.localEulerAngles = new Vector3(0,0,180);
				balonDialog.transform.parent = parentLoopScale.transform;
				// The bubble text starts at the bubble's centre, one unit lower in z. FinishScale
				// later moves it to its own spot.
				txBalon.transform.localPosition = new Vector3(balonDialog.transform.localPosition.x,balonDialog.transform.localPosition.y,balonDialog.transform.localPosition.z-1);
				txBalon.text = string.Empty;
				txBalon.lineWidth = 280;
				txBalon.transform.parent = parentLoopScale.transform;
				
				
				// Plays forward once, from Vector3.zero to one over 0.3 s.
				parentLoopScale.Play(true);
				
				// StopLoopScale is called only when a missionButtonLoopScale instance exists in
				// the scene.
				if (missionButtonLoopScale.instance != null) {
					missionButtonLoopScale.instance.StopLoopScale();		
				}
				break;
			}
				
			
			// Reward teaser with the OK and No buttons. The tap collider stays off, so this step
			// is left through bgScene[5] or bgScene[6].
			case 1:
			{
				// Stops the TweenAlpha on txBrown[0] and forces alpha to 1, so the label is not
				// left at whatever opacity that tween had reached.
				txBrown[0].GetComponent<TweenAlpha>().enabled = false;
				txBrown[0].alpha = 1;
				
				// Shifts the pulse group 165 units right and switches the tween to ping-pong,
				// scaling between 1 and 1.05 every 0.3 s.
				parentLoopScale.transform.localPosition = new Vector3(165,0,parentLoopScale.transform.localPosition.z);
				parentLoopScale.enabled = true;
				parentLoopScale.style = UITweener.Style.PingPong;
				parentLoopScale.from = Vector3.one;
				parentLoopScale.to = new Vector3(1.05f,1.05f,1);
				parentLoopScale.duration = 0.3f;
				
				bgScene[0].transform.localPosition = new Vector3(0,0,0);
				bgScene[1].transform.localPosition = new Vector3(0,-10,0);
				bgScene[2].transform.localPosition = new Vector3(0,286,-1);

				
				
				// The reward icons and the three value labels below are parented under
				// parentLoopScale, so they pulse together once the group is switched on.
				bgScene[4].transform.parent = parentLoopScale.transform;
				bgScene[4].transform.localPosition = new Vector3(-102,55,-3);
				
				bgScene[8].transform.parent = parentLoopScale.transform;
				bgScene[8].transform.localPosition = new Vector3(-14,63,-2);
				bgScene[9].transform.parent = parentLoopScale.transform;
				bgScene[9].transform.localPosition = new Vector3(57,57,-2);
				
				
				// The OK and No buttons sit 75 units apart at x 100.
				bgScene[5].transform.localPosition = new Vector3(100,-155,-1);
				bgScene[6].transform.localPosition = new Vector3(100,-230,-1);

				animProf.PlayAnimasi("0");		
				animProf.transform.localPosition = new Vector3(-175,-158,-1);


				txBrown[2].transform.parent = parentLoopScale.transform;
				txBrown[2].transform.localPosition = new Vector3(-106,-17,-2);
				txBrown[2].transform.localScale = new Vector3(48,48,1);
				txBrown[2].text = "1,000";
				
				txBrown[3].transform.parent = parentLoopScale.transform;
				txBrown[3].transform.localPosition = new Vector3(-12,-17,-2);
				txBrown[3].transform.localScale = new Vector3(48,48,1);
				txBrown[3].text = "10";

				txBrown[4].transform.parent = parentLoopScale.transform;	
				txBrown[4].transform.localPosition = new Vector3(70f,-17f,-2f);
				txBrown[4].transform.localScale = new Vector3(48f,48f,1f);
				txBrown[4].text = "15d";
				txBrown[4].lineWidth = 240;
				
				
				balonDialog.transform.localPosition = new Vector3(132,87,-1);
				balonDialog.transform.localScale = new Vector3(400,385,1);
				balonDialog.transform.localEulerAngles = new Vector3(0,0,180);
				txBalon.transform.localPosition = new Vector3(140f,95f,balonDialog.transform.localPosition.z-1);
				txBalon.text = string.Empty;
				txBalon.lineWidth = 280;
				animatedTextBalon.text = "If you manage\nto reach the end,\nI might just reward you these\n\n\n\n\n";
				animatedTextBalon.StartAnimate();
				
				
				
				// The reward group starts hidden. LateUpdate activates and plays it once the
				// bubble text contains the reward line, and ActiveLoop, cleared above, limits that
				// to once.
				parentLoopScale.gameObject.SetActive(false);
				
				break;
			}
				
			
			// Points the hand at (205, -444) over 0.5 s. bt_play's collider is switched off below
			// until HandAnimDone enables it, so the button cannot be pressed before the hand
			// arrives.
			case 2:
			{
				tweenPosHand.enabled = true;
				tweenPosHand.style = UITweener.Style.Once;
				tweenPosHand.from = new Vector3(-175,277,-10);
				tweenPosHand.to = new Vector3(205,-444,-2);
				tweenPosHand.duration = 0.5f;
				tweenPosHand.onFinished = HandAnimDone;
				tweenPosHand.Play(true);
				
				animProf.PlayAnimasi("1");		
				animProf.transform.localPosition = new Vector3(-100,-95,-1);
				
				balonDialog.transform.localPosition = new Vector3(132,75,-1);
				balonDialog.transform.localScale = new Vector3(330,175,1);
				balonDialog.transform.localEulerAngles = new Vector3(0,0,180);
				txBalon.transform.localPosition = new Vector3(137,balonDialog.transform.localPosition.y,balonDialog.transform.localPosition.z-1);
				txBalon.text = string.Empty;
				txBalon.lineWidth = 280;
				animatedTextBalon.text = "Tap here to start a new game";
				animatedTextBalon.StartAnimate();
				
				// bt_play is found by name, moved under this transform and pulled to z -1 so it
				// draws with the overlay while keeping its x and y.
				upperThisGo[0] = GameObject.Find("bt_play");
				upperThisGo[0].transform.parent = transform;
				upperThisGo[0].transform.localPosition = new Vector3(upperThisGo[0].transform.localPosition.x,	upperThisGo[0].transform.localPosition.y,-1);
				upperThisGo[0].GetComponent<BoxCollider>().enabled = false;
				
				// Lets the NGUI widgets under the moved object look up the panel that now draws
				// them. Every reparent in this class is followed by such a call, or by one a few
				// lines later.
				NGUITools.MarkParentAsChanged(upperThisGo[0]);
				break;
			}
				
			// Layout deferred to WaitAwhile(3), which runs after the current frame ends.
			case 3:
			{
				StartCoroutine(WaitAwhile(3));
				break;
			}
				
			
			// INFINITE mode's button goes back and CLASSIC mode's button is lifted in its place,
			// with the tap collider enabled to continue.
			case 4:
			{
				sp_BlackTransparant.enabled = true;
				sp_BlackTransparant.transform.localPosition = new Vector3(0,0,-2);
				
				balonDialog.transform.localPosition = new Vector3(-120,-200,-1);
				balonDialog.transform.localScale = new Vector3(325,260,1);
				balonDialog.transform.localEulerAngles = new Vector3(0,0,0);
				txBalon.transform.localPosition = new Vector3(balonDialog.transform.localPosition.x,balonDialog.transform.localPosition.y,balonDialog.transform.localPosition.z-1);
				txBalon.text = string.Empty;
				txBalon.lineWidth = 280;
				animatedTextBalon.text = "In CLASSIC mode,\nyour aim is to reach\n50 in the fastest\ntime";
				animatedTextBalon.StartAnimate();
				
				upperThisGo[0] = GameObject.Find("bt_mode_1");
				// bt_mode_1's parent is read only to learn where the mode buttons live. bt_mode_2,
				// lifted in step 3, is sent back there before bt_mode_1 itself is lifted.
				backToThisParent = upperThisGo[0].transform.parent.gameObject;
				
				upperThisGo[0] = GameObject.Find("bt_mode_2");
				upperThisGo[0].transform.parent = backToThisParent.transform;
				upperThisGo[0].transform.localPosition = new Vector3(upperThisGo[0].transform.localPosition.x,	upperThisGo[0].transform.localPosition.y,-1);
				NGUITools.MarkParentAsChanged(upperThisGo[0]);
				
				upperThisGo[0] = GameObject.Find("bt_mode_1");
				upperThisGo[0].transform.parent = transform;
				upperThisGo[0].transform.localPosition = new Vector3(upperThisGo[0].transform.localPosition.x,	upperThisGo[0].transform.localPosition.y,-1);
				upperThisGo[0].GetComponent<BoxCollider>().enabled = false;
				
				upperThisGo[1] = GameObject.Find("sp_prof");
				upperThisGo[1].transform.parent = transform;
				upperThisGo[1].transform.localPosition = new Vector3(upperThisGo[1].transform.localPosition.x,	upperThisGo[1].transform.localPosition.y,-1);
				
				NGUITools.MarkParentAsChanged(upperThisGo[0]);
				NGUITools.MarkParentAsChanged(upperThisGo[1]);
				
				// Reuses txBrown[0] as a white tap prompt near the bottom, at y -465.
				txBrown[0].transform.localPosition = new Vector3(0,-465,-1);
				txBrown[0].transform.localScale = new Vector3(32,32,1);
				txBrown[0].text = "[FFFFFF] Tap to Continue";
				txBrown[0].alpha = 1;
				
				break;
			}
				
			
			// Same swap as step 4, one button further along. bt_mode_1 returns to bt_mode_0's
			// parent and bt_mode_0 is lifted.
			case 5:
			{
				sp_BlackTransparant.enabled = true;
				sp_BlackTransparant.transform.localPosition = new Vector3(0,0,-2);
				
				balonDialog.transform.localPosition = new Vector3(-120,-200,-1);
				balonDialog.transform.localScale = new Vector3(325,260,1);
				balonDialog.transform.localEulerAngles = new Vector3(0,0,0);
				txBalon.transform.localPosition = new Vector3(balonDialog.transform.localPosition.x,balonDialog.transform.localPosition.y,balonDialog.transform.localPosition.z-1);
				txBalon.text = string.Empty;
				txBalon.lineWidth = 280;
				animatedTextBalon.text = "Finally, Battle\nmode is where you\ncompete against other players for the\nhighest score";
				animatedTextBalon.StartAnimate();
				
				backToThisParent = upperThisGo[0].transform.parent.gameObject;
				upperThisGo[0] = GameObject.Find("bt_mode_0");
				backToThisParent = upperThisGo[0].transform.parent.gameObject;
				
				upperThisGo[0] = GameObject.Find("bt_mode_1");
				upperThisGo[0].transform.parent = backToThisParent.transform;
				upperThisGo[0].transform.localPosition = new Vector3(upperThisGo[0].transform.localPosition.x,	upperThisGo[0].transform.localPosition.y,-1);
				NGUITools.MarkParentAsChanged(upperThisGo[0]);
				
				upperThisGo[0] = GameObject.Find("bt_mode_0");
				upperThisGo[0].transform.parent = transform;
				upperThisGo[0].transform.localPosition = new Vector3(upperThisGo[0].transform.localPosition.x,	upperThisGo[0].transform.localPosition.y,-1);
				upperThisGo[0].GetComponent<BoxCollider>().enabled = false;
				
				upperThisGo[1] = GameObject.Find("sp_prof");
				upperThisGo[1].transform.parent = transform;
				upperThisGo[1].transform.localPosition = new Vector3(upperThisGo[1].transform.localPosition.x,	upperThisGo[1].transform.localPosition.y,-1);
				
				NGUITools.MarkParentAsChanged(upperThisGo[0]);
				NGUITools.MarkParentAsChanged(upperThisGo[1]);
				
				txBrown[0].transform.localPosition = new Vector3(0,-465,-1);
				txBrown[0].transform.localScale = new Vector3(32,32,1);
				txBrown[0].text = "[FFFFFF] Tap to Continue";
				txBrown[0].alpha = 1;
				
				break;
			}
				
			
			// No tap prompt in this step. The hand points at bt_mode_0, and HandAnimDone enables
			// that button's collider when the hand arrives.
			case 6:
			{
				balonDialog.transform.localPosition = new Vector3(-120,-200,-1);
				balonDialog.transform.localScale = new Vector3(325,260,1);
				balonDialog.transform.localEulerAngles = new Vector3(0,0,0);
				txBalon.transform.localPosition = new Vector3(balonDialog.transform.localPosition.x,balonDialog.transform.localPosition.y,balonDialog.transform.localPosition.z-1);
				txBalon.text = string.Empty;
				txBalon.lineWidth = 280;
				animatedTextBalon.text = "Shall we try this mode? Press the BATTLE button,\nthen PLAY";
				animatedTextBalon.StartAnimate();
				
				upperThisGo[0] = GameObject.Find("bt_mode_0");
				upperThisGo[0].transform.parent = transform;
				upperThisGo[0].transform.localPosition = new Vector3(upperThisGo[0].transform.localPosition.x,	upperThisGo[0].transform.localPosition.y,-1);
				upperThisGo[0].GetComponent<BoxCollider>().enabled = false;
				NGUITools.MarkParentAsChanged(upperThisGo[0]);
				
				tweenPosHand.enabled = true;
				tweenPosHand.style = UITweener.Style.Once;
				tweenPosHand.from = new Vector3(-175,277,-10);
				// The hand's end x is read after the reparent, so it is bt_mode_0's x in this
				// transform's space.
				tweenPosHand.to = new Vector3(upperThisGo[0].transform.localPosition.x,145,-4);
				tweenPosHand.duration = 0.5f;
				tweenPosHand.onFinished = HandAnimDone;
				tweenPosHand.Play(true);
				
				upperThisGo[1] = GameObject.Find("sp_prof");
				upperThisGo[1].transform.parent = transform;
				upperThisGo[1].transform.localPosition = new Vector3(upperThisGo[1].transform.localPosition.x,	upperThisGo[1].transform.localPosition.y,-1);
				NGUITools.MarkParentAsChanged(upperThisGo[1]);
				break;
			}
				
			
			// Lifts the battle button, professor, glow and play button together, then points the
			// hand at bt_play, which HandAnimDone unlocks through upperThisGo[3].
			case 7:
			{
				balonDialog.transform.localPosition = new Vector3(-120,-200,-1);
				balonDialog.transform.localScale = new Vector3(325,260,1);
				balonDialog.transform.localEulerAngles = new Vector3(0,0,0);
				txBalon.transform.localPosition = new Vector3(balonDialog.transform.localPosition.x,balonDialog.transform.localPosition.y,balonDialog.transform.localPosition.z-1);
				// Written straight into txBalon instead of through animatedTextBalon, so the line
				// appears whole. It matches the text step 6 finished animating.
				txBalon.text = "Shall we try this mode? Press the BATTLE button,\nthen PLAY";
				txBalon.lineWidth = 280;
				
				upperThisGo[0] = GameObject.Find("bt_mode_0");
				upperThisGo[0].transform.parent = transform;
				upperThisGo[0].transform.localPosition = new Vector3(upperThisGo[0].transform.localPosition.x,	upperThisGo[0].transform.localPosition.y,-1);
				upperThisGo[0].GetComponent<BoxCollider>().enabled = false;
				
				upperThisGo[1] = GameObject.Find("sp_prof");
				upperThisGo[1].transform.parent = transform;
				upperThisGo[1].transform.localPosition = new Vector3(upperThisGo[1].transform.localPosition.x,	upperThisGo[1].transform.localPosition.y,-1);
				
				// sp_glow is lifted to z -2 rather than the -1 used for the buttons.
				upperThisGo[2] = GameObject.Find("sp_glow");
				upperThisGo[2].transform.parent = transform;
				upperThisGo[2].transform.localPosition = new Vector3(upperThisGo[2].transform.localPosition.x,	upperThisGo[2].transform.localPosition.y,-2);
				
				upperThisGo[3] = GameObject.Find("bt_play");
				upperThisGo[3].transform.parent = transform;
				upperThisGo[3].transform.localPosition = new Vector3(upperThisGo[3].transform.localPosition.x,	upperThisGo[3].transform.localPosition.y,-1);
				upperThisGo[3].GetComponent<BoxCollider>().enabled = false;
				
				NGUITools.MarkParentAsChanged(upperThisGo[0]);
				NGUITools.MarkParentAsChanged(upperThisGo[1]);
				NGUITools.MarkParentAsChanged(upperThisGo[2]);
				NGUITools.MarkParentAsChanged(upperThisGo[3]);
				
				tweenPosHand.enabled = true;
				tweenPosHand.style = UITweener.Style.Once;
				tweenPosHand.from = new Vector3(-175,277,-10);
				tweenPosHand.to = new Vector3(upperThisGo[3].transform.localPosition.x,145,-2);
				tweenPosHand.duration = 0.5f;
				tweenPosHand.onFinished = HandAnimDone;
				tweenPosHand.Play(true);
				
				break;
			}
				
			
			// Layout deferred to WaitAwhile(8).
			case 8:
			{
				StartCoroutine(WaitAwhile(8));
				break;
			}
				
			
			// Steps 200 and 201 only start their coroutine here. The parking reset above has
			// already run, so the pieces appear when the coroutine positions them.
			case 200:
			{
				
				StartCoroutine(WaitAwhile(200));
				break;
			}
				
			
			case 201:
			{
				StartCoroutine(WaitAwhile(201));
				break;
			}
				
			
			// Equipment panel step. ParentAbove is returned, bt_mission is unlocked, ParentBelow
			// is lifted, and bt_inventory and bt_shop are disabled. LateUpdate sends the hand once
			// the text reaches INVENTORY.
			case 202:
			{
				
				animProf.PlayAnimasi("1");		
				animProf.transform.localPosition = new Vector3(-107,-8,-1);
				animProf.transform.localScale = new Vector3(1,1,1);
				
				balonDialog.transform.localPosition = new Vector3(135,211,-1);
				balonDialog.transform.localScale = new Vector3(356,297,1);
				balonDialog.transform.localEulerAngles = new Vector3(0,0,180);
				txBalon.transform.localPosition = new Vector3(142f,206f,-5);
				txBalon.text = string.Empty;
				txBalon.lineWidth = 280;
				animatedTextBalon.text = "This is your\nequipment panel. You can see empty slots for booster which can be obtained from the SHOP. Now go to INVENTORY";
				animatedTextBalon.StartAnimate();
				
				// ParentAbove returns to the parent saved in WaitAwhile(201). This must happen
				// before backToThisParent is overwritten with ParentBelow's parent a few lines
				// down.
				upperThisGo[0] = GameObject.Find("ParentAbove");
				upperThisGo[0].transform.parent = backToThisParent.transform;
				upperThisGo[0].transform.localPosition = new Vector3(upperThisGo[0].transform.localPosition.x,	upperThisGo[0].transform.localPosition.y,-1);
				
				
				
				// Re-enables the collider that WaitAwhile(200) and WaitAwhile(201) switched off.
				upperThisGo[1] = GameObject.Find("bt_mission");		
				upperThisGo[1].GetComponent<BoxCollider>().enabled = true;
				
				NGUITools.MarkParentAsChanged(upperThisGo[0]);
				
				upperThisGo[1] = GameObject.Find("ParentBelow");
				backToThisParent = upperThisGo[1].transform.parent.gameObject;
				upperThisGo[1].transform.parent = transform;
				upperThisGo[1].transform.localPosition = new Vector3(upperThisGo[1].transform.localPosition.x,	upperThisGo[1].transform.localPosition.y,-1);
				NGUITools.MarkParentAsChanged(upperThisGo[1]);
				
				
				
				// upperThisGo[0] ends as bt_inventory and upperThisGo[2] as bt_shop. LateUpdate
				// and HandAnimDone use upperThisGo[0], and WaitAwhile(203) re-enables both.
				upperThisGo[0] = GameObject.Find("bt_inventory");
				upperThisGo[0].GetComponent<BoxCollider>().enabled = false;
				
				
				upperThisGo[2] = GameObject.Find("bt_shop");
				upperThisGo[2].GetComponent<BoxCollider>().enabled = false;
				
				

				break;
			}
				
			// Deferred to WaitAwhile(203), which also waits for the inventory cards to exist.
			case 203:
			{
				StartCoroutine(WaitAwhile(203));
				break;
			}
				
				
				
			// Card combiner prompt. The professor is mirrored with x scale -1, and the bubble is
			// mirrored with a negative x scale.
			case 204:
			{
				animProf.PlayAnimasi("1");		
				animProf.transform.localPosition = new Vector3(130,-192,-1);
				animProf.transform.localScale = new Vector3(-1,1,1);
				
				balonDialog.transform.localPosition = new Vector3(-105f,-170f,-1);
				balonDialog.transform.localScale = new Vector3(-350,220,1);
				balonDialog.transform.localEulerAngles = new Vector3(0,0,180);
				txBalon.transform.localPosition = new Vector3(-105f,-170f,-1);
				txBalon.text = string.Empty;
				txBalon.lineWidth = 280;
				animatedTextBalon.text = "Tap this button\nto go to the\nCARD COMBINER";
				animatedTextBalon.StartAnimate();
				
				
				
				
				// Repeats the backdrop positions the reset above already set.
				spBackCover.transform.localPosition = new Vector3(0,0,0);
				spBackCoverRoom.transform.localPosition = new Vector3(5000,0,0);
				
				
				
				// bt_cardCombine's parent goes into secondBackToThisParent, leaving
				// backToThisParent holding the card parent saved in WaitAwhile(203). Step 205
				// needs both.
				upperThisGo[2] = GameObject.Find("bt_cardCombine");
				secondBackToThisParent = upperThisGo[2].transform.parent.gameObject;
				upperThisGo[2].transform.parent = transform;
				upperThisGo[2].transform.localPosition = new Vector3(upperThisGo[2].transform.localPosition.x,	upperThisGo[2].transform.localPosition.y,-1);
				upperThisGo[2].GetComponent<BoxCollider>().enabled = false;
				NGUITools.MarkParentAsChanged(upperThisGo[2]);
				break;
			}
				
			
			// Undoes earlier lifts. upperThisGo[0] and [1] hold card_0 and card_1 from
			// WaitAwhile(203) and return to backToThisParent, which by then is card_1's parent.
			// upperThisGo[2] holds bt_cardCombine from step 204 and returns to
			// secondBackToThisParent. Entering 205 without 203 and 204 before it leaves other
			// objects in these slots.
			case 205:
			{
				
				sp_BlackTransparant.enabled = true;
				sp_BlackTransparant.transform.localPosition = new Vector3(0,0,-3);
				
				// ArrangePanelForTutorial is called only when a cardCombiner instance exists.
				if (cardCombiner.instance != null) {
					cardCombiner.instance.ArrangePanelForTutorial();
				}
				
				upperThisGo[0].transform.parent = backToThisParent.transform;
				upperThisGo[0].transform.localPosition = new Vector3(upperThisGo[0].transform.localPosition.x,	upperThisGo[0].transform.localPosition.y,-1);
				
				upperThisGo[1].transform.parent = backToThisParent.transform;
				upperThisGo[1].transform.localPosition = new Vector3(upperThisGo[1].transform.localPosition.x,	upperThisGo[1].transform.localPosition.y,-1);
				
				upperThisGo[2].transform.parent = secondBackToThisParent.transform;
				upperThisGo[2].transform.localPosition = new Vector3(upperThisGo[2].transform.localPosition.x,	upperThisGo[2].transform.localPosition.y,-1);
				
				NGUITools.MarkParentAsChanged(upperThisGo[0]);
				NGUITools.MarkParentAsChanged(upperThisGo[1]);
				NGUITools.MarkParentAsChanged(upperThisGo[2]);
				
				// Brings the pulse container back under this transform at the origin, out of
				// parentInstantiateBack where step 203 put it.
				parentLoopScale.transform.parent = transform;
				parentLoopScale.transform.localPosition = new Vector3(0,0,0);
				
				animProf.PlayAnimasi("2");		
				animProf.transform.localPosition = new Vector3(188,193,-1);
				animProf.transform.localScale = new Vector3(1,1,1);
				
				balonDialog.transform.localPosition = new Vector3(-105,230,-1);
				balonDialog.transform.localScale = new Vector3(-300,225,1);
				balonDialog.transform.localEulerAngles = new Vector3(0,0,180);
				txBalon.transform.localPosition = new Vector3(-105,230,-2);
				txBalon.text = string.Empty;
				txBalon.lineWidth = 280;
				animatedTextBalon.text = "At the bottom\nare your\nMONKEY CARDS";
				animatedTextBalon.StartAnimate();
				
				
				
				
				
				// Swaps backdrops: spBackCover is parked and spBackCoverRoom is brought in, so the
				// five covers frame the open area.
				spBackCover.transform.localPosition = new Vector3(5000,0,0);
				spBackCoverRoom.transform.localPosition = new Vector3(0,0,0);
				
				// Taking each cover's scale as its size, the top cover's lower edge is at 470 -
				// 512 = -42 and the bottom cover's upper edge is at -930 + 512 = -418. The left
				// cover's right edge is at -615 + 320 = -295 and the right cover's left edge is at
				// 799 - 500 = 299, which leaves that rectangle open.
				atasCover.transform.localPosition = new Vector3(2f,470f,0);
				atasCover.transform.localScale = new Vector3(595,1024,1);
				
				bawahCover.transform.localPosition = new Vector3(2f,-930f,0);
				bawahCover.transform.localScale = new Vector3(595,1024,1);
				
				kananCover.transform.localPosition = new Vector3(799f,0,0);
				kananCover.transform.localScale = new Vector3(1000,1100,0);
				
				kiriCover.transform.localPosition = new Vector3(-615f,0,0);
				kiriCover.transform.localScale = new Vector3(640,1100,1);
				
				middleCover.transform.localPosition = new Vector3(0f,0,0);
				
				
				// Destroys the inventory scene's parentDestroy object, when one exists, and then
				// unloads assets nothing references any more.
				if (inventoryScene.instance != null) {
					Destroy(inventoryScene.instance.parentDestroy);
					Resources.UnloadUnusedAssets();
				}
				
				txBrown[0].transform.localPosition = new Vector3(0,-465,-1);
				txBrown[0].transform.localScale = new Vector3(32,32,1);
				txBrown[0].text = "[FFFFFF] Tap to Continue";
				txBrown[0].alpha = 1;
				break;
			}
			
			// Same framing as step 205, with the open band moved up. The top cover's lower edge is
			// at 925 - 512 = 413 and the bottom cover's upper edge at -552 + 512 = -40, between
			// the same left and right edges.
			case 206:
			{
				
				
				sp_BlackTransparant.transform.localPosition = new Vector3(0,0,-3);
				sp_BlackTransparant.enabled = true;

				animProf.PlayAnimasi("2");		
				animProf.transform.localPosition = new Vector3(188,-305,-1);
				animProf.transform.localScale = new Vector3(1,1,1);
				
				balonDialog.transform.localPosition = new Vector3(-122,-262,-1);
				balonDialog.transform.localScale = new Vector3(-380,360,1);
				balonDialog.transform.localEulerAngles = new Vector3(0,0,180);
				txBalon.transform.localPosition = new Vector3(-126,-267,-2);
				txBalon.text = string.Empty;
				txBalon.lineWidth = 280;
				animatedTextBalon.text = "The top\nsection is the CARD COMBINER. You can see the price, card info and success rates of using the COMBINER. Try dragging your cards onto the combiner slots!";
				animatedTextBalon.StartAnimate();
				
				
				
				
				spBackCover.transform.localPosition = new Vector3(5000,0,0);
				spBackCoverRoom.transform.localPosition = new Vector3(0,0,0);
				

				atasCover.transform.localPosition = new Vector3(2f,925f,0);
				atasCover.transform.localScale = new Vector3(595,1024,1);
				
				bawahCover.transform.localPosition = new Vector3(2f,-552f,0);
				bawahCover.transform.localScale = new Vector3(595,1024,1);
				
				kananCover.transform.localPosition = new Vector3(799f,0,0);
				kananCover.transform.localScale = new Vector3(1000,1100,0);
				
				kiriCover.transform.localPosition = new Vector3(-615f,0,0);
				kiriCover.transform.localScale = new Vector3(640,1100,1);
				
				middleCover.transform.localPosition = new Vector3(0f,0,0);

				
				txBrown[0].transform.localPosition = new Vector3(0,-465,-1);
				txBrown[0].transform.localScale = new Vector3(32,32,1);
				txBrown[0].text = "[FFFFFF] Tap to Continue";
				txBrown[0].alpha = 1;
				break;
			}						
						
			
			// Disables the tutorial UICamera and deactivates spBackCover, so NGUI no longer raises
			// events through that camera. The hand ping-pongs at x -185 between y -290 and 180
			// while the bubble from step 206 asks for a card drag.
			case 207:
			{
				cameraTutorial.enabled = false;
				spBackCover.SetActive(false);
				tweenPosHand.enabled = true;
				tweenPosHand.style = UITweener.Style.PingPong;
				tweenPosHand.from = new Vector3(-185,-290,-10);
				tweenPosHand.to = new Vector3(-185,180,-10);
				tweenPosHand.duration = 0.5f;
				tweenPosHand.Play(true);
				break;
			}
			
			// Deferred to WaitAwhile(208).
			case 208:
			{
				StartCoroutine(WaitAwhile(208));
				break;
			}
						
						
			// Combine button step. The covers use the same band as step 206, and the hand slides
			// onto bt_Combine.
			case 209:
			{
				
				
				animProf.PlayAnimasi("1");		
				animProf.transform.localPosition = new Vector3(120,-230,-1);
				animProf.transform.localScale = new Vector3(-1,1,1);
				
				balonDialog.transform.localPosition = new Vector3(-150,-223,-1);
				balonDialog.transform.localScale = new Vector3(-355,345,1);
				balonDialog.transform.localEulerAngles = new Vector3(0,0,180);
				txBalon.transform.localPosition = new Vector3(-150f,-230f,-1);
				txBalon.text = string.Empty;
				txBalon.lineWidth = 280;
				animatedTextBalon.text = "Now let’s combine those cards! For this tutorial, I have waivered the cost of this combination!\nPress the COMBINE button to create your new card!";
				animatedTextBalon.StartAnimate();
				
				
				// PanelMain and sp_risk, lifted in WaitAwhile(208), go back first, and sp_risk
				// returns to its savePosChild position. Only after that is backToThisParent reused
				// for bt_Combine's parent, so swapping these blocks would send sp_risk to the
				// wrong parent.
				upperThisGo[1] = GameObject.Find("PanelMain");
				upperThisGo[1].transform.parent = secondBackToThisParent.transform;
				upperThisGo[1].transform.localPosition = new Vector3(0,0,-1);
				
				upperThisGo[0] = GameObject.Find("sp_risk");
				upperThisGo[0].transform.parent = backToThisParent.transform;
				upperThisGo[0].transform.localPosition = savePosChild;
				
				
				
				
				spBackCover.transform.localPosition = new Vector3(5000,0,0);
				spBackCoverRoom.transform.localPosition = new Vector3(0,0,0);
				
				atasCover.transform.localPosition = new Vector3(2,925,0);
				atasCover.transform.localScale = new Vector3(595,1024,1);
				
				bawahCover.transform.localPosition = new Vector3(2,-552,0);
				bawahCover.transform.localScale = new Vector3(595,1024,1);
				
				kananCover.transform.localPosition = new Vector3(799,0,0);
				kananCover.transform.localScale = new Vector3(1000,1100,0);
				
				kiriCover.transform.localPosition = new Vector3(-615,0,0);
				kiriCover.transform.localScale = new Vector3(640,1100,1);
				
				middleCover.transform.localPosition = new Vector3(0,0,0);
				
				
				upperThisGo[0] = GameObject.Find("bt_Combine");
				backToThisParent = upperThisGo[0].transform.parent.gameObject;
				
				upperThisGo[0].transform.parent = transform;
				// bt_Combine sits at a fixed (-100, -450). The hand below slides along y -510 from
				// x 300 to -100, ending 60 units under it.
				upperThisGo[0].transform.localPosition = new Vector3(-100,-450,-1);
				upperThisGo[0].GetComponent<BoxCollider>().enabled = false;
				
				tweenPosHand.enabled = true;
				tweenPosHand.style = UITweener.Style.Once;
				tweenPosHand.from = new Vector3(300,-510,-10);
				tweenPosHand.to = new Vector3(-100,-510,-10);
				tweenPosHand.duration = 0.5f;
				tweenPosHand.onFinished = HandAnimDone;
				tweenPosHand.Play(true);
				NGUITools.MarkParentAsChanged(upperThisGo[0]);
				break;
			}
				
			
			// Parks both backdrops at x 5000, so this step shows neither backdrop and adds nothing
			// to the reset.
			case 210:
			{
				spBackCover.transform.localPosition = new Vector3(5000,0,0);
				spBackCoverRoom.transform.localPosition = new Vector3(5000,0,0);
				break;
			}
				
			
			// bt_Combine, still in upperThisGo[0] since step 209, returns to the parent saved
			// there. The result text and the covers follow, and WaitAwhile(211) lifts bt_ok after
			// the frame ends.
			case 211:
			{
				upperThisGo[0].transform.parent = backToThisParent.transform;
				upperThisGo[0].transform.localPosition = new Vector3(upperThisGo[0].transform.localPosition.x,	upperThisGo[0].transform.localPosition.y,-1);
				NGUITools.MarkParentAsChanged(upperThisGo[0]);
				
				animProf.PlayAnimasi("0");		
				animProf.transform.localPosition = new Vector3(188,-285,-1);
				animProf.transform.localScale = new Vector3(-1,1,1);
				
				balonDialog.transform.localPosition = new Vector3(-105,-230,-1);
				balonDialog.transform.localScale = new Vector3(-355,345,1);
				balonDialog.transform.localEulerAngles = new Vector3(0,0,180);
				txBalon.transform.localPosition = new Vector3(-105f,-230f,-2);
				txBalon.text = string.Empty;
				txBalon.lineWidth = 300;
				animatedTextBalon.text = "Nice!\nYou got the\n2 STAR MONKEY CARD. You can earn cards from QUICKGAMES or purchase from the shop to combine for the stronger MONKEY CARDS";
				animatedTextBalon.StartAnimate();
				
				spBackCover.transform.localPosition = new Vector3(5000,0,0);
				spBackCoverRoom.transform.localPosition = new Vector3(0,0,0);
				
				atasCover.transform.localPosition = new Vector3(2,925,0);
				atasCover.transform.localScale = new Vector3(595,1024,1);
				
				bawahCover.transform.localPosition = new Vector3(2,-552,0);
				bawahCover.transform.localScale = new Vector3(595,1024,1);
				
				kananCover.transform.localPosition = new Vector3(799,0,0);
				kananCover.transform.localScale = new Vector3(1000,1100,0);
				
				kiriCover.transform.localPosition = new Vector3(-615,0,0);
				kiriCover.transform.localScale = new Vector3(640,1100,1);
				
				middleCover.transform.localPosition = new Vector3(0,0,0);
				
				// ChangeMonkeyCard is called only when a profileScene instance exists.
				if (profileScene.instance != null) {
					profileScene.instance.ChangeMonkeyCard();
				}
				
				StartCoroutine(WaitAwhile(211));
				break;
			}
				
			// Returns bt_ok, lifted in WaitAwhile(211), to its saved parent at x 5180, keeping its
			// y, so it ends far off to the side rather than at its old spot.
			case 212:
			{
				upperThisGo[0].transform.parent = backToThisParent.transform;
				upperThisGo[0].transform.localPosition = new Vector3(5180,upperThisGo[0].transform.localPosition.y,-1);
				NGUITools.MarkParentAsChanged(upperThisGo[0]);
				
				spBackCover.transform.localPosition = new Vector3(5000,0,0);
				spBackCoverRoom.transform.localPosition = new Vector3(5000,0,0);
				break;
			}
				
			
			// Stores 300 and loads the mainMenu scene. Case 300 runs only when
			// ArrangeTutorialScene is next called with that stored value, as Start does in a newly
			// started tutorialScene.
			case 213:
			{
				state = 300;
				GlobalDefine.Instance.CURRENT_TUTORIAL = state;
				Application.LoadLevel("mainMenu");
				break;
			}
				
			
			case 214:
			{
				StartCoroutine(WaitAwhile(214));
				break;
			}
				
			case 215:
			{
				StartCoroutine(WaitAwhile(215));
				break;
			}
				
			
			case 216:
			{
				StartCoroutine(WaitAwhile(216));
				break;
			}
			
			
			case 217:
			{	
				animProf.PlayAnimasi("2");		
				animProf.transform.localPosition = new Vector3(210,73,-1);
				animProf.transform.localScale = new Vector3(-1 * animProf.transform.localScale.x,animProf.transform.localScale.y,animProf.transform.localScale.z);
				
				balonDialog.transform.localPosition = new Vector3(-120,23,-1);
				balonDialog.transform.localScale = new Vector3(325,260,1);
				balonDialog.transform.localEulerAngles = new Vector3(0,0,0);
				txBalon.transform.localPosition = new Vector3(balonDialog.transform.localPosition.x,balonDialog.transform.localPosition.y,balonDialog.transform.localPosition.z-1);
				txBalon.text = string.Empty;
				txBalon.lineWidth = 280;
				animatedTextBalon.text = "Press the\nQUICK START button again to begin this exciting mode";
				animatedTextBalon.StartAnimate();
				
				upperThisGo[0] = GameObject.Find("btnQuickStart");
				backToThisParent = upperThisGo[0].transform.parent.gameObject;
				upperThisGo[0].layer = 8;
				upperThisGo[0].transform.parent = transform;
				upperThisGo[0].transform.localPosition = new Vector3(upperThisGo[0].transform.localPosition.x,	upperThisGo[0].transform.localPosition.y,-1);
				upperThisGo[0].transform.localScale = new Vector3(1,1,1);
				upperThisGo[0].GetComponent<BoxCollider>().enabled = false;
				NGUITools.MarkParentAsChanged(upperThisGo[0]);
				
				tweenPosHand.enabled = true;
				tweenPosHand.style = UITweener.Style.Once;
				tweenPosHand.from = new Vector3(-175,277,-10);
				tweenPosHand.to = new Vector3(upperThisGo[0].transform.localPosition.x,-335,-3);
				tweenPosHand.duration = 0.5f;
				tweenPosHand.onFinished = HandAnimDone;
				tweenPosHand.Play(true);
				break;
			}
				
			
			// Final step. Sends one server request, marks the first login as done, destroys
			// parentDestroy and unloads unused assets.
			case 300:
			{
				// Builds an SFSObject holding one UTF string under a fixed key and sends it as a
				// SmartFox extension request over SmartFoxManager's connection. Nothing here waits
				// for a reply before the teardown.
				Sfs2X.Entities.Data.SFSObject sfsObject = new Sfs2X.Entities.Data.SFSObject();
				sfsObject.PutUtfString("1", "575");
				SmartFoxManager.instance.smartFox.Send(new Sfs2X.Requests.ExtensionRequest("1",sfsObject));
				
				GlobalDefine.Instance.FIRST_LOGIN = false;
				Destroy(parentDestroy);
				Resources.UnloadUnusedAssets();
				break;
			}
		}
	}
	
	/// <summary>
	/// Listener on parentLoopScale set in step 0. It acts only while the step is 0, so the same
	/// listener left on the tween in later pulse steps does nothing.
	/// </summary>
	public void FinishScale (UITweener tween) {
		switch (state) {
			
			case 0:
			{
				txBalon.transform.localPosition = new Vector3(148,-124,balonDialog.transform.localPosition.z-1);
				// txBalon was under parentLoopScale for the pop-in. Moving it to this transform at
				// (148, -124) takes it out of the scale group before the greeting starts.
				txBalon.transform.parent = transform;
				animatedTextBalon.text = "Greetings, I am Professor Numbers.\nWelcome to my experiment!\nToday I will be your guide";
				animatedTextBalon.StartAnimate();
				break;
			}
		}
	}
	
	/// <summary>
	/// Listener on tweenPosHand for when the hand reaches its target. For the current step it
	/// enables the target's BoxCollider and adds two TweenScale components: one shrinks the target
	/// to 0.9 of its size over 0.2 s, the other starts 0.2 s later, grows it back and then calls
	/// TapAnim. A step with no case gets no bounce.
	/// </summary>
	public void HandAnimDone (UITweener tween) {
		switch (state) {
			
			
			case 2:
			{
				// The target is upperThisGo[0] in step 2, where it holds bt_play.
				upperThisGo[0].GetComponent<BoxCollider>().enabled =true;
				TweenScale tweenScalex = upperThisGo[0].AddComponent<TweenScale>();
				tweenScalex.style = UITweener.Style.Once;
				tweenScalex.from = Vector3.one;
				tweenScalex.to = new Vector3(0.9f,0.9f,0.9f);
				tweenScalex.duration = 0.2f;
				tweenScalex.Play(true);
					
				TweenScale tweenScaley = upperThisGo[0].AddComponent<TweenScale>();
				tweenScaley.style = UITweener.Style.Once;
				tweenScaley.from = new Vector3(0.9f,0.9f,0.9f);
				tweenScaley.to = Vector3.one;
				tweenScaley.duration = 0.2f;
				tweenScaley.delay = 0.2f;
				tweenScaley.onFinished += TapAnim;
				tweenScaley.Play(true);
				// Moves to step 3 and stores it, but does not call ArrangeTutorialScene, so the
				// step 3 layout appears on the next call.
				state++;
				GlobalDefine.Instance.CURRENT_TUTORIAL = state;
				break;				
			}
				
				
			// Bounces bt_mode_0 relative to its current scale instead of from one. For example,
			// (1.2, 1.2, 1) shrinks to (1.08, 1.08, 0.9) and returns to (1.2, 1.2, 1). The z
			// always goes to 0.9 rather than 0.9 of the old z.
			case 6:
			{
				upperThisGo[0].GetComponent<BoxCollider>().enabled = true;
				TweenScale tweenScalex = upperThisGo[0].AddComponent<TweenScale>();
				tweenScalex.style = UITweener.Style.Once;
				tweenScalex.from = upperThisGo[0].transform.localScale;
				tweenScalex.to = new Vector3(0.9f * upperThisGo[0].transform.localScale.x,0.9f * upperThisGo[0].transform.localScale.y,0.9f);
				tweenScalex.duration = 0.2f;
				tweenScalex.Play(true);
					
				TweenScale tweenScaley = upperThisGo[0].AddComponent<TweenScale>();
				tweenScaley.style = UITweener.Style.Once;
				tweenScaley.from = new Vector3(0.9f * upperThisGo[0].transform.localScale.x,0.9f * upperThisGo[0].transform.localScale.y,0.9f);
				tweenScaley.to = upperThisGo[0].transform.localScale;
				tweenScaley.duration = 0.2f;
				tweenScaley.delay = 0.2f;
				tweenScaley.onFinished += TapAnim;
				tweenScaley.Play(true);
				break;				
			}
				
			
			// upperThisGo[3] holds bt_play here, lifted in step 7.
			case 7:
			{
				upperThisGo[3].GetComponent<BoxCollider>().enabled =true;
				TweenScale tweenScalex = upperThisGo[3].AddComponent<TweenScale>();
				tweenScalex.style = UITweener.Style.Once;
				tweenScalex.from = Vector3.one;
				tweenScalex.to = new Vector3(0.9f,0.9f,0.9f);
				tweenScalex.duration = 0.2f;
				tweenScalex.Play(true);
					
				TweenScale tweenScaley = upperThisGo[3].AddComponent<TweenScale>();
				tweenScaley.style = UITweener.Style.Once;
				tweenScaley.from = new Vector3(0.9f,0.9f,0.9f);
				tweenScaley.to = Vector3.one;
				tweenScaley.duration = 0.2f;
				tweenScaley.delay = 0.2f;
				tweenScaley.onFinished += TapAnim;
				tweenScaley.Play(true);
				break;				
			}
				
				
			// upperThisGo[0] holds btnQuickStart from WaitAwhile(8).
			case 8:
			{
				upperThisGo[0].GetComponent<BoxCollider>().enabled =true;
				TweenScale tweenScalex = upperThisGo[0].AddComponent<TweenScale>();
				tweenScalex.style = UITweener.Style.Once;
				tweenScalex.from = Vector3.one;
				tweenScalex.to = new Vector3(0.9f,0.9f,0.9f);
				tweenScalex.duration = 0.2f;
				tweenScalex.Play(true);
					
				TweenScale tweenScaley = upperThisGo[0].AddComponent<TweenScale>();
				tweenScaley.style = UITweener.Style.Once;
				tweenScaley.from = new Vector3(0.9f,0.9f,0.9f);
				tweenScaley.to = Vector3.one;
				tweenScaley.duration = 0.2f;
				tweenScaley.delay = 0.2f;
				tweenScaley.onFinished += TapAnim;
				tweenScaley.Play(true);
				break;				
			}
				
				
			// upperThisGo[2] holds bt_profile from WaitAwhile(200).
			case 200:
			{
				upperThisGo[2].GetComponent<BoxCollider>().enabled =true;
				TweenScale tweenScalex = upperThisGo[2].AddComponent<TweenScale>();
				tweenScalex.style = UITweener.Style.Once;
				tweenScalex.from = Vector3.one;
				tweenScalex.to = new Vector3(0.9f,0.9f,0.9f);
				tweenScalex.duration = 0.2f;
				tweenScalex.Play(true);
					
				TweenScale tweenScaley = upperThisGo[2].AddComponent<TweenScale>();
				tweenScaley.style = UITweener.Style.Once;
				tweenScaley.from = new Vector3(0.9f,0.9f,0.9f);
				tweenScaley.to = Vector3.one;
				tweenScaley.duration = 0.2f;
				tweenScaley.delay = 0.2f;
				tweenScaley.onFinished += TapAnim;
				tweenScaley.Play(true);
				break;
			}
				
				
			// upperThisGo[0] holds bt_inventory from step 202.
			case 202:
			{
				upperThisGo[0].GetComponent<BoxCollider>().enabled =true;
				TweenScale tweenScalex = upperThisGo[0].AddComponent<TweenScale>();
				tweenScalex.style = UITweener.Style.Once;
				tweenScalex.from = Vector3.one;
				tweenScalex.to = new Vector3(0.9f,0.9f,0.9f);
				tweenScalex.duration = 0.2f;
				tweenScalex.Play(true);
					
				TweenScale tweenScaley = upperThisGo[0].AddComponent<TweenScale>();
				tweenScaley.style = UITweener.Style.Once;
				tweenScaley.from = new Vector3(0.9f,0.9f,0.9f);
				tweenScaley.to = Vector3.one;
				tweenScaley.duration = 0.2f;
				tweenScaley.delay = 0.2f;
				tweenScaley.onFinished += TapAnim;
				tweenScaley.Play(true);
				break;
			}
				
			// upperThisGo[2] holds bt_cardCombine from step 204.
			case 204:
			{
				upperThisGo[2].GetComponent<BoxCollider>().enabled =true;
				TweenScale tweenScalex = upperThisGo[2].AddComponent<TweenScale>();
				tweenScalex.style = UITweener.Style.Once;
				tweenScalex.from = Vector3.one;
				tweenScalex.to = new Vector3(0.9f,0.9f,0.9f);
				tweenScalex.duration = 0.2f;
				tweenScalex.Play(true);
					
				TweenScale tweenScaley = upperThisGo[2].AddComponent<TweenScale>();
				tweenScaley.style = UITweener.Style.Once;
				tweenScaley.from = new Vector3(0.9f,0.9f,0.9f);
				tweenScaley.to = Vector3.one;
				tweenScaley.duration = 0.2f;
				tweenScaley.delay = 0.2f;
				tweenScaley.onFinished += TapAnim;
				tweenScaley.Play(true);
				break;
			}
				
				
			// upperThisGo[0] holds bt_Combine from step 209.
			case 209:
			{
				upperThisGo[0].GetComponent<BoxCollider>().enabled =true;
				TweenScale tweenScalex = upperThisGo[0].AddComponent<TweenScale>();
				tweenScalex.style = UITweener.Style.Once;
				tweenScalex.from = Vector3.one;
				tweenScalex.to = new Vector3(0.9f,0.9f,0.9f);
				tweenScalex.duration = 0.2f;
				tweenScalex.Play(true);
					
				TweenScale tweenScaley = upperThisGo[0].AddComponent<TweenScale>();
				tweenScaley.style = UITweener.Style.Once;
				tweenScaley.from = new Vector3(0.9f,0.9f,0.9f);
				tweenScaley.to = Vector3.one;
				tweenScaley.duration = 0.2f;
				tweenScaley.delay = 0.2f;
				tweenScaley.onFinished += TapAnim;
				tweenScaley.Play(true);
				break;
			}
				
			// Like step 2, this bounces bt_play and moves to step 215 without rearranging.
			case 214:
			{
				upperThisGo[0].GetComponent<BoxCollider>().enabled =true;
				TweenScale tweenScalex = upperThisGo[0].AddComponent<TweenScale>();
				tweenScalex.style = UITweener.Style.Once;
				tweenScalex.from = Vector3.one;
				tweenScalex.to = new Vector3(0.9f,0.9f,0.9f);
				tweenScalex.duration = 0.2f;
				tweenScalex.Play(true);
					
				TweenScale tweenScaley = upperThisGo[0].AddComponent<TweenScale>();
				tweenScaley.style = UITweener.Style.Once;
				tweenScaley.from = new Vector3(0.9f,0.9f,0.9f);
				tweenScaley.to = Vector3.one;
				tweenScaley.duration = 0.2f;
				tweenScaley.delay = 0.2f;
				tweenScaley.onFinished += TapAnim;
				tweenScaley.Play(true);
				state++;
				GlobalDefine.Instance.CURRENT_TUTORIAL = state;
				break;
			}
				
			// upperThisGo[3] holds bt_play from WaitAwhile(215).
			case 215:
			{
				upperThisGo[3].GetComponent<BoxCollider>().enabled =true;
				TweenScale tweenScalex = upperThisGo[3].AddComponent<TweenScale>();
				tweenScalex.style = UITweener.Style.Once;
				tweenScalex.from = Vector3.one;
				tweenScalex.to = new Vector3(0.9f,0.9f,0.9f);
				tweenScalex.duration = 0.2f;
				tweenScalex.Play(true);
					
				TweenScale tweenScaley = upperThisGo[3].AddComponent<TweenScale>();
				tweenScaley.style = UITweener.Style.Once;
				tweenScaley.from = new Vector3(0.9f,0.9f,0.9f);
				tweenScaley.to = Vector3.one;
				tweenScaley.duration = 0.2f;
				tweenScaley.delay = 0.2f;
				tweenScaley.onFinished += TapAnim;
				tweenScaley.Play(true);
				break;
			}
				
				
			// ImgCoop bounces between absolute scales. 318 × 0.1 = 31.8 and 167 × 0.1 = 16.7, so
			// it shrinks from (318, 167) to (286.2, 150.3) and back.
			case 216:
			{
				upperThisGo[0].GetComponent<BoxCollider>().enabled =true;
				TweenScale tweenScalex = upperThisGo[0].AddComponent<TweenScale>();
				tweenScalex.style = UITweener.Style.Once;
				tweenScalex.from = new Vector3(318,167,1);
				tweenScalex.to = new Vector3(318 - (318 * 0.1f),167 - (167 * 0.1f),1);
				tweenScalex.duration = 0.2f;
				tweenScalex.Play(true);
					
				TweenScale tweenScaley = upperThisGo[0].AddComponent<TweenScale>();
				tweenScaley.style = UITweener.Style.Once;
				tweenScaley.from = new Vector3(318 - (318 * 0.1f),167 - (167 * 0.1f),1);
				tweenScaley.to = new Vector3(318,167,1);
				tweenScaley.duration = 0.2f;
				tweenScaley.delay = 0.2f;
				tweenScaley.onFinished += TapAnim;
				tweenScaley.Play(true);
				break;
			}
				
			
			// upperThisGo[0] holds btnQuickStart from step 217.
			case 217:
			{
				upperThisGo[0].GetComponent<BoxCollider>().enabled =true;
				TweenScale tweenScalex = upperThisGo[0].AddComponent<TweenScale>();
				tweenScalex.style = UITweener.Style.Once;
				tweenScalex.from = Vector3.one;
				tweenScalex.to = new Vector3(0.9f,0.9f,0.9f);
				tweenScalex.duration = 0.2f;
				tweenScalex.Play(true);
					
				TweenScale tweenScaley = upperThisGo[0].AddComponent<TweenScale>();
				tweenScaley.style = UITweener.Style.Once;
				tweenScaley.from = new Vector3(0.9f,0.9f,0.9f);
				tweenScaley.to = Vector3.one;
				tweenScaley.duration = 0.2f;
				tweenScaley.delay = 0.2f;
				tweenScaley.onFinished += TapAnim;
				tweenScaley.Play(true);
				break;
			}			
		}
	}
	
	/// <summary>
	/// Runs when the grow-back tween finishes. It unhooks itself, then destroys every TweenScale on
	/// every non-null upperThisGo entry, not only the two HandAnimDone added, so bounces do not
	/// pile up on objects that are pointed at again.
	/// </summary>
	public void TapAnim (UITweener tween) {
		tween.onFinished -= TapAnim;
		int count = upperThisGo.Length;
		for (int i = 0; i < count; i++) {
			// Unity's == also treats destroyed objects as null, so entries whose objects were
			// destroyed are skipped.
			if (upperThisGo[i] == null) continue;
			TweenScale[] temp = upperThisGo[i].GetComponents<TweenScale>();
			if (temp != null) {
				foreach (TweenScale A in temp) {
					Destroy(A);
				}
			}
		}
	}
	
	
	/// <summary>
	/// Deferred layouts for steps whose setup starts this coroutine. Every case first yields until
	/// the end of the frame, then looks objects up with GameObject.Find, which returns only active
	/// objects. The argument is the step that launched the coroutine, not the current state, so the
	/// layout still runs if the step changes while it waits.
	/// </summary>
	IEnumerator WaitAwhile (int loadStage) {
		switch (loadStage) {
		
			case 3:
			{
				yield return new WaitForEndOfFrame();
				
				sp_BlackTransparant.enabled = true;
				sp_BlackTransparant.transform.localPosition = new Vector3(0,0,-2);
				
				balonDialog.transform.localPosition = new Vector3(-120,-200,-1);
				balonDialog.transform.localScale = new Vector3(325,260,1);
				balonDialog.transform.localEulerAngles = new Vector3(0,0,0);
				txBalon.transform.localPosition = new Vector3(balonDialog.transform.localPosition.x,balonDialog.transform.localPosition.y,balonDialog.transform.localPosition.z-1);
				txBalon.text = string.Empty;
				txBalon.lineWidth = 235;
				animatedTextBalon.text = "There are 3 game modes. In INFINITE mode, your aim is to reach the highest number";
				animatedTextBalon.StartAnimate();
				
				// backToThisParent now holds bt_mode_2's parent. Step 4 overwrites it with
				// bt_mode_1's parent before using it.
				upperThisGo[0] = GameObject.Find("bt_mode_2");
				backToThisParent = upperThisGo[0].transform.parent.gameObject;
				upperThisGo[0].transform.parent = transform;
				upperThisGo[0].transform.localPosition = new Vector3(upperThisGo[0].transform.localPosition.x,	upperThisGo[0].transform.localPosition.y,-1);
				upperThisGo[0].GetComponent<BoxCollider>().enabled = false;
				
				upperThisGo[1] = GameObject.Find("sp_prof");
				upperThisGo[1].transform.parent = transform;
				upperThisGo[1].transform.localPosition = new Vector3(upperThisGo[1].transform.localPosition.x,	upperThisGo[1].transform.localPosition.y,-1);
				
				NGUITools.MarkParentAsChanged(upperThisGo[0]);
				NGUITools.MarkParentAsChanged(upperThisGo[1]);
				
				// Turns txBrown[0] into a tap prompt. The [FFFFFF] prefix is NGUI's inline color
				// tag, so the text shows white.
				txBrown[0].transform.localPosition = new Vector3(0,-465,-1);
				txBrown[0].transform.localScale = new Vector3(32,32,1);
				txBrown[0].text = "[FFFFFF] Tap to Continue";
				txBrown[0].alpha = 1;
				
				break;
			}
				
			
			// QUICK START step. The button is moved to layer 8, its scale is reset to one, it is
			// lifted, and the hand is aimed at its x once it is under this transform.
			case 8:
			{
				yield return new WaitForEndOfFrame();
				
				animProf.PlayAnimasi("2");		
				animProf.transform.localPosition = new Vector3(210,73,-1);

				balonDialog.transform.localPosition = new Vector3(-120,23,-1);
				balonDialog.transform.localScale = new Vector3(330,175,1);
				balonDialog.transform.localEulerAngles = new Vector3(0,0,0);
				txBalon.transform.localPosition = new Vector3(balonDialog.transform.localPosition.x,balonDialog.transform.localPosition.y,balonDialog.transform.localPosition.z-1);
				txBalon.text = string.Empty;
				txBalon.lineWidth = 280;
				animatedTextBalon.text = "For this tutorial,\ntap QUICK START";
				animatedTextBalon.StartAnimate();
				
				upperThisGo[0] = GameObject.Find("btnQuickStart");
				backToThisParent = upperThisGo[0].transform.parent.gameObject;
				// The layer is changed before the reparent. Step 217 repeats the same sequence for
				// the same button.
				upperThisGo[0].layer = 8;
				upperThisGo[0].transform.parent = transform;
				upperThisGo[0].transform.localPosition = new Vector3(upperThisGo[0].transform.localPosition.x,	upperThisGo[0].transform.localPosition.y,-1);
				upperThisGo[0].transform.localScale = new Vector3(1,1,1);
				upperThisGo[0].GetComponent<BoxCollider>().enabled = false;
				NGUITools.MarkParentAsChanged(upperThisGo[0]);
				
				tweenPosHand.enabled = true;
				tweenPosHand.style = UITweener.Style.Once;
				tweenPosHand.from = new Vector3(-175,277,-10);
				tweenPosHand.to = new Vector3(upperThisGo[0].transform.localPosition.x,-335,-3);
				tweenPosHand.duration = 0.5f;
				tweenPosHand.onFinished = HandAnimDone;
				tweenPosHand.Play(true);
				break;
			}
				
			
			// Monkey card intro. The professor and bubble are mirrored on the right,
			// parentProfileBelow is lifted, and bt_mission and bt_profile are disabled. LateUpdate
			// sends the hand once PROFILE PAGE is shown.
			case 200:
			{
				yield return new WaitForEndOfFrame();
				
				animProf.PlayAnimasi("1");		
				animProf.transform.localPosition = new Vector3(96,-13,-1);
				animProf.transform.localScale = new Vector3(-1,1,1);
				
				balonDialog.transform.localPosition = new Vector3(-166,133,-1);
				balonDialog.transform.localScale = new Vector3(-325,265,1);
				balonDialog.transform.localEulerAngles = new Vector3(0,0,180);
				txBalon.transform.localPosition = new Vector3(-166,133,-1);
				txBalon.text = string.Empty;
				txBalon.lineWidth = 280;
				animatedTextBalon.text = "Now I will show\nyou how to view\nyour MONKEY CARDS.\nFirst, go to the\nPROFILE PAGE";
				animatedTextBalon.StartAnimate();
				
				// UpdateMonkeyCardFromTutorial is called only when a mainMenu instance exists.
				if (mainMenu.instance != null) {
					mainMenu.instance.UpdateMonkeyCardFromTutorial();
				}
				
				
				upperThisGo[0] = GameObject.Find("parentProfileBelow");
				backToThisParent = upperThisGo[0].transform.parent.gameObject;
				upperThisGo[0].transform.parent = transform;
				upperThisGo[0].transform.localPosition = new Vector3(upperThisGo[0].transform.localPosition.x,	upperThisGo[0].transform.localPosition.y,-1);
						
				upperThisGo[1] = GameObject.Find("bt_mission");
				upperThisGo[1].GetComponent<BoxCollider>().enabled = false;
				
				upperThisGo[2] = GameObject.Find("bt_profile");
				upperThisGo[2].GetComponent<BoxCollider>().enabled = false;
				
				NGUITools.MarkParentAsChanged(upperThisGo[0]);
				
				if (missionButtonLoopScale.instance != null) {
					missionButtonLoopScale.instance.StopLoopScale();		
				}					
				break;
			}
				
			
			// Profile details step, with the tap collider at z -2 and the tap prompt moved up to y
			// 390.
			case 201:
			{
				yield return new WaitForEndOfFrame();
				
				sp_BlackTransparant.enabled = true;
				sp_BlackTransparant.transform.localPosition = new Vector3(0,0,-2);
				
				animProf.PlayAnimasi("2");		
				animProf.transform.localPosition = new Vector3(-173,-375,-5);
				animProf.transform.localScale = new Vector3(-1,1,1);
				
				balonDialog.transform.localPosition = new Vector3(132,-337,-5);
				balonDialog.transform.localScale = new Vector3(375,340,1);
				balonDialog.transform.localEulerAngles = new Vector3(0,0,180);
				txBalon.transform.localPosition = new Vector3(137f,-338f,-10);
				txBalon.text = string.Empty;
				txBalon.lineWidth = 280;
				animatedTextBalon.text = "This is your profile details. You can see your MONKEY CARD, your division and play records. Remember to check your MISSIONS later to earn achievements!";
				animatedTextBalon.StartAnimate();
				
				if (profileScene.instance != null) {
					profileScene.instance.ChangeMonkeyCardFromTutorial();
				}
				
				// backToThisParent switches to ParentAbove's parent, which step 202 uses to put
				// ParentAbove back.
				upperThisGo[0] = GameObject.Find("ParentAbove");
				backToThisParent = upperThisGo[0].transform.parent.gameObject;
				upperThisGo[0].transform.parent = transform;
				upperThisGo[0].transform.localPosition = new Vector3(upperThisGo[0].transform.localPosition.x,	upperThisGo[0].transform.localPosition.y,-1);
				
																
				upperThisGo[1] = GameObject.Find("bt_mission");
				upperThisGo[1].GetComponent<BoxCollider>().enabled = false;
								
				NGUITools.MarkParentAsChanged(upperThisGo[0]);
				
				txBrown[0].transform.localPosition = new Vector3(0,390,-1);
				txBrown[0].transform.localScale = new Vector3(32,32,1);
				txBrown[0].text = "[FFFFFF] Tap to Continue";
				txBrown[0].alpha = 1;
				
				
				if (missionButtonLoopScale.instance != null) {
					missionButtonLoopScale.instance.StopLoopScale();		
				}	
				break;
			}
				
			
			// Combining intro. It returns ParentBelow, unlocks bt_inventory and bt_shop, waits for
			// the inventory and its first two cards, then gathers the cards under parentLoopScale
			// so they pulse.
			case 203:
			{
				yield return new WaitForEndOfFrame();
				
				sp_BlackTransparant.enabled = true;
				sp_BlackTransparant.transform.localPosition = new Vector3(0,0,-3);
				
				
				animProf.PlayAnimasi("2");	
				animProf.transform.localPosition = new Vector3(188,-325,-1);
				animProf.transform.localScale = new Vector3(1,1,1);
				
				
				balonDialog.transform.localPosition = new Vector3(-105,-325,-1);
				balonDialog.transform.localScale = new Vector3(-350,315,1);
				balonDialog.transform.localEulerAngles = new Vector3(0,0,180);
				txBalon.transform.localPosition = new Vector3(-105f,-325f,-1);
				txBalon.text = string.Empty;
				txBalon.lineWidth = 280;
				animatedTextBalon.text = "Remember the two monkey cards I gave you? You can combine these two basic cards to unlock a more powerful card!";
				animatedTextBalon.StartAnimate();
				
				// upperThisGo[1] holds ParentBelow from step 202 and returns with z 0 rather than
				// -1.
				upperThisGo[1].transform.parent = backToThisParent.transform;
				upperThisGo[1].transform.localPosition = new Vector3(upperThisGo[1].transform.localPosition.x, upperThisGo[1].transform.localPosition.y,0);
				NGUITools.MarkParentAsChanged(upperThisGo[1]);
				
				// upperThisGo[0] and [2] are still bt_inventory and bt_shop, disabled in step 202.
				upperThisGo[0].GetComponent<BoxCollider>().enabled = true;
				upperThisGo[2].GetComponent<BoxCollider>().enabled = true;
							
				spBackCover.transform.localPosition = new Vector3(0,0,0);
				spBackCoverRoom.transform.localPosition = new Vector3(5000,0,0);
				
				// The pulse container moves under parentInstantiateBack before the cards are
				// gathered into it.
				parentLoopScale.transform.parent = parentInstantiateBack.transform;
				// Checks once a second until inventoryScene reports AlreadyAddForTutorial. With no
				// inventoryScene instance this wait is skipped entirely.
				if (inventoryScene.instance != null) {
					while (!inventoryScene.instance.AlreadyAddForTutorial) {
						yield return new WaitForSeconds(1.0f);
					}
				}
				
				yield return new WaitForEndOfFrame();
				
				// Checks once a second until GameObject.Find sees card_0, so the coroutine keeps
				// waiting for as long as the card is missing. card_1 below works the same way.
				upperThisGo[0] = GameObject.Find("card_0");
				while (upperThisGo[0] == null) {
					yield return new WaitForSeconds(1);
					upperThisGo[0] = GameObject.Find("card_0");
				}
				
				// Overwritten with card_1's parent right after, so step 205 returns both cards to
				// card_1's parent.
				backToThisParent = upperThisGo[0].transform.parent.gameObject;
				upperThisGo[0].transform.parent = parentLoopScale.transform;
				upperThisGo[0].transform.localPosition = new Vector3(upperThisGo[0].transform.localPosition.x, -12,-1);
				
				upperThisGo[1] = GameObject.Find("card_1");
				while (upperThisGo[1] == null) {
					yield return new WaitForSeconds(1);
					upperThisGo[1] = GameObject.Find("card_1");
				}
				
				backToThisParent = upperThisGo[1].transform.parent.gameObject;
				upperThisGo[1].transform.parent = parentLoopScale.transform;
				upperThisGo[1].transform.localPosition = new Vector3(upperThisGo[1].transform.localPosition.x, -12,-1);
				
				
				// The tween is enabled with ping-pong settings, 1 to 1.05 every 0.3 s, once both
				// cards are inside.
				parentLoopScale.enabled = true;
				parentLoopScale.style = UITweener.Style.PingPong;
				parentLoopScale.from = Vector3.one;
				parentLoopScale.to = new Vector3(1.05f,1.05f,1);
				parentLoopScale.duration = 0.3f;
				
				NGUITools.MarkParentAsChanged(upperThisGo[0]);
				NGUITools.MarkParentAsChanged(upperThisGo[1]);
				
				txBrown[0].transform.localPosition = new Vector3(0,290,-1);
				txBrown[0].transform.localScale = new Vector3(32,32,1);
				txBrown[0].text = "[FFFFFF] Tap to Continue";
				txBrown[0].alpha = 1;
				break;
			}
				
			
			// Risk indicator step. sp_risk pulses on its own inside parentLoopScale, and PanelMain
			// is lifted over the overlay.
			case 208:
			{
				yield return new WaitForEndOfFrame();
				
				sp_BlackTransparant.enabled = true;
				sp_BlackTransparant.transform.localPosition = new Vector3(0,0,-3);
				
				animProf.PlayAnimasi("0");		
				animProf.transform.localPosition = new Vector3(-188,-305,-1);
				animProf.transform.localScale = new Vector3(1,1,1);
				
				balonDialog.transform.localPosition = new Vector3(120,-262,-1);
				balonDialog.transform.localScale = new Vector3(350,352,1);
				balonDialog.transform.localEulerAngles = new Vector3(0,0,180);
				txBalon.transform.localPosition = new Vector3(124,-251,-2);
				txBalon.text = string.Empty;
				txBalon.lineWidth = 310;
				animatedTextBalon.text = "Notice the\nred RISK indicator around your CARD? It means that if the COMBINING process was unsuccessful then this card will disappear. So be careful when picking the cards";
				animatedTextBalon.StartAnimate();
				
				
				
				upperThisGo[0] = GameObject.Find("sp_risk");
				backToThisParent = upperThisGo[0].transform.parent.gameObject;
				// sp_risk's old local position is kept so step 209 can restore it after the pulse.
				savePosChild = upperThisGo[0].transform.localPosition;
				
				// The container goes to (-180, 240) and sp_risk is placed at its centre at z -4,
				// so the pulse scales around sp_risk.
				parentLoopScale.transform.localPosition = new Vector3(-180,240,0);
				upperThisGo[0].transform.parent = parentLoopScale.transform;
				upperThisGo[0].transform.localPosition = new Vector3(0,0,-4);
				
				upperThisGo[1] = GameObject.Find("PanelMain");
				// Replaces bt_cardCombine's parent, which step 205 has already used.
				secondBackToThisParent = upperThisGo[1].transform.parent.gameObject;
				upperThisGo[1].transform.parent = transform;
				upperThisGo[1].transform.localPosition = new Vector3(0,0,0);
				
				
				
				parentLoopScale.enabled = true;
				parentLoopScale.style = UITweener.Style.PingPong;
				parentLoopScale.from = Vector3.one;
				parentLoopScale.to = new Vector3(1.05f,1.05f,1);
				parentLoopScale.duration = 0.3f;
				
				
				
				
				
				spBackCover.transform.localPosition = new Vector3(5000,0,0);
				spBackCoverRoom.transform.localPosition = new Vector3(0,0,0);
				
				atasCover.transform.localPosition = new Vector3(2f,925f,0);
				atasCover.transform.localScale = new Vector3(595,1024,1);
				
				bawahCover.transform.localPosition = new Vector3(2f,-552f,0);
				bawahCover.transform.localScale = new Vector3(595,1024,1);
				
				kananCover.transform.localPosition = new Vector3(799f,0,0);
				kananCover.transform.localScale = new Vector3(1000,1100,0);
				
				kiriCover.transform.localPosition = new Vector3(-615f,0,0);
				kiriCover.transform.localScale = new Vector3(640,1100,1);
				
				middleCover.transform.localPosition = new Vector3(0f,0,0);
				
				break;
			}
				
			
			// bt_ok is lifted with its y forced to -10. Step 212 sends it back using the parent
			// saved here.
			case 211:
			{
				yield return new WaitForEndOfFrame();
				
				upperThisGo[0] = GameObject.Find("bt_ok");
				backToThisParent = upperThisGo[0].transform.parent.gameObject;
				upperThisGo[0].transform.parent = transform;
				upperThisGo[0].transform.localPosition = new Vector3(upperThisGo[0].transform.localPosition.x,	-10,-1);
				NGUITools.MarkParentAsChanged(upperThisGo[0]);
				break;
			}
				
			
			// Final lesson prompt. bt_play is lifted and locked, and LateUpdate sends the hand
			// once the text contains press PLAY.
			case 214:
			{
				yield return new WaitForEndOfFrame();
				
				animProf.PlayAnimasi("1");		
				animProf.transform.localPosition = new Vector3(-100,-95,-1);
				
				balonDialog.transform.localPosition = new Vector3(132,75,-1);
				balonDialog.transform.localScale = new Vector3(360,275,1);
				balonDialog.transform.localEulerAngles = new Vector3(0,0,180);
				txBalon.transform.localPosition = new Vector3(140,balonDialog.transform.localPosition.y,balonDialog.transform.localPosition.z-1);
				txBalon.text = string.Empty;
				txBalon.lineWidth = 280;
				animatedTextBalon.text = "For my final\nlesson, I will show you something very interesting\n\nFirst, press PLAY";
				animatedTextBalon.StartAnimate();
				
				upperThisGo[0] = GameObject.Find("bt_play");
				upperThisGo[0].transform.parent = transform;
				upperThisGo[0].transform.localPosition = new Vector3(upperThisGo[0].transform.localPosition.x,	upperThisGo[0].transform.localPosition.y,-1);
				upperThisGo[0].GetComponent<BoxCollider>().enabled = false;
				
				NGUITools.MarkParentAsChanged(upperThisGo[0]);
				break;
			}
				
			
			// Repeats step 7's lifts of bt_mode_0, sp_prof, sp_glow and bt_play. HandAnimDone
			// unlocks bt_play through upperThisGo[3].
			case 215:
			{
				yield return new WaitForEndOfFrame();
				
				balonDialog.transform.localPosition = new Vector3(-120,-200,-1);
				balonDialog.transform.localScale = new Vector3(325,260,1);
				balonDialog.transform.localEulerAngles = new Vector3(0,0,0);
				txBalon.transform.localPosition = new Vector3(balonDialog.transform.localPosition.x,balonDialog.transform.localPosition.y,balonDialog.transform.localPosition.z-1);
				txBalon.text = string.Empty;
				txBalon.lineWidth = 280;
				animatedTextBalon.text = "Tap the button PLAY.";
				animatedTextBalon.StartAnimate();
				
				upperThisGo[0] = GameObject.Find("bt_mode_0");
				backToThisParent = upperThisGo[0].transform.parent.gameObject;
				upperThisGo[0].transform.parent = transform;
				upperThisGo[0].transform.localPosition = new Vector3(upperThisGo[0].transform.localPosition.x,	upperThisGo[0].transform.localPosition.y,-1);
				upperThisGo[0].GetComponent<BoxCollider>().enabled = false;
				
				upperThisGo[1] = GameObject.Find("sp_prof");
				upperThisGo[1].transform.parent = transform;
				upperThisGo[1].transform.localPosition = new Vector3(upperThisGo[1].transform.localPosition.x,	upperThisGo[1].transform.localPosition.y,-1);
				
				upperThisGo[2] = GameObject.Find("sp_glow");
				upperThisGo[2].transform.parent = transform;
				upperThisGo[2].transform.localPosition = new Vector3(upperThisGo[2].transform.localPosition.x,	upperThisGo[2].transform.localPosition.y,-2);
				
				upperThisGo[3] = GameObject.Find("bt_play");
				upperThisGo[3].transform.parent = transform;
				upperThisGo[3].transform.localPosition = new Vector3(upperThisGo[3].transform.localPosition.x,	upperThisGo[3].transform.localPosition.y,-1);
				upperThisGo[3].GetComponent<BoxCollider>().enabled = false;
				
				NGUITools.MarkParentAsChanged(upperThisGo[0]);
				NGUITools.MarkParentAsChanged(upperThisGo[1]);
				NGUITools.MarkParentAsChanged(upperThisGo[2]);
				NGUITools.MarkParentAsChanged(upperThisGo[3]);
				
				tweenPosHand.enabled = true;
				tweenPosHand.style = UITweener.Style.Once;
				tweenPosHand.from = new Vector3(-175,277,-10);
				tweenPosHand.to = new Vector3(upperThisGo[3].transform.localPosition.x,145,-2);
				tweenPosHand.duration = 0.5f;
				tweenPosHand.onFinished = HandAnimDone;
				tweenPosHand.Play(true);
				
				break;
			}
				
			
			// TEAM PLAY prompt. The backdrops swap, the covers move, ImgCoop is locked and the
			// hand points at (0, -100).
			case 216:
			{
				yield return new WaitForEndOfFrame();
				
				spBackCover.transform.localPosition = new Vector3(5000,0,0);
				spBackCoverRoom.transform.localPosition = new Vector3(0,0,0);
				
				balonDialog.transform.localPosition = new Vector3(95,-290,-1);
				balonDialog.transform.localScale = new Vector3(325,260,1);
				balonDialog.transform.localEulerAngles = new Vector3(0,0,180);
				txBalon.transform.localPosition = new Vector3(105f,balonDialog.transform.localPosition.y,balonDialog.transform.localPosition.z-1);
				txBalon.text = string.Empty;
				txBalon.lineWidth = 280;
				animatedTextBalon.text = "Since you’ve\nalready tried\nSolo Play, let’s now\ntry TEAM PLAY";
				animatedTextBalon.StartAnimate();
				
				
				animProf.PlayAnimasi("2");		
				animProf.transform.localPosition = new Vector3(-170,-310,-1);
				// Multiplies the current x scale by -1, so the professor's facing flips relative
				// to whatever the previous step left.
				animProf.transform.localScale = new Vector3(-1 * animProf.transform.localScale.x,	animProf.transform.localScale.y, animProf.transform.localScale.z);
				
				
				// Taking scales as sizes, the top cover's lower edge is at 525 - 150 = 375, the
				// bottom cover's upper edge at -640 + 512 = -128, and the left and right inner
				// edges at -275 and 275. The middle cover moves to y 580 instead of the origin.
				atasCover.transform.localPosition = new Vector3(0,525,0);
				atasCover.transform.localScale = new Vector3(550,300,1);
				
				bawahCover.transform.localPosition = new Vector3(0,-640,0);
				bawahCover.transform.localScale = new Vector3(550,1024,1);
				
				kananCover.transform.localPosition = new Vector3(595,0,0);
				kananCover.transform.localScale = new Vector3(640,1100,1);
				
				kiriCover.transform.localPosition = new Vector3(-595,0,0);
				kiriCover.transform.localScale = new Vector3(640,1100,1);
				
				middleCover.transform.localPosition = new Vector3(0,580,0);
				
				
				
				// HandAnimDone re-enables this collider and plays ImgCoop's bounce at absolute
				// scales.
				upperThisGo[0] = GameObject.Find("ImgCoop");
				upperThisGo[0].GetComponent<BoxCollider>().enabled = false;
								
				tweenPosHand.enabled = true;
				tweenPosHand.style = UITweener.Style.Once;
				tweenPosHand.from = new Vector3(-175,277,-10);
				tweenPosHand.to = new Vector3(0,-100,-10);
				tweenPosHand.duration = 0.5f;
				tweenPosHand.onFinished = HandAnimDone;
				tweenPosHand.Play(true);
				break;
			}
		}
	}
	
	
	/// <summary>
	/// Tap on the overlay. While the bubble is still animating, the tap only completes it, so a
	/// second tap is needed to move on. Otherwise the step is raised, stored and laid out.
	/// </summary>
	private void nextTutorial (GameObject go) {
		if (animatedTextBalon.isAnimated) {
			animatedTextBalon.ForceFinish();
		}else {
			
			// ArrangeTutorialScene disables the collider too. Steps that advance on a tap enable
			// it again.
			sp_BlackTransparant.enabled = false;
			state++;
			GlobalDefine.Instance.CURRENT_TUTORIAL = state;
			ArrangeTutorialScene();
		}
	}
	
	/// <summary>
	/// OK button. Unlike nextTutorial, it completes any animating text and still advances in the
	/// same click.
	/// </summary>
	private void ClickOkTutorial (GameObject go) {
		if (animatedTextBalon.isAnimated) {
			animatedTextBalon.ForceFinish();
		}
		state++;
		GlobalDefine.Instance.CURRENT_TUTORIAL = state;
		// Both buttons are locked so a second press cannot raise the step twice.
		bgScene[5].GetComponent<BoxCollider>().enabled = false;
		bgScene[6].GetComponent<BoxCollider>().enabled = false;
		ArrangeTutorialScene();
	}
	
	/// <summary>
	/// Skips the tutorial. It marks FIRST_LOGIN false, starts the main menu photo update when a
	/// mainMenu exists, and destroys parentDestroy. CURRENT_TUTORIAL keeps its value.
	/// </summary>
	private void ClickNoTutorial (GameObject go) {
		GlobalDefine.Instance.FIRST_LOGIN = false;
		if (mainMenu.instance != null) {
			mainMenu.instance.StartUpdateAllPhoto();
		}
		Destroy(parentDestroy);
		Resources.UnloadUnusedAssets();
	}
	
	/// <summary>
	/// Handler for the backdrop and the five covers. It only completes the bubble text and never
	/// changes the step.
	/// </summary>
	private void ClickToCompleteWord (GameObject go) {
		if (animatedTextBalon.isAnimated) {
			animatedTextBalon.ForceFinish();
		}
	}
	
	/// <summary>
	/// Checks every frame for a phrase in txBalon's text. Each phrase comes from the text given to
	/// animatedTextBalon in the same step. ActiveLoop makes each trigger fire only once until the
	/// next ArrangeTutorialScene resets it.
	/// </summary>
	void LateUpdate () {
		switch (state) {
			
			
			case 1:
			{
				// Reveals and starts the reward pulse hidden in step 1.
				if (txBalon.text.Contains("I might just reward you these") && !ActiveLoop) {
					ActiveLoop = true;
					parentLoopScale.gameObject.SetActive(true);
					parentLoopScale.Play(true);
				}
				break;
			}
				
			
			case 200:
			{
				// Slides the hand left along y -495 from x 225 to -25. HandAnimDone then unlocks
				// bt_profile.
				if (txBalon.text.Contains("PROFILE PAGE") && !ActiveLoop) {
					ActiveLoop = true;
					tweenPosHand.enabled = true;
					tweenPosHand.style = UITweener.Style.Once;
					tweenPosHand.from = new Vector3(225,-495,-3);
					tweenPosHand.to = new Vector3(-25,-495,-3);
					tweenPosHand.duration = 0.5f;
					tweenPosHand.onFinished = HandAnimDone;
					tweenPosHand.Play(true);
				}
				break;
			}
				
			
			case 202:
			{
				// Sends the hand to bt_inventory, using its x at the moment the phrase appears.
				if (txBalon.text.Contains("INVENTORY") && !ActiveLoop) {
					ActiveLoop = true;
					tweenPosHand.enabled = true;
					tweenPosHand.style = UITweener.Style.Once;
					tweenPosHand.from = new Vector3(-175,277,-10);
					tweenPosHand.to = new Vector3(upperThisGo[0].transform.localPosition.x,-350,-10);
					tweenPosHand.duration = 0.5f;
					tweenPosHand.onFinished = HandAnimDone;
					tweenPosHand.Play(true);
				}
				break;
			}
				
			
			case 204:
			{
				// Slides the hand from x 310 to bt_cardCombine's x along y -495.
				if (txBalon.text.Contains("CARD COMBINER") && !ActiveLoop) {
					ActiveLoop = true;
					tweenPosHand.enabled = true;
					tweenPosHand.style = UITweener.Style.Once;
					tweenPosHand.from = new Vector3(310,-495,-10);
					tweenPosHand.to = new Vector3(upperThisGo[2].transform.localPosition.x,-495,-10);
					tweenPosHand.duration = 0.5f;
					tweenPosHand.onFinished = HandAnimDone;
					tweenPosHand.Play(true);
				}
				break;
			}
				
			case 214:
			{
				// Same hand path as step 2. HandAnimDone then unlocks bt_play and moves to step
				// 215.
				if (txBalon.text.Contains("press PLAY") && !ActiveLoop) {
					ActiveLoop = true;
					tweenPosHand.enabled = true;
					tweenPosHand.style = UITweener.Style.Once;
					tweenPosHand.from = new Vector3(-175,277,-10);
					tweenPosHand.to = new Vector3(205,-444,-2);
					tweenPosHand.duration = 0.5f;
					tweenPosHand.onFinished = HandAnimDone;
					tweenPosHand.Play(true);
				}
				break;
			}
		}
	}
	
	/// <summary>
	/// Stops the hand tween and parks the hand at (5000, 5000), outside the tutorial layout.
	/// </summary>
	public void MoveAnimHandAway () {
		tweenPosHand.enabled = false;
		tweenPosHand.transform.localPosition = new Vector3(5000,5000,0);
	}
	
	/// <summary>
	/// Clears the static reference so null checks elsewhere see that the overlay is gone.
	/// </summary>
	void OnDestroy () {
		instance = null;
	}
}
