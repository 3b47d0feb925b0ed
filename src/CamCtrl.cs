/*
 * Briefly hands the newcam follow target to this object and halts its Rigidbody2D, restoring the
 * previous target 0.6 seconds later.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CamCtrl : MonoBehaviour
{
    public GameObject Camera;
    public GameObject CandyBoy;
    public Rigidbody2D rig;
    public void Trigger()
    {
        // Saves the current target for TriggerStart to restore; a second call within 0.6 seconds
        // saves this object instead.
        CandyBoy = Camera.GetComponent<newcam>().target.gameObject;
        Camera.GetComponent<newcam>().target = gameObject.transform;
        rig.velocity = new Vector2(0, 0);
        StartCoroutine(TriggerStart());
    }
    public IEnumerator TriggerStart()
    {
        yield return new WaitForSeconds(0.6f);
        Camera.GetComponent<newcam>().target = CandyBoy.transform;
    }
}
