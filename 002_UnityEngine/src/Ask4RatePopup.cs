using UnityEngine;

/// <summary>The popup asking for a rating; it starts hidden.</summary>
public class Ask4RatePopup : MonoBehaviour
{
	private static Ask4RatePopup _instance;

	public static Ask4RatePopup Instance
	{
		get { return _instance; }
	}

	private bool _activated;

	private void Awake()
	{
		_instance = this;
		gameObject.SetActive(false);
	}

	public void show()
	{
		gameObject.SetActive(true);
		Debug.Log("Rating popup shown");
	}

	public void setActivated(bool active)
	{
		_activated = active;
	}
}
