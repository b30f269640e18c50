using UnityEngine;

/// <summary>An in-game panel; it starts hidden.</summary>
public class PauseUI : MonoBehaviour
{
	private static PauseUI _instance;

	public static PauseUI Instance
	{
		get { return _instance; }
	}

	private void Awake()
	{
		_instance = this;
		gameObject.SetActive(false);
	}

	public void show()
	{
		gameObject.SetActive(true);
	}
}
