using System;
using UnityEngine;

/// <summary>
/// Abstract class that represents a music element.
/// </summary>
[System.Serializable]
public abstract class Sequence : ScriptableObject
{

    #region Instantiation

    protected virtual void OnEnable()
    {
        hideFlags = HideFlags.None;
    }

    #endregion

    #region Events

    /// <summary>
    /// Occurs when end.
    /// Only one event can be ending (especially if there are more than one observer for it)
    /// because a "foward" handler can remove "backward" handlers.
    /// </summary>
    event Action _event_end;

    /// <summary>
    /// Subscribes to end.
    /// </summary>
    /// <param name="p_handler">P_handler.</param>
    public void SubscribeEnd(Action p_handler)
    {
        _event_end += p_handler;
    }

    /// <summary>
    /// Fires the end event.
    /// </summary>
    protected void FireEndEvent()
    {
        if (_event_end != null)
        {
            // The handler list is copied before firing so that only handlers present at fire time
            // are removed afterwards; handlers added during the call survive for the next end.
            Delegate[] registered_delegates = _event_end.GetInvocationList();

            _event_end();

            for (int delegate_cursor = 0; delegate_cursor < registered_delegates.Length; delegate_cursor++)
            {
                // Each handler runs once per subscription: after firing, the copied handlers are
                // unsubscribed.
                _event_end -= registered_delegates[delegate_cursor] as Action;
            }
        }
    }

    /// <summary>
    /// Clears the end events.
    /// </summary>
    protected void ClearEndEvents()
    {
        _event_end = null;
    }

    #endregion

    #region Actions

    /// <summary>
    /// Start playing.
    /// </summary>
    public abstract void Start();

    /// <summary>
    /// Stop playing.
    /// </summary>
    public abstract void Stop();

    /// <summary>
    /// Pause playing.
    /// </summary>
    public abstract void Pause();

    /// <summary>
    /// Resume playing.
    /// </summary>
    public abstract void Resume();

    #endregion

}
