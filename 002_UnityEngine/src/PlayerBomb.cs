/*
 * Runs one bomb blast as an expanding circular trigger. OnEnable resets its state, and Update
 * grows the collider radius from radiusFrom to radiusTo along the curve. At full progress it
 * disables the collider, returns the object to its pool, and checks the kill count for an
 * achievement. While it expands, the trigger removes enemy bullets, explodes enemies and damages
 * boss hitboxes.
 */
using UnityEngine;

public class PlayerBomb : MonoBehaviour
{
    public AnimationCurve curve;
    public float radiusFrom;
    public float radiusTo;
    public float speed;
    public float dammage;

    private bool _bombAgainstBoss;
    private int _destroyedEnnemies;

    private float _progress = 0;
    private CircleCollider2D _collider;

    private void Awake()
    {
        _collider = GetComponent<CircleCollider2D>();
    }

    private void OnEnable()
    {
        this._progress = 0;
        // The flag makes the boss-hit achievement fire at most once per activation.
        this._bombAgainstBoss = true;
        this._destroyedEnnemies = 0;
        this._collider.radius = this.radiusFrom;
        this._collider.enabled = true;
    }

    private void Update()
    {
        // Unscaled time keeps the blast expanding even when timeScale is slowed or zero. With
        // speed 0.5, the blast takes 2 seconds.
        this._progress += this.speed * Time.unscaledDeltaTime;
        this._progress = Mathf.Clamp01(this._progress);

        _collider.radius = Mathf.Lerp(this.radiusFrom, this.radiusTo, this.curve.Evaluate(this._progress));

        if (this._progress >= 1f)
        {
            this._collider.enabled = false;
            this.GetComponent<PooledGameobject>().Dispose();
            
            // The kill count is checked once, after the blast finishes.
            if (this._destroyedEnnemies >= 20)
            {
                AchievementManager.submitAchievement("com.renrivan.game.Squadron1945.Clean");
            }
        }
    }

    private void OnTriggerEnter2D(Collider2D collider)
    {
        if (collider.CompareTag("EnemyBullet"))
        {
            collider.gameObject.GetComponent<PooledGameobject>().Dispose();
        }

        if (collider.CompareTag("EnemyShip"))
        {
            var enemy = collider.GetComponent<Enemy>();
            if (enemy != null)
            {
                enemy.Explode();
                _destroyedEnnemies++;
            }

            var bossHitbox = collider.GetComponent<BossHitbox>();
            if (bossHitbox != null)
            {
                // Damage is divided by ShipSelector.Instance.powerMultiply before it is
                // registered.
                bossHitbox.RegisterHit(this.dammage / ShipSelector.Instance.powerMultiply);
                if (this._bombAgainstBoss)
                {
                    this._bombAgainstBoss = false;
                    AchievementManager.submitAchievement("com.renrivan.game.Squadron1945.Eatthis");
                }
            }
        }
    }
}
