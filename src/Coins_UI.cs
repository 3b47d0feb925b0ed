using UnityEngine;

/// <summary>
/// The coin counter that newcam creates; BallChar writes the count into Coins_Text's Text.
/// </summary>
public class Coins_UI : MonoBehaviour {
	
	public GameObject Coins_Text;
}
