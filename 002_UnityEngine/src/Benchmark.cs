using UnityEngine;
using System;
using System.Diagnostics;

public class Benchmark : MonoBehaviour 
{
	// The length of time to periodically reset samples to track fps
	private const float _sample_duration = 0.25f;

	private static Benchmark _instance; // initialized in Awake
	private static Stopwatch _stopwatch = new Stopwatch();
	
	// The struct containing the results of a monitoring session
	public struct MonitoringResults
	{
		public MonitoringResults(float p_min_fps, float p_max_fps, float p_avg_fps) 
		{
			this.MinFps = p_min_fps;
			this.MaxFps = p_max_fps;
			this.AvgFps = p_avg_fps;
		}
		
		public float MinFps { get; private set; }
		public float MaxFps { get; private set; }
		public float AvgFps { get; private set; }
		
		public override string ToString() 
		{
			return AvgFps.ToString("F2") + " average FPS ranging from " + MinFps.ToString("F2") + " to " + MaxFps.ToString("F2");
		}
	}

	// Whether the benchmark is currently being monitored for fps
	private bool _monitoring;
	
	private float _current_sample_accumulated_fps;
	private float _current_sample_updates;
	private float _current_sample_duration;
	
	private float _current_monitoring_min_fps = Mathf.Infinity;
	private float _current_monitoring_max_fps = Mathf.NegativeInfinity;
	private float _current_monitoring_total_fps;
	private int _current_monitoring_samples;
	
	#region Properties

	/// <summary>
	/// Until one sample has closed this is 0/0, which gives NaN, while min and max stay at their
	/// infinities.
	/// </summary>
	private float _current_monitoring_avg_fps
	{
		get { return _current_monitoring_total_fps / _current_monitoring_samples; }
	}
	#endregion
	
	#region MonoBehaviour Overrides
	
	private void Awake() 
	{
		// The first instance wins. The static methods need an awakened instance before they are
		// called.
		if (_instance == null) 
		{
			_instance = this;
		}
	}
	
	private void Update() 
	{
		if (_monitoring)
		{
			// Time.deltaTime is scaled by timeScale, so dividing timeScale by it gives real frames
			// per second. For example, timeScale 2 and deltaTime 0.0333 give 60.
			_current_sample_accumulated_fps += Time.timeScale / Time.deltaTime;
			// The sample window counts scaled time. At timeScale 2, a 0.25 s sample closes after
			// about 0.125 real seconds.
			_current_sample_duration += Time.deltaTime;
			_current_sample_updates++;
			
			if (_current_sample_duration >= _sample_duration) 
			{
				// A sample's fps is the mean of the per-frame rates, not the frame count divided
				// by the duration.
				float current_fps = _current_sample_accumulated_fps / _current_sample_updates;
				
				_current_monitoring_min_fps = Mathf.Min(_current_monitoring_min_fps, current_fps);
				_current_monitoring_max_fps = Mathf.Max(_current_monitoring_max_fps, current_fps);
				_current_monitoring_total_fps += current_fps;
				_current_monitoring_samples++;
				
				ResetSample();
			}
		}
	}

	#endregion
	
	public static TimeSpan GetRuntime(Action p_method, int p_count = 1)
	{
		// The stopwatch is shared and static. If p_method calls GetRuntime itself, the outer
		// timing gets reset.
		_stopwatch.Reset ();
		_stopwatch.Start ();
		for (int i = 0; i < p_count; i++) 
		{
			p_method.Invoke ();
		}
		_stopwatch.Stop ();
		return _stopwatch.Elapsed;
	}
	
	#region Monitoring
	
	private void ResetSample()
	{
		_current_sample_accumulated_fps = 0;
		_current_sample_duration = 0;
		_current_sample_updates = 0;
	}
	
	private void ResetMonitoring()
	{
		_current_monitoring_min_fps = Mathf.Infinity;
		_current_monitoring_max_fps = Mathf.NegativeInfinity;
		_current_monitoring_total_fps = 0;
		_current_monitoring_samples = 0;
	}
	
	/// <summary>
	/// Start monitoring the benchmark for fps.
	/// </summary>
	public static void StartMonitoringFPS()
	{
		// Clears both the current sample and the session totals.
		_instance._monitoring = true;
		_instance.ResetSample();
		_instance.ResetMonitoring ();
	}
	
	/// <summary>
	/// Stop monitoring the benchmark for fps.
	/// </summary>
	/// <returns>The results of this monitoring session.</returns>
	public static MonitoringResults StopMonitoringFPS()
	{
		// An unfinished sample is dropped, not flushed. The totals are kept, so GetResults returns
		// the same values until the next start.
		_instance._monitoring = false;
		return GetResults();
	}
	
	/// <summary>
	/// Returns whether the Benchmark is currently monitoring.
	/// </summary>
	/// <returns>The monitoring.</returns>
	public static bool IsMonitoring()
	{
		return _instance._monitoring;
	}
	
	/// <summary>
	/// Gets the results.
	/// </summary>
	/// <returns>The results.</returns>
	public static MonitoringResults GetResults()
	{
		return new MonitoringResults(_instance._current_monitoring_min_fps,
		                             _instance._current_monitoring_max_fps,
		                             _instance._current_monitoring_avg_fps);
	}
	
	#endregion
}
