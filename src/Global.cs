/*
 * Static slots shared across scenes; KBOY sets Skin, and newcam reads Skin and Att when a level
 * starts.
 */
using UnityEngine;

public class Global : MonoBehaviour {
	
	public static GameObject Skin;
	public static Sprite Att;
	
}
