/*
 * Drives the menu scenes end to end through the Play helper. Each test loads a scene, then taps
 * buttons by type or by object name, presses back and waits. It then checks three things: which
 * menu stage is active and which scene is loaded, what PrefManager and GameManager hold, and which
 * lines Play.Output caught on the console. Tracking, URL opening, sharing and store calls show up
 * only in that captured text, so many asserts match its wording. The waits between taps come
 * before asserts that expect the screen change to be complete.
 */
using UnityEngine;
using Xunit;
using Type = MenuButton.ButtonType;

public class MenuJobTests
{
	[Fact]
	public void HomeComesInAndAFirstStartGoesStraightIntoTheFirstLevel()
	{
		// The first Home visit plays the menu music, tracks the game start and requests the app of
		// the day.
		string output = Play.Output(() => { Play.Scene("Home"); Play.Wait(2f); });
		Assert.Contains("play music_menu", output);
		Assert.Contains("track gamestart", output);
		Assert.Contains("app of the day requested", output);
		Assert.True(HomeUI.Instance.activated);
		Assert.Equal("Icon_Gamecenter", HomeUI.Instance.buttonSocial.icon.spriteName);
		// Checked before any tap: the home screen must be active and isFirstSignIn already
		// cleared.
		Assert.False(PrefManager.isFirstSignIn);
		Play.Tap(Type.HOME_START);
		Assert.Equal("Game", PlayerLoop.LoadedScene);
		// A first game skips world select and loads Game at planet 1, zone 0, hardness 0, with
		// isFirstGame false afterwards.
		Assert.Equal((1, 0, 0, false), (GameManager.selectedPlanet, GameManager.selectedZone, GameManager.selectedHardness, PrefManager.isFirstGame));

		// Reloading Home with isFirstGame now false takes the other path. Start stays in Home,
		// opens world select, hides the home screen and sends no game-start tracking.
		PlayerLoop.LoadScene("Home");
		Play.Wait(2f);
		output = Play.Output(() => { Play.Tap(Type.HOME_START); Play.Wait(1f); });
		Assert.DoesNotContain("track gamestart", output);
		Assert.Equal("Home", PlayerLoop.LoadedScene);
		Assert.True(WorldSelectUI.Instance.activated);
		Assert.False(HomeUI.Instance.gameObject.activeSelf);
	}

	[Fact]
	public void HomeButtonsReachTheirServices()
	{
		Play.Scene("Home");
		Play.Wait(2f);
		string output = Play.Output(() =>
		{
			// Each service button gets a one-second gap, and the promo tap comes last with no
			// wait.
			foreach (Type type in new[] { Type.HOME_MOREGAMES, Type.HOME_FACEBOOK, Type.HOME_SHARE, Type.HOME_NEWSLETTER })
			{
				Play.Tap(type);
				Play.Wait(1f);
			}
			Play.Tap(Type.HOME_PROMO_SQUADRON);
		});
		Assert.Contains("track home/moregames", output);
		Assert.Contains("[device] more games", output);
		Assert.Contains("open URL https://www.facebook.com/FACEBOOK_PAGE_ID", output);
		Assert.Contains("share 'Share Sky Shooter' (Sky Shooter): I'm playing Sky Shooter! Get it here: https://play.google.com/store/apps/details?id=", output);
		Assert.Contains("track home/newsletter", output);
		Assert.Contains("open URL https://play.google.com/store/apps/details?id=", output);
		// Each tapped button also prints a line ending in its dotted id, so one such line is
		// expected per service button.
		foreach (string id in new[] { "MoreGames", "Social", "Share", "Newsletter" }) Assert.Contains("." + id + "\n", output);
		Assert.True(HomeUI.Instance.activated);
		// Settings replaces the home screen, so Home is inactive once settings is active.
		Assert.Contains("track home/settings", Play.Output(() => { Play.Tap(Type.HOME_SETTINGS); Play.Wait(1f); }));
		Assert.True(SettingsUI.Instance.activated);
		Assert.False(HomeUI.Instance.activated);
	}

