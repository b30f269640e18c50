/*
 * Gives a clock that reads real time since startup minus all time spent paused, and stands still
 * while paused.
 */
using UnityEngine;

namespace Utils2
{
	/// <summary>Real time that stands still while paused.</summary>
	public static class Timer
	{
		private static bool _paused;
		private static float _paused_at;
		private static float _paused_total;

		public static bool paused
		{
			get { return _paused; }
			set
			{
				if (value == _paused)
				{
					return;
				}
				if (value)
				{
					_paused_at = Time.realtimeSinceStartup;
				}
				else
				{
					// E.g. paused at 10 s and resumed at 14 s: the total grows by 4, so at 20 s
					// getTime gives 16.
					_paused_total += Time.realtimeSinceStartup - _paused_at;
				}
				_paused = value;
			}
		}

		public static float getTime()
		{
			return (_paused ? _paused_at : Time.realtimeSinceStartup) - _paused_total;
		}
	}
}
