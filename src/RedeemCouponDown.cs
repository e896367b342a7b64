/*
 * Handles the coupon button click: an eight-character code is sent to SmartFoxManager with the
 * collider disabled against repeat clicks, other nonempty text opens the warning scene additively,
 * and EnableBox turns the collider back on.
 */
using UnityEngine;
using System.Collections;

public class RedeemCouponDown : MonoBehaviour {
	public static RedeemCouponDown instance;
	
	
	public UIInput txtCoupon;
	public BoxCollider thisBox;

	
	void Awake () {
		instance = this;
	}
	
	void OnDestroy () {
		instance = null;
	}
	
	void OnClick () {
		if (!string.IsNullOrEmpty(txtCoupon.text)) {
			if (txtCoupon.text.Length == 8) {
				thisBox.enabled = false;
				SmartFoxManager.instance.RequestRedeemCoupon(txtCoupon.text);
			} else {
				LocalData1ToSky.instance.infoWarning = "unable to reddem.\nPlease check your\ncoupon code again.";
				Application.LoadLevelAdditive("WarningOkScene");
			}
		}
	}
	
	/// <summary>
	/// Coroutine that waits for the end of the current frame before re-enabling the collider.
	/// </summary>
	public IEnumerator EnableBox () {
		yield return new WaitForEndOfFrame();
		thisBox.enabled = true;
	}
}
