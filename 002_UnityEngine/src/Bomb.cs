/*
 * A bomb pickup whose sprite alpha follows the curve at triple game time; a Player-tagged collider
 * entering its trigger adds a bomb, disposes its PooledGameobject and plays a sound.
 */
using UnityEngine;

public class Bomb : MonoBehaviour {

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
            InGameUIEventHandler.Instance.bomb.addBomb(true);
            this.GetComponent<PooledGameobject>().Dispose();
            SoundManager.Instance.PlaySound("sfx_ingame_newbomb");
        }
    }
}
