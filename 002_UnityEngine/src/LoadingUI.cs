using UnityEngine;

/// <summary>Holds which scene the loading screen brings up next.</summary>
public class LoadingUI : MonoBehaviour
{
	public enum NextScene
	{
		Home,
		Level,
		Game
	}

	public static NextScene nextScene;
}
