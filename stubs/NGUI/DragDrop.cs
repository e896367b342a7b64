// Stand-in for NGUI's drag-and-drop example scripts (Tasharen NGUI 2.x Examples): DragDropRoot, the object
// dragged items are moved under, and DragDropContainer, the mark of a drop target.
using UnityEngine;

public class DragDropRoot : MonoBehaviour
{
	public static Transform root;

	void Awake() { root = transform; }
}

public class DragDropContainer : MonoBehaviour
{
}
