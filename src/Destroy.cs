/*
 * Removes its own GameObject SecToDestroy seconds after Start, one second by default.
 */
using UnityEngine;
using System.Collections;

public class Destroy : MonoBehaviour {

	public float SecToDestroy = 1;
	
	void Start () {
		StartCoroutine( WaitSecond() );
	}

	void Update () {
	
	}
	
		public IEnumerator WaitSecond()
	{
            yield return new WaitForSeconds(SecToDestroy);
			
			Destroy(gameObject);
	}
}
