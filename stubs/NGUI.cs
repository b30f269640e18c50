// Stand-in for the NGUI widgets the screens use: widgets keep their alpha, colour, text and
// sprite name; tweens run on unscaled time after their delay, set their target, and disable
// themselves when done, as NGUI's do. Nothing is drawn, so a widget has no draw call.
using UnityEngine;

public class UIWidget : MonoBehaviour
{
	public virtual float alpha { get; set; } = 1f;
	public Color color { get; set; } = Color.white;
	public UIDrawCall drawCall { get { return null; } }
}

public class UILabel : UIWidget
{
	public string text { get; set; } = "";
}

public class UISprite : UIWidget
{
	public string spriteName { get; set; }
}

public class UITexture : UIWidget { }

public class UIButton : MonoBehaviour
{
	public string normalSprite { get; set; }
}

public class UIDrawCall : MonoBehaviour
{
	public Material dynamicMaterial { get; set; }
}

public abstract class UITweener : MonoBehaviour
{
	public float delay;
	public float duration = 1f;
	public float tweenFactor;
	bool _forward = true;
	float _delayLeft;

	public void PlayForward() { Play(true); }

	public void Play(bool forward)
	{
		_forward = forward;
		_delayLeft = delay;
		enabled = true;
	}

	public void ResetToBeginning()
	{
		tweenFactor = _forward ? 0f : 1f;
		OnUpdate(tweenFactor);
	}

	/// <summary>Jumps to the end of the current direction.</summary>
	public void Finish()
	{
		tweenFactor = _forward ? 1f : 0f;
		OnUpdate(tweenFactor);
		enabled = false;
	}

	void Update()
	{
		if (_delayLeft > 0f)
		{
			_delayLeft -= Time.unscaledDeltaTime;
			return;
		}
		float step = duration > 0f ? Time.unscaledDeltaTime / duration : 1f;
		tweenFactor = Mathf.Clamp01(tweenFactor + (_forward ? step : -step));
		OnUpdate(tweenFactor);
		if (tweenFactor == (_forward ? 1f : 0f)) enabled = false;
	}

	protected abstract void OnUpdate(float factor);
}

public class TweenAlpha : UITweener
{
	public float from = 0f, to = 1f;

	protected override void OnUpdate(float factor)
	{
		UIWidget widget = GetComponent<UIWidget>();
		if (widget != null) widget.alpha = Mathf.Lerp(from, to, factor);
	}
}

public class TweenPosition : UITweener
{
	public Vector3 from, to;

	protected override void OnUpdate(float factor)
	{
		transform.localPosition = from + (to - from) * factor;
	}
}
