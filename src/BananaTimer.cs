using UnityEngine;

/// <summary>
/// The banana refill countdown. When it runs out the banana info is asked again ("56"); the answer
/// sets the bananas and their timer and, while there are fewer than five, starts the next countdown.
/// </summary>
public class BananaTimer : MonoBehaviour {

	public static BananaTimer instance;

	void Awake()
	{
		instance = this;
	}

	public void StartCountDown(float seconds)
	{
		CancelInvoke("CountDownFinished");
		Invoke("CountDownFinished", seconds);
	}

	void CountDownFinished()
	{
		SmartFoxManager.instance.CheckBananaInfo();
	}
}
