/*
 * Starts an in-app purchase of the product named by productId.
 */
using UnityEngine;

public class BuyCrystalBtnDown : MonoBehaviour {

	public string productId;
	void OnClick()
	{
		IAPManager.instance.buyItem (productId);
	}
}
