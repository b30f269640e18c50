/// <summary>
/// The world selection stage of the Home scene, one button per planet; it starts hidden. A planet
/// leads on to its level selection; Back returns to Home.
/// </summary>
public class WorldSelectUI : MenuStage
{
	public MenuButton[] planets = new MenuButton[0];

	private static WorldSelectUI _instance;

	public static WorldSelectUI Instance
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
		if (!_activated || button.type != MenuButton.ButtonType.WORLD_PLANET)
		{
			return;
		}
		GameManager.selectedPlanet = System.Array.IndexOf(planets, button) + 1;
		SoundManager.Instance.PlaySound("sfx_menu_click");
		nextStage(false, false);
		LevelSelectUI.Instance.previousStage(false, false);
	}

	public override void back()
	{
		base.back();
		nextStage(true, false);
		HomeUI.Instance.previousStage(true, true);
	}

	/// <summary>Coming back from a game, level selection is shown over this stage and takes the input.</summary>
	public override void showForLevels()
	{
		base.showForLevels();
		deactivate();
	}
}
