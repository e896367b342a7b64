using UnityEngine;

public class MiniLoadSceneUI : MonoBehaviour {
	
	public GameObject monkey;
	
	// Use this for initialization
	void Start () {
		// Loops frames 0 to 3 at 6 frames per second.
		monkey.GetComponent<JalderaNguiSpriteAnimation>().AnimateSprite("0,1,2,3", true, 6);
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
}
