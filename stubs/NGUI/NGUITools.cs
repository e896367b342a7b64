// Stand-in for NGUI's NGUITools (Tasharen NGUI 2.x): AddChild instantiates a prefab under a parent, on the
// parent's layer; MarkParentAsChanged has nothing to redraw here.
using UnityEngine;

public static class NGUITools
{
	public static GameObject AddChild(GameObject parent, GameObject prefab)
	{
		GameObject go = (GameObject)Object.Instantiate(prefab);
		if (parent != null)
		{
			Transform t = go.transform;
			t.parent = parent.transform;
			t.localPosition = Vector3.zero;
			t.localRotation = Quaternion.identity;
			t.localScale = Vector3.one;
			go.layer = parent.layer;
		}
		return go;
	}

	public static void MarkParentAsChanged(GameObject go)
	{
	}
}
