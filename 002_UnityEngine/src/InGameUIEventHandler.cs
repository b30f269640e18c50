using UnityEngine;

/// <summary>The in-game HUD: the bomb and pause buttons and the ship selection panel.</summary>
public class InGameUIEventHandler : MonoBehaviour
{
	public BombButton bomb;
	public MenuButton pause;

	private static InGameUIEventHandler _instance;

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

	public void setActive(bool active)
	{
		bomb.setActive(active);
		pause.setActive(active);
	}

	public void BringShipSelectionPanel(bool p_bring)
	{
		ShipSelector.Instance.setEnabled(p_bring && ShipSelectEnabled);
	}
}
