using UnityEngine;

public class CSCORE : MonoBehaviour {

	public static int coin_pub = 0;

	// Use this for initialization
	void Start () {
		CSCORE.coin_pub = PlayerPrefs.GetInt("coins");
	}
	
	// Update is called once per frame
	void LateUpdate () {
		guiText.text = "" + CSCORE.coin_pub;
		
		if (Wheel_Controller.gameEnd)
		{
			// Only raises the saved total, so a lower in-memory count never overwrites a higher
			// stored one.
			if (CSCORE.coin_pub > PlayerPrefs.GetInt("coins")) PlayerPrefs.SetInt("coins", CSCORE.coin_pub);			
			
		}
	}
}