	[Fact]
	public void BackFromEachStageReturnsToTheOneBeforeItAndQuitEndsTheGame()
	{
		// One back press plus 1.5 s must leave stage active and the stage it left hidden.
		void BackTo(MenuStage stage, MenuStage left)
		{
			Play.Back();
			Play.Wait(1.5f);
			Assert.True(stage.activated && !left.gameObject.activeSelf);
		}
		Play.Scene("Home");
		// Cleared before the wait so start opens world select instead of loading the first level.
		PrefManager.isFirstGame = false;
		Play.Wait(2f);
		// Held to compare where the start button sits on two settings visits. It is at x = 4 the
		// first time and x = -4 after a round trip through world and level select.
		Transform start = HomeUI.Instance.buttonStart.transform;
		Play.Tap(Type.HOME_SETTINGS);
		Play.Wait(1f);
		Assert.Equal(new Vector3(4, 0, 0), start.localPosition);
		BackTo(HomeUI.Instance, SettingsUI.Instance);
		Play.Tap(Type.HOME_START);
		Play.Wait(1f);
		Play.Tap("Button_Planet_2");
		Play.Wait(1f);
		Assert.True(LevelSelectUI.Instance.activated && !WorldSelectUI.Instance.gameObject.activeSelf);
		BackTo(WorldSelectUI.Instance, LevelSelectUI.Instance);
		BackTo(HomeUI.Instance, WorldSelectUI.Instance);
		Play.Tap(Type.HOME_SETTINGS);
		Play.Wait(1f);
		Assert.Equal(new Vector3(-4, 0, 0), start.localPosition);
		BackTo(HomeUI.Instance, SettingsUI.Instance);
		// Back on the home screen itself is tracked and opens the quit prompt. Back from the
		// prompt returns to Home, and a further back followed by QUIT_YES quits.
		Assert.Contains("track home/back", Play.Output(Play.Back));
		Play.Wait(1f);
		Assert.True(QuitUI.Instance.activated && !HomeUI.Instance.gameObject.activeSelf);
		BackTo(HomeUI.Instance, QuitUI.Instance);
		Play.Back();
		Play.Wait(1f);
		Assert.Contains("[engine] quit", Play.Output(() => Play.Tap(Type.QUIT_YES)));
		Assert.True(PlayerLoop.Quitted);
	}

	[Fact]
	public void SettingsSwitchSoundAndMusicRestoreAndOpenTheRemoveAdsPopup()
	{
		Play.Scene("Home");
		Play.Wait(2f);
		Play.Tap(Type.HOME_SETTINGS);
		Play.Wait(1f);
		// Music toggles off then on. Off clears musicEnabled and stops the menu music, and on
		// starts it again.
		Play.Tap(Type.SETTINGS_MUSIC);
		Assert.False(PrefManager.musicEnabled || SoundManager.Instance.isMusicPlaying("music_menu"));
		Assert.Contains("play music_menu", Play.Output(() => Play.Tap(Type.SETTINGS_MUSIC)));
		// Once sound is off, the toggle's own tap prints no click sound.
		Assert.DoesNotContain("sfx_menu_click", Play.Output(() => Play.Tap(Type.SETTINGS_SOUND)));
		Assert.False(PrefManager.soundEnabled);
		Assert.Contains("restore purchases", Play.Output(() => Play.Tap(Type.SETTINGS_RESTORE)));
		// Remove ads opens its popup and deactivates settings at once. OK closes the popup, and
		// settings is active again half a second later.
		Play.Tap(Type.SETTINGS_REMOVEADS);
		Assert.False(SettingsUI.Instance.activated);
		Play.Wait(0.5f);
		Play.Tap(Type.OK);
		Play.Wait(0.5f);
		Assert.True(SettingsUI.Instance.activated && !SettingsUI.Instance.removeAdsPopup.gameObject.activeSelf);
		Play.Tap(Type.SETTINGS_REMOVEADS);
		Play.Wait(0.5f);
		// Back while the popup is open is tracked under the popup's own page.
		Assert.Contains("track home/removeads/back", Play.Output(Play.Back));
	}

	[Fact]
	public void LevelSelectionStartsAnUnlockedZoneAndRefusesALockedOne()
	{
		Play.Scene("Home");
		PrefManager.isFirstGame = false;
		Play.Wait(2f);
		Play.Tap(Type.HOME_START);
		Play.Wait(1f);
		Play.Tap("Button_Planet_1");
		Play.Wait(1f);
		// On fresh saves, zone 2 of planet 1 at hard is locked, so the tap leaves Home loaded and
		// the zone unchanged.
		Play.Tap("Button_Hard");
		Play.Tap("Button_Zone_2");
		Assert.Equal(("Home", 0), (PlayerLoop.LoadedScene, GameManager.selectedZone));
		// Arguments are planet, zone, hardness. The next assert shows Button_Zone_2 maps to zone 1
		// and Button_Hard to hardness 2.
		PrefManager.unlockZone(1, 1, 2);
		Play.Tap("Button_Zone_2");
		Assert.Equal(("Game", 1, 1, 2), (PlayerLoop.LoadedScene, GameManager.selectedPlanet, GameManager.selectedZone, GameManager.selectedHardness));
	}

