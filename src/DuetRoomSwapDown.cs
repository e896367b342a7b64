/*
 * Forwards a swap click for its seat; RequestSwap clears canClick and SwapUser sets it again.
 */
using UnityEngine;

public class DuetRoomSwapDown : MonoBehaviour {

	public int seat;
	public bool canClick = true;

	void OnClick()
	{
		if(canClick)
			DuetCreateRoomUI.instance.RequestSwap(seat);
	}

}
