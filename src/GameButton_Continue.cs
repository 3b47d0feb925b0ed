/*
 * Pause-menu button: a click while the cursor is over it restores time scale 1 and destroys the
 * pause object.
 */
using UnityEngine;

public class GameButton_Continue : MonoBehaviour {
	bool mous;
	
	public GameObject pauseObj;
	
	// Update is called once per frame
	void Update () {
		if(Input.GetKeyDown (KeyCode.Mouse0) && mous)
		{
			Time.timeScale = 1;
			
			Destroy(pauseObj);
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
