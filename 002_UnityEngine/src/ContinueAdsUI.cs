/*
 * Runs the screen that offers a rewarded ad to continue after a run ends, as a singleton reached
 * through Instance. showContinue plays the title in after a 3-second tween delay.
 * Transition-finish callbacks sent to onFinish then chain the title, the background fade and the
 * menu buttons. While _fading is set, Update copies the background widget's alpha into the
 * particle materials. Input is accepted only after setActivated(true); yes shows a Unity Ads
 * video, while no or Escape animates the screen out and then opens GameOverUI.
 */
using UnityEngine;
using System.Text.RegularExpressions;

public class ContinueAdsUI : MonoBehaviour {

	public GameObject background;
	public GameObject title;
	public GameObject text;
	public GameObject particles;
	public MenuButton buttonRetry;
	public MenuButton buttonHome;
	public Material[] particlesMat;
	public TranslatedLabel quitLabel;

	/// <summary>
	/// Set only through setActivated; both the Escape check in Update and clickHandler return early
	/// while it is false.
	/// </summary>
	private bool _activated;
	private bool _fading;
	/// <summary>
	/// Set to "no" by back and the no button; onFinish compares it when the Button_Yes leave
	/// transition ends.
	/// </summary>
	private string _selected;
	private TweenPosition _titlePos;
	private TweenAlpha _titleAlpha;
	private TransitionWidget _titleTransition;
	private TransitionWidget _textTransition;
	private TransitionWidget _bgTransition;
	private UIWidget _bgWidget;

	/// <summary>
	/// Assigned in each Awake, so the most recently woken instance wins; null until then.
	/// </summary>
	private static ContinueAdsUI _instance = null;
    public  static ContinueAdsUI Instance
	{
		get { return _instance; }
	}

	void Awake ()
	{
		_instance = this;
		
		_titlePos = title.GetComponent<TweenPosition>();
		_titleAlpha = title.GetComponent<TweenAlpha>();
		_titleTransition = title.GetComponent<TransitionWidget>();
		_textTransition = text.GetComponent<TransitionWidget>();
		_bgTransition = background.GetComponent<TransitionWidget>();
		_bgWidget = background.GetComponent<UIWidget>();

		// Starts inactive with both labels at zero alpha, so the first ComeIn fades in from
		// invisible.
		gameObject.SetActive(false);
		background.gameObject.SetActive(false);
		title.GetComponent<UILabel>().alpha = 0.0f;
		text.GetComponent<UILabel>().alpha = 0.0f;

		// Removes every run of "?", "¿" or full-width "？" from the translated text, then trims, so
		// "Quit ?" becomes "Quit".
		quitLabel.setLabel(Regex.Replace(TextManager.translate ["res_quit"], @"[?¿？]+", string.Empty).Trim());
	}

    private void Update()
    {
        if (_fading)
        {
            setParticlesAlpha(_bgWidget.alpha);
        }

        if (Input.GetKeyDown(KeyCode.Escape) && _activated)
        {
			// Escape does nothing here while PluginScript reports zalriviaIsOpen.
			if (PluginScript.Instance.zalriviaIsOpen)
			{
				return;
			}
            PluginScript.Instance.track("badjob/back");
            SoundManager.Instance.PlaySound("sfx_menu_back");
            back();
        }
    }
    public void setActivated(bool active)
	{
		_activated = active;
		buttonRetry.setActive(active);
		buttonHome.setActive(active);
	}

	public void showContinue()
	{
		gameObject.SetActive(true);
		
		// Holds the title back 3 seconds; hide(true) resets both delays to 0 before leaving.
		_titlePos.delay = 3f;
		_titleAlpha.delay = 3f;
		_titleTransition.ComeIn();
		
		Director.Instance.isGameEnded = true;
		
		SoundManager.Instance.PlayMusic("music_gameover");
	}

	public void showBackground()
	{
		// Particles start transparent, then follow the background alpha through Update while
		// _fading is true.
		setParticlesAlpha(0f);

		background.gameObject.SetActive(true);
		_textTransition.ComeIn();
		_bgTransition.ComeIn();
		particles.SetActive(true);
		
		_fading = true;
	}

	public void showMenus()
	{
		buttonRetry.show();
		// The home button appears 0.1 later than retry, staggering the two.
		buttonHome.show(0.1f);
	}

