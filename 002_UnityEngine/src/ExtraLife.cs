/*
 * An extra-life pickup whose sprite alpha follows the curve at triple game time; a Player-tagged
 * collider entering its trigger adds a life, disposes its PooledGameobject and plays a sound.
 */
using UnityEngine;

public class ExtraLife : MonoBehaviour
{

    public SpriteRenderer life;
    public AnimationCurve curve;

    void Update()
    {
        this.life.color = new Color(1, 1, 1, curve.Evaluate(Time.time * 3));
    }

    void OnTriggerEnter2D(Collider2D c)
    {
        if (c.CompareTag("Player"))
        {
            Squadron.Instance.addExtraLife();
            this.GetComponent<PooledGameobject>().Dispose();
            SoundManager.Instance.PlaySound("sfx_ingame_newship");
        }

    }
}
