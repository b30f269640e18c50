/*
 * A debug overlay. It registers itself in Awake and exposes toggles that other code reads. Update
 * flashes UI tweens on each beat or bar of Director.Instance.Time. OnGUI draws a panel with FPS,
 * timescale and bar/beat, and buttons that act at once on Squadron ships, TimeHelper and
 * MusicSource. Update, OnGUI and the Invinciblity setter need the Squadron, Director, FpsCounter,
 * TimeHelper and MusicSource instances to exist.
 */
using UnityEngine;

public class DebugMode : MonoBehaviour 
{
	private static DebugMode _instance = null;
	/// <summary>
	/// Holds whichever DebugMode ran Awake last, and is null before any has.
	/// </summary>
	public static DebugMode Instance {get {return _instance;}}

	public bool PlayerWeaponsEnabled;
	public bool FormationEnabled;
	public bool FlashBars;
	public bool FlashBeats;
	public bool FlashQBeats;
	/// <summary>
	/// Only music defaults to on; the other toggles start false unless set in the Inspector.
	/// </summary>
	public bool MusicEnabled = true;

	public UITweener TweenBar;
	public UITweener TweenBeat;
	
	private bool _invinciblity;
	public bool Invinciblity
	{
		get { return _invinciblity; }
		set 
		{
			_invinciblity = value;
			
			// Only the main ship's shield follows the flag, and only while it is not respawning
			// and the Director has no shield. Every other ship's shield is switched off.
			for(int i=0;i<Squadron.Instance.Ships.Count;i++)
			{
				if(Squadron.Instance.Ships[i] == Squadron.Instance.MainShipController)
				{
					bool should_be_active = _invinciblity && !Squadron.Instance.Respawn.respawning;
					if(!Director.Instance.hasShield)
						Squadron.Instance.Ships[i].Shield.gameObject.SetActive(should_be_active);
				}
				else
				{
					Squadron.Instance.Ships[i].Shield.gameObject.SetActive(false);
				}
			}
		}
	}

	#region Pulsing

	/// <summary>
	/// The last whole quarter-beat seen, so each quarter-beat triggers flashes at most once even if
	/// it spans several frames.
	/// </summary>
	private int _last_qbeat = 0;
	#endregion

	#region MonoBehaviour
	void Awake() 
	{
		_instance = this;
	}

	void Update()
	{
		// Director time is treated as beats, and times 4 gives whole quarter-beats: time 2.6 gives
		// 10. Flashes are checked only when this passes the stored value.
		if((int)(Director.Instance.Time * MusicalTime.QuarterbeatsPerBeat) > _last_qbeat)
		{
			_last_qbeat = (int)(Director.Instance.Time * MusicalTime.QuarterbeatsPerBeat);
			
			// A multiple of 4 quarter-beats marks a beat, and a multiple of 16 marks a bar. For
			// example, quarter-beat 32 flashes both tweens.
			if(FlashBeats && _last_qbeat % MusicalTime.QuarterbeatsPerBeat == 0)
			{
				TweenBeat.ResetToBeginning();
				TweenBeat.PlayForward();
			}
			if(FlashBars && _last_qbeat % (MusicalTime.QuarterbeatsPerBeat * MusicalTime.BeatsPerBar) == 0)
			{
				TweenBar.ResetToBeginning();
				TweenBar.PlayForward();
			}
		}
	}

	/// <summary>
	/// Shared pixel height for every box and button in the panel.
	/// </summary>
	private const float _minimum_height = 35;
	
