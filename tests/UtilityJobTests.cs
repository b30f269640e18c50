/*
 * Tests the utility jobs by driving scenes and components through the Play helper, then checking
 * what they produce. The covered units are frame-rate monitoring and call timing, musical time
 * arithmetic and music sequencing, ball-bag randomness and shuffling, HSV colour conversion,
 * screen bounds and walls, the bomb button, and decorative rotors, halos, labels and star ratings.
 * Scene tests first load a scene with Play.Scene, then add objects and let time pass with
 * Play.Wait before asserting, so the order of those steps matters.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class UtilityJobTests
{
	[Fact]
	public void BenchmarkMonitorsFramesPerSecondAndTimesCalls()
	{
		Play.Scene("Home");
		new GameObject("Benchmark").AddComponent<Benchmark>();
		Benchmark.StartMonitoringFPS();
		Assert.True(Benchmark.IsMonitoring());
		Play.Wait(1f);
		Benchmark.MonitoringResults results = Benchmark.StopMonitoringFPS();
		// Min, max and average all land on 50, so one second of Play.Wait runs at a steady 50
		// frames per second; the frame-count expectations in the decoration test rely on the same
		// rate.
		Assert.All(new[] { results.MinFps, results.MaxFps, results.AvgFps }, fps => Assert.Equal(50f, fps, 2));
		Assert.False(Benchmark.IsMonitoring());
		int calls = 0;
		// The second argument is the repeat count, so the lambda runs exactly three times.
		Benchmark.GetRuntime(() => calls++, 3);
		Assert.Equal(3, calls);
	}

	[Fact]
	public void MusicalTimeAndMusicSequences()
	{
		Assert.Equal(9.5f, MusicalTime.getBeatsTime(9.5f));
		// Splitting 9.6 beats into 2 bars and 1 beat means four beats per bar (2 × 4 + 1 = 9). The
		// remaining 0.6 beat becomes 2.4 quarterbeats, and the split string drops the fraction to
		// give "2 1 2".
		Assert.Equal((2, 1), (MusicalTime.GetBars(9.6f), MusicalTime.GetBeats(9.6f)));
		Assert.Equal(2.4f, MusicalTime.GetQBeats(9.6f), 4);
		Assert.Equal("2 1 2", MusicalTime.ToSplitString(9.6f));
		// At 120 beats per minute one beat lasts 0.5 s, so 8 beats take 4 s.
		Assert.Equal(4f, MusicalTime.ToSeconds(8f, 120f));
		Assert.Equal("2 bars, 1 beats, 2 quarterbeats", new MusicalTime(2, 1, 2f).ToString());
		Assert.Equal(0, MusicalTime.GetBars(-1f));

		Play.Scene("Game");
		Music music = ScriptableObject.CreateInstance<Music>();
		// A fresh Music starts with BaseNbLoops at -1; this test sets it to 2 so the end event can
		// fire.
		Assert.Equal(-1, music.BaseNbLoops);
		(music.Bpm, music.Volume) = (90f, 0.5f);
		Part first = ScriptableObject.CreateInstance<Part>(), second = ScriptableObject.CreateInstance<Part>();
		music.Sequences = new List<Sequence> { first, second };
		music.BaseNbLoops = 2;
		int ends = 0;
		music.SubscribeEnd(() => ends++);
		// Start pushes the music's Bpm and Volume into the shared MusicSource instance.
		music.Start();
		Assert.Equal((90f, 0.5f), (MusicSource.Instance.Bpm, MusicSource.Instance.Source.volume));
		// The sequences play in list order and restart for the second loop. After three ends each
		// part has started twice, but the end event has not fired yet.
		first.End();
		second.End();
		first.End();
		Assert.Equal((2, 2, 0), (first.Starts, second.Starts, ends));
		// Ending the last sequence of the second loop fires the subscribed end event once.
		second.End();
		Assert.Equal(1, ends);
		music.Start();
		first.End();
		// After first ends, second is the sequence that is playing, so Pause reaches it.
		music.Pause();
		Assert.True(second.Paused);
		music.Stop();
		// Stop stops the playing sequence without firing the end event again, so the count stays
		// at 1.
		Assert.Equal((1, 1), (ends, second.Stops));
	}

	/// <summary>A sequence that ends when the test says so.</summary>
	public class Part : Sequence
	{
		/// <summary>
		/// These counters record which Sequence overrides the Music drives.
		/// </summary>
		public int Starts, Stops;
		public bool Paused;
		public override void Start() { Starts++; }
		public override void Stop() { Stops++; }
		public override void Pause() { Paused = true; }
		public override void Resume() { Paused = false; }
		/// <summary>
		/// This lets the test end a sequence at a chosen moment instead of waiting for playback.
		/// </summary>
		public void End() { FireEndEvent(); }
	}

	[Fact]
	public void BallBagGivesEachValueItsShareWithoutRepeatingAcrossBags()
	{
		// Values 0 to 3 with two copies each fill a bag of 8. Eight picks empty it, so sorted they
		// hold every copy once.
		BallBagRandom bag = new BallBagRandom(0, 3, 2);
		int[] first = Enumerable.Range(0, 8).Select(_ => bag.PickValue()).ToArray();
		Assert.Equal(new[] { 0, 0, 1, 1, 2, 2, 3, 3 }, first.OrderBy(v => v));
		BallBagRandom pair = new BallBagRandom(new[] { 4, 7 }, 1);
		int[] picks = Enumerable.Range(0, 100).Select(_ => pair.PickValue()).ToArray();
		// With two values and one copy each, no pick equals the previous one, even where one bag
		// ends and the next begins.
		Assert.All(Enumerable.Range(1, 99), i => Assert.NotEqual(picks[i - 1], picks[i]));
		List<int> list = Enumerable.Range(0, 20).ToList();
		list.Shuffle();
		Assert.Equal(Enumerable.Range(0, 20), list.OrderBy(v => v));
	}

	[Fact]
	public void ColoursConvertByHueSaturationAndValue()
	{
		// Hue 370 wraps to 10, and saturation 300 is capped at 255.
		Assert.Equal(ColorHSV.FromHsvInt(10, 255, 255), ColorHSV.FromHsvInt(370, 300, 255));
		Assert.Equal(new Color(0.5f, 1f, 0f), ColorHSV.FromHsv(0.25f, 1f, 1f));
		Assert.Equal(new Color(0.4f, 0.4f, 0.4f), ColorHSV.FromHsv(0.7f, 0f, 0.4f));
		Assert.Equal(new Color(1f, 0f, 0f), ColorHSV.FromHsv(1f, 1f, 1f));
		Color pink = new Color(1f, 0f, 0.5f);
		// Pink (1, 0, 0.5) sits at 330 degrees, at full saturation and value.
		Assert.Equal((330, 255, 255), (pink.Hue(), pink.Saturation(), pink.Value()));
		Assert.Equal(0, Color.black.Hue());
		// Shifting the hue of pink wraps past 360, taking it from 330 to 90.
		Assert.Equal(90, pink.Offset(120f / 255f, 0f, 0f).Hue());
	}

	[Fact]
	public void GameBoundsFixTheAspectAndPlaceTheWalls()
	{
		Play.Scene("Game");
		GameBounds bounds = GameBounds.Instance;
		Assert.Equal(0.6f, Camera.main.aspect);
		// With a 0.6 aspect the playfield is 6 by 10 units, centred at y = 5.
		Assert.Equal((new Vector3(6, 10, 0), new Vector3(0, 5, 0)), (bounds.ScreenBorderBounds.size, bounds.ScreenBorderBounds.center));
		Assert.Equal(new Vector3(6, 10, 0), bounds.GameBorderBounds.size);
		BoxCollider2D[] walls = bounds.GetComponents<BoxCollider2D>();
		// Each wall is 1 unit thick and sits just outside the edge. Half width 3 plus half
		// thickness 0.5 gives ±3.5, and the same sum gives ±5.5 vertically. The walls span the
		// playfield plus one unit each side, so they are 12 tall and 8 wide.
		Assert.Equal(new[] { new Vector2(-3.5f, 0), new Vector2(3.5f, 0), new Vector2(0, -5.5f), new Vector2(0, 5.5f) }, walls.Select(w => w.offset));
		Assert.Equal(new[] { new Vector2(1, 12), new Vector2(1, 12), new Vector2(8, 1), new Vector2(8, 1) }, walls.Select(w => w.size));
	}

	[Fact]
	public void BombButtonShowsWhetherABombIsAvailable()
	{
		Play.Scene("Game");
		BombButton bomb = InGameUIEventHandler.Instance.bomb;
		Assert.Equal(("Bomb_Button_Indisponible", false, false), (bomb.GetComponent<UISprite>().spriteName, bomb.rotationWidget.gameObject.activeSelf, bomb.available));
		// The bomb becomes available within 2.5 s of play.
		Play.Wait(2.5f);
		Assert.Equal(("Bomb_Button", "Bomb_Button", true), (bomb.GetComponent<UISprite>().spriteName, bomb.GetComponent<UIButton>().normalSprite, bomb.rotationWidget.gameObject.activeSelf));
		Assert.True(bomb.fader.IsPlayed && bomb.available);
		Play.Tap("BombButton");
		Assert.Equal(("Bomb_Button_Indisponible", false), (bomb.GetComponent<UIButton>().normalSprite, bomb.available));
		Assert.NotNull(Play.Find("PlayerBomb(Clone)"));
		Play.Wait(1f);
		// One second after the first tap, a second tap leaves no bomb object in the scene.
		Play.Tap("BombButton");
		Assert.Null(Play.Find("PlayerBomb(Clone)"));
		bomb.setEnabled(false);
		Assert.False(bomb.GetComponent<BoxCollider>().enabled || bomb.GetComponent<TransitionWidget>().IsPlayed);
		bomb.setActive(true);
		Assert.True(bomb.GetComponent<BoxCollider>().enabled);
	}

	[Fact]
	public void DecorationsTurnTintAndName()
	{
		Play.Scene("Game");
		GameObject single = new GameObject("Helice");
		HeliceEnnemy helice = single.AddComponent<HeliceEnnemy>();
		GameObject twin = new GameObject("Helices");
		twin.AddComponent<HeliceEnnemy>().type = HeliceEnnemy.enumType.DOUBLE;
		new GameObject("Rotor").AddComponent<RotationHelice>();
		GameObject saucer = new GameObject("Saucer");
		saucer.transform.position = new Vector3(1, 2, 3);
		saucer.AddComponent<BossRotationSoucoupe>();
		saucer.AddComponent<BossRotationTourelle>();
		GameObject halo = new GameObject("Halo");
		halo.AddComponent<SpriteRenderer>();
		StarHalo star = halo.AddComponent<StarHalo>();
		(star.colorCurve, star.scaleCurve, star.colorTo, star.scaleTo, star.duration) = (AnimationCurve.Linear(0, 0, 1, 1), AnimationCurve.Linear(0, 0, 1, 1), Color.black, 3f, 2f);
		halo.SetActive(false);
		halo.SetActive(true);
		GameObject promo = new GameObject("Promo");
		promo.AddComponent<UILabel>();
		promo.AddComponent<PromoName>();
		Play.Wait(1f);
		Assert.Equal(new[] { "EnemyShips" }, single.GetComponentsInChildren<SpriteRenderer>().Select(r => r.sortingLayerName));
		// At 50 frames per second, a rotor turns 1000 degrees in 1 s. A double rotor turns its two
		// blades in opposite directions.
		Assert.Equal(1000f, single.transform.GetChild(0).eulerAngles.z, 0);
		Assert.Equal(new[] { 1000f, -1000f }, twin.GetComponentsInChildren<SpriteRenderer>().Select(r => (float)System.Math.Round(-r.transform.eulerAngles.z)));
		Assert.Equal(1000f, Play.Find("Rotor").transform.eulerAngles.z, 0);
		// The saucer's z is forced to 150, while x and y are kept.
		Assert.Equal(new Vector3(1, 2, 150), saucer.transform.position);
		// The saucer turns -0.05 degrees per frame, so 50 frames give -2.5.
		Assert.Equal(-0.05f * 50, saucer.transform.eulerAngles.y, 2);
		// The halo runs linear curves for 2 s, so after 1 s it is halfway. Red has fallen to 0.5
		// toward black, and the scale has grown from 1 to 2 toward 3.
		Assert.Equal(0.5f, halo.GetComponent<SpriteRenderer>().color.r, 1);
		Assert.Equal(2f, halo.transform.localScale.x, 1);
		Assert.Equal("Sky Shooter", promo.GetComponent<UILabel>().text);
		GameManager.Instance.collectStar();
		GameManager.Instance.collectStar();
		GoodJobUI.Instance.gameObject.SetActive(true);
		GoodJobUI.Instance.stars.value = 2;
		// A value of 2 shows two stars at full alpha and dims the third to 0.2.
		Assert.Equal(new[] { 1f, 1f, 0.2f }, GoodJobUI.Instance.stars.stars.Select(s => s.GetComponent<UIWidget>().alpha));
	}
}
