/*
 * A spring that launches a body tagged Player upward on contact, playing its animation and a
 * sound.
 */
using UnityEngine;

public class SpringUp : MonoBehaviour
{

    private Animator anim;
    public AudioClip Sound_Jump;
    public float JumpForce;

    // Use this for initialization
    void Start()
    {

        anim = GetComponent<Animator>();

    }
  
    void OnCollisionEnter2D(Collision2D col)
    {
        if (col.gameObject.tag == "Player")
        {
            // Clearing the velocity first makes the launch independent of how fast the player
            // landed.
            col.rigidbody.velocity = new Vector2(0, 0);
            col.rigidbody.AddForce(Vector2.up * JumpForce);
            anim.SetTrigger("Trigger");
            AudioSource.PlayClipAtPoint(Sound_Jump, transform.position);
        }
    }

}
