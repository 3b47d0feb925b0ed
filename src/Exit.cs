using UnityEngine;

public class Exit : MonoBehaviour {
	bool mous;
	
	// Update is called once per frame
	void Update () {
		// Quits only on a click while the cursor is over this object's collider.
		if(Input.GetKeyDown (KeyCode.Mouse0) && mous)
		{
			Application.Quit();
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
