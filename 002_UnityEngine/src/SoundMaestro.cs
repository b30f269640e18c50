/*
 * Game-side helper over SoundManager that keeps the ambiance and warning sources so their pitch
 * can be changed together, and throttles explosion sounds. Awake registers this component as the
 * static instance, so the latest one awakened is the one used.
 */
using UnityEngine;

public class SoundMaestro : MonoBehaviour
{
    [Tooltip("Temps avant le prochain son d'explosion (en secondes, 0 = pas de delais)")]
    public float explosionDelay = 0;

    private float _lastTime = 0;

    private static SoundMaestro _instance = null;
    public static SoundMaestro Instance { get { return _instance; } }

    void Awake()
    {
        _instance = this;
        // Starting one delay in the past lets the first explosion pass the throttle, since the
        // elapsed time then already equals explosionDelay.
        _lastTime = -explosionDelay;
    }

    public AudioSource ambianceSound { get; set; }
    public AudioSource warningSound { get; set; }

    public void pitchSounds(float pitch)
    {
        if (ambianceSound != null)
            ambianceSound.pitch = pitch;

        if (warningSound != null)
            warningSound.pitch = pitch;
    }

    public void PlaySoundAmbiance()
    {
        if (!PrefManager.soundEnabled)
            return;

        // A stopped source may have been handed another clip since, so the ambiance is asked for
        // again then.
        if (ambianceSound == null || ambianceSound.clip.name != "sfx_ingame_ambiance_loop")
            ambianceSound = SoundManager.Instance.PlaySound("sfx_ingame_ambiance_loop");
        else
            ambianceSound.Play();
        // The ambiance's pitch is set to the current time scale each time it starts.
        ambianceSound.pitch = Time.timeScale;
    }

    public void StopSoundAmbience()
    {
        if (ambianceSound == null)
            return;

        ambianceSound.Stop();
    }

	
    public void playExplosion(Enemy.ExplosionSound explosionSound)
    {
        float delai = Time.realtimeSinceStartup - _lastTime;
        // A zero delay disables throttling; otherwise a sound within the delay is dropped, not
        // queued: with 0.1 s, explosions at 1.00 and 1.05 s play only the first.
        if (explosionDelay != 0 && delai < explosionDelay)
            return;

        _lastTime = Time.realtimeSinceStartup;
        switch (explosionSound)
        {
            case Enemy.ExplosionSound.SMALL_EXPLOSION:
            {
                // Random.Range with ints excludes its maximum, so the suffix runs from 1 to the
                // total, e.g. 1 to 3 for a total of 3.
                int rand_id = Random.Range(0, SoundManager.Instance.totalSmallExplosion) + 1;
                SoundManager.Instance.PlaySound("sfx_ingame_explosion_small" + rand_id);
            }
                break;
            case Enemy.ExplosionSound.MEDIUM_EXPLOSION:
            {
                int rand_id = Random.Range(0, SoundManager.Instance.totalMediumExplosion) + 1;
                SoundManager.Instance.PlaySound("sfx_ingame_explosion_medium" + rand_id);
            }
                break;
            default:
                break;
        }
    }
}
