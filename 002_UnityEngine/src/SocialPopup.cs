/*
 * Shows the social popup from the home screen. show activates the object, refreshes the sign-in
 * state and plays the popup in. onFinish enables input once it is in, or, once it has left, hands
 * input back to HomeUI and hides the object. The connect button toggles sign-in, and refresh
 * rewrites its label, greys out and disables leaderboard and achievements while signed out, and
 * passes the state to HomeUI's social icon.
 */
using UnityEngine;

public class SocialPopup : MonoBehaviour 
	{

	public TransitionWidget fader;
	public MenuButton buttonClose;
	public MenuButton buttonConnect;
	public MenuButton buttonLeaderboard;
	public MenuButton buttonAchievement;
	private bool _activated;
	private TransitionWidget _transition;

	private readonly Color ENABLED_COLOR = Color.white;
	private readonly Color DISABLED_COLOR = Color.black;
	
	void Awake() 
		{
		_transition = GetComponent<TransitionWidget>();
		_transition.ResetToBeginning();
		gameObject.SetActive(false);
		}
	
	void Update() 
		{
		if (Input.GetKeyDown(KeyCode.Escape) && _activated)
			{
			if (PluginScript.Instance.zalriviaIsOpen)
				return;
			SoundManager.Instance.PlaySound("sfx_menu_back");
			back();
			}
		}
	
	void setActivated(bool active) 
		{
		_activated = active;
		buttonConnect.setActive(active);
		buttonLeaderboard.setActive(active);
		buttonAchievement.setActive(active);
		buttonClose.setActive(active);
		}
	
	public void show() 
		{
		gameObject.SetActive(true);
		// refresh runs before the in-transition so the label and colors are already right while
		// the popup animates.
		refresh();
		_transition.ComeIn();
		fader.ComeIn();
		}
		
	public void hide() 
		{
		_transition.Leave();
		fader.Leave();
		}
	
	public void clickHandler(MenuButton button) 
		{
		if (!_activated) 
			{
			return;
			}
		
		switch (button.type) 
			{
			
			case MenuButton.ButtonType.SOCIAL_CLOSE:
				SoundManager.Instance.PlaySound("sfx_menu_back");
				back();
				break;
			case MenuButton.ButtonType.SOCIAL_CONNECT:
				SoundManager.Instance.PlaySound("sfx_menu_click");
				// When signed in, this logs out and shows the signed-out state directly rather
				// than re-reading it; when signed out, it starts login and refreshes from the
				// current isSignedIn result.
				if (AndroidPlugin.GameServices.isSignedIn())
					{
					PluginScript.Instance.GPGSLogout();
					refresh(false);
					// deconnexion
					} 
				else 
					{
					PluginScript.Instance.GPGSLogin();
					refresh();
					}
				break;
			case MenuButton.ButtonType.SOCIAL_LEADERBOARD:
				SoundManager.Instance.PlaySound("sfx_menu_click");
				PluginScript.Instance.track("home/leaderboard");
				PluginScript.Instance.showLeaderboards();
				break;
			case MenuButton.ButtonType.SOCIAL_ACHIEVEMENTS:
				SoundManager.Instance.PlaySound("sfx_menu_click");
				PluginScript.Instance.track("home/achievements");
				PluginScript.Instance.showAchievements();
				break;
			}
		}
	
	public void onFinish() 
		{
		if (_transition.IsPlayed)
			{
			// setActivated turns on all four buttons, so the refresh below must come after it.
			setActivated(true);
			// Leaderboard and achievements stay disabled while signed out.
			refresh();
			} 
		else 
			{
			HomeUI.Instance.activate();
			gameObject.SetActive(false);
			}
		}
	
	public void refresh() 
		{
		refresh(PluginScript.Instance.isSignedIn());
		}
	
	public void refresh(bool active) 
		{
		if (active) 
			{
			buttonConnect.GetComponentInChildren<TranslatedLabel>().setLabelRes("res_google_disconnect");
			buttonLeaderboard.label.color = ENABLED_COLOR;
			buttonLeaderboard.setActive(true);
			buttonAchievement.label.color = ENABLED_COLOR;
			buttonAchievement.setActive(true);
			} 
		else 
			{
			buttonConnect.GetComponentInChildren<TranslatedLabel>().setLabelRes("res_google_connect");
			buttonLeaderboard.label.color = DISABLED_COLOR;
			buttonLeaderboard.setActive(false);
			buttonAchievement.label.color = DISABLED_COLOR;
			buttonAchievement.setActive(false);
			}
		// Keeps the home screen's social icon in step with the popup.
		HomeUI.Instance.refreshSocial(active);
		}
	
	public void back() 
		{
		setActivated(false);
		hide();
		}
	
	}
