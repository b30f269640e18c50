using UnityEngine;

/// <summary>
/// The player's touch state. The game can force the touch down (the squadron keeps firing, until the
/// next real release when releaseUp is set) or up, or let it follow the real touch again. While the
/// touch is down the main ship follows the touched point and fires; released, the ship selection
/// panel comes in.
/// </summary>
public class PlayerInputs : MonoBehaviour
{
	private static PlayerInputs _instance;

	public static PlayerInputs Instance
	{
		get { return _instance; }
	}

	public InputInterpreter InputInterpreter { get; private set; }

	public bool Activated { get; set; }

	/// <summary>True: held down; false: held up; null: the real touch.</summary>
	private bool? _forced;
	private bool _release_up;

	private void Awake()
	{
		_instance = this;
		InputInterpreter = new InputInterpreter();
	}

	public void Start()
	{
		clearForceMouse();
	}

	private void Update()
	{
		if (!Activated)
		{
			return;
		}
		bool touching = Input.GetMouseButton(0);
		if (touching)
		{
			InputInterpreter.MousePosition = Camera.main.ScreenToWorldPoint(Input.mousePosition);
		}
		else
		{
			// A point still known means the touch was down until now: this is a real release.
			if (InputInterpreter.MousePosition != null && _release_up && _forced == true)
			{
				clearForceMouse();
			}
			InputInterpreter.clearMouse();
		}
		bool down = _forced ?? touching;
		if (down && InputInterpreter.MousePosition != null)
		{
			Squadron.Instance.MainShipController.transform.position = GameBounds.Instance.GameBorderBounds.ClosestPoint(InputInterpreter.MousePosition.Value);
		}
		if (down)
		{
			Squadron.Instance.MainShip.EnablePreferredWeapon();
		}
		else
		{
			Squadron.Instance.MainShip.DisableWeapons();
		}
		InGameUIEventHandler.Instance.BringShipSelectionPanel(!down);
	}

	public void forceMouseDown()
	{
		forceMouseDown(false);
	}

	public void forceMouseDown(bool releaseUp)
	{
		_forced = true;
		_release_up = releaseUp;
	}

	public void forceMouseUp()
	{
		_forced = false;
	}

	public void clearForceMouse()
	{
		_forced = null;
		_release_up = false;
	}
}
