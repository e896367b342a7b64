/*
 * Holds three lists of scene objects, block, letter and glow, as public fields for other scripts.
 */
using UnityEngine;
using System.Collections.Generic ;

public class JokerCollections : MonoBehaviour {
	
	public List<GameObject> block = new List<GameObject>() ;
	public List<GameObject> letter = new List<GameObject>() ;
	public List<GameObject> glow = new List<GameObject>() ;
	
}
