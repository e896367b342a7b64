/*
 * Loads the TitleScreen scene as soon as this object starts.
 */
using UnityEngine;


public class OpenTitleScreen : MonoBehaviour {

	void Start () {	
		Application.LoadLevel("TitleScreen");
	}
	
}
