/*
 * Shows a one-button notice popup over settings. Awake resets its transition and hides the object,
 * show activates the object and plays it and the fader in, and input turns on only in onFinish
 * once the in-transition has played. OK, Escape or back switch input off and play the popup out;
 * when that finishes, SettingsUI is reactivated and the object is hidden again.
 */
using UnityEngine;

public class RemoveAdsPopup : MonoBehaviour 
	{

	public TransitionWidget fader;
	public MenuButton buttonOk;
	private bool _activated;
	private TransitionWidget _transition;
	
	private readonly Color ENABLED_COLOR = Color.white;
	private readonly Color DISABLED_COLOR = Color.gray;
	
	void Awake() 
		{
		_transition = GetComponent<TransitionWidget> ();
		_transition.ResetToBeginning();
		gameObject.SetActive(false);
		}
	
	void Update() 
		{
		if (Input.GetKeyDown (KeyCode.Escape) && _activated) 
			{
			// Escape is ignored while zalriviaIsOpen is set, so one press does not also close this
			// popup.
			if (PluginScript.Instance.zalriviaIsOpen)
				return;
			SoundManager.Instance.PlaySound("sfx_menu_back");
			back();
			}
		}
	
	void setActivated(bool active) 
		{
		_activated = active;
		buttonOk.setActive(active);
		}
	

	public void show() 
		{
		gameObject.SetActive(true);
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
		if(!_activated) 
			{
			return;
			}
		
		switch (button.type) 
			{
			case MenuButton.ButtonType.OK:
				SoundManager.Instance.PlaySound("sfx_menu_back");
				setActivated(false);
				hide();
				break;
			}
		}
	
	
	/// <summary>
	/// Runs at the end of either direction, and IsPlayed tells in from out.
	/// </summary>
	public void onFinish() 
		{
		if (_transition.IsPlayed)
			{
			setActivated(true);
			}
		else 
			{
			SettingsUI.Instance.activate();
			gameObject.SetActive(false);
			}
		}
	
	public void back() 
		{
		PluginScript.Instance.track("home/removeads/back");
		setActivated(false);
		hide();
		}
	}
