using UnityEngine;

/// <summary>A ship's place in the selection panel: dimmed while the ship is lost.</summary>
public class ShipIndicator : MonoBehaviour
{
	public const float LOST_ALPHA = 0.3f;

	private void OnClick()
	{
		ShipSelector.Instance.select(this);
	}

	/// <summary>The ship is back: its indicator comes in, animated or at once.</summary>
	public void release(bool anim)
	{
		TransitionWidget transition = GetComponent<TransitionWidget>();
		if (anim)
		{
			transition.ComeIn();
		}
		else
		{
			transition.SetToEnd();
		}
	}

	/// <summary>The ship can be selected again: the indicator is no longer dimmed.</summary>
	public void enable()
	{
		GetComponent<UIWidget>().alpha = 1f;
	}
}
