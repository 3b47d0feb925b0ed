/*
 * A 2D trigger zone that slows any object tagged Player while it is inside by lowering its
 * BallChar speed and jump force.
 */
using UnityEngine;

public class SpiderWeb : MonoBehaviour
{
    void OnTriggerEnter2D(Collider2D col)
    {
        if (col.gameObject.tag == "Player")
        {
            col.GetComponent<BallChar>().maxSpeed = 3;
            col.GetComponent<BallChar>().Jump_force = 400;
        }
    }

    void OnTriggerExit2D(Collider2D col)
    {
        if (col.gameObject.tag == "Player")
        {
            // Exit writes these fixed values back rather than the ones held before entry.
            col.GetComponent<BallChar>().maxSpeed = 6.5f;
            col.GetComponent<BallChar>().Jump_force = 680 ;
        }
    }
}
