/*
 * Drives the player ball: FixedUpdate turns the ground check and horizontal input into Rigidbody2D
 * velocity and animator values, and Update handles jumping on its own cooldown. Movement is held
 * off while LockMove is set or LockMoveCoulDown runs. Coin calls GetCoin to count stars. Trigger
 * objects matched by name finish the level or report achievements, and collisions tagged Death or
 * Enemy either kill the ball or stomp the enemy. newcam may replace this instance, assigns
 * Coins_UI and sets LockMove and Gamepad from outside.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SocialPlatforms.GameCenter;
using UnityEngine.SocialPlatforms;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityStandardAssets.CrossPlatformInput;

public class BallChar : MonoBehaviour {
	
	private Rigidbody2D rig;
	private int levelIndex;
	public float maxSpeed = 10f;
	public Transform CustomObj;
	
	public float Jump_force = 680f;
	/// <summary>
	/// Refreshed each physics step in FixedUpdate, while Update reads it to allow a jump, so it can
	/// be up to one physics step old.
	/// </summary>
	private bool grounded = false;
	private bool jumped = false;
	public Transform GroundCheck;
	public float groundRadius = 0.2f;
	public LayerMask whatIsGround;

	private bool FacingRight = true;
	
	private float posX; 
	private float posY;

	const string achievementCoins = "ACHIEVEMENT_ID_COINS";
	const string achievementDark = "ACHIEVEMENT_ID_DARK";
	const string achievementSnow = "ACHIEVEMENT_ID_SNOW";
	const string achievementFinish = "ACHIEVEMENT_ID_FINISH";
	const string achievementThereNoEggs = "ACHIEVEMENT_ID_THERE_NO_EGGS";
	const string achievementCandyland = "ACHIEVEMENT_ID_CANDYLAND";
	
	
	private Animator anim;
	
	public bool CursorLock = true;
	
	private float stars = 0;
	
	public Text Coins_UI; 
	public AudioClip Sound_PickUpCoin;
	
	public AudioClip Sound_Jump;
	public AudioClip Sound_Special;
	
	public AudioClip Sound_EnemyJump;

	public Transform DeathObj;
	public GameObject EasterEff;
	public Animator BlackOut; 
	/// <summary>
	/// Set on touching Finish so that Death and Enemy collisions can no longer destroy the ball
	/// during the 0.3 s before the next scene loads.
	/// </summary>
	private bool Finish;
	
	public bool TouchControl;
	public bool Gamepad;
	
	/// <summary>
	/// Seconds until a jump is allowed again: 0.1 after Start and 0.5 after each jump, counted down
	/// in Update.
	/// </summary>
	private float JumpTimer;
	
	private float move;
	
	public
	bool LockMove;
	/// <summary>
	/// While above zero, FixedUpdate zeroes movement; Start sets 0.1, so the ball ignores input for
	/// its first tenth of a second.
	/// </summary>
	public float LockMoveCoulDown;

	void Start () {
		Application.targetFrameRate = 50;
		
		move = 0;
		JumpTimer = 0.1f;
		LockMoveCoulDown = 0.1f;
		
		anim = GetComponent<Animator> ();
		rig = GetComponent<Rigidbody2D> ();
		
		levelIndex = Application.loadedLevel;
		BlackOut = GameObject.FindGameObjectWithTag("BlackOut").GetComponent<Animator>();

	}

	void FixedUpdate () {
		grounded = Physics2D.OverlapCircle(GroundCheck.position, groundRadius, whatIsGround); //type of object
		anim.SetBool ("Ground", grounded);
		
		anim.SetFloat ("vSpeed", rig.velocity.y);
		
		// When locked, only the input value is cleared and velocity is left untouched, so the ball
		// keeps any momentum it had.
		if(LockMove || LockMoveCoulDown > 0)
		{
			move = 0;
			return;
		}
		
		// The gamepad path reads the analog axis, so move ranges from -1 to 1 and speed scales
		// with stick deflection; for example, 0.5 gives 5 units/s at the default maxSpeed.
		if(Gamepad)
		{
		move = Input.GetAxis ("Horizontal");
		
		anim.SetFloat ("Speed", Mathf.Abs (move));
		rig.velocity = new Vector2 (move * maxSpeed, rig.velocity.y);
		
		if (move > 0 && !FacingRight)
		{
			Flip();
		} 
		else if(move < 0 && FacingRight)
		{
			Flip();
		}
			return;
		}	
		
		move = 0;
		
		// On the button path, right wins when both are held; with neither held, move stays 0 and
		// the ball stops horizontally.
		if(CrossPlatformInputManager.GetButton("HorizontalR"))
		{
			move = 1;
		}
		else if(CrossPlatformInputManager.GetButton("HorizontalL"))
		{
			move = -1;
		}
		
		anim.SetFloat ("Speed", Mathf.Abs (move));
		rig.velocity = new Vector2 (move * maxSpeed, rig.velocity.y);
		
		if (move > 0 && !FacingRight)
		{
			Flip();
		} 
		else if(move < 0 && FacingRight)
		{
			Flip();
		}
		
	}
	
	void Flip()
	{
		FacingRight = !FacingRight;
		Vector3 theScale = transform.localScale; //only local object
		theScale.x *= -1; 
		transform.localScale = theScale;
	}

	void Update()
	{
		if(Time.timeScale == 0)
		{
			return;
		}
		
		if(LockMoveCoulDown > 0)
		{
			LockMoveCoulDown -= Time.deltaTime;
		}

		JumpTimer -= Time.deltaTime;
		if(JumpTimer <= 0)
		{
			if(grounded)
			{
				
			if(Input.GetButton("Jump") || CrossPlatformInputManager.GetButton("Jump"))
			{
				JumpTimer = 0.5f;
				// Clearing velocity first makes every jump start from rest, so a falling ball gets
				// the same lift as a resting one.
				rig.velocity = new Vector2(0,0);
				rig.AddForce(new Vector2(0, Jump_force));
				AudioSource.PlayClipAtPoint(Sound_Jump, transform.position);
			}
			}
		}
		
    }
	
	
	public void GetCoin()
	{
		AudioSource.PlayClipAtPoint(Sound_PickUpCoin, transform.position);
		// For example, the first coin makes stars 1 and the text reads "1/3"; the third coin
		// destroys the counter object instead.
		stars++;
		Debug.Log(stars);
		
		if(Coins_UI)
		{
		if(stars >= 3)
		{
			Destroy(Coins_UI.gameObject);
		}
		else
		{
		    Coins_UI.text = stars + "/3";
		}
		}
	}
	
	void OnTriggerEnter2D(Collider2D col) 
    {
		if(col.gameObject.name == "Finish")
		{
			// Star rating from the count: 0 or 1 coins give 1, 2 give 2, and 3 or more give 3 plus
			// the coin achievement.
			if(stars <= 1)
			{
				Data.SaveData(levelIndex, true, 1);
			}
			if(stars == 2)
			{
				Data.SaveData(levelIndex, true, 2);
			}
			if(stars >= 3)
			{
				Data.SaveData(levelIndex, true, 3);
				
				Debug.Log("Achievment Coins");
				GetAchievment(achievementCoins);
			}
			
			Finish = true;
			BlackOut.SetTrigger("EndScene");
			Debug.Log(stars + " Stars");
			
			StartCoroutine( NextLevel() );
		} 
		else if (col.gameObject.name == "CustomItem")
		{
			AudioSource.PlayClipAtPoint(Sound_Special, transform.position);
		}
		else if (col.gameObject.name == "Easter")
		{
			Debug.Log("Achievment " + col.gameObject.name);
			GetAchievment(achievementThereNoEggs);	
			Instantiate(EasterEff, col.transform.position, Quaternion.identity);
			Destroy (col.gameObject);
			
			AudioSource.PlayClipAtPoint(Sound_Special, transform.position);

		}
		else if (col.gameObject.name == "CandyLand")
		{
			Debug.Log("Achievment " + col.gameObject.name);
			GetAchievment(achievementCandyland);
			PlayerPrefs.SetInt("CustomSkin2",1);
		}
		else if (col.gameObject.name == "DarkTime")
		{
			Debug.Log("Achievment " + col.gameObject.name);
			GetAchievment(achievementDark);	
		}
		else if (col.gameObject.name == "Snow")
		{
			Debug.Log("Achievment " + col.gameObject.name);
			GetAchievment(achievementSnow);
		}
		else if (col.gameObject.name == "EndGame")
		{
			Debug.Log("Achievment " + col.gameObject.name);
			GetAchievment(achievementFinish);
		}
    }
	
	void OnCollisionEnter2D(Collision2D col) 
    {   
		if (col.gameObject.tag == "Death" && !Finish)
        {
		Instantiate(DeathObj, transform.position, Quaternion.identity);
		
		BlackOut.SetTrigger("EndScene");
		
        Destroy (gameObject);
		}
		
		if (col.gameObject.tag == "Enemy" && !Finish)
        {
			// Stomp test: an Enemy-layer collider within 0.5 units of GroundCheck counts as
			// landing on it, and the enemy must carry a Bee component.
			if(Physics2D.OverlapCircle(GroundCheck.position, 0.5f, 1 << LayerMask.NameToLayer("Enemy")))
			{
				col.gameObject.GetComponent<Bee>().Death();
				AudioSource.PlayClipAtPoint(Sound_EnemyJump, transform.position);
				
				// Velocity is cleared before the 400 bounce force so the rebound height does not
				// depend on the fall speed.
				rig.velocity = new Vector2(0,0);
				rig.velocity = Vector3.zero;
				rig.AddForce(new Vector2(0, 400));
			}
		else
		{
        Instantiate(DeathObj, transform.position, Quaternion.identity);
		
		BlackOut.SetTrigger("EndScene");
		
        Destroy (gameObject);
		}
		}
    }	
	
	public IEnumerator NextLevel()
	{
            yield return new WaitForSeconds(0.3f);
			
			SceneManager.LoadScene (SceneManager.GetActiveScene().buildIndex + 1);
	}
	
	void GetAchievment(string id)
	{
		// Reports 100 percent progress, which completes the achievement; the result is only
		// logged.
		Social.ReportProgress (id, 100, delegate(bool sucess)
		{
			if (sucess)
			{
			Debug.Log ("GetAchievment Done");
			}
			else
			{
			Debug.Log ("GetAchievment False");
			}
		});
	}
	
}
