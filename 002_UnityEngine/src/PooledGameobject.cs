/*
 * Base for pooled objects. Initialize marks the object in use, activates it and restarts its
 * lifetime. Dispose deactivates it and parks it at (1000, 1000) so Pool can reuse it. A positive
 * TimeToLive makes Update dispose it after that much music time.
 */
using UnityEngine;

public class PooledGameobject : CachedMonoBehaviour
{
	private static Vector2 OOB = new Vector2(1000f, 1000f);

	public float TimeToLive;

	private float _time_alive;

	protected SpriteRenderer _sprite_renderer;

	public bool Disposed
	{
		get;
		private set;
	}

	protected override void Awake()
	{
		base.Awake();
		this._sprite_renderer = base.GetComponent<SpriteRenderer>();
	}

	public virtual void Initialize()
	{
		this.Disposed = false;
		base.gameObject.SetActive(true);
		// With TimeToLive at 0 or less the timer is neither reset nor advanced, and Update never
		// disposes the object.
		if (this.TimeToLive > 0f)
		{
			this._time_alive = 0f;
		}
		if (this._sprite_renderer != null)
		{
			for (int i = 0; i < Pool.Instance.AutomaticSortingLayers.Count; i++)
			{
				if (Pool.Instance.AutomaticSortingLayers[i] == this._sprite_renderer.sortingLayerName)
				{
					// Each spawn draws above earlier ones on the same layer. The counter is never
					// reset.
					this._sprite_renderer.sortingOrder = Pool.Instance.HighestSortingLayerValue[i]++;
					break;
				}
			}
		}
	}

	/// <summary>
	/// Lifetime counts music delta time, so it follows the time helper's pauses and slowdowns.
	/// </summary>
	protected virtual void Update()
	{
		if (this.TimeToLive > 0f)
		{
			this._time_alive += TimeHelper.Instance.MusicDeltaTime;
			if (this._time_alive > this.TimeToLive)
			{
				this.Dispose();
			}
		}
	}

	public virtual void Dispose()
	{
		this.Disposed = true;
		base.gameObject.SetActive(false);
		this.transform.position = PooledGameobject.OOB;
	}
}
