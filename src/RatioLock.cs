/*
 * Once at Start, shrinks the attached camera's viewport to a centred rectangle with a 1.6 aspect
 * ratio, leaving bars at the top and bottom or at the sides.
 */
using UnityEngine;

public class RatioLock : MonoBehaviour {

    // Use this for initialization
    void Start() {
        float target = 1.6f;
        float window = (float)Screen.width / Screen.height;
        float inset = window / target;
        Camera cam = GetComponent<Camera>();
        // For example, 1024x768 gives window 1.333 and inset 0.833, so height 0.833 and y 0.083.
        // 1920x1080 gives inset 1.111, so width 0.9 and x 0.05.
        if (inset < 1f)
        {
            Rect c = cam.rect;
            c.width = 1f;
            c.height = inset;
            c.x = 0;
            c.y = (1f - inset) / 2f;
            cam.rect = c;
        }
        else
        {
            float other = 1f / inset;
            Rect c = cam.rect;
            c.x = (1f - other) / 2f;
            c.y = 0;
            c.width = other;
            c.height = 1;
            cam.rect = c;
        }
    }
}
