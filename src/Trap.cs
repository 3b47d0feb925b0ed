/*
 * When a Player-tagged object enters, moves TrapObj up 40 units, calls its CamCtrl.Trigger and
 * destroys this trigger so it fires only once.
 */
using UnityEngine;

public class Trap : MonoBehaviour
{
    public GameObject TrapObj;

    void OnTriggerEnter2D(Collider2D col)
    {
        if(col.gameObject.tag == "Player")
        {
            TrapObj.transform.Translate(0f, 40f, 0f);
            TrapObj.GetComponent<CamCtrl>().Trigger();
            Destroy(gameObject);
        }
    }
}
