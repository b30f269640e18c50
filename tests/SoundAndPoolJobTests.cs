/*
 * Checks SoundManager, SoundMaestro and Pool inside loaded scenes. Source finds an AudioSource on
 * the SoundManager that is playing a given clip. The tests use it to see whether a delayed or
 * faded sound is playing, and at what volume. Delays, fades and pool expiry are all measured by
 * the waits between calls, so the order of calls and waits matters.
 */
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

public class SoundAndPoolJobTests
{
	static AudioSource Source(string clip)
	{
		// Returns null when no source is playing that clip, so it also confirms that a sound has
		// stopped.
		return SoundManager.Instance.GetComponents<AudioSource>().FirstOrDefault(s => s.clip != null && s.clip.name == clip && s.isPlaying);
	}

	[Fact]
	public void SoundManagerPlaysFadesPausesAndStopsByName()
	{
		Play.Scene("Home");
		Play.Wait(0.1f);
		SoundManager sound = SoundManager.Instance;
		// Volume 0.5, no delay, pitch 1, no loop. An unknown clip returns null, and so does asking
		// for music already playing.
		AudioSource click = sound.PlaySound("sfx_menu_click", 0.5f, 0f);
		Assert.Equal(("sfx_menu_click", 0.5f, 1f, false), (click.clip.name, click.volume, click.pitch, click.loop));
		Assert.Null(sound.PlaySound("sfx_unknown"));
		Assert.True(sound.isMusicPlaying("music_menu"));
		Assert.Null(sound.PlayMusic("music_menu"));
		// This two-argument call starts late: not playing at 0.5 s, playing by 1.1 s.
		sound.PlaySound("sfx_ingame_star", 1f);
		Play.Wait(0.5f);
		Assert.Null(Source("sfx_ingame_star"));
		Play.Wait(0.6f);
		Assert.NotNull(Source("sfx_ingame_star"));
		sound.PauseMusic("music_menu");
		Assert.False(sound.isMusicPlaying("music_menu"));
		sound.ResumeMusic("music_menu");
		Assert.True(sound.isMusicPlaying("music_menu"));
		sound.Pause();
		Assert.False(sound.isMusicPlaying("music_menu"));
		sound.Resume();
		Assert.True(sound.isMusicPlaying("music_menu"));
		GameObject speaker = new GameObject("Speaker");
		speaker.AddComponent<AudioSource>();
		// Sounds go onto the speaker's own AudioSources. It ends with three sources and the
		// powerup on index 1, so the repeated powerup reuses its source.
		sound.PlaySoundPositional("sfx_ingame_powerup", speaker);
		sound.PlaySoundPositional("sfx_ingame_star", speaker);
		sound.PlaySoundPositional("sfx_ingame_powerup", speaker);
		AudioSource[] speakerSources = speaker.GetComponents<AudioSource>();
		Assert.Equal((3, "sfx_ingame_powerup", true), (speakerSources.Length, speakerSources[1].clip.name, speakerSources[1].isPlaying));
		// Fading in over 1 s gives about half volume at 0.5 s and full volume at 1.1 s. A 0.5 s
		// fade-out has stopped the menu music by 0.6 s.
		sound.PlaySoundFadeIn("music_endjob", 1f);
		Play.Wait(0.5f);
		Assert.InRange(Source("music_endjob").volume, 0.4f, 0.6f);
		Play.Wait(0.6f);
		Assert.Equal(1f, Source("music_endjob").volume);
		sound.StopSoundFadeOut("music_menu", 0.5f);
		Play.Wait(0.6f);
		Assert.False(sound.isMusicPlaying("music_menu"));
		sound.PlaySound("sfx_menu_back");
		sound.StopSound("sfx_menu_back");
		Assert.Null(Source("sfx_menu_back"));
		// With both switches off, PlaySound and PlayMusic return null.
		PrefManager.soundEnabled = false;
		PrefManager.musicEnabled = false;
		Assert.Null(sound.PlaySound("sfx_menu_click"));
		Assert.Null(sound.PlayMusic("music_gameover"));
	}

