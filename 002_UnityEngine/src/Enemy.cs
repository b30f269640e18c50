/*
 * An enemy that loses health to friendly bullets, flashes on each hit and explodes when health
 * reaches zero. Exploding scores, spawns a pooled explosion and optional power-up, and returns the
 * enemy to the pool. Health resets from GameManager on every enable, so each pool reuse starts
 * fresh. With Use3dModel, Awake builds a plane model carrying the sprite's texture, hides every
 * sprite, and colors then go through the model's material.
 */
using System;
using UnityEngine;

public class Enemy : CachedMonoBehaviour, IColoredElement
{
	public enum ExplosionSound
	{
		SMALL_EXPLOSION,
		MEDIUM_EXPLOSION
	}

	public int MaxHealth;

	public bool SpawnPowerUp;

	public bool Use3dModel;

	public Enemy.ExplosionSound explosionSound;

	public Color32 ModelColor = Color.white;

	public Vector3 ModelScale = Vector3.one;

	private float _current_health;

	private Blade _blade;

	private SpriteRenderer _sprite_renderer;

	private Material _mesh_material;

	private BlinkSprite _blink;

	/// <summary>
	/// In 3D mode the model material's "_Color_Mult" is read and written. Otherwise the first child
	/// SpriteRenderer is used, and if none exists, reads give white and writes do nothing.
	/// </summary>
	protected Color _renderer_color
	{
		get
		{
			if (this.Use3dModel)
			{
				return this._mesh_material.GetColor("_Color_Mult");
			}
			if (this._sprite_renderer == null)
			{
				this._sprite_renderer = base.GetComponentInChildren<SpriteRenderer>();
			}
			if (this._sprite_renderer == null)
			{
				return Color.white;
			}
			return this._sprite_renderer.color;
		}
		set
		{
			if (this.Use3dModel)
			{
				this._mesh_material.SetColor("_Color_Mult", value);
			}
			else
			{
				if (this._sprite_renderer == null)
				{
					this._sprite_renderer = base.GetComponentInChildren<SpriteRenderer>();
				}
				if (this._sprite_renderer == null)
				{
					return;
				}
				this._sprite_renderer.color = value;
			}
		}
	}

	/// <summary>
	/// In 3D mode the model is scaled by ModelScale times 25 and parented to the enemy, and its
	/// Lean component follows the enemy's transform.
	/// </summary>
	protected override void Awake()
	{
		base.Awake();
		this._sprite_renderer = base.GetComponentInChildren<SpriteRenderer>();
		if (this.Use3dModel)
		{
			GameObject model = UnityEngine.Object.Instantiate<GameObject>(LevelPrefabs.Instance.PrefabPlaneModel);
			model.transform.position = base.transform.position;
			model.transform.localScale = this.ModelScale * 25f;
			model.transform.parent = base.transform;
			this._mesh_material = model.GetComponent<Renderer>().material;
			this._mesh_material.SetTexture("_MainTexture", this._sprite_renderer.sprite.texture);
			Lean lean = model.GetComponent<Lean>();
			lean.MonitoredBody = base.transform;
			lean.PlaneOffset = true;
			SpriteRenderer[] sprites = base.GetComponentsInChildren<SpriteRenderer>();
			for (int i = 0; i < sprites.Length; i++)
			{
				sprites[i].enabled = false;
			}
		}
		this.setSpawnDifficulty();
	}

	public void SetColor(Color p_color)
	{
		this._renderer_color = p_color;
	}

	public Color GetColor()
	{
		return this._renderer_color;
	}

	/// <summary>
	/// Runs on each reuse from the pool. The blade link is cleared, a new blink created and health
	/// reset from MaxHealth through GameManager.
	/// </summary>
	private void OnEnable()
	{
		this._blade = null;
		this._blink = new BlinkSprite(this, 0.1f, Color.black);
		this._current_health = GameManager.Instance.getEnemyHealth(this.MaxHealth);
	}

	private void OnDisable()
	{
		this._blink.Dispose();
		this._blink = null;
	}

	/// <summary>
	/// Damage is scaled by the ship power. Example: health 10, damage 2, multiplier 1.5 leaves 7.
	/// Health at or below 0 explodes the enemy, and any other hit plays the hit sound.
	/// </summary>
	public virtual void RegisterHit(float p_damage)
	{
		this._current_health -= p_damage * ShipSelector.Instance.powerMultiply;
		this._blink.PerformBlink(null, null);
		if (this._current_health <= 0f)
		{
			this.Explode();
		}
		else
		{
			SoundManager.Instance.PlaySound("sfx_ingame_ennemietouched1");
		}
	}

	/// <summary>
	/// Bullets flagged DestroyUponImpact go back to the pool. Other bullets are remembered as the
	/// blade, so Explode can credit that blade with the kill.
	/// </summary>
	private void OnTriggerEnter2D(Collider2D p_collider)
	{
		if (p_collider.CompareTag("FriendlyBullet"))
		{
			PlayerBullet bullet = p_collider.GetComponent<PlayerBullet>();
			if (bullet != null)
			{
				if (bullet.DestroyUponImpact)
				{
					p_collider.gameObject.GetComponent<PooledGameobject>().Dispose();
				}
				else
				{
					this._blade = p_collider.GetComponent<Blade>();
				}
				this.RegisterHit(bullet.Damage);
			}
			else
			{
				UnityEngine.Debug.Log("Friendly bullet " + p_collider.name + " does not have component PlayerBullet");
			}
		}
	}

	/// <summary>
	/// Random.Range(1, 4) on ints picks explosion 1 to 3. The explosion takes ModelScale in 3D
	/// mode, otherwise the enemy's scale.
	/// </summary>
	public void Explode()
	{
		Score.Instance.PushScoringEvent(100f);
		PooledGameobject explosion = Pool.Instance.GetInstance("Explosion_" + UnityEngine.Random.Range(1, 4));
		explosion.transform.position = this.transform.position;
		explosion.transform.eulerAngles = new Vector3(0f, 0f, UnityEngine.Random.Range(0, 360));
		if (this.Use3dModel)
		{
			explosion.transform.localScale = this.ModelScale;
		}
		else
		{
			explosion.transform.localScale = this.transform.localScale;
		}
		if (this.SpawnPowerUp)
		{
			PooledGameobject powerUp = Pool.Instance.GetInstance("PowerUp_Generic");
			powerUp.transform.position = this.transform.position;
		}
		SoundMaestro.Instance.playExplosion(this.explosionSound);
		PrefManager.addEnnemiDestroyed();
		this.pooledgameobject.Dispose();
		if (this._blade != null)
		{
			this._blade.addDestroyEnemy();
		}
	}

	/// <summary>
	/// Example: fire rate 2 halves BaseCooldown and the cooldown curve duration and doubles the
	/// curve multiplier, so the enemy spawns children twice as often.
	/// </summary>
	private void setSpawnDifficulty()
	{
		TimeChildSpawn spawner = base.GetComponent<TimeChildSpawn>();
		if (spawner == null)
		{
			return;
		}
		float fireRate = GameManager.Instance.getEnemyFireRate();
		spawner.BaseCooldown /= fireRate;
		spawner.CooldownCurveDuration /= fireRate;
		spawner.CooldownCurveMultiplier *= fireRate;
	}
}
