using UnityEngine;

public class GameInfiniteManager : MonoBehaviour {
	public static GameInfiniteManager instance = null;

	void Awake () {
		instance = this;
	}

	void OnDestroy(){
		instance = null;
	}

	public void notifServerNumberClicked(int number, int row, int col)
	{
	}

	public void wrongClick()
	{
	}

	public void Resume()
	{
	}

	public void notifServerQuitGame()
	{
	}
}
