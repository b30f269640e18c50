using UnityEngine;

/// <summary>
/// A menu button: shows and hides through its transition, and a tap (NGUI's OnClick message) calls
/// clickHandler(button) on the screens above it while the button is active.
/// </summary>
public class MenuButton : MonoBehaviour
{
	public enum ButtonType
	{
		HOME_START,
		HOME_MOREGAMES,
		HOME_SETTINGS,
		HOME_SOCIAL,
		HOME_FACEBOOK,
		HOME_SHARE,
		HOME_NEWSLETTER,
		HOME_PROMO_SQUADRON,
		REMOVE_ADS,
		SOCIAL_CLOSE,
		SOCIAL_CONNECT,
		SOCIAL_LEADERBOARD,
		SOCIAL_ACHIEVEMENTS,
		OK,
		GOODJOB_CONTINUE,
		GOODJOB_HOME,
		GAMEOVER_RETRY,
		GAMEOVER_HOME,
		CONTINUE_YES,
		CONTINUE_NO,
		INGAME_PAUSE,
		PAUSE_RESUME
	}

	public ButtonType type;
	public UILabel label;
	public UISprite icon;
	/// <summary>Leaving goes back to the start position instead of on to the end one.</summary>
	public bool EndPositionAtStart;

	private bool _active = true;

	private TransitionWidget transition
	{
		get { return GetComponent<TransitionWidget>(); }
	}

	private void OnClick()
	{
		if (_active)
		{
			SendMessageUpwards("clickHandler", this, SendMessageOptions.DontRequireReceiver);
		}
	}

	public void setActive(bool active)
	{
		_active = active;
	}

	public void show()
	{
		show(0f);
	}

	public void show(float delay)
	{
		gameObject.SetActive(true);
		setDelay(delay);
		transition.ComeIn();
	}

	public void hide()
	{
		hide(0f);
	}

	public void hide(float delay)
	{
		setDelay(delay);
		transition.Leave();
	}

	private void setDelay(float delay)
	{
		foreach (UITweener tween in GetComponents<UITweener>())
		{
			tween.delay = delay;
		}
	}

	/// <summary>Every part jumps to its end state.</summary>
	public void forceToEnd()
	{
		gameObject.SetActive(true);
		transition.SetToEnd();
	}

	public void setToStart()
	{
		transition.ResetToBeginning();
	}
}
