/*
 * Keeps a singleton pool of AudioSources and plays named clips from it. Clips are split by name
 * prefix into looping and one-shot Sound lists; setting updateSounds, also in edit mode, turns the
 * toLoad clips into Sound entries and rebuilds the source pools. Play calls look up a Sound by
 * clip name, take an idle source from the matching pool or overwrite a random busy one, and return
 * it. Pause calls record clip names in a paused list that the global Resume uses to restart
 * sources, and delayed plays and fades run as coroutines on this component.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Utils2;

[System.Serializable]
public class Sound
{
    public AudioClip clip;
    public bool loop;

    /// <summary>
    /// Maximum pitch offset either way: playSound picks the pitch at random within 1 ± pitchRange.
    /// </summary>
    public float pitchRange;
    /// <summary>
    /// Used when a caller passes a negative volume, and directly by PlayMusic, PlaySoundFadeIn and
    /// PlaySoundPositional.
    /// </summary>
    public float volume = 1f;

    public Sound() { }
}

[ExecuteInEditMode]
public class SoundManager : MonoBehaviour
{
    
    /// <summary>
    /// Clips queued for the next rebuild; the list is emptied once updateSounds has been handled.
    /// </summary>
    public List<AudioClip> toLoad;
    /// <summary>
    /// Set it to true to rebuild on the next Update; the flag resets itself afterwards.
    /// </summary>
    public bool updateSounds;

    public List<Sound> listLoop;
    public List<Sound> listOneShot;

    /// <summary>
    /// Mute switches checked alongside PrefManager's sound and music settings by PlaySound,
    /// PlayMusic and the pause and resume calls.
    /// </summary>
    public bool noSound = false;
    public bool noMusic = false;

    // one audio source par bee? vue qu'un bee n'a pas à estre joue plus d'une fois en meme temps.
    public AudioSource[] audioSourcesLoop;
    /// <summary>
    /// Fixed pool for non-looping clips, sized by MAX_SOUND_ONESHOT at rebuild time, so more
    /// simultaneous one-shots than that overwrite busy sources.
    /// </summary>
    public AudioSource[] audioSourcesOneShot;

    public int MAX_SOUND_ONESHOT;


    [Header("Nombres de sons d'explosion")]
    public int totalSmallExplosion;
    public int totalMediumExplosion;

    private static SoundManager _instance;

    // tous les sons qui sont mis en pause.
    private List<string> paused = new List<string>();

    private SoundManager() { }

    void Update()
    {
        // ajoute les bee qui doivent l'etre.
        if (updateSounds)
        {
            // regarde si on trouve le son, si oui l'initialise
            foreach (AudioClip clip in toLoad)
            {
                AudioClip c = clip;
                // The clip's name prefix decides its list, and a clip already present by reference
                // is not added twice.
                List<Sound> list = (isLoop(c.name)) ? listLoop : listOneShot;

                if (list.Find(x => x.clip == c) == null)
                {
                    Sound s = new Sound();
                    s.clip = c;
                    s.loop = isLoop(c.name);
                    list.Add(s);
                }
            }

            // initialize l'audio source; the sources of an earlier load are removed first.
            foreach (AudioSource old in GetComponents<AudioSource>())
                DestroyImmediate(old);
            // One looping source per loop Sound present at this rebuild, while the one-shot pool
            // size comes from MAX_SOUND_ONESHOT, not from the list.
            audioSourcesLoop = new AudioSource[listLoop.Count];
            for (int i = 0; i < listLoop.Count; ++i)
            {
                AudioSource source = this.gameObject.AddComponent<AudioSource>();
                audioSourcesLoop[i] = source;
            }

            audioSourcesOneShot = new AudioSource[MAX_SOUND_ONESHOT];
            for (int i = 0; i < MAX_SOUND_ONESHOT; ++i)
            {
                AudioSource source = this.gameObject.AddComponent<AudioSource>();
                audioSourcesOneShot[i] = source;
            }

            updateSounds = false;
            toLoad.Clear();

            // The old sources are gone, so names recorded as paused no longer refer to anything.
            paused.Clear();
        }
    }

    // un son est en loop s'il commence par music_ ou loop_
    private bool isLoop(string name)
    {
        return name.StartsWith("music_") || name.StartsWith("loop_");
    }

    public static SoundManager Instance { get { return _instance; } }
    void Awake()
    {
        // A second manager destroys itself and its GameObject, so the first registered instance
        // stays in charge.
        if (_instance != null && _instance != this)
        {
            Destroy(this);
            Destroy(this.gameObject);
            return;
        }
        _instance = this;
		
        // DontDestroyOnLoad works only in play mode, so the instance running in the editor under
        // ExecuteInEditMode skips it.
        if (Application.isPlaying)
            DontDestroyOnLoad(Instance);
    }

    private Sound getSound(string soundName)
    {
        Sound s = null;

        // The name's prefix picks which list is searched, clips left null are skipped, the first
        // match wins and an unknown name gives null.
        if (isLoop(soundName))
        {
            for (int i = 0; i < listLoop.Count; ++i)
            {
                if (listLoop[i].clip == null)
                    continue;
                if (soundName.Equals(listLoop[i].clip.name))
                {
                    s = listLoop[i];
                    break;
                }
            }
        }
        else
        {
            for (int i = 0; i < listOneShot.Count; ++i)
            {
                if (listOneShot[i].clip == null)
                    continue;
                if (soundName.Equals(listOneShot[i].clip.name))
                {
                    s = listOneShot[i];
                    break;
                }
            }
        }

        return s;
    }

    private AudioSource getAudioSource(string soundName)
    {
        return getAudioSource(soundName, false);
    }

    /// <summary>
    /// Returns the first source in the pool chosen by prefix whose clip carries this name; with
    /// isPlaying true, stopped or paused ones are passed over for a playing one, and null comes
    /// back when none fits.
    /// </summary>
    private AudioSource getAudioSource(string soundName, bool isPlaying)
    {
        AudioSource s = null;

        if (isLoop(soundName))
        {
            for (int i = 0; i < audioSourcesLoop.Length; ++i)
            {
                if (audioSourcesLoop[i].clip == null)
                    continue;

                if (audioSourcesLoop[i].clip.name.Equals(soundName))
                {
                    if (!isPlaying || (isPlaying && audioSourcesLoop[i].isPlaying))
                    {
                        s = audioSourcesLoop[i];
                        break;
                    }
                }
            }
        }
        else
        {
            for (int i = 0; i < audioSourcesOneShot.Length; ++i)
            {
                if (audioSourcesOneShot[i].clip == null)
                    continue;

                if (audioSourcesOneShot[i].clip.name.Equals(soundName))
                {
                    if (!isPlaying || (isPlaying && audioSourcesOneShot[i].isPlaying))
                    {
                        s = audioSourcesOneShot[i];
                        break;
                    }
                }
            }
        }

        return s;
    }



    public AudioSource PlaySound(string soundName)
    {
        return PlaySound(soundName, -1, -1);
    }

    public AudioSource PlaySound(string soundName, float volume, float pitchRange)
    {
        
        
        // Returns null when sound is off or the name is unknown, so callers that keep the source
        // must check it.
        if (!PrefManager.soundEnabled || noSound){
            return null;
        }
        
        Sound sound = getSound(soundName);
        if (sound == null)
            return null;
        
        // Playing a name again drops it from the paused list, so a later Resume does not restart
        // other sources holding that clip.
        removePaused(soundName);

        // si le volume ou le pitchrange ne sont pas correct (< 0), on prend celui de la musique de base.
        volume = (volume < 0) ? sound.volume : volume;
        // For example PlaySound(name) passes -1 for both, while PlaySound(name, 0.5f, -1) keeps
        // volume 0.5 and the stored pitch range.
        pitchRange = (pitchRange < 0) ? sound.pitchRange : pitchRange;

		
		

        return playSound(sound.clip, volume, sound.loop, pitchRange);
    }
    
    public void PlaySound(string soundName,float delay)
    {
        if (!PrefManager.soundEnabled || noSound)
            return;

        // The delay counts real time, so it runs on while timeScale is 0; the settings are checked
        // again through PlaySound when it fires, and StopSound cancels a play still waiting.
        StartCoroutine(PlaySoundDelay(soundName,delay));
    }

    IEnumerator PlaySoundDelay(string soundName,float delay)
    {
        float start = Time.realtimeSinceStartup;
        
        while(Time.realtimeSinceStartup < start+ delay){
            yield return null;
        }
        
        PlaySound(soundName);
    }

    public AudioSource PlayMusic(string musicName)
    {
        if (!PrefManager.musicEnabled || noMusic)
            return null;

        // A source already playing this clip makes the call return null, so asking for the current
        // track does not restart it; only the first source holding the clip is checked.
        if (isMusicPlaying(musicName))
            return null;

        Sound music = getSound(musicName);
        if (music == null)
        {
            Debug.LogWarning("MAUVAIS NOM DE FICHIER MUSIQUE : " + musicName);
            return null;
        }


        removePaused(musicName);
             return playSound(music.clip, music.volume, music.loop, music.pitchRange);
    }

    public void PlayMusic(string musicName, float delay)
    {
        if (!PrefManager.musicEnabled || noMusic)
            return;
        
        // The playing check runs now and again when the delay ends, since PlayMusicDelay goes
        // through PlayMusic.
        if (isMusicPlaying(musicName))
            return;

        StartCoroutine(PlayMusicDelay(musicName, delay));
    }
    
    IEnumerator PlayMusicDelay(string musicName,float delay)
    {
        
        float start = Time.realtimeSinceStartup;

        while(Time.realtimeSinceStartup < start+ delay){
            yield return null;
        }
        
        PlayMusic(musicName);
    }

    public void PlaySoundPositional(string soundName, GameObject obj)
    {
        Sound sound = getSound(soundName);
        if (sound == null)
        {
            Debug.LogWarning("MAUVAIS NOM DE FICHIER SON : " + soundName);
            return;
        }

        // The object's source that already holds this clip is played again; a new AudioSource is
        // added only when none does.
        AudioSource source = System.Array.Find(obj.GetComponents<AudioSource>(), s => s.clip != null && s.clip.name.Equals(soundName));
        if (source == null)
        {
            AudioSource sourceObj = obj.AddComponent<AudioSource>();
            sourceObj.clip = sound.clip;
            sourceObj.loop = sound.loop;
            sourceObj.volume = sound.volume;
            sourceObj.Play();
        }
        else
            source.Play();
        
        removePaused(soundName);

    }

    /// <summary>
    /// Takes the first idle source in the pool for the loop flag; when every one is busy, a random
    /// one is reused and its clip cut off. With four one-shot sources all playing, i ends at 4 and
    /// Random.Range(0, 4) picks index 0 to 3.
    /// </summary>
    private AudioSource playSound(AudioClip clip, float volume, bool loop, float pitchRange)
    {
        AudioSource source = null;
        int i = 0;

        if (loop)
        {
            do
            {
                if (!audioSourcesLoop[i].isPlaying)
                    source = audioSourcesLoop[i];
                else
                    i++;
            }
            while (source == null && i < audioSourcesLoop.Length);

            if (i >= audioSourcesLoop.Length)
                source = audioSourcesLoop[UnityEngine.Random.Range(0, audioSourcesLoop.Length)];
        }
        else
        {
            do
            {
                if (!audioSourcesOneShot[i].isPlaying)
                    source = audioSourcesOneShot[i];
                else
                {
                    i++;
                    if (i >= audioSourcesOneShot.Length)
                        break;
                }

            }
            while (source == null && i < audioSourcesOneShot.Length);

            if (i >= audioSourcesOneShot.Length)
                source = audioSourcesOneShot[UnityEngine.Random.Range(0, audioSourcesOneShot.Length)];
        }

        source.clip = clip;
        source.volume = volume;
        source.loop = loop;
        // Random.Range with floats includes both ends, so a pitchRange of 0.1 gives a pitch from
        // 0.9 to 1.1, and 0 keeps it at 1.
        source.pitch = 1f + UnityEngine.Random.Range(-pitchRange, pitchRange);
		
        source.Play();
			source.panStereo = 0;
        return source;
    }

    public void StopSound(string soundName)
    {
        // Only the first playing source with this name stops; others holding the same clip keep
        // playing.
        AudioSource source = getAudioSource(soundName, true);
        if (source == null)
            return;

        // This stops every coroutine on the manager, not only this sound's: pending delayed plays
        // and running fades are cancelled too.
        StopAllCoroutines();
        source.Stop();
        removePaused(soundName);
    }

    public bool isMusicPlaying(string musicName)
    {
        AudioSource source = getAudioSource(musicName);
        if (source == null)
            return false;
        return source.isPlaying;
    }

    public void PlaySoundFadeIn(string soundName, float fadeIn)
    {
        Sound sound = getSound(soundName);
        if (sound == null)
        {
            Debug.LogWarning("MAUVAIS NOM DE FICHIER SON : " + soundName);
            return;
        }

        // The fade goes to the source that playSound has just started.
        AudioSource source = playSound(sound.clip, sound.volume, sound.loop, sound.pitchRange);

        removePaused(soundName);

        if (source == null)
        {
            Debug.LogWarning("MAUVAIS NOM DE FICHIER SON : " + soundName);
            return;
        }

        StartCoroutine(fadeInSound(source, fadeIn));

    }

    public IEnumerator fadeInSound(AudioSource source, float duration)
    {
        if (Utils2.Timer.paused)
            yield return null;
        // The volume playSound just set is the target; the ramp rises linearly from zero on
        // Utils2.Timer's clock, so with duration 2 the volume is half the target one second in.
        float finishVolume = source.volume;
        float startTime = Utils2.Timer.getTime();

        while (Utils2.Timer.getTime() - startTime < duration)
        {
            if (Utils2.Timer.paused)
                yield return null;
            float percent = (Utils2.Timer.getTime() - startTime) / duration;
            source.volume = percent * finishVolume;
            yield return null;
        }

        source.volume = finishVolume;
    }

    public void StopSoundFadeOut(string soundName, float duration)
    {
        // Only a playing source gets faded, yet the name leaves the paused list even when none is
        // found.
        StopSoundFadeOut(getAudioSource(soundName, true), duration);
	
        removePaused(soundName);
  

    }

    public void StopSoundFadeOut(AudioSource source, float duration)
    {
        if (source == null)
            return;
        if (!source.isPlaying)
            return;

        StartCoroutine(fadeOutSound(source, duration));
    }

    private IEnumerator fadeOutSound(AudioSource source, float duration)
    {
        // Fades on real time, so it completes while timeScale is 0; the source stops with its
        // volume near zero, and playSound sets a new volume when it is reused.
        float startVolume = source.volume;
        float startTime = Time.realtimeSinceStartup;

        while (Time.realtimeSinceStartup - startTime < duration)
        {
            float percent = (Time.realtimeSinceStartup - startTime) / duration;
            source.volume = (1f - percent) * startVolume;
            yield return null;
        }

        source.Stop();
    }
    
    
    
    // mettre en pause jusqu'a recevoir le resume
    public void PauseSound(string soundName)
    {
        if (!PrefManager.soundEnabled || noSound){
            return;
        }
        
        
        pauseSound(soundName);

    }
    
    public void ResumeSound(string soundName)
    {
        if (!PrefManager.soundEnabled || noSound){
            return;
        }
        
        resumeSound(soundName);

    }
    

    /// <summary>
    /// Music pausing obeys the music settings and PauseSound obeys the sound ones; the work done is
    /// the same.
    /// </summary>
    public void PauseMusic(string musicName)
    {
        if (!PrefManager.musicEnabled || noMusic)
            return;

        pauseSound(musicName);

    }

    public void ResumeMusic(string musicName)
    {
        if (!PrefManager.musicEnabled || noMusic)
            return;

        resumeSound(musicName);

    }

    private void pauseSound(string soundName)
    {
        // Pauses only the first playing source with this name and records the name so Resume
        // restarts it.
        AudioSource source = getAudioSource(soundName, true);
        if (source == null || !source.isPlaying)
            return;

        source.Pause();
        addPaused(soundName);
    }

    private void resumeSound(string soundName)
    {
        // The first source with the name that is not playing is played, whether it was paused or
        // stopped.
        AudioSource source = getAudioSource(soundName);
        if (source == null || source.isPlaying)
            return ;

        source.Play();
        removePaused(soundName);
    }

    public void Pause()
    {
        setPause(true);
    }

    public void Resume()
    {
        setPause(false);
    }

    /// <summary>
    /// Pausing pauses every playing source in each pool the settings allow and records its clip
    /// name; resuming plays every source whose clip name was recorded, which can include an idle
    /// source sharing that name.
    /// </summary>
    private void setPause(bool pause)
    {
        // Names paused before this resume, so every source holding a paused clip plays again.
        List<string> wasPaused = new List<string>(paused);
        // With sound off the one-shot pool is left as is in both directions, as is the loop pool
        // with music off.
        if (PrefManager.soundEnabled && !noSound)
            foreach (AudioSource source in audioSourcesOneShot)
            {
                if (source == null || source.clip == null)
                    continue;

                if (pause && source.isPlaying)
                {
                    source.Pause();
                    addPaused(source.clip.name);
                }
                else if (!pause && wasPaused.Contains(source.clip.name))
                {
                    source.Play();
                    removePaused(source.clip.name);
                }

            }

        if (PrefManager.musicEnabled && !noMusic)
            foreach (AudioSource source in audioSourcesLoop)
            {
                if (source == null || source.clip == null)
                    continue;

                if (pause && source.isPlaying)
                {
                    source.Pause();
                    addPaused(source.clip.name);
                }
                else if (!pause && wasPaused.Contains(source.clip.name))
                {
                    source.Play();
                    removePaused(source.clip.name);
                }

            }
    }

    /// <summary>
    /// Each name is stored once, which lets removePaused drop it with a single removal.
    /// </summary>
    private void addPaused(string soundName)
    {
        if (paused.Contains(soundName))
            return;

        paused.Add(soundName);
    }

    private void removePaused(string soundName)
    {
        if (!paused.Contains(soundName))
            return;

        paused.RemoveAt(paused.IndexOf(soundName));
    }

    private void clearPaused()
    {
        paused.Clear();
    }

    private bool isPaused(string soundName)
    {
        return paused.Contains(soundName);
    }

}
