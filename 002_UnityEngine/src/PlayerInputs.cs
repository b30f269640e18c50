using UnityEngine;

/// <summary>
/// The player's touch state. The game can force the touch down (the squadron keeps firing, until the
/// next real release when releaseUp is set) or up, or let it follow the real touch again.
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
