/*
 * Keeps the last-awakened panel as a static instance, hides it at Awake and shows or hides it on
 * request.
 */
using UnityEngine;

/// <summary>An in-game panel; it starts hidden.</summary>
public class TutoUI : MonoBehaviour
{
	private static TutoUI _instance;

	public static TutoUI Instance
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

	public void hide()
	{
		gameObject.SetActive(false);
	}
}
