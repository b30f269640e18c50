using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;
using UnityEngine;

/// <summary>
/// Plays the tweens on its object in (ComeIn) or out (Leave). When they have finished it calls
/// callWhenFinished on eventReceiver's scripts, passing this widget or its object when the method
/// takes one, as the tween's finished event is wired in the editor.
/// </summary>
public class TransitionWidget : MonoBehaviour
{
	public GameObject eventReceiver;
	public string callWhenFinished = "onFinish";

	private bool _played;
	private bool _running;

	public bool IsPlayed
	{
		get { return _played; }
	}

	public void ComeIn()
	{
		play(true);
	}

	public void Leave()
	{
		play(false);
	}

	private void play(bool forward)
	{
		_played = forward;
		_running = true;
		foreach (UITweener tween in GetComponents<UITweener>())
		{
			tween.Play(forward);
		}
	}

	/// <summary>Rewinds the tweens and stops them, without telling the receiver.</summary>
	public void ResetToBeginning()
	{
		_played = false;
		_running = false;
		foreach (UITweener tween in GetComponents<UITweener>())
		{
			tween.Play(true);
			tween.ResetToBeginning();
			tween.enabled = false;
		}
	}

	/// <summary>Jumps to the end of coming in, without telling the receiver.</summary>
	public void SetToEnd()
	{
		_played = true;
		_running = false;
		foreach (UITweener tween in GetComponents<UITweener>())
		{
			tween.Play(true);
			tween.Finish();
		}
	}

	private void Update()
	{
		if (!_running || GetComponents<UITweener>().Any(t => t.enabled))
		{
			return;
		}
		_running = false;
		if (eventReceiver == null)
		{
			return;
		}
		foreach (MonoBehaviour receiver in eventReceiver.GetComponents<MonoBehaviour>())
		{
			MethodInfo method = receiver.GetType().GetMethods().FirstOrDefault(m => m.Name == callWhenFinished && m.GetParameters().Length <= 1);
			if (method == null)
			{
				continue;
			}
			ParameterInfo[] parameters = method.GetParameters();
			object argument = parameters.Length == 0 ? null : parameters[0].ParameterType == typeof(TransitionWidget) ? (object)this : gameObject;
			try
			{
				method.Invoke(receiver, parameters.Length == 0 ? null : new[] { argument });
			}
			catch (TargetInvocationException e)
			{
				ExceptionDispatchInfo.Capture(e.InnerException).Throw();
			}
		}
	}
}