	/// <summary>
	/// With anim, plays the leave transitions and lets onFinish continue the flow; without it,
	/// snaps every part to its start state and deactivates the whole screen at once.
	/// </summary>
	public void hide(bool anim)
	{
		if (anim) 
		{
			//need to set delay to 0 (showing with anim sets it to 3)
			_titlePos.delay = 0f;
			_titleAlpha.delay = 0f;
			_titleTransition.Leave ();
			_textTransition.Leave ();
			buttonRetry.hide();
			buttonHome.hide();

        } else
		{
			_titleTransition.ResetToBeginning();
			_textTransition.ResetToBeginning();
			buttonRetry.setToStart();
			buttonHome.setToStart();
            _bgTransition.ResetToBeginning();
            background.gameObject.SetActive(false);
			particles.SetActive(false);
			gameObject.SetActive(false);
		}
	}

	private void back()
	{
		setActivated(false);
		MusicSource.Instance.StopMusics();
		_selected = "no";
		hide(true);
	}

	public void onFinish(GameObject target)
	{
		// Callbacks are ignored once this object is inactive, e.g. after hide(false).
		if (!base.gameObject.activeSelf)
			return;

		// Dispatches on the finished object's name; IsPlayed true is handled as a finished ComeIn,
		// false as a finished Leave.
		switch (target.name)
		{
			case "Title":
				if (_titleTransition.IsPlayed) {
					showBackground();
				}else
				{
					gameObject.SetActive(false);
					PlayerInputs.Instance.forceMouseDown(true);
				}
				break;
			case "GameOverBG":
				if (_bgTransition.IsPlayed) {
					_fading = false;
					// Background fully in: the game is frozen, cleared and hidden before the
					// buttons appear.
					MusicSource.Instance.PauseDefaultMusic();
					Director.Instance.FreezeGame();
					Director.Instance.clearStage();
					Game.Instance.visible = false;
					showMenus();
				}
				break;
			case "Button_Yes":
				if (!target.GetComponent<TransitionWidget>().IsPlayed) {
					if (_selected == "yes") {
						_bgTransition.Leave();
						Game.Instance.visible = true;
						resumeGame();
					} else {
						GameOverUI.Instance.show(true);
					}
				} else {
					// Buttons have finished appearing, so input is enabled and particle tracking
					// stops.
					setActivated(true);
					_fading = false;
				}
				break;
		}
	}

	public void clickHandler(MenuButton button)
	{
		if (!_activated)
			return;
		switch (button.type) {
			case MenuButton.ButtonType.CONTINUE_YES :
				setActivated(false);
				// Hides instantly so the ad plays over an empty screen.
				hide(false);
                PluginScript.Instance.track("video/yes/" + Director.Instance.getLevelString());
                SoundManager.Instance.PlaySound("sfx_menu_click");
				SoundManager.Instance.StopSound("music_gameover");
				// Incremented on every yes press; it is never reset here.
				UnityAdsManager.unityAdsRetrys++;
                UnityEngine.Advertisements.ShowOptions unityOptions = new UnityEngine.Advertisements.ShowOptions();
			    // The ad result goes to UnityAdsManager rather than to this class.
			    unityOptions.resultCallback = UnityAdsManager.Instance.UnityAdsResult;

			    UnityEngine.Advertisements.Advertisement.Show("rewardedVideoZone", unityOptions);
				break;
			case MenuButton.ButtonType.CONTINUE_NO :
				setActivated(false);
                PluginScript.Instance.track("video/no/" + Director.Instance.getLevelString());
                SoundManager.Instance.PlaySound("sfx_menu_click");
				MusicSource.Instance.StopMusics();
				_selected = "no";
				hide(true);
				break;
		}
	}

	/// <summary>
	/// Skips every animation and shows the game-over screen in its final state.
	/// </summary>
	public void gotoGameOver()
	{
		MusicSource.Instance.StopMusics();
		hide(false);
		GameOverUI.Instance.show(false);
	}

	private void setParticlesAlpha(float alpha)
	{
		// Writes the shader's "_Alpha" float on each material; an empty array changes nothing.
		for (var i = 0; i < particlesMat.Length; i++) {
			particlesMat [i].SetFloat ("_Alpha", alpha);
		}
	}
	
	/// <summary>
	/// Re-enables input and game visibility before restarting, unlike resumeGame, which only
	/// restarts.
	/// </summary>
	public void onAdsFinish()
	{
		PlayerInputs.Instance.forceMouseDown();
		Game.Instance.visible = true;
		
		Director.Instance.RestartGameAfterContinue();
	}
	
	public void resumeGame()
	{
		Director.Instance.RestartGameAfterContinue();
	}
}
