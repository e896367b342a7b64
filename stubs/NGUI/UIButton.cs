// Stand-in for NGUI's UIButtonColor, UIButton and UIButtonScale (Tasharen NGUI 2.x): only their settings;
// the colour and scale feedback of a press is not shown here.
using UnityEngine;

public class UIButtonColor : MonoBehaviour
{
	GameObject mTarget;

	public GameObject tweenTarget { get { return mTarget != null ? mTarget : gameObject; } set { mTarget = value; } }
}

public class UIButton : UIButtonColor
{
}

public class UIButtonScale : MonoBehaviour
{
	public Vector3 pressed = new Vector3(1.05f, 1.05f, 1.05f);
}
