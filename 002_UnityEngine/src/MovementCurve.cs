using UnityEngine;

/// <summary>A base value plus a curve scaled by CurveValueFactor and played over CurveDurationFactor seconds.</summary>
[System.Serializable]
public class MovementCurve
{
	public float BaseValue;
	public AnimationCurve Curve;
	public float CurveDurationFactor;
	public float CurveValueFactor;
}
