using UnityEngine;

/// <summary>A beat to start the level at, skipping the events before it (0 plays from the start).</summary>
public class EditorTimeSkip : MonoBehaviour
{
	public float TimeSkip;

	private static EditorTimeSkip _instance;

	public static EditorTimeSkip Instance
	{
		get { return _instance; }
	}

	private void Awake()
	{
		_instance = this;
	}
}
