/*
 * Level controller on the camera. Start may spawn touch controls, replace the player with
 * Global.Skin, apply Global.Att to its CustomObj sprite, centre the camera on it and attach a coin
 * counter. Update follows the player and handles pause, restart and Submit, with Time.timeScale 1
 * meaning running and 0 meaning paused.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.CrossPlatformInput;
using UnityEngine.SceneManagement;

public class newcam : MonoBehaviour
{

        // These are the two important variables to set.
        // *target* is what the camera will follow and *dampTime* controls how long it takes the camera to catch up.
        // Dampening is linear.
        public Transform target;
        public float dampTime = 0.15f;

        public Transform PauseObject;
        
        public Transform PausePosition;
        
        /// <summary>
        /// The pause object on screen; it is set only when pausing and destroyed on the next Pause
        /// press.
        /// </summary>
        private Transform PauseObjectV;
        
        private Vector3 velocity = Vector3.zero;

        public GameObject Coins_UI;
        public GameObject Coins_UIV;

        public bool TouchControl;
        public GameObject TouchControlObj;
        public GameObject TouchControlObjV; //Visible object
        
        void Start(){
		
		if(TouchControl)
		{
			TouchControlObjV = Instantiate(TouchControlObj, Vector3.zero, Quaternion.identity);
		}

		if(Global.Skin != null)
		{
			GameObject player = Instantiate(Global.Skin, target.transform.position, Quaternion.identity);
			
			// The scene's own player is destroyed and target is repointed, so all later lookups
			// use the skin instance.
			Destroy( target.gameObject );
			
			target = player.transform;
		}
		
		if(Global.Att != null)
		{
			target.GetComponent<BallChar>().CustomObj.GetComponent<SpriteRenderer>().sprite = Global.Att;
		}
			
			transform.position = new Vector3 (target.position.x, target.position.y, gameObject.transform.position.z);
			
			
			// The coin counter is attached only while this level's startsCount entry is below 3;
			// an entry that was never stored reads as 0.
			if(PlayerPrefs.GetInt("startsCount" + SceneManager.GetActiveScene().buildIndex) < 3)
			{
			target.GetComponent<BallChar>().Coins_UI = Instantiate(Coins_UI, Vector3.zero, Quaternion.identity).GetComponent<Coins_UI>().Coins_Text.GetComponent<Text>();

			}
		}
		
		void  Update (){


			if(target)
			{
				// Get the target position in viewport space.
				Vector3 point = GetComponent<Camera>().WorldToViewportPoint (new Vector3(target.position.x, target.position.y + 0.65f, target.position.z));
				// Get where to move the camera.
				Vector3 delta = new Vector3(target.position.x, target.position.y + 0.65f, target.position.z) - GetComponent<Camera>().ViewportToWorldPoint (new Vector3 (0.5f, 0.5f, point.z));
				// Make our new position, but don't actually update the camera's transform yet.
				Vector3 destination = transform.position + delta;
				// Actually move the camera.
				transform.position = Vector3.SmoothDamp(transform.position, destination, ref velocity, dampTime);

				// Holding either touch direction releases LockMove on every frame it is held.
				if(CrossPlatformInputManager.GetButton("HorizontalR") || CrossPlatformInputManager.GetButton("HorizontalL"))
				{
                target.GetComponent<BallChar>().LockMove = false;
				}

			}
			
			if(Input.GetButtonDown("Pause") || CrossPlatformInputManager.GetButtonDown("Pause"))
			{
				
				// At scale 0 this removes the pause object and resumes; at 1 it spawns one at the
				// camera's x,y with z 2 and freezes time.
				if(Time.timeScale == 0)
				{	
					Destroy(PauseObjectV.gameObject);
					Time.timeScale = 1;
				}
				else if(Time.timeScale == 1)
				{
					PauseObjectV = Instantiate(PauseObject, new Vector3(gameObject.transform.position.x, gameObject.transform.position.y, 2), Quaternion.identity);
					Time.timeScale = 0;
				}
			}
			
			if(Input.GetButtonDown("Restart"))
			{
				
				// Restart reloads the level while running but goes to MainMenu while paused.
				if(Time.timeScale == 1)
				{
					SceneManager.LoadScene( SceneManager.GetActiveScene().buildIndex );
					Time.timeScale = 1;
					return;
				}
				else if(Time.timeScale == 0)
				{
					SceneManager.LoadScene("MainMenu");
				}
			}
			
			if(Input.GetButtonDown("Submit"))
			{
				if(target)
				{
					target.GetComponent<BallChar>().Gamepad = true;
					target.GetComponent<BallChar>().LockMove = false;
				}
				Destroy(TouchControlObjV);
			}
		}
	
}
