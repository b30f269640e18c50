using UnityEngine;

/// <summary>
/// The popup asking for a rating; it starts hidden. Rate opens the game's store page; rate, later or
/// Back close it, and closing gives the input back to the screen that opened it.
/// </summary>
public class Ask4RatePopup : MonoBehaviour
{
	private static Ask4RatePopup _instance;

	public static Ask4RatePopup Instance
	{
		get { return _instance; }
	}

	private bool _activated;
	private TransitionWidget _transition;

	private void Awake()
	{
		_instance = this;
		_transition = GetComponent<TransitionWidget>();
		gameObject.SetActive(false);
	}

	private void Update()
	{
		if (Input.GetKeyDown(KeyCode.Escape) && _activated)
		{
			SoundManager.Instance.PlaySound("sfx_menu_back");
			close();
		}
	}

	public void show()
	{
		gameObject.SetActive(true);
		_transition.ComeIn();
		Debug.Log("Rating popup shown");
	}

	public void setActivated(bool active)
	{
		_activated = active;
	}

	public void clickHandler(MenuButton button)
	{
		if (!_activated)
		{
			return;
		}
		if (button.type == MenuButton.ButtonType.RATE_YES)
		{
			Application.OpenURL(PluginScript.Instance.googlshare);
		}
		SoundManager.Instance.PlaySound("sfx_menu_click");
		close();
	}

	private void close()
	{
		setActivated(false);
		_transition.Leave();
	}

	/// <summary>Once in, the popup takes taps; once gone, Home or the good-job screen takes them back.</summary>
	public void onFinish()
	{
		if (_transition.IsPlayed)
		{
			setActivated(true);
			return;
		}
		gameObject.SetActive(false);
		if (HomeUI.Instance != null)
		{
			HomeUI.Instance.activate();
		}
		else
		{
			GoodJobUI.Instance.setActivated(true);
		}
	}
}
