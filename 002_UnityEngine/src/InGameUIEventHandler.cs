using UnityEngine;

/// <summary>The in-game HUD: the bomb and pause buttons and the ship selection panel.</summary>
public class InGameUIEventHandler : MonoBehaviour
{
	public BombButton bomb;
	public MenuButton pause;

	private static InGameUIEventHandler _instance;

	private bool _active;

	public static InGameUIEventHandler Instance
	{
		get { return _instance; }
	}

	/// <summary>While false, the ship selection panel cannot be brought in.</summary>
	public bool ShipSelectEnabled { get; set; }

	private void Awake()
	{
		_instance = this;
	}

	/// <summary>Back pauses the game while the HUD takes taps, and resumes it from the pause panel.</summary>
	private void Update()
	{
		if (!Input.GetKeyDown(KeyCode.Escape) || !_active || Director.Instance.isGameEnded)
		{
			return;
		}
		if (Director.Instance.gamePaused)
		{
			PauseUI.Instance.resume();
		}
		else
		{
			Director.Instance.PauseGame();
		}
	}

	public void clickHandler(MenuButton button)
	{
		if (button.type == MenuButton.ButtonType.INGAME_PAUSE)
		{
			Director.Instance.PauseGame();
		}
	}

	public void setActive(bool active)
	{
		_active = active;
		bomb.setActive(active);
		pause.setActive(active);
	}

	public void BringShipSelectionPanel(bool p_bring)
	{
		ShipSelector.Instance.setEnabled(p_bring && ShipSelectEnabled);
	}
}
