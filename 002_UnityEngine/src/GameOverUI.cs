/*
 * Runs the game-over screen as a singleton with two entry paths. showGameOver sets _transShow and
 * plays the full sequence: onFinish chains the title, the background fade (particles follow its
 * alpha through Update), clearing the game and showing the buttons. show(anim), called from the
 * continue screen, either animates the title and buttons in or snaps everything to its end state.
 * Input and Escape work only after setActivated(true); retry restarts the game once the retry
 * button's leave ends, while home and Escape open the loading menu for Home.
 */
using UnityEngine;

public class GameOverUI : MonoBehaviour {

	public GameObject background;
	public GameObject title;
	public GameObject particles;
	public MenuButton buttonRetry;
	public MenuButton buttonHome;
	public Material[] particlesMat;

	/// <summary>
	/// True only for the showGameOver sequence; onFinish's title and fade-in steps run only when it
	/// is set, so callbacks after show(anim) don't repeat them.
	/// </summary>
	private bool _transShow;
	private bool _activated;
	private bool _fading;
	/// <summary>
	/// "retry" or "home"; onFinish restarts the game only for "retry".
	/// </summary>
	private string _selected;
	private TweenPosition _titlePos;
	private TweenAlpha _titleAlpha;
	private TransitionWidget _titleTransition;
	private TransitionWidget _bgTransition;
	private UIWidget _bgWidget;

	private static GameOverUI _instance = null;
    public  static GameOverUI Instance
	{
		get { return _instance; }
	}

	void Awake ()
	{
		_instance = this;
		
		_titlePos = title.GetComponent<TweenPosition>();
		_titleAlpha = title.GetComponent<TweenAlpha>();
		_titleTransition = title.GetComponent<TransitionWidget>();
		_bgTransition = background.GetComponent<TransitionWidget>();
		_bgWidget = background.GetComponent<UIWidget>();

		gameObject.SetActive(false);
		background.gameObject.SetActive(false);
		title.GetComponent<UILabel>().alpha = 0.0f;
	}

