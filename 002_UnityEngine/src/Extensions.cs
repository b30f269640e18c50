/*
 * Adds an in-place shuffle for any IList, drawing from one lazily created shared Random.
 */
using System;
using System.Collections.Generic;

public static class Extensions 
{
	private static System.Random _rng;
	private static System.Random rng
	{
		get
		{
			if (_rng == null) _rng = new System.Random();
			return _rng;
		}
	}
	public static void Shuffle<T>(this IList<T> p_list)
	{
		int n = p_list.Count;
		while (n > 1) 
		{
			n--;
			// k runs from 0 to n inclusive, so an element may keep its slot.
			int k = rng.Next(n + 1);
			T value = p_list[k];
			p_list[k] = p_list[n];
			p_list[n] = value;
		}
	}
}
