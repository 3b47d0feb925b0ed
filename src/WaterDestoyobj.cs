/*
 * Destroys its own object when it collides with anything tagged Death.
 */
using UnityEngine;

public class WaterDestoyobj : MonoBehaviour {

    void OnCollisionEnter2D(Collision2D col)
    {
		 if(col.gameObject.tag == "Death")
        {
            Destroy(gameObject);
        }
    }
}
