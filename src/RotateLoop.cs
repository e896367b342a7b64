/*
 * Spins its object about the Z axis by deegrePerSeconds every second.
 */
using UnityEngine;

public class RotateLoop : MonoBehaviour {

	public int deegrePerSeconds;

	void Update () {
		//set new rotation
		gameObject.transform.Rotate(new Vector3(0f,0f,deegrePerSeconds*Time.deltaTime));
	}
}