    private void Update()
    {
        if (_fading)
        {
            setParticlesAlpha(_bgWidget.alpha);
        }

        if (Input.GetKeyDown(KeyCode.Escape) && _activated)
        {
			if (PluginScript.Instance.zalriviaIsOpen)
			{
				return;
			}
            PluginScript.Instance.track("gameover/back/" + Director.Instance.getLevelString());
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

	public void show(bool anim)
	{
		_transShow = false;

		gameObject.SetActive(true);
		if (anim)
		{
			// Zero delay, so the title comes in at once instead of after showGameOver's 3 seconds.
			_titlePos.delay = 0f;
			_titleAlpha.delay = 0f;
			_titleTransition.ComeIn();
			showMenus();
		} else
		{
			// The instant path forces the background, particles, title and buttons to their end
			// states, enables input straight away and resets Time.timeScale to 1.
			background.gameObject.SetActive(true);
			background.gameObject.GetComponent<UIWidget>().alpha = 1;
			_bgTransition.SetToEnd();
			particles.SetActive(true);
			_titleTransition.SetToEnd();
			title.GetComponent<UILabel>().alpha = 1;
			buttonRetry.forceToEnd();
			buttonHome.forceToEnd();
			setActivated(true);
			Time.timeScale = 1f;
		}
		
		//Ads
		if (!InAppManager.adsRemoved)
		{
			// Ad slot 1 is the same one hide() removes with hidePub(1).
			PluginScript.Instance.showPub(1);
		}
	}
	
	public void showGameOver()
	{
		_transShow = true;

		gameObject.SetActive(true);
		
		// Same 3-second title delay as the continue screen; hide() sets both delays back to 0.
		_titlePos.delay = 3f;
		_titleAlpha.delay = 3f;
		_titleTransition.ComeIn();
		
		Director.Instance.isGameEnded = true;
		
		SoundManager.Instance.PlayMusic("music_gameover");
	}

	public void showBackground()
	{
		setParticlesAlpha(0f);

		background.gameObject.SetActive(true);
		_bgTransition.ComeIn();
		
		particles.SetActive(true);
		
		_fading = true;
	}
	
	public void showMenus()
	{
		buttonRetry.show();
		buttonHome.show(0.1f);
	}
	
	public void hide()
	{
		// Hides ad slot 1 on every call, whether or not it was shown.
		PluginScript.Instance.hidePub(1);
		_titlePos.delay = 0f;
		_titleAlpha.delay = 0f;
		_titleTransition.Leave ();
        buttonRetry.hide();
		buttonHome.hide();
	}

	private void back()
	{
		setActivated(false);
		returnToHome();
	}

	public void onFinish(GameObject target)
	{
		if (!base.gameObject.activeSelf)
			return;

		Debug.Log (target.name);

		switch (target.name)
		{
			case "Title":
				if (_transShow) {
					if (_titleTransition.IsPlayed) {
						showBackground ();
					} else {
						// The title has left during the full sequence, so the screen, its input
						// and the particles are switched off.
						gameObject.SetActive (false);
						PlayerInputs.Instance.forceMouseDown (true);
						particles.SetActive (false);
					}
				}
				break;
			 case "GameOverBG":
			 	if (_bgTransition.IsPlayed && _transShow) 
				{
					_fading = false;
					// Background fully in: music stops, the game freezes, the squadron clears and
					// the buttons appear, with the ad shown again unless ads are removed.
					MusicSource.Instance.StopMusics();
					Director.Instance.FreezeGame();
					Squadron.Instance.clearScreen();
					Game.Instance.visible = false;
					showMenus();
					
					if (!InAppManager.adsRemoved)
						PluginScript.Instance.showPub(1);
				}
                else if(!_bgTransition.IsPlayed)
                {
                    // A finished background leave deactivates the screen whatever _transShow
                    // holds.
                    gameObject.SetActive(false);
                }
				break;
			case "Button_Retry":
				// The retry button's leave has finished; the game restarts only if retry was the
				// choice.
				if (!target.GetComponent<TransitionWidget>().IsPlayed) 
				{
					if (_selected == "retry") 
					{
						_bgTransition.Leave();
						Game.Instance.visible = true;
						// Re-enables fading so the particles fade out along with the leaving
						// background.
						_fading = true;
						Director.Instance.UnfreezeGame();
						Director.Instance.RestartGame();
					}
				} else 
				{
					setActivated(true);
				}
				break;
		}
	}

	public void clickHandler(MenuButton button)
	{
		if (!_activated)
			return;
		switch (button.type) {
			case MenuButton.ButtonType.GAMEOVER_RETRY :
				setActivated(false);
                PluginScript.Instance.track("gameover/retry/" + Director.Instance.getLevelString());
                SoundManager.Instance.PlaySound("sfx_menu_click");
                // Fades the game-over music out over 0.5 instead of cutting it.
                SoundManager.Instance.StopSoundFadeOut("music_gameover", 0.5f);

                hide();
                PlayerInputs.Instance.forceMouseDown();
				_selected = "retry";
				break;
			case MenuButton.ButtonType.GAMEOVER_HOME:
				setActivated(false);
                PluginScript.Instance.track("gameover/home/" + Director.Instance.getLevelString());
                SoundManager.Instance.PlaySound("sfx_menu_click");
			    SoundManager.Instance.StopSoundFadeOut("music_gameover", 0.5f);
				returnToHome ();
				break;
		}
	}

	/// <summary>
	/// Shared by the home button and Escape; sets _selected to "home" so the retry branch in
	/// onFinish never restarts the game.
	/// </summary>
	private void returnToHome()
	{
		_selected = "home";
		hide();
		LoadingMenuUI.Instance.show(LoadingUI.NextScene.Home);
	}
	
	private void setParticlesAlpha(float alpha)
	{
		for (var i = 0; i < particlesMat.Length; i++) {
			particlesMat [i].SetFloat ("_Alpha", alpha);
		}
	}

}
