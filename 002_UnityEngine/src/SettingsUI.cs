/// <summary>
/// The settings stage of the Home scene, opened over Home; it starts hidden. It switches sound and
/// music, restores purchases and opens the remove-ads popup; Back returns to Home.
/// </summary>
public class SettingsUI : MenuStage
{
	public RemoveAdsPopup removeAdsPopup;

	private static SettingsUI _instance;

	public static SettingsUI Instance
	{
		get { return _instance; }
	}

	public override void Awake()
	{
		_instance = this;
		base.Awake();
		gameObject.SetActive(false);
	}

	public override void clickHandler(MenuButton button)
	{
		if (!_activated)
		{
			return;
		}
		switch (button.type)
		{
			case MenuButton.ButtonType.SETTINGS_SOUND:
				PrefManager.soundEnabled = !PrefManager.soundEnabled;
				break;
			case MenuButton.ButtonType.SETTINGS_MUSIC:
				PrefManager.musicEnabled = !PrefManager.musicEnabled;
				if (PrefManager.musicEnabled)
				{
					SoundManager.Instance.PlayMusic("music_menu");
				}
				else
				{
					SoundManager.Instance.StopSound("music_menu");
				}
				break;
			case MenuButton.ButtonType.SETTINGS_RESTORE:
				InAppManager.Instance.restoreInApp();
				break;
			case MenuButton.ButtonType.SETTINGS_REMOVEADS:
				// Settings takes no input while the popup is open; the popup gives it back.
				deactivate();
				removeAdsPopup.show();
				break;
		}
		SoundManager.Instance.PlaySound("sfx_menu_click");
	}

	public override void back()
	{
		base.back();
		hide();
		HomeUI.Instance.show();
	}
}
