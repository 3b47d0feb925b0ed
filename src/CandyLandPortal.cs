/*
 * Sends the player to the scene index held in Scene: touching it starts the player's BlackOut
 * animation, plays a sound, then loads the scene after 0.3 s.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;

public class CandyLandPortal : MonoBehaviour {
	public int Scene;
	
	public AudioClip SoundPortal;
	
    void OnTriggerEnter2D(Collider2D col) 
    {
        if(col.tag == "Player")
        {
            col.GetComponent<BallChar>().BlackOut.SetTrigger("EndScene");
			AudioSource.PlayClipAtPoint(SoundPortal, transform.position);
			
			StartCoroutine( Portal() );
		}
    }
	
	IEnumerator Portal()
	{
            yield return new WaitForSeconds(0.3f);
			
			SceneManager.LoadScene(Scene);
			
			yield return null;
	}
}
