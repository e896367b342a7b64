/*
 * Loads the scene named in sceneName when clicked, ignoring null or empty names.
 */
using UnityEngine;

public class BtnClickLoadScene : MonoBehaviour {

	public string sceneName;

	void OnClick()
	{
		if(!string.IsNullOrEmpty(sceneName)){
			Application.LoadLevel(sceneName);
		}
	}
}
