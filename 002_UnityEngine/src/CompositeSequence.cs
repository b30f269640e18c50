using System.Collections.Generic;

/// <summary>
/// Plays its sequences one after the other, BaseNbLoops times (a negative count loops until stopped);
/// each repeat starts over from the first sequence, or replays only the last.
/// </summary>
public class CompositeSequence : Sequence
{
	public enum REPEAT_TYPE
	{
		ALL,
		LAST
	}

	public List<Sequence> Sequences = new List<Sequence>();
	public int BaseNbLoops = 1;
	public REPEAT_TYPE RepeatType;

	private int _current = -1;
	private int _loops_left;

	protected virtual void Initialize()
	{
		Initialize(new List<Sequence>(), 1, REPEAT_TYPE.ALL);
	}

	protected void Initialize(List<Sequence> p_sequences, int p_nb_loops, REPEAT_TYPE p_repeat_type)
	{
		Sequences = p_sequences;
		BaseNbLoops = p_nb_loops;
		RepeatType = p_repeat_type;
	}

	public override void Start()
	{
		_loops_left = BaseNbLoops;
		_current = -1;
		playNext();
	}

	private void playNext()
	{
		_current++;
		if (_current >= Sequences.Count)
		{
			_loops_left--;
			if (_loops_left == 0 || Sequences.Count == 0)
			{
				_current = -1;
				FireEndEvent();
				return;
			}
			_current = RepeatType == REPEAT_TYPE.LAST ? Sequences.Count - 1 : 0;
		}
		Sequences[_current].SubscribeEnd(playNext);
		Sequences[_current].Start();
	}

	public override void Stop()
	{
		if (_current >= 0)
		{
			Sequences[_current].Stop();
		}
		_current = -1;
	}

	public override void Pause()
	{
		if (_current >= 0)
		{
			Sequences[_current].Pause();
		}
	}

	public override void Resume()
	{
		if (_current >= 0)
		{
			Sequences[_current].Resume();
		}
	}
}
