/*
 * Level select button: a click while hovered spawns LoadObj at LoadPos, sets time scale to 1 and
 * loads the scene whose build index is scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class LevelButton : MonoBehaviour {
	public int scene;

	bool mous;
	
	public Transform LoadObj;
	public Transform LoadPos;
	
	// Update is called once per frame
	void Update () {
		if(Input.GetKeyDown (KeyCode.Mouse0) && mous)
		{
			Instantiate(LoadObj, LoadPos.position, Quaternion.identity);
			Time.timeScale = 1;
			
			SceneManager.LoadScene(scene);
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
