using UnityEngine;

/// <summary>The level background: its blocks are children that scroll down on the music clock.</summary>
public class Scrolling : MonoBehaviour
{
	public float Speed = 1f;

	private static Scrolling _instance;

	public static Scrolling Instance
	{
		get { return _instance; }
	}

	private bool _scrolling;

	private void Awake()
	{
		_instance = this;
	}

	private void Update()
	{
		if (_scrolling)
		{
			transform.position += new Vector3(0f, -Speed * TimeHelper.Instance.MusicDeltaTime, 0f);
		}
	}

	public void startLevel()
	{
		transform.position = Vector3.zero;
		_scrolling = true;
	}

	public void cleanBlocks()
	{
		for (int i = transform.childCount - 1; i >= 0; i--)
		{
			Destroy(transform.GetChild(i).gameObject);
		}
	}
}
