/*
 * Passes a click to GameBattleManager.OnHitBox with this object's number.
 */
using UnityEngine;

public class HitBoxDown : MonoBehaviour {
	
	public int number ;
	
	void OnClick()
	{
		GameBattleManager.instance.OnHitBox(number);
		
	}
	
}
