/*
 * Drives the player wheel. Physics pushes it forward up to a top speed that rises with time in the
 * level, and it wraps sideways at ±2.6. Tilt or axis input steers it, and vertical swipes make it
 * jump or dive. Touch buttons pause and resume the game. Hitting a Finish trigger ends the run and
 * loads another scene. The static flags gameStarted, gameEnd and top_Speed are read by MSCORE and
 * CSCORE. OnConnected and OnDisconnected double as the SGPManager connection callbacks.
 */
using UnityEngine;
using System.Collections;

public class Wheel_Controller : MonoBehaviour, IConnectionStatus {
	
	public int rotationSpeed = 100;
	public float jumpHeight = 8f;
	public float jumpInterval = 0.5f;
	/// <summary>
	/// A value of 1 steers with the accelerometer. Any other value uses the Horizontal input axis.
	/// </summary>
	public int control = 1;
	
		
	public  GUITexture pauseButton;
	public GUITexture playButton;
	public static bool gameStarted = false;
	public GameObject pauseObj;
	public GameObject ads;
	
	private float nextJump;
	
	
	/// <summary>
	/// Set by a jump and cleared by any ongoing collision contact, so only one jump is allowed
	/// until the wheel touches something again.
	/// </summary>
	private bool isFalling = false;
	public float speed;
	/// <summary>
	/// Truncated copy of topSpeed that MSCORE uses for scoring.
	/// </summary>
	public static int top_Speed;
	public float topSpeed;
	public float currentSpeed;
	public int timeIs;
	
	/// <summary>
	/// Once set, CSCORE saves a higher coin count to PlayerPrefs.
	/// </summary>
	public static bool gameEnd =false;
		
	
	// Game Sounds
	public AudioClip jumpSound;
	public AudioClip expSound;
	
	
	//touch control
	 public float minSwipeDistY;
   public float minSwipeDistX;

   private Vector2 startPos;
	
	
	public Transform wheel_Destroy_effect;
	public bool touched=false;
	
	/// <summary>
	/// Statics persist across scene loads, so the run flags must be reset here.
	/// </summary>
	void Start () {
		 gameEnd = false;
		 gameStarted =false; 
		playButton.enabled = false;
        pauseObj.gameObject.SetActive(false);
		SGPManager.Instance.GpConnectionListener = this;
	}
	
	void FixedUpdate () {
		// H stays zero on a frame where the wheel wraps, so no steering applies that frame.
		float H = 0f;
		if(gameStarted){
		topSpeedx();
		
		currentSpeed = rigidbody.velocity.magnitude;	
		currentSpeed = Mathf.Round (currentSpeed);
		top_Speed = (int)topSpeed;
		
		Vector3 forward = new Vector3(0,0,1);
		// Wraps across the track edge. For example, x = 2.7 jumps to -2.6.
		if(transform.position.x > 2.6f || transform.position.x < -2.6f)
		{
			if(transform.position.x > 2.6f)
			{
				Vector3 position = transform.position;
				position.x = -2.6f;
				transform.position = position ;
			}
			else if(transform.position.x < -2.6f)
			{
				Vector3 position = transform.position;
				position.x = 2.6f;
				transform.position = position ;
			}
			
		}
		else 
		{
			// Tilt is doubled here and divided by 5 below, so a full tilt of 1.0 moves 0.4 units
			// per physics step.
			if(control == 1) H = Input.acceleration.x*2;
			else H = Input.GetAxis("Horizontal");
		}
		transform.position = new Vector3(transform.position.x + H/5, transform.position.y, transform.position.z);
		// Force is only added below the cap, so speed hovers near topSpeed rather than being
		// clamped.
		if(rigidbody.velocity.magnitude < topSpeed) rigidbody.AddForce(forward*speed);
		
		if(transform.position.y > 8)rigidbody.AddForce(new Vector3(0,-10,0));
	
		}
	}
		
	void Update () 
	{
		Exit();
		// Any touch starts the game. Only OnSessionClosed sets it back to false.
		if(Input.touchCount > 0) gameStarted = true;
		if(gameStarted)
		{	
		touch_Control();	 
		
		
		Pause();
		}
	}
	
	void Exit()
	{
	   if(Input.GetKeyDown(KeyCode.Escape)) OnSessionClosed();
	}

	/// <summary>
	/// timeScale persists across loads, so it is restored first to keep a paused game from staying
	/// frozen.
	/// </summary>
	public void OnSessionClosed()
	   {
	    gameStarted = false;
	    Time.timeScale = 1;
	    Application.LoadLevel("Load_Exit");
	   }
	
    /// <summary>
    /// Any contact at all re-enables jumping.
    /// </summary>
    void OnCollisionStay() 
		{
			isFalling = false;
			 
		}		
	
		 
	
