/*
 * Shows one HUD icon in its active or inactive sprite according to whether the colour button
 * chosen by mType is held. Start caches the SpriteRenderer, maps the type to an input name and
 * begins inactive. Update swaps the sprite only when the held state changes, tracked by mActive.
 */
using UnityEngine;

public class HUDElementController : MonoBehaviour {

	public enum Type {red,blue,green,yellow};
	public Type mType;

	public Sprite activeSprite;
	public Sprite inactiveSprite;

	private bool mActive;
	private string mButton;

	private SpriteRenderer spriteRenderer;

	// Use this for initialization
	void Start () 
	{
		spriteRenderer = GetComponent<SpriteRenderer>();
		// mButton must be set here, before Update's first Input.GetButton call reads it.
		setButton(mType);

		inactivate();
	}
	
	// Update is called once per frame
	void Update () 
	{
		if(Input.GetButton(mButton))
		{
			if(!mActive)
				activate();
		}
		
		else if(mActive)
		{
			inactivate();
		}
	}
	
	private void activate()
	{

		spriteRenderer.sprite = activeSprite;
		
		mActive = true;
	}
	
	private void inactivate()
	{

		spriteRenderer.sprite = inactiveSprite;
		
		mActive = false;	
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
