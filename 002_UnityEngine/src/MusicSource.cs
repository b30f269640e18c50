/*
 * Keeps the last-awakened music player as a static instance, copies the default music's tempo at
 * Awake, and starts, pauses, resumes or stops its AudioSource.
 */
using UnityEngine;

/// <summary>Plays the level's music on its AudioSource and holds the tempo the music clock runs at.</summary>
public class MusicSource : MonoBehaviour
{
	public Music DefaultMusic;

	private static MusicSource _instance;

	public static MusicSource Instance
	{
		get { return _instance; }
	}

	public float Bpm { get; set; }

	public AudioSource Source { get; set; }

	public bool SoundEnabled
	{
		get { return !Source.mute; }
		set { Source.mute = !value; }
	}

	private void Awake()
	{
		// Source is only set here, so SoundEnabled and the play calls need Awake to have run
		// first.
		_instance = this;
		Source = GetComponent<AudioSource>();
		if (DefaultMusic != null)
		{
			Bpm = DefaultMusic.Bpm;
		}
	}

	public void StartDefaultMusic()
	{
		if (DefaultMusic != null)
		{
			DefaultMusic.Start();
		}
		Source.Play();
	}

	public void PauseDefaultMusic()
	{
		Source.Pause();
	}

	public void ResumeDefaultMusic()
	{
		Source.Play();
	}

	public void StopMusics()
	{
		Source.Stop();
	}
}
