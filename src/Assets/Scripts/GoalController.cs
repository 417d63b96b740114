/*
 * Shows a level-clear banner once the goal reports that the player finished, then fades the music
 * and loads the next level. OnPlayerFinish arrives by message, sets mLevelCleared and forwards the
 * message to the HUD-tagged object. OnGUI then draws the banner on each GUI pass and starts the
 * delayed loader. The BackToMenu button loads scene 0 at any time.
 */
using UnityEngine;
using System.Collections;

public class GoalController : MonoBehaviour {

	//clear screen stuff
	static private Texture2D background;
	public float textureHeight;
	public string clearText;
	public float nextLevelDelay;
	public int totalLevels;

	//gui stuff
	private GUISkin guiSkin;
	
	private bool mLevelCleared;
	
	
	// Use this for initialization
	void Start () 
	{
		background = Resources.Load("blank") as Texture2D;
		guiSkin = Resources.Load("GUISkin") as GUISkin;
	}
	
	// Update is called once per frame
	void Update () 
	{
		if(Input.GetButtonDown("BackToMenu")){
			Application.LoadLevel(0);
		}
	}
	
	void OnPlayerFinish()
	{
		mLevelCleared = true;
		//show timer stats
		GameObject timer = GameObject.FindGameObjectWithTag("HUD");
		timer.SendMessage("OnPlayerFinish");
	}
	
	void OnGUI()
	{
		if(mLevelCleared)
		{
			
			//--gui stuff---
			GUI.skin = guiSkin;
			
			//black out
			GUI.color = Color.black;
			
			float sw = Screen.width ;
			float sh = Screen.height;
			
			// h reduces to sh * textureHeight, and y centres the band; for example, sh=600 and
			// textureHeight=0.3 give h=180 and y=210.
			float h = sh - sh * (1 - textureHeight);
			float y = sh - sh*.5f - h/2f;
			Rect backRect= new Rect(0,y,sw,h);
			
			GUI.DrawTexture(backRect,background);
			
			
			//draw clear box
			GUI.color = Color.white;
			Vector2 clearSize = GUI.skin.label.CalcSize(new GUIContent(clearText));
			
			float x = sw - sw*.5f - clearSize.x/2f;
			float cy = y + h - h*.5f - clearSize.y/2f;
			
			Rect clearRect = new Rect(x,cy,200,100);
			
			GUI.Label(clearRect,clearText);
			
			//fade music
			GameObject music = GameObject.FindGameObjectWithTag("MusicManager");
			// This and the coroutine start run on every OnGUI pass while mLevelCleared is true,
			// not just once.
			music.GetComponent<Fade>().FadeOut();
			
			
			StartCoroutine(loadNextLevelDelayed());
			
		}
		
	}
	
	private IEnumerator loadNextLevelDelayed()
	{
		
		
		yield return new WaitForSeconds(nextLevelDelay);
		
		if(Application.loadedLevelName!="Final")
		{
			// The index wraps, so level 4 with totalLevels 5 loads level 0; a scene named "Final"
			// never advances.
			Application.LoadLevel((Application.loadedLevel+1)%totalLevels);
		}

	}
	
	
}
