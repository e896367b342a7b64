/*
 * Holds a public list of GameObjects, with no behaviour of its own.
 */
using UnityEngine;
using System.Collections.Generic;
public class CardCollections : MonoBehaviour {

	public List<GameObject> collections;
}
