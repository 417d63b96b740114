/*
 * Swaps the renderer's shared material according to how many of the four colour buttons (red,
 * blue, green, yellow) are held, and passes the held colours into that material's colour
 * properties. Update records presses and releases in _buttons and counts the held entries. It then
 * uses FindColorIds to pack the held ids in red, blue, green, yellow order and Decode to turn each
 * id into a Color. With all four held, CycleColors rotates _colors at most once every
 * _delay_seconds, paced by the _timer deadline that Start sets.
 */
using UnityEngine;

public class BackgroundShaders : MonoBehaviour {

	public Material _zero;
	public Material _one;
	public Material _two;
	public Material _three;
	public Material _four;

	public float _delay_seconds;

	public Color _standard_background_color;

	/// <summary>
	/// Slot i holds i while that button is held and -1 otherwise, so a slot's value is either -1 or
	/// its own index.
	/// </summary>
	private int[] _buttons = new int[4];

	private Color[] _colors = new Color[4];

	//[0,red];[1,blue],[2,green],[3,yellow]

	private float _timer = .5f;

	// Use this for initialization
	void Start () {
	
		for(int i=0;i<_buttons.Length;++i)
		{
			_buttons[i] = -1;
			if(i==0)
			{
				_colors[i] = Color.red;
			} 
			else if(i==1) 
			{
				_colors[i] = Color.blue;
			}
			else if(i==2)
			{
				_colors[i] = Color.green;
			}
			else if(i==3)
			{
				_colors[i] = new Color(1,1,0,1);
			}

		}

		// The first rotation cannot happen until _delay_seconds after Start.
		_timer = Time.timeSinceLevelLoad + _delay_seconds;
	}
	
	// Update is called once per frame
	void Update () {

		if(Input.GetButtonDown("RedActivation"))
		{
			_buttons[0] = 0;
		} 
		else if(Input.GetButtonUp("RedActivation"))
		{
			_buttons[0] = -1;
		}

		if(Input.GetButtonDown("BlueActivation"))
		{
			_buttons[1] = 1;
		} 
		else if(Input.GetButtonUp("BlueActivation"))
		{
			_buttons[1] = -1;
		}

		if(Input.GetButtonDown("GreenActivation"))
		{
			_buttons[2] = 2;
		} 
		else if(Input.GetButtonUp("GreenActivation"))
		{
			_buttons[2] = -1;
		}

		if(Input.GetButtonDown("YellowActivation"))
		{
			_buttons[3] = 3;
		} 
		else if(Input.GetButtonUp("YellowActivation"))
		{
			_buttons[3] = -1;
		}

		int count = 0;
		for (int i=0; i<_buttons.Length;++i)
		{
			if(_buttons[i]!=-1)
			{
				++count;
			} 
		}

		if(count==1)
		{
			renderer.sharedMaterial = _one;
			// Because a held slot holds its own index, _buttons[id] equals id here. For example,
			// with only green held FindColorIds gives {2,0,0,0}, _buttons[2] is 2, and Decode(2)
			// gives green.
			renderer.sharedMaterial.SetColor("_Color",Decode(_buttons[FindColorIds()[0]]));
		} 
		else if(count==2)
		{
			renderer.sharedMaterial = _two;
			renderer.sharedMaterial.SetColor("_first_color",Decode (_buttons[FindColorIds()[0]]));
			renderer.sharedMaterial.SetColor("_second_color",Decode (_buttons[FindColorIds()[1]]));
		}
		else if(count==3)
		{
			renderer.sharedMaterial = _three;
			renderer.sharedMaterial.SetColor("_first_color",Decode (_buttons[FindColorIds()[0]]));
			renderer.sharedMaterial.SetColor("_second_color",Decode (_buttons[FindColorIds()[1]]));
			renderer.sharedMaterial.SetColor("_third_color",Decode (_buttons[FindColorIds()[2]]));
		}
		else if(count==4)
		{
			renderer.sharedMaterial = _four;

			// Rotating before the four SetColor calls means a completed delay shows up in the same
			// frame.
			CycleColors();

			renderer.sharedMaterial.SetColor("_first_color",_colors[0]);
			renderer.sharedMaterial.SetColor("_second_color",_colors[1]);
			renderer.sharedMaterial.SetColor("_third_color",_colors[2]);
			renderer.sharedMaterial.SetColor("_fourth_color",_colors[3]);
		}
		else
			renderer.sharedMaterial = _zero;
		

	}

	private int[] FindColorIds()
	{
		// Entries past the held count stay 0, and callers read only the first count entries.
		int[] _ids = new int[_buttons.Length];
		int _aux = 0;
		for(int i = 0;i<_buttons.Length;++i)
		{

			if(_buttons[i]!=-1)
			{
				_ids[_aux] = _buttons[i];
				++_aux;
			}
			
		}

		return _ids;
	}

	private Color Decode(int button_id)
	{
		// Any id outside 0 to 3, including -1, falls through to white.
		Color _c= Color.white;

		if(button_id == 0)
		{
			_c = Color.red;
		} 
		else if(button_id == 1)
		{
			_c = Color.blue;
		}
		else if(button_id == 2)
		{
			_c = Color.green;
		}
		else if(button_id == 3)
		{
			_c = new Color(1,1,0,1);
		}
		
		return _c;

	}

	private void CycleColors()
	{
		// Returns early until the deadline passes, so rotation happens at most once per
		// _delay_seconds.
		if(_timer > Time.timeSinceLevelLoad) return;

		Color _temp = _colors[0];
		_colors[0] = _colors[1];
		_colors[1] = _colors[2];
		_colors[2] = _colors[3];
		// For example, red, blue, green, yellow becomes blue, green, yellow, red.
		_colors[3] = _temp;

		_timer = Time.timeSinceLevelLoad + _delay_seconds;
		

	}

}
