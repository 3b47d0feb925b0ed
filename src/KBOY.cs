/*
 * Skin picker: a click while hovered doubles this object's scale, raises it 0.5 units, stores
 * KBOYgbj in Global.Skin and removes this component so it fires only once.
 */
using UnityEngine;

public class KBOY : MonoBehaviour {
	bool mous;
	
	public GameObject KBOYgbj;
	
	// Update is called once per frame
	void Update () {
		if(Input.GetKeyDown (KeyCode.Mouse0) && mous)
		{
				gameObject.GetComponent<Transform>().localScale *= 2;
				gameObject.transform.position = new Vector2(gameObject.transform.position.x, gameObject.transform.position.y + 0.5f);
				
				Global.Skin = KBOYgbj;
				
				Destroy(this);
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
