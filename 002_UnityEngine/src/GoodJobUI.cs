/*
 * Runs the end-of-level screen: showGoodJob records the previous best, sets the title and starts
 * the title and background transitions along with the end jingle and music. onFinish then drives
 * the next steps by the name of the object whose transition finished: the Background brings in the
 * menus and pauses time, Button_Home unlocks input, and the Title, once it has left, switches the
 * whole screen off. The _activated flag, set through setActivated, gates both Escape and the
 * buttons. Continue either advances to the next stage in place or loads the level selection or
 * home scene.
 */
using UnityEngine;
using System.Collections.Generic;
using Ionic.Zlib;

public class GoodJobUI : MonoBehaviour {

    /// <summary>
    /// Indexed by GameManager.selectedHardness in showMenus, so only values 0 to 3 have an entry
    /// here.
    /// </summary>
    public static readonly string[] HARDNESS = { "res_easy", "res_medium", "res_hard", "res_extreme" };
    /// <summary>
    /// Set in Awake, so each new instance replaces the previous one.
    /// </summary>
    private static GoodJobUI _instance = null;
    public static GoodJobUI Instance {
        get { return _instance; }
    }
    public GameObject background;
    public GameObject title;
    public TranslatedLabel level;
    public TranslatedLabel hardness;
    public GoodjobStars stars;
    public UILabel score;
    public UILabel best;
    public MenuButton buttonContinue;
    public MenuButton buttonHome;

    /// <summary>
    /// Becomes true only once the Home button has finished coming in, or from testAsk4Rate when no
    /// rating popup is shown.
    /// </summary>
    private bool _activated;
    private int _best;
    private TweenPosition _titlePos;
    private TweenAlpha _titleAlpha;
    private TransitionWidget _titleTransition;
    private TransitionWidget _bgTransition;

    static Dictionary<string, int> tf;

    /// <summary>
    /// Caches the transition components of the title and background, then hides the object, the
    /// background and the title text so nothing is visible until showGoodJob.
    /// </summary>
    private void Awake() {
        _instance = this;
        _titlePos = title.GetComponent<TweenPosition>();
        _titleAlpha = title.GetComponent<TweenAlpha>();
        _titleTransition = title.GetComponent<TransitionWidget>();
        _bgTransition = background.GetComponent<TransitionWidget>();
        gameObject.SetActive(false);
        background.gameObject.SetActive(false);
        title.GetComponent<UILabel>().alpha = 0;
    }
    void Update() {
        // Escape is ignored until the buttons are ready, and while zalriviaIsOpen is set.
        if (Input.GetKeyDown(KeyCode.Escape) && _activated) {
            if (PluginScript.Instance.zalriviaIsOpen) {
                return;
            }
            PluginScript.Instance.track("goodjob/back/" + Director.Instance.getLevelString());
            SoundManager.Instance.PlaySound("sfx_menu_back");
            back();
        }
    }

    /// <summary>
    /// Keeps the flag and the enabled state of both buttons in step.
    /// </summary>
    public void setActivated(bool active) {
        _activated = active;
        buttonContinue.setActive(active);
        buttonHome.setActive(active);
    }

    public void showGoodJob() {
        gameObject.SetActive(true);
        // The best before this run, read before the level's end saves the new score.
        _best = PrefManager.getZoneScore(GameManager.selectedPlanet, GameManager.selectedZone, GameManager.selectedHardness);

        if (GameManager.Instance.isBossLevel()) {
            title.GetComponent<UILabel>().text = TextManager.translate["res_congratulations"];
        } else {
            title.GetComponent<UILabel>().text = TextManager.translate["res_good_job"];
        }

        // Input stays locked until onFinish sees Button_Home arrive.
        setActivated(false);
        // The title waits 1 second and the background 2 seconds, so the title appears first.
        _titlePos.delay = 1f;
        _titleAlpha.delay = 1f;
        _titleTransition.ComeIn();
        showBackground();
        Director.Instance.isGameEnded = true;
        if (SoundManager.Instance.noMusic == false) {
            SoundManager.Instance.PlaySound("jingle_goodjob",0.5f);
        }
        SoundManager.Instance.PlayMusic("music_endjob",4.5f);
    }

    public void showBackground() {
        background.gameObject.SetActive(true);
        background.GetComponent<TweenAlpha>().delay = 2f;
        background.GetComponent<UIWidget>().alpha = 0;
        _bgTransition.ComeIn();
    }

