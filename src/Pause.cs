/*
 * Toggles the pause overlay with the Pause button by switching Time.timeScale between 1 and 0,
 * along with the Show/Hide animation and the cursor lock. While paused, Restart returns to
 * MainMenu.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class Pause : MonoBehaviour
{
    void Update()
    {
        if (Input.GetButtonDown("Pause"))
        {
            // Only a timeScale of exactly 0 or 1 is handled; any other value makes the press do
            // nothing.
            if (Time.timeScale == 0)
            {
                GetComponent<Animator>().SetTrigger("Hide");
                Time.timeScale = 1;
                Cursor.lockState = CursorLockMode.Locked;
                Cursor.visible = false;
                // Returning skips the Restart check for this frame, so a toggle and a restart
                // can't happen together.
                return;
            }
            else if (Time.timeScale == 1)
            {
                GetComponent<Animator>().SetTrigger("Show");
                Time.timeScale = 0;
                Cursor.lockState = CursorLockMode.None;
                Cursor.visible = true;
                return;
            }
        }

        if(Input.GetButtonDown("Restart"))
        {
            // Restart has no effect while the game is running.
            if (Time.timeScale == 1)
            {

            }
            else if(Time.timeScale == 0)
            {
                SceneManager.LoadScene("MainMenu");
            }
        }

    }
}
