/*
 * Shows a running score that grows with time since the level loaded and with the shared top speed,
 * until the wheel crashes. It also copies the static submit flag into an instance field every
 * frame.
 */
using UnityEngine;

public class MSCORE : MonoBehaviour {
	
	
	public int score;
	public bool scoreTrue = false;
	
	public static bool submitScore = false;
	public static int wheel_coll;
	// Use this for initialization
	
	public void Awake()
	{
	
		
	}
	
	void Start () {
		MSCORE.wheel_coll = 0;
	    score = 0;
		MSCORE.submitScore = false;
		scoreTrue = false;
	}
	
	// Update is called once per frame
	void LateUpdate () {
		// Scoring stops once wheel_coll is 1. For example, 30 s at top speed 16 gives
		// round(30*16/3) = 160.
		if(Wheel_Controller.gameStarted && (MSCORE.wheel_coll==0)) 	score = (int)Mathf.Round(Time.timeSinceLevelLoad*Wheel_Controller.top_Speed/3); 
		guiText.text = "" + score;
 
	}
	
	void Update ()
	{
		scoreTrue = MSCORE.submitScore;
		
		
	}
	
	
}
