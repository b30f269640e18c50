/*
 * Whenever value is set, the first value stars light up and the rest turn off (value 2 of 3 lights
 * two). show and hide play the transition that Awake resets.
 */
using UnityEngine;

public class GoodjobStars : MonoBehaviour 
	{

	public LevelStar[] stars;
	
	private int _value;
	private TransitionWidget _transition;

	void Awake() 
		{
		_transition = GetComponent<TransitionWidget>();
		_transition.ResetToBeginning();
		}
	
	public int value 
		{
		get { return _value; }
		set 
			{
			_value = value;
			for (var i = 0; i < stars.Length; ++i) 
				{
				stars[i].setActive(i < _value);
				}
			}
		}
	
	public void show() 
		{
		_transition.ComeIn();
		}
	
	public void hide() 
		{
		_transition.Leave();
		}
	}
