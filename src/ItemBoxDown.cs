/*
 * Passes a click on this object to GameBattleManager.UseItemBox.
 */
using UnityEngine;

public class ItemBoxDown : MonoBehaviour {

	void OnClick()
	{
		GameBattleManager.instance.UseItemBox();
	}
	

}
