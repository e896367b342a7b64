/*
 * A sentinel sitting just past one end of the invite list. When it scrolls into view, it asks
 * inviteBattlePlayer to recycle rows.
 */
using UnityEngine;
using System.Collections;

public class inviteBattlePlayer_focus : MonoBehaviour {
	
	inviteBattlePlayer 		mainScript;
	public bool 			isBottom;
	private float 			savePos;
	public string status 	= string.Empty;

	void Start () {
		mainScript = GameObject.Find("ScalingInvitePlayer").GetComponent<inviteBattlePlayer>();
	}

	/// <summary>
	/// The top sentinel reacts when its world y falls to 0.5 or below, and the bottom one when it
	/// rises to -0.5 or above. An empty status triggers an immediate call and then "wait". If the
	/// sentinel is still past the line, a further call follows after 0.5 s. The add methods that
	/// call runs rewrite the status, re-arming or parking the sentinel.
	/// </summary>
	void Update () {

		if (!isBottom) {

			if(transform.position.y <= 0.5f && status == "wait") {
				status = "callCorotine";
				StartCoroutine(CallMainScriptTop());
			}

			else if(transform.position.y <= 0.5f && status == string.Empty) {
				mainScript.addAboveandRemoveBottom();
				status = "wait";
			}

		}
		else if (isBottom) {

			if(transform.position.y >= -0.5f && status == "wait") {
				status = "callCorotine";
				StartCoroutine(CallMainScript());
			}

			else if(transform.position.y >= -0.5f && status == string.Empty) {
				mainScript.addBottomandRemoveAbove();
				status = "wait";
			}

		}

	}

	IEnumerator CallMainScript () {
		yield return new WaitForSeconds(0.5f);
		if (status == "callCorotine") {
			mainScript.addBottomandRemoveAbove();
		}
	}

	IEnumerator CallMainScriptTop () {
		yield return new WaitForSeconds(0.5f);
		if (status == "callCorotine") {
			mainScript.addAboveandRemoveBottom();
		}
	}

}
