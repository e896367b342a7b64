/*
 * Shows the confirmation text from GlobalDefine and, on Yes, forwards to whichever shop scene
 * instance exists before closing itself.
 */
using UnityEngine;

public class PopUpConfirmBuy : MonoBehaviour
{
    public UILabel txKet;
    public BoxCollider btYes, btNo;

    // Use this for initialization
    void Start()
    {
        UIEventListener.Get(btYes.gameObject).onClick += ConfirmYes;
        UIEventListener.Get(btNo.gameObject).onClick += ConfirmNo;

        txKet.text = GlobalDefine.Instance.POP_UP_CONFIRM_BUY_STRING;
    }

    void ConfirmNo(GameObject go)
    {
        Destroy(gameObject);
		Resources.UnloadUnusedAssets();
    }

    void ConfirmYes(GameObject go)
    {
        // Disabled first so repeated taps cannot confirm twice; shopScene takes priority over
        // shop2Scene, and ConfirmNo is reused to close.
        btYes.enabled = false;

        if(shopScene.instance != null)
        {
            shopScene.instance.ConfimYesPopUp();
        }
		else if(shop2Scene.instance != null)
		{
			shop2Scene.instance.ConfimYesPopUp();
		}

        ConfirmNo(btNo.gameObject);
    }
}
