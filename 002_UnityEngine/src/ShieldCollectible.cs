/*
 * A shield pickup whose sprite alpha follows the curve at triple game time; on Player contact it
 * sets the invincibility and shield flags, disposes its PooledGameobject, shows the main ship's
 * shield and plays a sound.
 */
using UnityEngine;

public class ShieldCollectible : MonoBehaviour
{

    public SpriteRenderer bomb;
    public AnimationCurve curve;

    void Update()
    {
        this.bomb.color = new Color(1, 1, 1, curve.Evaluate(Time.time * 3));
    }

    void OnTriggerEnter2D(Collider2D c)
    {
        if (c.CompareTag("Player"))
        {
            DebugMode.Instance.Invinciblity = true;
            Director.Instance.hasShield = true;
            this.GetComponent<PooledGameobject>().Dispose();
            Squadron.Instance.MainShipController.Shield.setActive(true);
            SoundManager.Instance.PlaySound("sfx_ingame_bouclier");
        }
    }
}
