/*
 * Closes the reward popup: clicking btClose destroys parentDestroy, then unloads assets that are
 * no longer referenced.
 */
using UnityEngine;

public class inviteFriendReward : MonoBehaviour {

    public GameObject btClose;
    public GameObject parentDestroy;

    // Use this for initialization
    void Start () {
        UIEventListener.Get(btClose).onClick += unloadThisPopUp;
    }

    private void unloadThisPopUp(GameObject go){
        Destroy(parentDestroy);
        Resources.UnloadUnusedAssets();
    }
}
