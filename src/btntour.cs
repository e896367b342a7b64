/*
 * Clicking loads the viewTournament scene additively, then destroys both assigned objects.
 */
using UnityEngine;

public class btntour : MonoBehaviour {
	public GameObject close1;
	public GameObject close2;
	void OnClick(){
	 Application.LoadLevelAdditive("viewTournament");
		Destroy (close1);
		Destroy (close2);
	}
}