    public void showMenus() {
        // For example, planet 2 and zone 0 fill "{0}" with "2" and "{1}" with "1", since the zone
        // is shown one-based.
        level.setLabel(TextManager.translate["res_zone"].Replace("{0}", GameManager.selectedPlanet.ToString()).Replace("{1}", (GameManager.selectedZone + 1).ToString()));
        hardness.setLabel("- " + TextManager.translate[HARDNESS[GameManager.selectedHardness]] + " -");

        stars.value = GameManager.Instance.collectedStars;
        stars.show();
        // Pads to ten digits: a score of 1234 is shown as "0000001234".
        score.text = Score.Instance.score.ToString("D10");
        buttonContinue.show();
        buttonHome.show(0.1f);

        // Shown only when the score beats the best saved before this run. An equal score hides it.
        best.gameObject.SetActive((Score.Instance.score > _best));
    }
    public void hide() {
        // Leaving uses no delay, so the background and title go out together.
        background.GetComponent<TweenAlpha>().delay = 0f;
        _bgTransition.Leave();
        hideMenus();
    }

    public void hideMenus() {
        _titlePos.delay = 0f;
        _titleAlpha.delay = 0f;
        _titleTransition.Leave();
        stars.hide();
        buttonContinue.hide();
        buttonHome.hide();

        PluginScript.Instance.hidePub(0);
    }

    public void onFinish(GameObject target) {
        switch (target.name) {
            case "Title":
                // The Title transition counts as finished leaving when IsPlayed is false, and only
                // then is the screen deactivated.
                if (!_titleTransition.IsPlayed) {
                    gameObject.SetActive(false);
                    PlayerInputs.Instance.forceMouseDown(true);
                }
                break;
            case "Background":
                // Only when the background has finished coming in are the menus shown, game time
                // paused and an ad shown unless ads were removed.
                if (_bgTransition.IsPlayed) {
                    showMenus();
                    TimeHelper.Instance.Pause();
                    if (!InAppManager.adsRemoved) {
                        PluginScript.Instance.showPub(0);
                    }
                }
                break;
            case "Button_Home":
                // The Home button is the last part that needs to arrive, so its arrival unlocks
                // input.
                if (target.GetComponent<TransitionWidget>().IsPlayed) {
                    setActivated(true);
                }
                break;
        }
    }

    public void clickHandler(MenuButton button) {

        // Each case below clears the flag first, so a second click cannot run the same action
        // twice.
        if (!_activated) {
            return;
        }

        switch (button.type) {
            case MenuButton.ButtonType.GOODJOB_CONTINUE:
                setActivated(false);
                Squadron.Instance.MainShipController.Shield.deactivate();
                PluginScript.Instance.track("goodjob/continue/" + Director.Instance.getLevelString());
                SoundManager.Instance.PlaySound("sfx_menu_click");
                clearSounds();

                // On planet 3, zone 9, hardness 0 to 2 goes to level selection, while hardness 3
                // goes home.
                if (GameManager.selectedPlanet == 3 && GameManager.selectedZone == 9) {
                    if (GameManager.selectedHardness < 3) {
                        returnToSelection();
                    } else {
                        returnToHome();
                    }
                } else {
                    // Any other stage continues in the current scene instead of loading a new one.
                    Director.Instance.NextStage();
                    PlayerInputs.Instance.forceMouseDown();
                    hide();
                }
                break;
            case MenuButton.ButtonType.GOODJOB_HOME:
                setActivated(false);
                PluginScript.Instance.track("goodjob/home/" + Director.Instance.getLevelString());
                SoundManager.Instance.PlaySound("sfx_menu_click");
                returnToHome();
                break;
        }
    }

    public void back() {
        setActivated(false);
        returnToHome();
    }

    public void testAsk4Rate() {
        // Unlocks input after the stars arrive, but locks it again while the rating popup is
        // shown.
        if (stars.GetComponent<TransitionWidget>().IsPlayed) {
            setActivated(true);
            if (PrefManager.showAsk4RateAtGoodJob()) {
                setActivated(false);
                Ask4RatePopup.Instance.show();
            }
        }
    }

    public void clearSounds() {
        // Stops coroutines running on SoundManager, then fades out the jingle and the end music
        // over half a second.
        SoundManager.Instance.StopAllCoroutines();
        SoundManager.Instance.StopSoundFadeOut("jingle_goodjob",0.5f);
        SoundManager.Instance.StopSoundFadeOut("music_endjob", 0.5f);
    }

    private void returnToHome() {
        clearSounds();
        hideMenus();
        PluginScript.Instance.hidePub(0);
        LoadingMenuUI.Instance.show(LoadingUI.NextScene.Home);
    }
    /// <summary>
    /// Same steps as returnToHome, but loads the level selection scene.
    /// </summary>
    private void returnToSelection() {
        clearSounds();
        hideMenus();
        PluginScript.Instance.hidePub(0);
        LoadingMenuUI.Instance.show(LoadingUI.NextScene.Level);
    }
}
