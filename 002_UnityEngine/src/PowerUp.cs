/*
 * A power-up pickup whose sprite alpha follows the curve; when a Player-tagged collider enters it,
 * it counts toward the power-up achievements, adds fillGauge (0.1 by default) to the power gauge
 * and refreshes the squadron's ship power.
 */
using UnityEngine;

public class PowerUp : MonoBehaviour
{

    public SpriteRenderer power;
    public float fillGauge = 0.1f;
    public AnimationCurve curve;

    void Update()
    {
        this.power.color = new Color(1, 1, 1, curve.Evaluate(Time.time * 3));

    }

    void OnTriggerEnter2D(Collider2D c)
    {
        if (c.CompareTag("Player"))
        {
            AchievementManager.collectPowerUp();

            ShipSelector.Instance.addPower(fillGauge);

            Squadron.Instance.updateShipPower();

            this.GetComponent<PooledGameobject>().Dispose();
            SoundManager.Instance.PlaySound("sfx_ingame_powerup");
        }
    }
}