	[Fact]
	public void OneShotsTakeAnIdleSourceThenStealABusyOne()
	{
		Play.Scene("Home");
		SoundManager sound = SoundManager.Instance;
		// Eight clicks take eight different one-shot sources. The ninth sound reuses one of them
		// and swaps its clip.
		AudioSource[] sources = Enumerable.Range(0, 8).Select(_ => sound.PlaySound("sfx_menu_click")).ToArray();
		Assert.Equal(8, sources.Distinct().Count());
		AudioSource stolen = sound.PlaySound("sfx_ingame_star");
		Assert.Contains(stolen, sources);
		Assert.Equal("sfx_ingame_star", stolen.clip.name);
		sound.Pause();
		Assert.Equal(0, sound.audioSourcesOneShot.Count(s => s.isPlaying));
		sound.Resume();
		Assert.Equal(8, sound.audioSourcesOneShot.Count(s => s.isPlaying));
	}

	[Fact]
	public void SoundMaestroThrottlesExplosionsAndLoopsTheAmbiance()
	{
		Play.Scene("Game");
		Play.Wait(0.2f);
		SoundMaestro maestro = SoundMaestro.Instance;
		// Two small explosions at once print only one clip name, out of three variants; 0.2 s
		// later a medium one plays.
		string output = Play.Output(() => { maestro.playExplosion(Enemy.ExplosionSound.SMALL_EXPLOSION); maestro.playExplosion(Enemy.ExplosionSound.SMALL_EXPLOSION); });
		Assert.Single(Regex.Matches(output, "explosion_small[123]\n"));
		Play.Wait(0.2f);
		Assert.Matches("explosion_medium[12]\n", Play.Output(() => maestro.playExplosion(Enemy.ExplosionSound.MEDIUM_EXPLOSION)));
		maestro.PlaySoundAmbiance();
		Assert.Equal(("sfx_ingame_ambiance_loop", true, 1f), (maestro.ambianceSound.clip.name, maestro.ambianceSound.isPlaying, maestro.ambianceSound.pitch));
		// Slowing with a null duration sets timeScale to 0.3, and the ambiance pitch follows it.
		TimeHelper.Instance.Slow(true, null);
		Assert.Equal((0.3f, 0.3f), (Time.timeScale, maestro.ambianceSound.pitch));
		maestro.StopSoundAmbience();
		Assert.False(maestro.ambianceSound.isPlaying);
	}

	[Fact]
	public void PoolReusesGrowsExpiresAndSortsItsObjects()
	{
		Play.Scene("Game");
		Pool pool = Pool.Instance;
		// Each new instance sorts one above the previous. Dispose deactivates the object and parks
		// it at (1000, 1000, 0), and the next request returns it again. Unknown names return null.
		PooledGameobject first = pool.GetInstance("PowerUp_Generic"), second = pool.GetInstance("PowerUp_Generic");
		Assert.NotSame(first, second);
		Assert.Equal(first.GetComponent<SpriteRenderer>().sortingOrder + 1, second.GetComponent<SpriteRenderer>().sortingOrder);
		first.Dispose();
		Assert.Equal((false, new Vector3(1000, 1000, 0)), (first.gameObject.activeSelf, first.transform.position));
		Assert.Same(first, pool.GetInstance("PowerUp_Generic"));
		Assert.Null(pool.GetInstance("Unknown"));
		Assert.Same(pool._base_gameobjects[0].gameObject, pool.GetBaseGameobject(pool._base_gameobjects[0].name));
		// With an increment step of 3, three explosion requests leave three children under the
		// Explosion_1 object.
		pool.IncrementStep = 3;
		PooledGameobject explosion = pool.GetInstance("Explosion_1");
		pool.GetInstance("Explosion_1");
		pool.GetInstance("Explosion_1");
		Assert.Equal(3, Play.Find("Explosion_1").transform.childCount);
		// The explosion disposes itself after about a second of unpaused time. It is not gone at
		// 0.9 s or during a 1 s pause, and it is gone 0.2 s after unpausing.
		Play.Wait(0.9f);
		Assert.False(explosion.Disposed);
		TimeHelper.Instance.Pause();
		Play.Wait(1f);
		Assert.False(explosion.Disposed);
		TimeHelper.Instance.Unpause();
		Play.Wait(0.2f);
		Assert.True(explosion.Disposed);
	}
}
