using UnityEngine;

//tracks musical beats
public class MusicalTime {
	//bars and beats parameter for readability
	public MusicalTime (int p_bar, int p_beat, float p_qbeat)
	{
		// The parts are stored as given, without normalising them.
		Bars = p_bar;
		Beats = p_beat;
		QuarterBeats = p_qbeat;
	}

	//float parameter
	public MusicalTime(float p_beats)
	{
		Bars = GetBars(p_beats);
		Beats = GetBeats(p_beats);
		QuarterBeats = GetQBeats(p_beats);
	}

	/// <summary>
	/// Bar in a verse.
	/// </summary>
	public int Bars {get; set;}
	/// <summary>
	/// Beat in a measure.
	/// </summary>
	public int Beats{get; set;}
	/// <summary>
	/// Quarter beat in a beat.
	/// </summary>
	public float QuarterBeats {get; set;}

	public static int BeatsPerBar
	{
		get
		{
			return 4;
		}
	}

	public static int QuarterbeatsPerBeat
	{
		get
		{
			return 4;
		}
	}

	public static float getBeatsTime(float p_beats)
	{
		// This rebuilds the beat count from its parts. 9.5 gives 2 bars times 4, plus 1 beat, plus
		// 2/4, which is 9.5 again.
		return GetBars(p_beats)*BeatsPerBar + GetBeats(p_beats) + (GetQBeats(p_beats)/(float)QuarterbeatsPerBeat);
	}
	
	public override string ToString()
	{
		return Bars + " bars, " + Beats + " beats, " + QuarterBeats + " quarterbeats";
	}

	#region Static shortcuts

	//bar is just beats/beatsperbar rounded down.
	public static int GetBars(float p_beats)
	{
		// The cast truncates toward zero, so -1 beat gives 0 bars.
		return (int)(p_beats / BeatsPerBar);
	}

	//beat is just beats mod beatsperbar
	public static int GetBeats(float p_beats)
	{
		return (int)(p_beats % BeatsPerBar);
	}

	//quarterbeat is the portion of the current beat itself
	public static float GetQBeats(float p_beats)
	{
		// The result keeps its fraction; 9.6 beats gives 2.4 quarter beats.
		return ((p_beats % 1) * QuarterbeatsPerBeat);
	}

	//converts beats, at a given BPM, to seconds
	public static float ToSeconds(float p_beats, float p_bpm)
	{
		// At 120 bpm, 8 beats last 4 seconds.
		return p_beats / (p_bpm / 60);
	}

	public static string ToSplitString(float p_beats)
	{
		// The quarter beat is truncated here, so 9.6 prints as "2 1 2".
		return GetBars(p_beats) + " " + GetBeats(p_beats) + " " + (int)GetQBeats(p_beats);
	}
	#endregion
}
