using UnityEngine;

/// <summary>The quit stage of the Home scene; it starts hidden. Confirming quits the game; Back returns to Home.</summary>
public class QuitUI : MenuStage
{
	private static QuitUI _instance;

	public static QuitUI Instance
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
		if (_activated && button.type == MenuButton.ButtonType.QUIT_YES)
		{
			Application.Quit();
		}
	}

	public override void back()
	{
		base.back();
		nextStage(true, false);
		HomeUI.Instance.previousStage(true, true);
	}
}
