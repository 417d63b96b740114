using UnityEngine;

/// <summary>
/// Needs an Animation component with clips named "fadein" and "fadeout".
/// </summary>
public class Fade : MonoBehaviour {

	// Use this for initialization
	void Start () {
		animation.Play("fadein");
	}
	
	public void FadeOut()
	{
		animation.Play("fadeout");
	}
}
