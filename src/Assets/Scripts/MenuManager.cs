/*
 * Moves focus through the buttons array with the vertical axis and sends OnSelect to the focused
 * button on MenuAccept. It reaches each button only through SendMessage.
 */
using UnityEngine;

public class MenuManager : MonoBehaviour {

	public GameObject[] buttons;
	private int mCurrentIndex;
	private bool mLastDown;
	// Use this for initialization
	void Start () 
	{

		buttons[0].SendMessage("OnGainedFocus");
	}
	
	// Update is called once per frame
	void Update () 
	{
		float value = Input.GetAxis("Vertical");
		
		if(value!= 0)
		{

			// mLastDown allows one step per push, because the axis must return to zero before the
			// next move.
			if(!mLastDown)
			{
				int old = mCurrentIndex;

				if(value < 0)
				{
					// A negative axis moves forward; mod wraps, so going up from index 0 with 3
					// buttons gives mod(-1,3)=2.
					mCurrentIndex = mod(mCurrentIndex + 1, buttons.Length);
				}
				else if(value > 0)
				{
					mCurrentIndex = mod(mCurrentIndex - 1, buttons.Length);
				}

				buttons[old].SendMessage("OnLostFocus");
				buttons[mCurrentIndex].SendMessage("OnGainedFocus");

				mLastDown = true;
			}

		}
		else 
		{
			mLastDown = false;
		}

		// accept selection
		if(Input.GetButtonDown("MenuAccept"))
		{
			buttons[mCurrentIndex].SendMessage("OnSelect");
		}
	}

	//gets positive modulo
	private static int mod(int a,int N){return (a%N+N)%N;}
}
