using UnityEngine;

/// <summary>The loading screen: records the next scene and loads it.</summary>
public class LoadingMenuUI : MonoBehaviour
{
	private static LoadingMenuUI _instance;

	public static LoadingMenuUI Instance
	{
		get { return _instance; }
	}

	private void Awake()
	{
		_instance = this;
	}

	/// <summary>Home and level selection are both in the Home scene.</summary>
	public void show(LoadingUI.NextScene next)
	{
		LoadingUI.nextScene = next;
		gameObject.SetActive(true);
		Application.LoadLevel(next == LoadingUI.NextScene.Game ? "Game" : "Home");
	}

	public void hide()
	{
		gameObject.SetActive(false);
	}

	public void setToEnd()
	{
		GetComponent<TransitionWidget>().SetToEnd();
	}
}
