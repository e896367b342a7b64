// Stand-in for NGUI's UIGrid (Tasharen NGUI 2.x): Reposition lays the active children out one cell apart in
// name order, as a sorted grid does; the grids the game repositions are vertical lists.
using System.Collections.Generic;
using UnityEngine;

public class UIGrid : MonoBehaviour
{
	public float cellWidth = 200f;
	public float cellHeight = 200f;

	public void Reposition()
	{
		List<Transform> children = new List<Transform>();
		for (int i = 0; i < transform.childCount; i++)
		{
			Transform t = transform.GetChild(i);
			if (t.gameObject.activeSelf) children.Add(t);
		}
		children.Sort((a, b) => string.CompareOrdinal(a.name, b.name));
		for (int i = 0; i < children.Count; i++)
			children[i].localPosition = new Vector3(0f, -i * cellHeight, children[i].localPosition.z);
	}
}
