/*
 * Holds the level start point. On load, on the Reset button and when Player reports a death, reset
 * moves the player here through Player.kill and restarts the Timer. While m_starting is true,
 * OnGUI draws a centred banner with clearText and restarts the Timer on each pass, so timing only
 * really begins after Player.run calls run.
 */
using UnityEngine;

public class PlayerStart : MonoBehaviour {

	static private Texture2D background;
	public float textureHeight;
	public string clearText;
	private GUISkin guiSkin;

	private bool m_starting = true;

	public Transform m_playerTransform;

	// Use this for initialization
	void Start () {
		
		background = Resources.Load("blank") as Texture2D;
		guiSkin = Resources.Load("GUISkin") as GUISkin;
		
		// Places the player at the start when the level loads, without particles.
		reset(false);
	}
	
	// Update is called once per frame
	void Update () {
		if(Input.GetButtonDown("Reset")){
			reset(false);
		}
	}
	
	void OnGUI()
	{
		if(m_starting)
		{
		
			//--gui stuff---
			GUI.skin = guiSkin;
			
			//black out
			GUI.color = Color.black;
			
			float sw = Screen.width ;
			float sh = Screen.height;
			
			// This uses the same band geometry as GoalController: h is sh * textureHeight, centred
			// vertically.
			float h = sh - sh * (1 - textureHeight);
			float y = sh - sh*.5f - h/2f;
			Rect backRect= new Rect(0,y,sw,h);
			
			GUI.DrawTexture(backRect,background);
			
			
			//draw clear box
			GUI.color = Color.white;
			Vector2 clearSize = GUI.skin.label.CalcSize(new GUIContent(clearText));
			
			// x and cy centre the measured text size, though the label rect stays a fixed 200 by
			// 100.
			float x = sw - sw*.5f - clearSize.x/2f;
			float cy = y + h - h*.5f - clearSize.y/2f;
			
			Rect clearRect = new Rect(x,cy,200,100);
			
			GUI.Label(clearRect,clearText);

			//restart timer

			Timer t = GameObject.FindGameObjectWithTag("Timer").GetComponent<Timer>();
			// Restarting on every GUI pass keeps getTime near zero until run clears m_starting.
			t.reset();
		}
		
	}

	public void reset(bool kill)
	{

		m_starting = true;
		m_playerTransform.gameObject.GetComponent<Player>().kill(transform.position,kill);
		
		//reset timer
		Timer t = GameObject.FindGameObjectWithTag("Timer").GetComponent<Timer>();
		t.reset();
		
		
	}
	
	public void run()
	{
		m_starting = false;
	}
}
