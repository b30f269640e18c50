using System.Collections.Generic;

//manage random selection from a finite pool
public class BallBagRandom
{
	private List<int> _bag;		//cached bag for return values
	private int[] _options;		//the pool of possible return values (ie colors)
	private int _size;			//how many options in the pool
	private int? _last_picked_value = null; //return the last value to prevent two values in a row

	public BallBagRandom(int p_min_inclusive, int p_max_inclusive, int p_size)
	{
		_bag = new List<int>();
		// The bounds are inclusive. Min 0 and max 3 give 4 options, and each appears _size times
		// per bag.
		_options = new int[p_max_inclusive-p_min_inclusive+1];
		for (int i=p_min_inclusive; i<=p_max_inclusive; i++)
			_options[i-p_min_inclusive] = i;
		_size = p_size;
		InitBag();
	}

	public BallBagRandom(int[] p_options, int p_size)
	{
		_bag = new List<int>();
		_options = p_options;
		_size = p_size;
		InitBag();
	}

	public void InitBag()
	{
		_bag.Clear();

		// just add the values
		for (int i= 0; i<_size; i++)
			for (int j=0; j<_options.Length; j++)
				_bag.Add(_options[j]);
		
		_bag.Shuffle();				// shuffle

		// Only the first slot of a fresh bag is checked against the last pick. Inside one bag,
		// equal values can still come out back to back when _size is above 1.
		if (_last_picked_value != null && _last_picked_value == _bag[0] && _bag.Count>1)	// make sure we don't pick the same value twice in a row
		{
			int temp;
			temp = _bag[0];
			_bag[0] = _bag[1]; 
			_bag[1] = temp;
		}
	}

	public int PickValue()
	{
		if (_bag.Count == 0)		//automatically reset the bag
			InitBag();

		// Always takes from the front, and the bag refills once it is empty.
		_last_picked_value = _bag[0];	// get the first value and remove from list
		_bag.RemoveAt(0);
		
		return _last_picked_value.Value;
	}
}
