/*
 * Animates a sprite's color and uniform scale along two curves over duration seconds, restarting
 * each time the object is enabled.
 */
using UnityEngine;

public class StarHalo : MonoBehaviour {

    public AnimationCurve colorCurve;
    public AnimationCurve scaleCurve;

    public float duration = 1;

	[Header("Color Curve")]
    public Color colorFrom = Color.white;
    public Color colorTo = Color.white;

    [Header("Scale Curve")]
	public float scaleFrom = 1;
    public float scaleTo = 1;

    private SpriteRenderer _sprite;
    private float _startTime;
    private float _scaleDelta;

    void Awake()
    {
        _sprite = GetComponent<SpriteRenderer>();
    }

	void OnEnable () {
        _startTime = Time.time;
        // The scale span is fixed here, so a scaleTo changed while enabled takes effect only on
        // the next enable.
        _scaleDelta = scaleTo - scaleFrom;
	}
	
	void Update () {
        // Time is divided by duration, so t reaches 1 after duration seconds.
        var t = (Time.time - _startTime) / duration;

        _sprite.color = Color.Lerp(colorFrom, colorTo, colorCurve.Evaluate(t));

        // With scaleFrom 1, scaleTo 3 and a curve value of 0.5, the scale is 1 + 0.5 × 2 = 2.
        var s = scaleFrom + scaleCurve.Evaluate(t) * _scaleDelta;
        _sprite.transform.localScale = Vector3.one * s;
	}
}
