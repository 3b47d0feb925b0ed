using UnityEngine;

public class SelectLevel : MonoBehaviour {
    public int level;
    public GameObject obj;
    // Use this for initialization
    void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {

        // Any left click anywhere loads `level` by build index, not just clicks on this object.
        if (Input.GetMouseButtonDown(0))
        {
            Application.LoadLevel(level);
        }
    }
}
