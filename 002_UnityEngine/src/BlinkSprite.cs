using System;
using System.Collections;
using UnityEngine;

/// <summary>Flashes an element in a colour for a moment, then gives it its own colour back.</summary>
public class BlinkSprite : IDisposable
{
	private readonly IColoredElement _element;
	private readonly float _duration;
	private readonly Color _color;
	private Color _original;
	private bool _blinking;
	private bool _disposed;

	public BlinkSprite(IColoredElement p_element, float p_duration, Color p_color)
	{
		_element = p_element;
		_duration = p_duration;
		_color = p_color;
	}

	/// <summary>A blink during a blink only lengthens nothing: the first one ends as planned.</summary>
	public void PerformBlink(Action p_on_end, Action p_on_blink)
	{
		if (_disposed || _blinking)
		{
			return;
		}
		((MonoBehaviour)_element).StartCoroutine(blink(p_on_end, p_on_blink));
	}

	private IEnumerator blink(Action p_on_end, Action p_on_blink)
	{
		_blinking = true;
		_original = _element.GetColor();
		_element.SetColor(_color);
		if (p_on_blink != null) p_on_blink();
		yield return new WaitForSeconds(_duration);
		end();
		if (p_on_end != null) p_on_end();
	}

	private void end()
	{
		if (_blinking)
		{
			_blinking = false;
			_element.SetColor(_original);
		}
	}

	public void Dispose()
	{
		end();
		_disposed = true;
	}
}
