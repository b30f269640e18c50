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
		PAUSE_RESUME,
		SETTINGS_SOUND,
		SETTINGS_MUSIC,
		SETTINGS_RESTORE,
		SETTINGS_REMOVEADS,
		WORLD_PLANET,
		LEVEL_ZONE,
		LEVEL_HARDNESS,
		QUIT_YES,
		RATE_YES,
		RATE_LATER
	}

	public ButtonType type;
	public UILabel label;
	public UISprite icon;
	/// <summary>Leaving goes back to the start position instead of on to the end one.</summary>
	public bool EndPositionAtStart;

	private bool _active = true;
	private Vector3? _start;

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
		if (_start != null)
		{
			GetComponent<TweenPosition>().from = _start.Value;
		}
		transition.ComeIn();
	}

	public void hide()
	{
		hide(0f);
	}

	/// <summary>A sliding button slides on past its shown place, as far as it came in, or back to its start.</summary>
	public void hide(float delay)
	{
		setDelay(delay);
		TweenPosition slide = GetComponent<TweenPosition>();
		if (slide != null)
		{
			_start = _start ?? slide.from;
			slide.from = EndPositionAtStart ? _start.Value : slide.to * 2f - _start.Value;
		}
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
