/*
 * Runs the home menu stage. Start plays menu music, hides some buttons when
 * AndroidPlugin.Core.IsAmazon() is true, and then either returns from a game, jumps straight to
 * level selection or plays the intro. show and hide animate the title, subtitle and buttons with
 * staggered delays, and input stays off until onMenuFinish sees the in-transition played.
 * clickHandler routes each MenuButton type to tracking, sounds, other stages or plugin calls,
 * while playand holds external actions behind a click sound with input blocked. Other screens
 * reach the stage through the static Instance, for instance to refresh the social icon or the
 * remove-ads button.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class HomeUI : MenuStage 
	{

	public GameObject title;
	public SocialPopup socialPopup;

	[Header("Boutons")]
	public MenuButton buttonStart;
	public MenuButton buttonMoreGames;
	public MenuButton buttonSettings;
	public MenuButton buttonAOTD;
	public MenuButton buttonSocial;
	public MenuButton buttonFB;
	public MenuButton buttonShare;
	public MenuButton buttonNewsLetter;
    public MenuButton buttonRemoveAds;
	public MenuButton buttonPromoSquadron;
	public GameObject socialIcon;
	public AppOfTheDay aotd;
	public GameObject subtitle;
	private TweenAlpha _alpha;
	
	static HomeUI _instance = null;
	/// <summary>
	/// Returns the instance set in Awake, and searches the scene only while that field is still
	/// null.
	/// </summary>
	public static HomeUI Instance 
		{
		get 
			{
			if (_instance == null) 
				{
				_instance = FindObjectOfType(typeof(HomeUI)) as HomeUI;
				}
			return _instance;
			}
		}

	public override void Awake()
		{
		// Set before base.Awake so that Instance has no need to fall back to a scene search once
		// this object is awake.
		_instance = this;
		base.Awake();
		_alpha = title.GetComponent<TweenAlpha>();
		// The title and subtitle start fully transparent so that their transitions in show fade
		// them in; setToEndOut puts them back at 1 when the intro is skipped.
		title.GetComponent<UITexture>().alpha = 0;
		subtitle.GetComponent<UITexture>().alpha = 0;
		}
		
	IEnumerator appOfDaywp8()
		{
		yield return new WaitForSeconds(0.1f);
		AndroidPlugin.Zalrivia.sendAppOfTheDay();
		}
		
	void Start() 
		{
		// SOUND
		SoundManager.Instance.PlayMusic("music_menu");

		// CHECK AMAZON
		if (AndroidPlugin.Core.IsAmazon()) 
			{
			buttonMoreGames.gameObject.SetActive(false);
			aotd.gameObject.SetActive(false);
			buttonSocial.icon.gameObject.SetActive(false);
			}

		// BACK FROM NEXT STAGE...
		if (LoadingUI.nextScene == LoadingUI.NextScene.Home) 
			{
			backFromGame();
			} 
		// ...OR LEVEL ?
		else if (LoadingUI.nextScene == LoadingUI.NextScene.Level) 
			{
			setToEndOut();
			gameObject.SetActive(false);
			LoadingMenuUI.Instance.hide();
			WorldSelectUI.Instance.showForLevels();
			LevelSelectUI.Instance.showForLevels();
			return;
			}

		// OTHERWISE SHOW
		show();

		// SIGN IN AT GAME QUIT
		if (PrefManager.isFirstSignIn) 
			{
			PrefManager.isFirstSignIn = false;
			if (!AndroidPlugin.Core.IsAmazon())
				PluginScript.Instance.GPGSLogin();
			}

		// FIRST GAME EVENT
		if (GameManager.runOnce)
			{
			GameManager.runOnce = false;
			PluginScript.Instance.track("gamestart");
			PluginScript.Instance.showPromo();
			}
		}
	
		
	public override void show() 
		{
		// On the way in the title alpha tween has no delay and a 1 s fade; hide uses a 0.3 s delay
		// and a 0.5 s fade.
		_alpha.delay = 0f;
		_alpha.duration = 1f;
		title.GetComponent<TransitionWidget>().ComeIn();
		subtitle.GetComponent<TransitionWidget>().ComeIn();
		// The numbers are per-button delays in seconds, giving a staggered entrance; the promo
		// button comes last at 1 s.
		buttonStart.show(0.5f);
		if (!AndroidPlugin.Core.IsAmazon())
			buttonMoreGames.show(0.55f);
		buttonAOTD.show(0.6f);
		buttonNewsLetter.show(0.65f);
		buttonSettings.show(0.8f);
		buttonSocial.show(0.65f);
		buttonFB.show(0.7f);
		buttonShare.show(0.75f);

		buttonPromoSquadron.show(1f);

		PluginScript.Instance.hidePub((int)Pubs.Type.Home);
		PluginScript.Instance.hidePub((int)Pubs.Type.Back);

		refreshSocial(PluginScript.Instance.isSignedIn());
		}

	public override void hide() 
		{
		deactivate();
		_alpha.delay = 0.3f;
		_alpha.duration = 0.5f;
		title.GetComponent<TransitionWidget>().Leave();
		subtitle.GetComponent<TransitionWidget>().Leave();
		buttonStart.hide(0);
		buttonMoreGames.hide(0.05f);
		buttonSettings.hide(0.3f);
		buttonAOTD.hide(0.15f);
		buttonSocial.hide(0.2f);
		buttonFB.hide(0.25f);
		buttonShare.hide(0.3f);
		buttonNewsLetter.hide(0.2f);

		buttonPromoSquadron.hide(0.1f);
		}
	




	public override void nextStage(bool back, bool moveBG) 
		{
		base.nextStage(back, moveBG);
		buttonPromoSquadron.hide();
		}

	public override void previousStage(bool back, bool moveBG) 
		{
		// These flags are set before base.previousStage so they are already in effect when the
		// base transition starts.
		buttonStart.EndPositionAtStart = true;
		buttonMoreGames.EndPositionAtStart = true;
		base.previousStage(back, moveBG);
		// The promo button follows 0.3 s after the stage's own position delay; a delay of 0.2
		// gives 0.5 s.
		buttonPromoSquadron.show(_position.delay + 0.3f);
		}





	public void backFromGame() 
		{
		LoadingMenuUI.Instance.setToEnd();
		LoadingMenuUI.Instance.hide();
		}
	
	/// <summary>
	/// Puts the stage and its widgets straight at their end state without animating, as Start does
	/// when jumping to level selection. It also raises selectedHardness by one and resets the
	/// planet to 1 and the zone to 0.
	/// </summary>
	public void setToEndOut() 
		{
		GameManager.selectedHardness++;
		GameManager.selectedPlanet = 1;
		GameManager.selectedZone = 0;
		_transition.SetToEnd();
		title.GetComponent<UITexture>().alpha = 1;
		title.GetComponent<TransitionWidget>().SetToEnd();
		subtitle.GetComponent<UITexture>().alpha = 1;
		subtitle.GetComponent<TransitionWidget>().SetToEnd();
		buttonStart.forceToEnd();
		buttonMoreGames.forceToEnd();
		buttonSettings.forceToEnd();
		buttonAOTD.forceToEnd();
		buttonSocial.forceToEnd();
		buttonFB.forceToEnd();
		buttonShare.forceToEnd();

		PluginScript.Instance.hidePub((int)Pubs.Type.Home);
		PluginScript.Instance.hidePub((int)Pubs.Type.Back);

		refreshSocial(PluginScript.Instance.isSignedIn());
		}

	protected override void setActivated(bool active) 
		{
		base.setActivated(active);
		buttonStart.setActive(active);
		buttonMoreGames.setActive(active);
		buttonSettings.setActive(active);
		buttonFB.setActive(active);
		buttonNewsLetter.setActive(activated);
		if (!AndroidPlugin.Core.IsAmazon())
			buttonSocial.setActive(active);
		buttonShare.setActive(active);
		aotd.GetComponent<BoxCollider2D>().enabled = active;
		}
	
	public override void clickHandler(MenuButton button) 
		{
			
		// Clicks are ignored while the stage is deactivated, for example during transitions or
		// while playand waits.
		if (!_activated)
			{
			return;
			}
	
		switch (button.type) 
			{
			// START BUTTON
			case MenuButton.ButtonType.HOME_START:
				PluginScript.Instance.track("home/start");
				deactivate();
				SoundManager.Instance.PlaySound("sfx_menu_click");

				// Any score above zero for planet 1, zone 0, indices 0 to 3 counts as having
				// played; with all four at 0 and isFirstGame set, the first branch runs.
				bool hasPlayedLevels = (PrefManager.getZoneScore(1, 0, 0) > 0 ||
				                        PrefManager.getZoneScore(1, 0, 1) > 0 ||
				                        PrefManager.getZoneScore(1, 0, 2) > 0 ||
				                        PrefManager.getZoneScore(1, 0, 3) > 0);

				if (PrefManager.isFirstGame && !hasPlayedLevels) 
					{
					GameManager.selectedPlanet = 1;
					GameManager.selectedZone = 0;
					GameManager.selectedHardness = 0;
					// A first game goes straight to gameplay at planet 1, zone 0, hardness 0, and
					// isFirstGame is cleared so that this path is not taken again.
					LoadingMenuUI.Instance.show(LoadingUI.NextScene.Game);
					SoundManager.Instance.StopSoundFadeOut("music_menu", 0.5f);
					PrefManager.isFirstGame = false;
					} 
				else
					{
					// Otherwise the home stage slides out and world select slides in.
					nextStage(false, true);
					WorldSelectUI.Instance.previousStage(true, false);
					}
				break;
				
			// MOREGAMES BUTTON
			case MenuButton.ButtonType.HOME_MOREGAMES:
				PluginScript.Instance.track("home/moregames");
				// Achievements
				AchievementManager.submitAchievement("com.renrivan.game.Squadron1945.MoreGames");
				StartCoroutine(playand("sfx_menu_click", delegate
					{
					PluginScript.Instance.showMoreGames();
					}));
				break;
				
			// OPTIONS BUTTON
			case MenuButton.ButtonType.HOME_SETTINGS:
				PluginScript.Instance.track("home/settings");
				hide();
				SoundManager.Instance.PlaySound("sfx_menu_click");
				SettingsUI.Instance.show();
				break;
				
			// SOCIAL BUTTON
			case MenuButton.ButtonType.HOME_SOCIAL:
				PluginScript.Instance.track("home/social");
				deactivate();
				SoundManager.Instance.PlaySound("sfx_menu_click");
				
				socialPopup.show();
				break;
				
			// FACEBOOK BUTTON
			case MenuButton.ButtonType.HOME_FACEBOOK:
				PluginScript.Instance.track("home/facebook");
				// Achievements
				AchievementManager.submitAchievement("com.renrivan.game.Squadron1945.Social");
				StartCoroutine(playand("sfx_menu_click", delegate 
					{
					PluginScript.Instance.showFacebook("FACEBOOK_PAGE_ID");
					}));
				break;
				
			// SHARE BUTTON
			case MenuButton.ButtonType.HOME_SHARE:
				string appName = TextManager.translate["app_name"];
				
				PluginScript.Instance.track("home/share");
				//Achievements
				AchievementManager.submitAchievement("com.renrivan.game.Squadron1945.Share");
				StartCoroutine(playand("sfx_menu_click", delegate 
					{
					// The share text gets the app name in place of %1s and googlshare in place of
					// %2s; the subject and title get only the app name.
					PluginScript.Instance.share(TextManager.translate["res_share"].Replace("%1s", appName).Replace("%2s", PluginScript.Instance.googlshare), TextManager.translate["share_subject"].Replace("%1s", appName), TextManager.translate["share_title"].Replace("%1s", appName), PluginScript.Instance.minipage);
					}));
				break;
			case MenuButton.ButtonType.HOME_NEWSLETTER:
				//Achievements
				AchievementManager.submitAchievement("com.renrivan.game.Squadron1945.Newsletter");
				PluginScript.Instance.track("home/newsletter");
				StartCoroutine(playand("sfx_menu_click", delegate 
					{
					Application.OpenURL ("http://m.games-studio.example/redir.aspx?quid=nl&os=Android&source=Squadron1945");	
					}));
				break;
			// REMOVE ADS
			case MenuButton.ButtonType.REMOVE_ADS:
				PluginScript.Instance.track("home/removeads");
				SoundManager.Instance.PlaySound("sfx_menu_click");
				// The sound plays here directly rather than through playand, so this stage is not
				// deactivated while the purchase flow opens.
				InAppManager.Instance.buyInApp();
				break;
			case MenuButton.ButtonType.HOME_PROMO_SQUADRON:
				// Opens the store page at once, with no sound, no tracking and no deactivation.
				Application.OpenURL("https://play.google.com/store/apps/details?id=com.renrivan.game.Squadron&referrer=utm_source%3DSquadron1945-Home%26utm_medium%3DSquadron1945-Home%26utm_campaign%3DSquadron1945-Home");
				break;
			}
		}
	
	/// <summary>
	/// Plays the sound, blocks input, waits 0.7 s of scaled time, runs the action and then
	/// reactivates input, so repeated taps during the wait are dropped.
	/// </summary>
	IEnumerator playand(string sound, System.Action act) 
		{
		SoundManager.Instance.PlaySound(sound);
		deactivate();
		yield return new WaitForSeconds(0.7f);
		act();
		activate();
		}
	
	public override void back() 
		{
		Debug.Log("BACK !");
		base.back();
		PluginScript.Instance.track("home/back");
		// Back from home slides this stage out and brings in the quit screen.
		nextStage(true, true);
		QuitUI.Instance.previousStage(false, false);
		}

	public override void onFinish() 
		{
		base.onFinish();
		}
	
	
	public void onMenuFinish(TransitionWidget transition) 
		{
		// Only a finished in-transition enables input; a finished out-transition leaves it off.
		if (transition.IsPlayed) 
			{
			activate();

			if (GameManager.ask4RateOnce) 
				{
				// The flag is cleared whether or not the prompt showed, so the check runs once per
				// ask4RateOnce; deactivate takes input away from home while the popup is up.
				if (PrefManager.showAsk4RateAtLaunch())
					{
					deactivate();
					Ask4RatePopup.Instance.show();
					if (TranslatedLabel.isDirtyLang())
						Ask4RatePopup.Instance.setActivated(true);
					}
				GameManager.ask4RateOnce = false;
				}
			}
		}
	
	public void refreshSocial() 
		{
		refreshSocial(PluginScript.Instance.isSignedIn());
		}
	
	/// <summary>
	/// SocialPopup.refresh also calls this, so the home icon follows the sign-in state shown in the
	/// popup.
	/// </summary>
	public void refreshSocial(bool active) 
		{
		// BUTTON
		buttonSocial.icon.spriteName = active ? "Icon_Gamecenter" : "Icon_Gamecenter_off";
		}

	public void refreshAdsButton()
		{
        // While settings, world select or the quit screen is active, the button is left as it is;
        // otherwise its visibility follows adsRemoved.
        if (SettingsUI.Instance.gameObject.activeSelf || WorldSelectUI.Instance.gameObject.activeSelf || QuitUI.Instance.gameObject.activeSelf)
            return;

        if (InAppManager.adsRemoved)
            buttonRemoveAds.hide();
        else
            buttonRemoveAds.show();
		}

	}
