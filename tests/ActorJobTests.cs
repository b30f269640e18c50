/*
 * Runs game actors inside scripted scene runs: enemies taking hits and exploding, drifters
 * following movements, parents and the player, pickups and the player's bomb, achievements, lasers
 * and the debug overlay. Each test loads the Game scene through Play and moves simulated time on
 * with Play.Wait. It then reads component state, pooled-object disposal and the printed lines
 * captured by Play.Output. Contacts come either from sending OnTriggerEnter2D with a collider
 * built here or from Host.Contact by object names. Pooled objects from Pool.Instance.GetInstance
 * are checked for removal through PooledGameobject.Disposed.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

public class ActorJobTests
{
	/// <summary>
	/// Builds a bare collider source whose name and tag are both the given tag, with a
	/// PooledGameobject on it. Only the "FriendlyBullet" tag also gets a PlayerBullet carrying the
	/// damage, so any other tag, such as the "OOB" contact further down, gives a plain tagged
	/// collider.
	/// </summary>
	static Collider2D Collider(string tag, float damage = 0f)
	{
		GameObject go = new GameObject(tag) { tag = tag };
		go.AddComponent<PooledGameobject>();
		if (tag == "FriendlyBullet") go.AddComponent<PlayerBullet>().Damage = damage;
		return go.AddComponent<CircleCollider2D>();
	}

	[Fact]
	public void EnemiesTakeScaledHitsBlinkAndExplode()
	{
		Play.Scene("Game", 1, 0, 3);
		Play.Wait(2.5f);
		Enemy enemy = Pool.Instance.GetInstance("Enemy_Medium").GetComponent<Enemy>();
		Assert.Equal(0.75f, enemy.GetComponent<TimeChildSpawn>().BaseCooldown);
		Collider2D shot = Collider("FriendlyBullet", 4f);
		// A 4-damage bullet is expected to go inactive on contact and to make the enemy blink
		// black, then white again after 0.2 s. Another 0.6 s is enough for the enemy to have fired
		// an Enemy_Bullet.
		enemy.SendMessage("OnTriggerEnter2D", shot);
		Assert.False(shot.gameObject.activeSelf);
		Assert.Equal(Color.black, enemy.GetColor());
		Play.Wait(0.2f);
		Assert.Equal(Color.white, enemy.GetColor());
		Play.Wait(0.6f);
		Assert.NotNull(Play.Find("Enemy_Bullet(Clone)"));
		// The ship is set to MAX_POWER and a touch is held so that it fires. The Host contact is
		// then expected to kill the enemy: a medium explosion sound is printed, the enemy is
		// disposed and its bullets are gone, 100 points are scored, a PowerUp_Generic drops and
		// the ennemiesDestroyed pref reads 1.
		ShipSelector.Instance.setShipPower(ShipSelector.Instance.currentSelected, ShipSelector.MAX_POWER);
		Play.Touch(300, 300);
		string output = Play.Output(() => Host.Contact("Enemy_Medium", "FriendlyBullet"));
		Assert.True(Squadron.Instance.MainShip.Weapons[0].activeSelf);
		Assert.Matches("explosion_medium[12]\n", output);
		Assert.True(enemy.GetComponent<PooledGameobject>().Disposed);
		Assert.Null(Play.Find("Enemy_Bullet(Clone)"));
		Assert.Equal(100, Score.Instance.score);
		Assert.NotNull(Play.Find("PowerUp_Generic(Clone)"));
		// The first argument is the first Explosion_1, _2 or _3 clone found, and the list holds
		// only the non-null ones. The check therefore fails only when none of the three exists,
		// because null is not in an empty list.
		Assert.Contains(Play.Find("Explosion_1(Clone)") ?? Play.Find("Explosion_2(Clone)") ?? Play.Find("Explosion_3(Clone)"), new[] { Play.Find("Explosion_1(Clone)"), Play.Find("Explosion_2(Clone)"), Play.Find("Explosion_3(Clone)") }.Where(e => e != null));
		Assert.Equal(1, PlayerPrefs.GetInt("ennemiesDestroyed"));

		Enemy tough = Pool.Instance.GetInstance("Enemy_Medium").GetComponent<Enemy>();
		// At power 0 a hit of 8.9 is expected to print "ennemietouched1" and to leave the second
		// enemy alive, unlike the kill at MAX_POWER above.
		ShipSelector.Instance.setShipPower(ShipSelector.Instance.currentSelected, 0f);
		Assert.Contains("ennemietouched1", Play.Output(() => tough.RegisterHit(8.9f)));
		Assert.False(tough.GetComponent<PooledGameobject>().Disposed);

		// A hand-built prefab with Use3dModel set: once instantiated, its SpriteRenderer is
		// expected to be disabled and a Lean child to appear that monitors the enemy's own
		// transform at scale 25. SetColor and GetColor still round-trip gray.
		GameObject model = GameObject.CreatePrefab("Enemy_3D");
		model.AddComponent<SpriteRenderer>().sprite = new Sprite { texture = new Texture2D() };
		model.AddComponent<PooledGameobject>();
		model.AddComponent<Enemy>().Use3dModel = true;
		Enemy modelled = Object.Instantiate(model).GetComponent<Enemy>();
		Assert.False(modelled.GetComponent<SpriteRenderer>().enabled);
		Assert.Equal(modelled.transform, modelled.GetComponentInChildren<Lean>().MonitoredBody);
		Assert.Equal(new Vector3(25, 25, 25), modelled.GetComponentInChildren<Lean>().transform.localScale);
		modelled.SetColor(Color.gray);
		Assert.Equal(Color.gray, modelled.GetColor());
	}

	/// <summary>
	/// Takes a pooled drifter, places it and sets ParentingAngleOffset (default -0.5).
	/// InitializeParentData is called last, after the position and offset are in place.
	/// </summary>
	static Drifter Drifter(string prefab, Vector3 at, float offset = -0.5f)
	{
		Drifter drifter = Pool.Instance.GetInstance(prefab).GetComponent<Drifter>();
		drifter.transform.position = at;
		drifter.ParentingAngleOffset = offset;
		drifter.InitializeParentData();
		return drifter;
	}

	[Fact]
	public void DriftersFollowTheirMovementsParentsAndPlayer()
	{
		Play.Scene("Game");
		Play.Wait(3f);
		// Starting at (0, 5) with the default offset, the enemy is expected after 1 s at x 0 to
		// three decimals and y 2.5 to one decimal, and disposed after 4.1 s more.
		Drifter enemy = Drifter("Enemy_Small", new Vector3(0, 5, 0));
		Play.Wait(1f);
		Assert.Equal(0f, enemy.transform.position.x, 3);
		Assert.Equal(2.5f, enemy.transform.position.y, 1);
		Play.Wait(4.1f);
		Assert.True(enemy.GetComponent<PooledGameobject>().Disposed);

		Drifter looping = Drifter("Enemy_Small", new Vector3(0, 5, 0), 0f);
		// Both entries copy the first movement before index 0 is replaced, so the second entry
		// keeps the prefab's own movement.
		looping.Movements = new List<Movement> { looping.Movements[0], looping.Movements[0] };
		looping.Movements[0] = new Movement { SpeedCurve = new MovementCurve { BaseValue = 0.02f, CurveDurationFactor = 0.2f, Curve = AnimationCurve.Linear(0, 0, 1, 1), CurveValueFactor = 0.02f }, DirectionCurve = new MovementCurve { BaseValue = 0f } };
		// Only the second movement may fire. CanFire is expected false at once and true after 0.7
		// s, so the three loops of the slow first movement must be over by then, with x between 1
		// and 2.
		looping.Loops = new List<int> { 3, 1 };
		looping.MovementsCanFire = new List<bool> { false, true };
		looping.Initialize();
		looping.InitializeParentData();
		Assert.False(looping.CanFire());
		Play.Wait(0.7f);
		Assert.True(looping.CanFire());
		Assert.InRange(looping.transform.position.x, 1f, 2f);

		// A bullet bound by POSITION to a parent at (-2, 4), starting at the origin with offset
		// 0.5, is expected about 2 units right of the parent after 0.5 s. Disposing the parent
		// clears the child's PositionParent within 0.1 s.
		Drifter parent = Drifter("Enemy_Small", new Vector3(-2, 4, 0), 0f);
		Drifter child = Pool.Instance.GetInstance("Enemy_Bullet").GetComponent<Drifter>();
		child.ParentDependance = global::Drifter.DEPENDANCE.POSITION;
		child.FollowPlayer = global::Drifter.FOLLOW_MODE.NONE;
		child.PositionParent = parent;
		child.transform.position = new Vector3(0, 0, 0);
		child.ParentingAngleOffset = 0.5f;
		child.InitializeParentData();
		Play.Wait(0.5f);
		Assert.InRange(child.transform.position.x, parent.transform.position.x + 1.9f, parent.transform.position.x + 2.1f);
		parent.GetComponent<PooledGameobject>().Dispose();
		Play.Wait(0.1f);
		Assert.Null(child.PositionParent);

		Drifter aimed = Drifter("Enemy_Bullet", new Vector3(3, 3, 0), 0f);
		aimed.SpriteLookDirection = true;
		// The ship's position is read before waiting. The bullet's first 0.2 s of motion must
		// point at where the ship was, to two decimals in radians, and with SpriteLookDirection
		// its transform.up must point opposite that motion.
		Vector3 ship = Squadron.Instance.MainShip.transform.position, start = aimed.transform.position;
		Play.Wait(0.2f);
		Vector3 moved = aimed.transform.position - start, toShip = ship - start;
		Assert.Equal(Mathf.Atan2(toShip.y, toShip.x), Mathf.Atan2(moved.y, moved.x), 2);
		Assert.Equal(Mathf.Atan2(-moved.y, -moved.x), Mathf.Atan2(aimed.transform.up.y, aimed.transform.up.x), 2);

		Drifter spinner = Drifter("Enemy_Small", new Vector3(0, 5, 0), 0f);
		// After 1 s at a SpriteRotationPerSecond of 0.5, the sprite child's up is expected back at
		// (0, 1).
		spinner.SpriteRotationPerSecond = 0.5f;
		Play.Wait(1f);
		Vector3 spriteUp = spinner.transform.GetChild(0).up;
		Assert.Equal(0f, spriteUp.x, 2);
		Assert.Equal(1f, spriteUp.y, 2);

		// A homing drifter is built from a Rigidbody2D, a PooledGameobject, a Drifter that copies
		// the first enemy's movements with one loop that may fire, and a HomingShot. Placed at (0,
		// 6), it starts with a HomingDirection of (1, 0). After 0.5 s that direction is expected
		// to have turned down and right (y below -0.5, x still positive).
		GameObject homingPrefab = GameObject.CreatePrefab("Homing");
		homingPrefab.AddComponent<Rigidbody2D>();
		homingPrefab.AddComponent<PooledGameobject>();
		Drifter homing = homingPrefab.AddComponent<global::Drifter>();
		(homing.Movements, homing.Loops, homing.MovementsCanFire) = (new List<Movement>(enemy.Movements), new List<int> { 1 }, new List<bool> { true });
		homingPrefab.AddComponent<HomingShot>();
		homing = Object.Instantiate(homingPrefab).GetComponent<Drifter>();
		homing.transform.position = new Vector3(0, 6, 0);
		homing.InitializeParentData();
		Assert.Equal(1f, homing.HomingDirection.Value.x, 2);
		Assert.Equal(0f, homing.HomingDirection.Value.y, 2);
		Play.Wait(0.5f);
		Assert.True(homing.HomingDirection.Value.y < -0.5f && homing.HomingDirection.Value.x > 0f);
		// With DestroyUponOOB set, a contact with a collider tagged "OOB" must dispose the bullet.
		aimed.DestroyUponOOB = true;
		aimed.SendMessage("OnTriggerEnter2D", Collider("OOB"));
		Assert.True(aimed.GetComponent<PooledGameobject>().Disposed);
	}

	[Fact]
	public void PickupsAndThePlayersBombActOnContact()
	{
		Play.Scene("Game");
		Play.Wait(3f);
		BombButton bomb = InGameUIEventHandler.Instance.bomb;
		// A tap on the bomb button followed by a pooled Bomb touching the Player is expected to
		// play sfx_ingame_newbomb and to leave the button on its "Bomb_Button" sprite.
		Play.Tap("BombButton");
		Pool.Instance.GetInstance("Bomb");
		Assert.Contains("sfx_ingame_newbomb", Play.Output(() => Host.Contact("Bomb", "Player")));
		Assert.Equal("Bomb_Button", bomb.GetComponent<UISprite>().spriteName);

		// An enemy contact on Ship_2 hides Ships[1], and an ExtraLife pickup brings it back.
		Host.Contact("Ship_2", "EnemyShip");
		Assert.False(Squadron.Instance.Ships[1].gameObject.activeSelf);
		Pool.Instance.GetInstance("ExtraLife");
		Host.Contact("ExtraLife", "Player");
		Assert.True(Squadron.Instance.Ships[1].gameObject.activeSelf);

		PooledGameobject power = Pool.Instance.GetInstance("PowerUp_Generic");
		Host.Contact("PowerUp_Generic", "Player");
		// One PowerUp_Generic is expected to raise the selected ship's power to 0.1 and to dispose
		// the pickup.
		Assert.Equal((0.1f, true), (ShipSelector.Instance.getShipPower(ShipSelector.Instance.currentSelected), power.Disposed));

		Pool.Instance.GetInstance("Shield");
		// The shield turns on invincibility, Director.hasShield and the main ship's shield object.
		// Both flags are expected off again after 5.1 s.
		Host.Contact("Shield", "Player");
		Assert.True(DebugMode.Instance.Invinciblity && Director.Instance.hasShield && Squadron.Instance.MainShipController.Shield.gameObject.activeSelf);
		Play.Wait(5.1f);
		Assert.False(DebugMode.Instance.Invinciblity || Director.Instance.hasShield);

		Host.Contact("Star", "Player");
		Assert.Equal(1, GameManager.Instance.collectedStars);

		// The second tap fires the player bomb, which appears at the main ship's position.
		Play.Tap("BombButton");
		GameObject blast = Play.Find("PlayerBomb(Clone)");
		CircleCollider2D area = blast.GetComponent<CircleCollider2D>();
		Assert.Equal(Squadron.Instance.MainShipController.transform.position, blast.transform.position);
		string output = Play.Output(() =>
		{
			// Twenty small enemies and then a boss hitbox, sent twice, all enter the blast. The
			// output must still hold exactly one ".Eatthis" line and a ".Clean" line.
			for (int i = 0; i < 20; i++) blast.SendMessage("OnTriggerEnter2D", Pool.Instance.GetInstance("Enemy_Small").GetComponent<Collider2D>());
			GameObject body = GameObject.CreatePrefab("Boss");
			body.AddComponent<PooledGameobject>();
			body.AddComponent<SpriteRenderer>();
			body.AddComponent<Enemy>().MaxHealth = 500;
			// The hitbox is a separate object whose BossHitbox points at an Enemy body with 500
			// health. The blink is expected on that body, not on the hitbox.
			GameObject hitbox = new GameObject("Hitbox") { tag = "EnemyShip" };
			hitbox.AddComponent<BossHitbox>().Body = Object.Instantiate(body).GetComponent<Enemy>();
			blast.SendMessage("OnTriggerEnter2D", hitbox.AddComponent<CircleCollider2D>());
			blast.SendMessage("OnTriggerEnter2D", hitbox.GetComponent<CircleCollider2D>());
			Assert.Equal(Color.black, hitbox.GetComponent<BossHitbox>().Body.GetColor());
			Play.Wait(0.25f);
			// At 0.25 s the blast radius is expected between 2.5 and 3.5. By 0.55 s the collider
			// is disabled and the blast object inactive.
			Assert.InRange(area.radius, 2.5f, 3.5f);
			Play.Wait(0.3f);
		});
		Assert.Single(Regex.Matches(output, @"\.Eatthis\n"));
		Assert.Contains(".Clean\n", output);
		Assert.False(area.enabled);
		Assert.False(blast.activeSelf);
	}

	[Fact]
	public void AchievementsAreSubmittedOncePerRun()
	{
		Play.Scene("Game");
		string output = Play.Output(() =>
		{
			AchievementManager.checkMultiplyAchievements(99);
			AchievementManager.checkMultiplyAchievements(600);
			AchievementManager.checkMultiplyAchievements(600);
			for (int i = 0; i < 500; i++) AchievementManager.collectPowerUp();
			AchievementManager.bladeAchievement();
			AchievementManager.bladeAchievement();
			for (int ship = 3; ship >= 0; ship--) AchievementManager.maxPowerShip(ship);
			AchievementManager.maxPowerShip(0);
		});
		// Takes the last dotted part of each "achievement <id>" line, the form
		// up.GameServices.achievements_unlock prints.
		string[] ids = Regex.Matches(output, @"achievement [\w.]*\.(\w+)\n").Select(m => m.Groups[1].Value).ToArray();
		// Call order and single submission both count. 99 unlocks nothing, the first 600 unlocks
		// 100X, 300X and 500X and the second adds nothing. 500 pickups give Power100, Power300 and
		// Power500. Two blade calls give one Reaper, and maxPowerShip over all four ships plus a
		// repeat gives one Over9000.
		Assert.Equal(new[] { "100X", "300X", "500X", "Power100", "Power300", "Power500", "Reaper", "Over9000" }, ids);
	}

	[Fact]
	public void LasersTakeTheLookOfTheirLevelAndLoopOneSound()
	{
		Play.Scene("Game");
		Play.Wait(2.5f);
		Laser laser = Squadron.Instance.MainShip.Weapons[0].GetComponent<Laser>();
		// After power 3 on ship 0 and updateShipPower, the expected look is a ray width of 1.5, a
		// shoot scale of (0.6, 0.8, 1) and the given impact start colour.
		ShipSelector.Instance.setShipPower(0, 3f);
		Squadron.Instance.updateShipPower();
		Assert.Equal((1.5f, new Vector3(0.6f, 0.8f, 1)), (laser.laser.LaserWidth, laser.shoot.transform.localScale));
		Assert.Equal(new Color(0.36f, 0.36f, 0.98f, 1), laser.impact.GetComponent<Renderer>().material.GetColor("_ColorStart"));
		laser.name = "Laser_Left";
		// Level 9 on the laser named "Laser_Left" is expected to narrow the ray to 1.2 and to set
		// the given ray end colour.
		laser.setLevel(9);
		Assert.Equal(1.2f, laser.laser.LaserWidth);
		Assert.Equal(new Color(0.58f, 0.77f, 0.97f, 1), laser.laser.GetComponent<Renderer>().material.GetColor("_ColorEnd"));
		// Counts the SoundManager audio sources playing the laser loop clip. Exactly one is
		// expected while firing, none after release, and still one after 0.5 s of firing.
		System.Func<int> loops = () => SoundManager.Instance.GetComponents<AudioSource>().Count(s => s.isPlaying && s.clip.name == "sfx_ingame_laser1_loop");
		Play.Touch(300, 300);
		Assert.Equal(1, loops());
		Play.Release();
		Assert.Equal(0, loops());
		Play.Touch(300, 300);
		Play.Wait(0.5f);
		Assert.Equal(1, loops());

		Laser copy = new GameObject("Laser_Right").AddComponent<Laser>();
		(copy.laser, copy.shoot, copy.master) = (new GameObject("Ray").AddComponent<LaserRay>(), new GameObject("Shoot").AddComponent<LaserImpact>(), laser);
		foreach (Component part in new Component[] { laser.laser, laser.shoot, copy.laser, copy.shoot }) part.gameObject.AddComponent<LerpExtendedCurve>();
		Play.Wait(0.5f);
		// Only the copy's ray timer is reset. synchro is expected to set it back to the master
		// ray's time, while the copy's shoot timer, left untouched, reads its own 0.5 s.
		copy.laser.GetComponent<LerpExtendedCurve>().timeElased = 0f;
		copy.synchro();
		Assert.Equal(laser.laser.GetComponent<LerpExtendedCurve>().timeElased, copy.laser.GetComponent<LerpExtendedCurve>().timeElased);
		Assert.Equal(0.5f, copy.shoot.GetComponent<LerpExtendedCurve>().timeElased, 3);
	}

	[Fact]
	public void DebugOverlayReadsOutAndTogglesItsSwitches()
	{
		Play.Scene("Game");
		Play.Wait(3.2f);
		// After 3.2 s the overlay is expected to have drawn the FPS and timescale readout and the
		// bar/beat text "1 / 2".
		Assert.Contains(GUILayout.Drawn, text => text.StartsWith("FPS: 50.00\nTimescale: 1.00"));
		Assert.Contains(GUILayout.Drawn, text => text == "Bar / beat\n1 / 2");
		GUILayout.Click("Invincibility");
		GUILayout.Click("Weapons");
		GUILayout.Click("Formation");
		GUILayout.Click("Flash Beats");
		GUILayout.Click("Flash Bars");
		// The flags are read only after PlayerLoop.Frame has run following the five clicks. Only
		// the first ship is expected to have its weapon active, and the main ship shows its
		// shield.
		PlayerLoop.Frame();
		DebugMode debug = DebugMode.Instance;
		Assert.True(debug.Invinciblity && debug.PlayerWeaponsEnabled && debug.FormationEnabled && debug.FlashBeats && debug.FlashBars);
		Assert.True(Squadron.Instance.MainShipController.Shield.gameObject.activeSelf);
		Assert.Equal(new[] { true, false, false, false }, Squadron.Instance.Ships.Select(s => s.ActiveMode.Weapons[0].activeSelf));
		Play.Wait(0.5f);
		Assert.True(debug.TweenBeat.tweenFactor > 0f);
		GUILayout.Click("Speed");
		PlayerLoop.Frame();
		// The Speed switch sets NormalSpeed to 2 at once. Half a second later the time scale is
		// expected between 1.4 and 1.6, so not yet at 2.
		Assert.Equal(2f, TimeHelper.Instance.NormalSpeed);
		Play.Wait(0.5f);
		Assert.InRange(Time.timeScale, 1.4f, 1.6f);
		// The first Play Music click stops the music and the second starts it again.
		GUILayout.Click("Play Music");
		PlayerLoop.Frame();
		Assert.False(MusicSource.Instance.Source.isPlaying);
		GUILayout.Click("Play Music");
		PlayerLoop.Frame();
		Assert.True(MusicSource.Instance.Source.isPlaying);
		Director before = Director.Instance;
		// Reset Game is expected to reload the Game scene with a new Director instance.
		GUILayout.Click("Reset Game");
		PlayerLoop.Frame();
		Assert.NotSame(before, Director.Instance);
		Assert.Equal("Game", PlayerLoop.LoadedScene);
	}
}
