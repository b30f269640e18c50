/// <summary>Shared animation settings.</summary>
public static class AnimationSystem
{
	/// <summary>How fast the speed returns from slow motion, in speed units per second.</summary>
	public static float transition_slow_off_step_per_second = 1f;
}
