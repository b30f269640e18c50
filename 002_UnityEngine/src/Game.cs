using UnityEngine;

/// <summary>The game view: hidden behind the end screens by switching its camera off.</summary>
public class Game : MonoBehaviour
{
	private static Game _instance;

	public static Game Instance
	{
		get { return _instance; }
	}

	public bool visible
	{
		get { return GetComponent<Camera>().enabled; }
		set { GetComponent<Camera>().enabled = value; }
	}

	private void Awake()
	{
		_instance = this;
	}
}
