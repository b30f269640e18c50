/// <summary>
/// The level selection stage of the Home scene: one button per zone of the selected planet and one
/// per hardness; it starts hidden. An unlocked zone starts its level; Back returns to world
/// selection.
/// </summary>
public class LevelSelectUI : MenuStage
{
	public MenuButton[] zones = new MenuButton[0];
	public MenuButton[] hardnesses = new MenuButton[0];

	private static LevelSelectUI _instance;

	public static LevelSelectUI Instance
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
			case MenuButton.ButtonType.LEVEL_HARDNESS:
				GameManager.selectedHardness = System.Array.IndexOf(hardnesses, button);
				SoundManager.Instance.PlaySound("sfx_menu_click");
				break;
			case MenuButton.ButtonType.LEVEL_ZONE:
				int zone = System.Array.IndexOf(zones, button);
				if (!PrefManager.isZoneUnlocked(GameManager.selectedPlanet, zone, GameManager.selectedHardness))
				{
					SoundManager.Instance.PlaySound("sfx_menu_back");
					return;
				}
				GameManager.selectedZone = zone;
				deactivate();
				SoundManager.Instance.PlaySound("sfx_menu_click");
				SoundManager.Instance.StopSoundFadeOut("music_menu", 0.5f);
				LoadingMenuUI.Instance.show(LoadingUI.NextScene.Game);
				break;
		}
	}

	public override void back()
	{
		base.back();
		nextStage(true, false);
		WorldSelectUI.Instance.previousStage(true, false);
	}
}
