/*
 * Holds a list of textures as a public field for other scripts.
 */
using UnityEngine;
using System.Collections.Generic ;

public class Texture2DCollects : MonoBehaviour {
	
	public List<Texture2D> collect = new List<Texture2D>() ;
	
}
