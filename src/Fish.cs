/*
 * Jumping fish: any collision with a non-player object pushes it up by force, it shows upside down
 * while falling, and clicking it swaps it for FishDead.
 */
using UnityEngine;

public class Fish : MonoBehaviour {
	public Rigidbody2D rig;
	public float force;
	
	bool mous;
	
	public Transform FishDead;
	
	// Update is called once per frame
	void Update () {
		if(rig.velocity.y < 0)
		{
			Vector3 theScale = transform.localScale; //only local object
			// Sets y to exactly -1 or 1 rather than negating it, so the flip follows the sign of
			// the vertical speed every frame.
			theScale.y = -1; 
			transform.localScale = theScale;
		}
		else
		{
			Vector3 theScale = transform.localScale; //only local object
			theScale.y = 1; 
			transform.localScale = theScale;
		}
		
		if(Input.GetKeyDown (KeyCode.Mouse0) && mous)
		{
			Instantiate(FishDead, transform.position, Quaternion.identity);
			Destroy (gameObject);
		}
	}

	
	void OnCollisionEnter2D(Collision2D col) 
	{
		if(col.gameObject.tag != "Player")
		{
			rig.AddForce(Vector2.up * force);
		}
    }	
	
	void OnMouseEnter()
	{
		mous = true;
	}

	void OnMouseExit()
	{
		mous = false;
	}
}
