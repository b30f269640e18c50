using UnityEngine;

/// <summary>The in-game pause panel; it starts hidden, and its resume button (or Back) hides it and resumes the game.</summary>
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

	public void clickHandler(MenuButton button)
	{
		if (button.type == MenuButton.ButtonType.PAUSE_RESUME)
		{
			resume();
		}
	}

	public void resume()
	{
		gameObject.SetActive(false);
		Director.Instance.ResumeGame();
	}
}
