/*
 * Forwards a tap on this card to the battle manager along with its slot index.
 */
using UnityEngine;

public class CardBattleDown : MonoBehaviour {

	public int slot;

	void OnClick () 
	{ 
		GameBattleManager.instance.OnMonkeyCardDown( slot ); 
	}
}