	void OnGUI ()
	{
		GUILayout.BeginVertical ();
		{
			GUILayout.BeginHorizontal ();
			{
				GUILayout.Box ("FPS: " + FpsCounter.Instance.Fps.ToString("F2") + 
				               "\nTimescale: " + Time.timeScale.ToString("F2"), 
				               GUILayout.Height(_minimum_height));
				GUILayout.Box ("Bar / beat\n" + MusicalTime.GetBars(Director.Instance.Time) +
				               " / " + MusicalTime.GetBeats(Director.Instance.Time),
				               GUILayout.Height(_minimum_height));
			}
			GUILayout.EndHorizontal ();
			
			GUILayout.BeginHorizontal ();
			{
				if (GUILayout.Button ("Invincibility: " + (Invinciblity ? "on" : "off"),
				                      GUILayout.Height(_minimum_height)))
				{
					Invinciblity = !Invinciblity;
				}
				
				if (GUILayout.Button ("Weapons: " + (PlayerWeaponsEnabled ? "on" : "off"),
				                      GUILayout.Height(_minimum_height))) 
				{
					PlayerWeaponsEnabled = !PlayerWeaponsEnabled;

					// Only the main ship gets its preferred weapon back. Every other ship, and
					// every ship when turning off, has its weapons disabled.
					for(int i=0;i<Squadron.Instance.Ships.Count;i++)
					{
						if(PlayerWeaponsEnabled && Squadron.Instance.MainShipController == Squadron.Instance.Ships[i])
							Squadron.Instance.Ships[i].ActiveMode.EnablePreferredWeapon();
						else 
							Squadron.Instance.Ships[i].ActiveMode.DisableWeapons();
					}
				}

				if (GUILayout.Button ("Formation: " + (FormationEnabled ? "on" : "off"),
				                      GUILayout.Height(_minimum_height)))
				{
					FormationEnabled = !FormationEnabled;
				}

				if (GUILayout.Button ("Reset Game", 
				                      GUILayout.Height(_minimum_height)))
				{
					// Reloads the currently loaded level by its index.
					Application.LoadLevel(Application.loadedLevel);
				}
			}
			GUILayout.EndHorizontal ();

			GUILayout.BeginHorizontal ();
			{
				if (GUILayout.Button ("Flash Bars: " + (FlashBars ? "on" : "off"),
				                      GUILayout.Height(_minimum_height)))
				{
					FlashBars = !FlashBars;
				}
				
				if (GUILayout.Button ("Flash Beats: " + (FlashBeats ? "on" : "off"),
				                      GUILayout.Height(_minimum_height)))
				{
					FlashBeats = !FlashBeats;
				}

				if (GUILayout.Button ("Speed: x" + (int)TimeHelper.Instance.NormalSpeed ,
				                      GUILayout.Height(_minimum_height)))
				{
					// Cycles the speed through 1, 2, 4, 8, 16 and back to 1. A speed outside these
					// matches no case and stays unchanged.
					switch ((int)TimeHelper.Instance.NormalSpeed)
					{
					case 1:
						TimeHelper.Instance.NormalSpeed = 2;
						break;
					case 2:
						TimeHelper.Instance.NormalSpeed = 4;
						break;
					case 4:
						TimeHelper.Instance.NormalSpeed = 8;
						break;
					case 8:
						TimeHelper.Instance.NormalSpeed = 16;
						break;
					case 16:
						TimeHelper.Instance.NormalSpeed = 1;
						break;
					}
					
					TimeHelper.Instance.DisableSlow(AnimationSystem.transition_slow_off_step_per_second);
				}
				
			}
			GUILayout.EndHorizontal ();

			GUILayout.BeginHorizontal();
			{
				if(GUILayout.Button("Play Music: " + (MusicEnabled ? "on" : "off"),
				                    GUILayout.Height(_minimum_height)))
				{
					MusicEnabled = !MusicEnabled;
					if(!MusicEnabled)
					{
						MusicSource.Instance.StopMusics();
					}
					else
					{
						MusicSource.Instance.StartDefaultMusic();
					}
				}
				
			}
			GUILayout.EndHorizontal();

			GUILayout.Label ("Press Back to hide/show");

		}
		GUILayout.EndVertical ();
	}
	#endregion
}
