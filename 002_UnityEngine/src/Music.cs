using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Class that represents a music as a list of Sequence.
/// </summary>
[IgnoreInAbstractLookup]
public class Music : CompositeSequence
{

    /// <summary>
    /// Music name.
    /// </summary>
    [ReflectionGUIField]
    public string MusicName;

    /// <summary>
    /// The Bpm. Relative to all Sequences in this Music
    /// </summary>
    [ReflectionGUIField]
    public float Bpm;

    /// <summary>
    /// The volume.
    /// </summary>
    [ReflectionGUIField]
    public float Volume = 1f;
		


    #region Instantiation

    protected override void OnEnable()
    {
        base.OnEnable();
        // A negative loop count marks a music as looping until stopped; set after the base
        // OnEnable so it overrides any value the base assigns there.
        BaseNbLoops = -1;
    }

    /// <summary>
    /// Initialize with default values.
    /// </summary>
    protected override void Initialize()
    {
        base.Initialize();

        MusicName = "New Music";
    }
        
    /// <summary>
    /// Intialize with the specified values.
    /// </summary>
    /// <param name="p_sequences">P_sequences.</param>
    /// <param name="p_nb_loops">P_nb_loops.</param>
    /// <param name="p_repeat_type">P_repeat_type.</param>
    /// <param name="p_bpm">P_bpm.</param>
    /// <param name="p_name">P_name.</param>
    protected void Initialize(List<Sequence> p_sequences, int p_nb_loops, CompositeSequence.REPEAT_TYPE p_repeat_type, float p_bpm, string p_name)
    {
        // The base overload sets up the sequence list and looping first; Bpm and name are only
        // stored on top of it.
        Initialize(p_sequences, p_nb_loops, p_repeat_type);

        Bpm = p_bpm;
        MusicName = p_name;
    }

    #endregion

    #region Actions

    /// <summary>
    /// Start playing.
    /// </summary>
    public override void Start()
    {
        base.Start();

        // The shared music source takes this music's tempo and volume, so starting another Music
        // overwrites both.
        MusicSource.Instance.Bpm = Bpm;
        MusicSource.Instance.Source.volume = Volume;
    }

    #endregion


}
