// Stand-in for NGUI's UICamera (Tasharen NGUI 2.x): only lastHit, the object under the last touch, which
// the console sets before it sends OnDrop.
using UnityEngine;

public class UICamera : MonoBehaviour
{
	public static RaycastHit lastHit;
}
