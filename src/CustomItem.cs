/*
 * One-time collectible keyed in PlayerPrefs as "CustomItem" plus ItemCode: once collected it is
 * stored as 1 and is destroyed at Start in every later load.
 */
using UnityEngine;

public class CustomItem : MonoBehaviour {
	
	public GameObject Effect;
	
	public int ItemCode;
	
	private string itemName;
	
	void Start () {
		itemName = "CustomItem" + ItemCode;
		
		if(PlayerPrefs.GetInt(itemName) != 0)
		{
			Destroy(gameObject);
		}
	}
	
    void OnTriggerEnter2D(Collider2D col) 
    {
        if(col.gameObject.tag == "Player")
        {
			Instantiate(Effect, transform.position, Quaternion.identity);
			
			PlayerPrefs.SetInt(itemName, 1);
			
			Destroy (gameObject);
		}
    }
}
