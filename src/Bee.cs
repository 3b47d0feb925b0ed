/*
 * Patrols horizontally at speed, reversing direction and mirroring its scale each time it enters a
 * trigger tagged WP. BallChar calls Death when the bee is stomped, which spawns DeathObj and
 * removes the bee.
 */
using UnityEngine;

public class Bee : MonoBehaviour {
	public Rigidbody2D rig;
	public float speed;
	
	public GameObject DeathObj;
	
	private float Dir = -1;
	
	void Update () {
		rig.velocity = new Vector2(Dir * speed, rig.velocity.y);
	}
	
	void OnTriggerEnter2D(Collider2D col) 
    {
        if(col.tag == "WP")
        {
			Dir = Dir * -1;
			
			Vector3 theScale = transform.localScale; //only local object
			theScale.x *= -1; 
			transform.localScale = theScale;
        }
	}
	
	public void Death()
	{
		Instantiate(DeathObj, transform.position, Quaternion.identity);
        Destroy (gameObject);
	}
}
