/*
 * A star pickup: a Player-tagged collider entering its trigger collects a star, disposes its
 * PooledGameobject and plays a sound.
 */
using UnityEngine;

public class StarCollectible : MonoBehaviour
{

    void OnTriggerEnter2D(Collider2D c)
    {
        if (c.CompareTag("Player"))
        {
            GameManager.Instance.collectStar();
            this.GetComponent<PooledGameobject>().Dispose();
            SoundManager.Instance.PlaySound("sfx_ingame_star");
        }
    }
}
