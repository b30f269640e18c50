using UnityEngine;

/// <summary>One star of the good-job screen: lit or dark.</summary>
public class LevelStar : MonoBehaviour
{
	private const float DARK_ALPHA = 0.2f;

	public void setActive(bool active)
	{
		GetComponent<UIWidget>().alpha = active ? 1f : DARK_ALPHA;
	}
}
