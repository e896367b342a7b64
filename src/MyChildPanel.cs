using UnityEngine;

/// <summary>
/// Marks a leaderboard row; isYou tells whether the row is the player's own.
/// </summary>
public class MyChildPanel : MonoBehaviour {

	public bool isYou;
}
