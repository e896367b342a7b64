/*
 * Unity component holding a list of GameObject references.
 */
using UnityEngine;
using System.Collections.Generic;

public class ArrayCollections : MonoBehaviour {
    /// <summary>
    /// Public, so Unity serializes it and shows it in the Inspector; starts empty.
    /// </summary>
    public List<GameObject> collect = new List<GameObject>();
}
