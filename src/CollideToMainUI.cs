/*
 * When the player enters this trigger, calls OutControls on the MenuKeyControl of KeyContrl.
 */
using UnityEngine;

public class CollideToMainUI : MonoBehaviour {

public GameObject KeyContrl;

    void OnTriggerEnter2D(Collider2D col) 
    {
        if(col.tag == "Player")
        {
			KeyContrl.GetComponent<MenuKeyControl>().OutControls();
		}
    }
}
