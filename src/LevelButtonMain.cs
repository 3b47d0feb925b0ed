/*
 * Menu button that plays a click sound, optionally spawns BlackIn at Button, and loads scene after
 * TimeToAction seconds.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;

public class LevelButtonMain : MonoBehaviour {
	
	public int scene;

	bool mous;
	
	public AudioClip Sound_Click;
	
	public Transform BlackIn;
	
	public Transform Button;
	
	public float TimeToAction;
	
	public float BlackOn;
	
	// Update is called once per frame
	void Update () {
		if(Input.GetKeyDown (KeyCode.Mouse0) && mous)
		{
			AudioSource.PlayClipAtPoint(Sound_Click, transform.position);
			
			// BlackIn is spawned only when BlackOn is exactly 1; any other value skips it.
			if(BlackOn == 1)
			{
			Instantiate(BlackIn, Button.transform.position, Quaternion.identity);
			}
			
			// Each click starts its own coroutine, so repeated clicks before the load each
			// schedule a LoadScene.
			StartCoroutine( WaitSecond() );
		}
	}
	
    public IEnumerator WaitSecond()
	{
            yield return new WaitForSeconds(TimeToAction);
			
			SceneManager.LoadScene(scene);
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
