/*
 * Makes a coloured object solid only while its colour button is held. Update enables the
 * BoxCollider2D on press and disables it on release, and passes the state to the Animator's
 * "visible" flag every frame.
 */
using UnityEngine;

public class ObjectController : MonoBehaviour {


	public enum Type {red,blue,green,yellow};
	public Type type;

	const float ACTIVE_ALPHA = 1f;
	const float INACTIVE_ALPHA = .2f;

	private string mButton;
	private bool mActive;


	private BoxCollider2D boxCollider;
	private Animator animator;
	
	// Use this for initialization
	void Start () 
	{
		boxCollider = GetComponent<BoxCollider2D> ();
		animator = GetComponent<Animator> ();
		// The object starts without collision until its button is held; setButton only has to run
		// before the first Update.
		inactivate();
		setButton(type);
	}
	
	// Update is called once per frame
	void Update () 
	{
		//update state --------
		if(Input.GetButton(mButton))
		{
			if(!mActive)
			{
				// activate and inactivate run only on a change of state, so the collider is
				// switched once per press or release.
				activate();
			}
		}

		else if(mActive)
		{
			inactivate();
		}
		//---------------------
		
		
		// -- update sprite stuff--
		animator.SetBool("visible",mActive);

		
	}
	
	private void activate()
	{
		mActive = true;
		boxCollider.enabled = true;

	}
	
	private void inactivate()
	{
		mActive = false;

		boxCollider.enabled = false;
		
	}

	private void setButton(Type type)
	{
		switch(type)
		{
		case Type.red:
			mButton = "RedActivation";
			break;
		case Type.blue:
			mButton = "BlueActivation";
			break;
		case Type.green:
			mButton = "GreenActivation";
			break;
		case Type.yellow:
			mButton = "YellowActivation";
			break;
		}
	}
}
