/*
 * Runs when its object is spawned: plays the lose sound, waits TimeToBlack seconds (0.8 by
 * default), then reloads the current level.
 */
using UnityEngine;
using System.Collections;

public class DeathScript : MonoBehaviour {
	
	public AudioClip Sound_Lose;
	
	public Animator BlackOut; 
	
	public float TimeToBlack = 0.8f;
	
	// Use this for initialization
	void Start () {
		AudioSource.PlayClipAtPoint(Sound_Lose, transform.position);
		
		StartCoroutine( WaitSecond() );
	}
	
    public IEnumerator WaitSecond()
	{
            yield return new WaitForSeconds(TimeToBlack);
			
			Application.LoadLevel (Application.loadedLevel);
	}
}
