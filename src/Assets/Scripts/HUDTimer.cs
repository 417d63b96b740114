/*
 * Displays the level's running time and its stored best time, and saves a new best when the level
 * ends. Update copies the Timer's value until OnPlayerFinish freezes it. Records live in
 * PlayerPrefs, keyed by the level index as a string, and NaN means no record.
 */
using UnityEngine;

public class HUDTimer : MonoBehaviour {

	public float currentTimeX;
	public float currentTimeY;

	public float recordTimeX;
	public float recordTimeY;

	private GUISkin skin;
	private float mTime;
	private Timer mTimer;
	private float mRecord;

	private bool mFinished;

	// Use this for initialization
	void Start () {

		skin = Resources.Load("GUISkin") as GUISkin;

		mTimer = GameObject.FindGameObjectWithTag ("Timer").GetComponent<Timer> ();


		// A missing key reads as NaN, the same "no record" marker that RecordInitializer writes.
		mRecord = PlayerPrefs.GetFloat (Application.loadedLevel.ToString (), float.NaN);
	}
	
	// Update is called once per frame
	void Update () {

		if(!mFinished)
		{
			mTime = mTimer.getTime();
		}


	}

	void OnPlayerFinish()
	{
		mFinished = true;

		// Any comparison with NaN is false, so the IsNaN test makes sure the first finish is
		// always stored.
		if (float.IsNaN (mRecord) || mTime < mRecord) {
						PlayerPrefs.SetFloat (Application.loadedLevel.ToString (), mTime);
				}
	}

	void OnGUI()
	{
		 
		GUI.skin = skin;





		string sTime = mTime.ToString("0.00");
		// This reduces to Screen.width * currentTimeX, so the position fields are fractions of the
		// screen size.
		float xt = Screen.width - (Screen.width*(1-currentTimeX));
		float yt = Screen.height - (Screen.height*(1-currentTimeY));

		Rect rt = new Rect(xt,yt,200,100);

		GUI.Label(rt,sTime);


		string rec = "HI: " + mRecord.ToString ("0.00");
		float xr = Screen.width - (Screen.width*(1-recordTimeX));
		float yr = Screen.height - (Screen.height*(1-recordTimeY));
		
		Rect rr = new Rect(xr,yr,200,100);
		
		GUI.Label(rr,rec);
		
		 

	}
}
