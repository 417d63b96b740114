/*
 * A menu entry that tints its TextMesh with a random colour from four when focused and resets to
 * white when unfocused. When selected it loads scene 1, loads levelToLoad, or quits, depending on
 * type.
 */
using UnityEngine;

public class MenuButton : MonoBehaviour {

	public enum Type {newGame,loadLevel,quit};
	public Type type;
	public int levelToLoad;

	private TextMesh textMesh;
	private static readonly Color[] colors = new Color[4];



	// Use this for initialization
	void Start () {

		// The palette is static and shared by all buttons; a zero alpha in slot 0 marks it as
		// unfilled, so only the first Start fills it.
		if(colors[0].a==0)
		{
			colors[0] = Color.red;
			colors[1] = Color.blue;
			colors[2] = Color.green;
			colors[3] = Color.yellow;
		}

		textMesh = GetComponent<TextMesh> ();

	}

	public void OnGainedFocus(){

		//change colors
		int random = Random.Range(0,colors.Length);
		textMesh.color = colors[random];

	}

	public void OnLostFocus()
	{
		textMesh.color = Color.white;
	}

	public void OnSelect()
	{
		switch(type)
		{

		case Type.newGame:
			Application.LoadLevel(1);
			break;

		case Type.loadLevel:
			Application.LoadLevel(levelToLoad);
			break;

		case Type.quit:
			Application.Quit();
			break;
		}

	}
}
