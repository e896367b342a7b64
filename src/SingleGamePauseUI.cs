/*
 * Runs a pause panel for single-player games. Start hooks the music and sound on/off buttons and
 * the resume and quit buttons to their handlers, and moves each glow marker onto the button that
 * matches SoundManager's mute setting. Resume calls Resume on whichever manager exists, classic or
 * infinite, then destroys the panel. Quit tells that manager to quit and returns to playMenu. The
 * static instance points at this panel from Awake until OnDestroy.
 */
using UnityEngine;

public class SingleGamePauseUI : MonoBehaviour
{
	public static SingleGamePauseUI instance ;
	
	
	/// <summary>
	/// Index 0 is the on button and index 1 the off button, as wired in Start.
	/// </summary>
	public GameObject[] btBGM = new GameObject[2];
	public GameObject[] btSFX = new GameObject[2];
	public GameObject goGlowBGM ;
	public GameObject goGlowSFX ;
	public GameObject btnResume;
	public GameObject btnQuit ;
	public GameObject root ;
	
	void Awake()
	{
		instance = this ;	
	}
	
	void Start ()
	{
		UIEventListener.Get(btBGM[0]).onClick += ChangeBGMOn ;
		UIEventListener.Get(btSFX[0]).onClick += ChangeSFXOn ;
		UIEventListener.Get(btBGM[1]).onClick += ChangeBGMOff;
		UIEventListener.Get(btSFX[1]).onClick += ChangeSFXOff;
		UIEventListener.Get(btnResume).onClick += onResumeDown ;
		UIEventListener.Get(btnQuit).onClick += onQuitDown ;	
		
		// Puts each glow on the button that matches the stored setting when the panel opens.
		if (SoundManager.instance.bgmMute)
		{
			goGlowBGM.transform.localPosition = btBGM[1].transform.localPosition ;	
		}
		else
		{
			goGlowBGM.transform.localPosition = btBGM[0].transform.localPosition ;
		}
		
		
		if (SoundManager.instance.sfxMute)
		{
			goGlowSFX.transform.localPosition = btSFX[1].transform.localPosition ;
		}
		else
		{
			goGlowSFX.transform.localPosition = btSFX[0].transform.localPosition ;
		}
	}
	
	void ChangeBGMOn(GameObject go)
	{
		goGlowBGM.transform.localPosition = go.transform.localPosition ;
		SoundManager.instance.bgmMute = false ;
	}
	
	void ChangeSFXOn(GameObject go)
	{
		goGlowSFX.transform.localPosition = go.transform.localPosition ;
		SoundManager.instance.sfxMute = false ;
	}
	
	void ChangeBGMOff(GameObject go)
	{
		goGlowBGM.transform.localPosition = go.transform.localPosition ;
		SoundManager.instance.bgmMute = true ;
	}
	
	void ChangeSFXOff(GameObject go)
	{
		goGlowSFX.transform.localPosition = go.transform.localPosition ;
		SoundManager.instance.sfxMute = true ;
	}
	
	void onResumeDown(GameObject go)
	{
		// If neither manager exists, nothing resumes and the panel stays open.
		if (GameClassicManager.instance != null)
		{
			GameClassicManager.instance.Resume();
			Destroy(root) ;
		}
		else if (GameInfiniteManager.instance != null)
		{
			GameInfiniteManager.instance.Resume();
			Destroy(root) ;
		}
	}
	
	void onQuitDown(GameObject go)
	{
		if (GameClassicManager.instance != null)
		{
			GameClassicManager.instance.notifServerQuitGame() ;
		}
		else if (GameInfiniteManager.instance != null)
		{
			GameInfiniteManager.instance.notifServerQuitGame();
		}
		SoundManager.instance.PlayBgm("BGMOpening");
		Application.LoadLevel("playMenu");
	}
	
	void OnDestroy()
	{
		// Clears the static reference so it does not point at a destroyed panel.
		instance = null;	
	}
	
}
