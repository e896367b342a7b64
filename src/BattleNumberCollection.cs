using UnityEngine;

/// <summary>
/// The numbers on the battle board: which number sits in each of the 25 cells, and the next number
/// the player must tap.
/// </summary>
public class BattleNumberCollection : MonoBehaviour {

	public int waitNumber;

	int[] data = new int[25];

	/// <summary>
	/// Returns the board index holding n, or -1 if n is not shown.
	/// </summary>
	public int findPosition(int n)
	{
		for (int i = 0; i < 25; ++i)
		{
			if (n == data[i])
				return i;
		}
		return -1;
	}
}
