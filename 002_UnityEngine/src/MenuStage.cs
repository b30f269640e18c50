using UnityEngine;

/// <summary>
/// A menu stage that slides in (previousStage) and out (nextStage) through its TransitionWidget and
/// TweenPosition. Taps and Back are taken only while it is activated.
/// </summary>
public class MenuStage : MonoBehaviour
{
	protected TweenPosition _position;
	protected TransitionWidget _transition;
	protected bool _activated;

	public bool activated
	{
		get { return _activated; }
	}

	public virtual void Awake()
	{
		_position = GetComponent<TweenPosition>();
		_transition = GetComponent<TransitionWidget>();
	}

	private void Update()
	{
		if (Input.GetKeyDown(KeyCode.Escape) && _activated)
		{
			back();
		}
	}

	public void activate()
	{
		setActivated(true);
	}

	public void deactivate()
	{
		setActivated(false);
	}

	protected virtual void setActivated(bool active)
	{
		_activated = active;
	}

	public virtual void show()
	{
		gameObject.SetActive(true);
		_transition.ComeIn();
	}

	public virtual void hide()
	{
		deactivate();
		_transition.Leave();
	}

	public virtual void nextStage(bool back, bool moveBG)
	{
		deactivate();
		_position.delay = 0f;
		_transition.Leave();
	}

	public virtual void previousStage(bool back, bool moveBG)
	{
		gameObject.SetActive(true);
		_transition.ComeIn();
	}

	/// <summary>Shown at once, as when coming back from a game to level selection.</summary>
	public virtual void showForLevels()
	{
		gameObject.SetActive(true);
		_transition.SetToEnd();
		activate();
	}

	public virtual void clickHandler(MenuButton button)
	{
	}

	public virtual void back()
	{
		deactivate();
		SoundManager.Instance.PlaySound("sfx_menu_back");
	}

	/// <summary>Coming in activates the stage; leaving switches it off.</summary>
	public virtual void onFinish()
	{
		if (_transition.IsPlayed)
		{
			activate();
		}
		else
		{
			gameObject.SetActive(false);
		}
	}
}
