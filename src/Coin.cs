/*
 * Pickup that spawns an effect, tells the player's BallChar to count a coin, then removes itself.
 */
using UnityEngine;

public class Coin : MonoBehaviour {
	
	public GameObject Effect;
    void OnTriggerEnter2D(Collider2D col) 
    {
        if(col.gameObject.tag == "Player")
        {
			Instantiate(Effect, transform.position, Quaternion.identity);
			col.GetComponent<BallChar>().GetCoin();
			Destroy (gameObject);
		}
    }
}