	[Fact]
	public void TheRatingPromptIsAnsweredOrPutOffAndGivesTheInputBack()
	{
		Play.Scene("Home");
		// Two calls advance the launch counter, and ask4RateOnce is set. On the reload the prompt
		// shows, disables the home screen and clears the flag.
		PrefManager.showAsk4RateAtLaunch();
		PrefManager.showAsk4RateAtLaunch();
		GameManager.ask4RateOnce = true;
		PlayerLoop.LoadScene("Home");
		Play.Wait(2f);
		Assert.True(Ask4RatePopup.Instance.gameObject.activeSelf);
		Assert.False(HomeUI.Instance.activated || GameManager.ask4RateOnce);
		Assert.Contains("open URL https://play.google.com/store/apps/details?id=", Play.Output(() => Play.Tap(Type.RATE_YES)));
		Play.Wait(0.5f);
		Assert.True(HomeUI.Instance.activated && !Ask4RatePopup.Instance.gameObject.activeSelf);

		Play.Scene("Game");
		// Four good-job counts are taken here; RuleTests shows the fifth is the first that asks.
		// After 17 seconds of play the prompt is up.
		for (int i = 0; i < 4; i++) PrefManager.showAsk4RateAtGoodJob();
		Play.Wait(17f);
		Assert.True(Ask4RatePopup.Instance.gameObject.activeSelf);
		// The open prompt takes the first home tap. Back closes the prompt with Game still loaded,
		// and only the second tap loads Home.
		Play.Tap(Type.GOODJOB_HOME);
		Play.Back();
		Play.Wait(0.5f);
		Assert.Equal("Game", PlayerLoop.LoadedScene);
		Assert.False(Ask4RatePopup.Instance.gameObject.activeSelf);
		Play.Tap(Type.GOODJOB_HOME);
		Assert.Equal("Home", PlayerLoop.LoadedScene);
	}

	[Fact]
	public void SocialPopupConnectsShowsAndCloses()
	{
		Play.Scene("Home");
		Play.Wait(2f);
		Play.Tap(Type.HOME_SOCIAL);
		Play.Wait(1f);
		SocialPopup popup = HomeUI.Instance.socialPopup;
		UILabel connect = popup.buttonConnect.GetComponentInChildren<UILabel>();
		// Starts signed in. Each connect tap flips sign-in together with the button label, the
		// leaderboard label color and the home social icon.
		Assert.Equal("Sign out", connect.text);
		Play.Tap(Type.SOCIAL_CONNECT);
		Assert.Equal(("Sign in", Color.black, "Icon_Gamecenter_off"), (connect.text, popup.buttonLeaderboard.label.color, HomeUI.Instance.buttonSocial.icon.spriteName));
		Assert.False(AndroidPlugin.GameServices.isSignedIn());
		Play.Tap(Type.SOCIAL_CONNECT);
		Assert.Equal(("Sign out", Color.white, "Icon_Gamecenter"), (connect.text, popup.buttonLeaderboard.label.color, HomeUI.Instance.buttonSocial.icon.spriteName));
		string output = Play.Output(() => { Play.Tap(Type.SOCIAL_LEADERBOARD); Play.Tap(Type.SOCIAL_ACHIEVEMENTS); });
		Assert.Contains("show all leaderboards", output);
		Assert.Contains("show achievements", output);
		// The home screen stays inactive while the popup is open.
		Assert.False(HomeUI.Instance.activated);
		Play.Tap(Type.SOCIAL_CLOSE);
		Play.Wait(1f);
		Assert.False(popup.gameObject.activeSelf);
		Assert.True(HomeUI.Instance.activated);
		Play.Tap(Type.HOME_SOCIAL);
		Play.Wait(1f);
		// Signs out, closes with back and reopens, so the leaderboard tap then prints nothing.
		Play.Tap(Type.SOCIAL_CONNECT);
		Play.Back();
		Play.Wait(1f);
		Assert.False(popup.gameObject.activeSelf);
		Play.Tap(Type.HOME_SOCIAL);
		Play.Wait(1f);
		Assert.DoesNotContain("show all leaderboards", Play.Output(() => Play.Tap(Type.SOCIAL_LEADERBOARD)));
	}

	[Fact]
	public void RemovingAdsIsUnpaidUntilTheStoreSaysPaid()
	{
		Play.Scene("Home");
		Play.Wait(2f);
		// The first purchase attempt fails and leaves ads on. The success callback is then sent by
		// SendMessage to the AndroidEventHandler object.
		Assert.Contains("Purchase of remove_ads not completed", Play.Output(() => Play.Tap(Type.REMOVE_ADS)));
		Assert.False(InAppManager.adsRemoved);
		GameObject.Find("AndroidEventHandler").SendMessage("Inapp_onItemPurchaseOK", "remove_ads");
		Assert.True(InAppManager.adsRemoved);
		Play.Wait(1f);
		Assert.False(HomeUI.Instance.buttonRemoveAds.GetComponent<TransitionWidget>().IsPlayed);
		// adsRemoved persists through a Home reload and a restore call.
		PlayerLoop.LoadScene("Home");
		Assert.True(InAppManager.adsRemoved);
		InAppManager.Instance.restoreInApp();
		Assert.True(InAppManager.adsRemoved);
	}
}
