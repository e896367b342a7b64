/*
 * Runs a quit dialog for single-player games. Yes tells the running classic or infinite manager to
 * quit, plays the opening music and loads the playMenu scene. No destroys the dialog root.
 */
using UnityEngine;

public class SingleGameExitConfirm : MonoBehaviour
{
	public GameObject btnYes;
	public GameObject btnNo;
	public GameObject root ;

	void Start ()
	{
		UIEventListener.Get(btnYes).onClick += OnYesDown ;
		UIEventListener.Get(btnNo).onClick += OnNoDown ;
	}
	
	void OnYesDown(GameObject go)
	{
		if (GameClassicManager.instance != null)
		{
			GameClassicManager.instance.notifServerQuitGame();
		}
		else if (GameInfiniteManager.instance != null)
		{
			GameInfiniteManager.instance.notifServerQuitGame();
		}
		SoundManager.instance.PlayBgm("BGMOpening");
		Application.LoadLevel("playMenu");
	}
	
	void OnNoDown(GameObject go)
	{
		Destroy(root);
	}
}