	/// <summary>
	/// Unity runs this as a coroutine. The airads count is read before the first wait and written
	/// after it. Both waits use scaled time.
	/// </summary>
	IEnumerator OnTriggerEnter(Collider info)	
	{
		if(gameStarted)
		{	
    	if(info.tag == "Finish")
    	 {
    		Instantiate(wheel_Destroy_effect, transform.position , transform.rotation);
		
			
			   	rigidbody.constraints = RigidbodyConstraints.FreezeAll;
			    renderer.enabled=false;
		        gameEnd=true;
		        // Freezes the MSCORE score at its current value.
		        MSCORE.wheel_coll=1;
		        MSCORE.submitScore=true;
		         audio.PlayOneShot(expSound);
		         
		       int  airad = PlayerPrefs.GetInt("airads");
              ++airad;
		     yield return new WaitForSeconds (0.5f);
		        PlayerPrefs.SetInt("airads", airad);
	         	yield return new WaitForSeconds (3);
			   
		   Application.LoadLevel("Loading");
			
			Time.timeScale = 0;
		
		
			}
		}
	}
	public void topSpeedx()
	{
		// Whole seconds since the level loaded pick the cap. For example, 400 s matches ≥360 and
		// gives 21. Under 10 s it is 15, and timeScale is also reset to 1.
		timeIs = (int)Time.timeSinceLevelLoad;
		if(timeIs>=3600){topSpeed =35;}
		else if(timeIs>=3120){topSpeed =33;}
		else if(timeIs>=2820){topSpeed =32;}
		else if(timeIs>=2520){topSpeed =31;}
		else if(timeIs>=2220){topSpeed =30;}
		
		else if(timeIs>=1920){topSpeed =29;}
		else if(timeIs>=1620){topSpeed =28;}
		else if(timeIs>=1320){topSpeed =27;}
		else if(timeIs>=1020){topSpeed =26;}
		else if(timeIs>=780){topSpeed =25;}
		
		else if(timeIs>=540){topSpeed =24;}
		else if(timeIs>=480){topSpeed =23;}
		else if(timeIs>=420){topSpeed =22;}
		else if(timeIs>=360){topSpeed =21;}
		else if(timeIs>=300){topSpeed =20;}

		else if(timeIs>=240){topSpeed =19;}
		else if(timeIs>=180){topSpeed =18;}
		else if(timeIs>=90){topSpeed =17;}
		else if(timeIs>=10){topSpeed =16;}
		else if( timeIs>=0){topSpeed =15; Time.timeScale = 1;	}
		
	}
		
		
	  public void touch_Control()
 {
  if (Input.touchCount > 0)
     {
         // Only the first touch is read.
         Touch touch = Input.touches[0];
          TouchPhase phase = touch.phase;
         switch (phase)
            {
                case TouchPhase.Began:
					startPos = touch.position;
                    break;
                	case TouchPhase.Ended:

						//Up-Down

						var swipeDistVertical = (new Vector3(0, touch.position.y, 0) - new Vector3(0, startPos.y, 0)).magnitude;


						// Only vertical travel counts. For example, a touch from y 100 to y 300 is
						// 200 px upward.
						if (swipeDistVertical > minSwipeDistY)
						{
							var swipeValue = Mathf.Sign(touch.position.y - startPos.y);
							if (swipeValue > 0 && !isFalling)
							{
								rigidbody.velocity = rigidbody.velocity + Vector3.up*jumpHeight;
								isFalling = true;
								audio.PlayOneShot(jumpSound);
								
							}
							if (swipeValue < 0)
							{
							
							// A downward swipe above 1.8 adds 1.5 × jumpHeight of downward
							// velocity (12 with the default 8), with no isFalling check.
							if(transform.position.y >= 1.8f )
							 rigidbody.velocity = rigidbody.velocity - Vector3.up*jumpHeight*1.50f;
													
								
							}
						}
						break;
						}
						}
					}
					
					/// <summary>
					/// The touched flag decides which button responds. Update still runs at
					/// timeScale 0, so the play button works while paused.
					/// </summary>
					public void Pause()
					{
						for (var i = 0; i < Input.touches.Length; i++) {

						 if(Input.touches[i].phase == TouchPhase.Began)
						{				
							
							 if( pauseButton.HitTest( Input.touches[i].position ) && !touched)				    
							  OnDisconnected();
							  else if( playButton.HitTest( Input.touches[i].position )&& touched)
							   OnConnected();
							}
						}
						}

					public void OnDisconnected()
							  {
							  	// Halts physics and FixedUpdate.
							  	Time.timeScale = 0;
							  	 touched = true;
							  	 pauseButton.enabled = false; // pause button
							  	 playButton.enabled  = true; //restart button
							  	 
							  	 pauseObj.gameObject.SetActive (true);
							  	
							  }

					public void OnConnected()
							   { 
							   	Time.timeScale = 1;
							   	touched = false;
							   	playButton.enabled = false; //  restart button
							   	pauseButton.enabled = true; // pause button 
							   	pauseObj.gameObject.SetActive (false);
							   }
						
}
