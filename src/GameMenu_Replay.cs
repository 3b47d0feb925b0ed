/*
 * Restart button: a click while hovered spawns LoadObj at LoadPos, reloads the active scene and
 * sets time scale back to 1, so a reload from pause does not stay frozen.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class GameMenu_Replay : MonoBehaviour {
	bool mous;
	
	public Transform LoadObj;
	public Transform LoadPos;
	
	// Update is called once per frame
	void Update () {
		if(Input.GetKeyDown (KeyCode.Mouse0) && mous)
		{
			Instantiate(LoadObj, LoadPos.position, Quaternion.identity);
			SceneManager.LoadScene( SceneManager.GetActiveScene().buildIndex );
			
			Time.timeScale = 1;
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
