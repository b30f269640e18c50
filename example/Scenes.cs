/*
 * Builds the Home and Game scenes in code: Register hands each builder to the player loop by name,
 * and each builder runs Common for the shared objects, then makes screens, buttons, pooled
 * prefabs, the squadron and the HUD and fills their fields as the inspector would. Small helpers
 * stack: Obj makes and parents an object, Screen also records it in Screens, Transition adds a
 * widget, a disabled alpha tween and a TransitionWidget, and Button builds a MenuButton with Label
 * and Icon children over such a fade.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Type = MenuButton.ButtonType;

/// <summary>
/// The host's part: the Home and Game scenes as the editor holds them, each object with the
/// components and inspector values its scripts read, and blank placeholder art.
/// </summary>
public static class Scenes
{
	/// <summary>The screens whose coming and going the run prints.</summary>
	public static readonly List<GameObject> Screens = new List<GameObject>();

	/// <summary>
	/// Each name becomes a blank clip in Common (one sample, one channel, 44100 Hz); the two ending
	/// in _loop, ambiance and laser1, also get a looping entry.
	/// </summary>
	static readonly string[] Clips =
	{
		"music_menu", "music_gameover", "music_endjob", "jingle_goodjob", "sfx_menu_click", "sfx_menu_back",
		"sfx_ingame_star", "sfx_ingame_newbomb", "sfx_ingame_newship", "sfx_ingame_powerup", "sfx_ingame_bouclier",
		"sfx_ingame_ennemietouched1", "sfx_ingame_explosion_small1", "sfx_ingame_explosion_small2", "sfx_ingame_explosion_small3",
		"sfx_ingame_explosion_medium1", "sfx_ingame_explosion_medium2", "sfx_ingame_ambiance_loop", "sfx_ingame_laser1_loop",
	};

	public static void Register()
	{
		// Hands over Home and Game uncalled, so their objects are made only when the loop invokes
		// them.
		PlayerLoop.RegisterScene("Home", Home);
		PlayerLoop.RegisterScene("Game", Game);
	}

	static GameObject Obj(string name, GameObject parent = null)
	{
		GameObject go = new GameObject(name);
		// Parenting goes through transform.parent; with no parent the object stays at the root.
		if (parent != null) go.transform.parent = parent.transform;
		return go;
	}

	static GameObject Screen(string name)
	{
		GameObject go = Obj(name);
		// Screens is never cleared here, so each build adds its screens after those already
		// listed.
		Screens.Add(go);
		return go;
	}

	/// <summary>A fade in or out, telling the receiver's method when it is done.</summary>
	static TransitionWidget Transition(GameObject go, GameObject receiver, string method = "onFinish", float duration = 0.3f)
	{
		// Adds a widget only when the object has none, so a second Transition on one object still
		// leaves one widget, though it adds another tween and TransitionWidget.
		if (go.GetComponent<UIWidget>() == null) go.AddComponent<UIWidget>();
		TweenAlpha alpha = go.AddComponent<TweenAlpha>();
		alpha.duration = duration;
		// The fade is added disabled, so it does not play by itself when the scene starts.
		alpha.enabled = false;
		TransitionWidget transition = go.AddComponent<TransitionWidget>();
		transition.eventReceiver = receiver;
		// The finish call is named by a string; onFinish is the default, and receiver may be null,
		// as for Loading and for buttons built without one.
		transition.callWhenFinished = method;
		return transition;
	}

	static MenuButton Button(GameObject parent, string name, Type type, GameObject receiver = null)
	{
		GameObject go = Obj(name, parent);
		go.AddComponent<UISprite>();
		// The button's own fade reports to receiver, null by default, with onFinish.
		Transition(go, receiver);
		MenuButton button = go.AddComponent<MenuButton>();
		button.type = type;
		button.label = Obj("Label", go).AddComponent<UILabel>();
		button.icon = Obj("Icon", go).AddComponent<UISprite>();
		return button;
	}

	static T Label<T>(string name, GameObject parent) where T : Component
	{
		GameObject go = Obj(name, parent);
		go.AddComponent<UILabel>();
		// When T is UILabel this returns the label just added; for any other T, such as
		// TranslatedLabel, T is added next to the label.
		return go.GetComponent<T>() ?? go.AddComponent<T>();
	}

	static GameObject Title(GameObject screen, float duration)
	{
		GameObject title = Obj("Title", screen);
		title.AddComponent<UILabel>();
		// The title slides by a TweenPosition that waits disabled, and fades over the given time,
		// reporting onFinish to its screen.
		title.AddComponent<TweenPosition>().enabled = false;
		Transition(title, screen, "onFinish", duration);
		return title;
	}

	/// <summary>What both scenes hold; the plugin door and the sound manager live across scenes.</summary>
	static void Common()
	{
		// Made only when no PluginScript instance exists, so one made for an earlier scene is kept
		// rather than doubled.
		if (PluginScript.Instance == null) Obj("PluginScript").AddComponent<PluginScript>().minipage = "https://example.org/mini";
		if (SoundManager.Instance == null)
		{
			GameObject go = Obj("SoundManager");
			SoundManager sound = go.AddComponent<SoundManager>();
			sound.toLoad = new List<AudioClip>();
			foreach (string clip in Clips) sound.toLoad.Add(AudioClip.Create(clip, 1, 1, 44100, false));
			// listLoop stays empty; looping sounds go into listOneShot below.
			sound.listLoop = new List<Sound>();
			// The editor marks the in-game loops to loop.
			sound.listOneShot = new List<Sound>();
			// E.g. sfx_ingame_ambiance_loop and sfx_ingame_laser1_loop pass the filter and are the
			// only entries, each flagged loop.
			foreach (AudioClip clip in sound.toLoad.FindAll(c => c.name.EndsWith("_loop"))) sound.listOneShot.Add(new Sound { clip = clip, loop = true });
			sound.MAX_SOUND_ONESHOT = 8;
			// 3 and 2 match the clips in Clips: small1 to small3 and medium1 to medium2.
			sound.totalSmallExplosion = 3;
			sound.totalMediumExplosion = 2;
			sound.updateSounds = true;
			// The manager runs in edit mode: the editor's Update already made its sources.
			go.SendMessage("Update");
		}
		// Unlike the two guarded objects above, TimeHelper and Loading are made anew by every
		// call.
		Obj("TimeHelper").AddComponent<TimeHelper>();
		GameObject loading = Obj("Loading");
		Transition(loading, null);
		loading.AddComponent<LoadingMenuUI>();
	}

	static T Stage<T>(string name) where T : MenuStage
	{
		GameObject go = Screen(name);
		TweenPosition slide = go.AddComponent<TweenPosition>();
		slide.duration = 0.3f;
		slide.enabled = false;
		// Every stage slides for 0.3 s and fades with itself as receiver; T is added last, next to
		// those.
		Transition(go, go);
		return go.AddComponent<T>();
	}

	/// <summary>One button of that type per name, in order.</summary>
	static MenuButton[] Buttons(MenuStage stage, Type type, params string[] names)
	{
		// Names become Button_ plus the name, e.g. Sound gives Button_Sound, each a child of the
		// stage with no fade receiver.
		return System.Array.ConvertAll(names, name => Button(stage.gameObject, "Button_" + name, type));
	}

	static void Ask4Rate()
	{
		// Built in both scenes; the popup's fade reports onFinish to the popup itself.
		GameObject popup = Screen("Ask4Rate");
		Transition(popup, popup);
		popup.AddComponent<Ask4RatePopup>();
		Button(popup, "Button_Rate", Type.RATE_YES);
		Button(popup, "Button_Later", Type.RATE_LATER);
	}

	static void Home()
	{
		Common();
		// Tagged MainCamera and the only such camera in Home, so Camera.main finds it.
		Obj("Camera").AddComponent<Camera>().tag = "MainCamera";
		SettingsUI settings = Stage<SettingsUI>("Settings");
		// The arrays these calls return are dropped; the buttons exist only as children of the
		// stage.
		Buttons(settings, Type.SETTINGS_SOUND, "Sound");
		Buttons(settings, Type.SETTINGS_MUSIC, "Music");
		Buttons(settings, Type.SETTINGS_RESTORE, "Restore");
		Buttons(settings, Type.SETTINGS_REMOVEADS, "RemoveAds");
		GameObject popup = Screen("RemoveAds");
		Transition(popup, popup);
		// The remove-ads popup is its own root screen, not a child of Settings, and Settings holds
		// it through removeAdsPopup.
		settings.removeAdsPopup = popup.AddComponent<RemoveAdsPopup>();
		settings.removeAdsPopup.fader = Transition(Obj("Fader", popup), null);
		settings.removeAdsPopup.buttonOk = Button(popup, "Button_Ok", Type.OK);
		WorldSelectUI world = Stage<WorldSelectUI>("WorldSelect");
		world.planets = Buttons(world, Type.WORLD_PLANET, "Planet_1", "Planet_2", "Planet_3");
		LevelSelectUI level = Stage<LevelSelectUI>("LevelSelect");
		// Zone names run from Zone_1 to Zone_ plus GameManager.ZONES; with 3 zones that is Zone_1,
		// Zone_2, Zone_3.
		level.zones = Buttons(level, Type.LEVEL_ZONE, Enumerable.Range(1, GameManager.ZONES).Select(zone => "Zone_" + zone).ToArray());
		// GameManager.HARDNESS fills the params array, so one button is made per hardness name, in
		// its order.
		level.hardnesses = Buttons(level, Type.LEVEL_HARDNESS, GameManager.HARDNESS);
		// The Quit stage gets a single Yes button, and its array is dropped.
		Buttons(Stage<QuitUI>("Quit"), Type.QUIT_YES, "Yes");
		Ask4Rate();

		popup = Screen("SocialPopup");
		Transition(popup, popup);
		SocialPopup social = popup.AddComponent<SocialPopup>();
		social.fader = Transition(Obj("Fader", popup), null);
		social.buttonClose = Button(popup, "Button_Close", Type.SOCIAL_CLOSE);
		social.buttonConnect = Button(popup, "Button_Connect", Type.SOCIAL_CONNECT);
		// TranslatedLabel goes on the connect button's Label child, next to its UILabel.
		social.buttonConnect.label.gameObject.AddComponent<TranslatedLabel>();
		social.buttonLeaderboard = Button(popup, "Button_Leaderboard", Type.SOCIAL_LEADERBOARD);
		social.buttonAchievement = Button(popup, "Button_Achievements", Type.SOCIAL_ACHIEVEMENTS);

		GameObject home = Screen("Home");
		// Home gets the same disabled 0.3 s slide and self-reporting fade that Stage gives, added
		// by hand here.
		TweenPosition slide = home.AddComponent<TweenPosition>();
		slide.duration = 0.3f;
		slide.enabled = false;
		Transition(home, home);
		GameObject title = Obj("Title", home);
		title.AddComponent<UITexture>();
		// Over 1 s the title's fade reports onMenuFinish to home; the subtitle's fade names
		// neither receiver nor method.
		Transition(title, home, "onMenuFinish", 1f);
		GameObject subtitle = Obj("Subtitle", home);
		subtitle.AddComponent<UITexture>();
		Transition(subtitle, null, null, 1f);
		HomeUI ui = home.AddComponent<HomeUI>();
		ui.title = title;
		ui.subtitle = subtitle;
		ui.socialPopup = social;
		ui.buttonStart = Button(home, "Button_Start", Type.HOME_START);
		ui.buttonMoreGames = Button(home, "Button_MoreGames", Type.HOME_MOREGAMES);
		// Only Start and More Games slide, from 4 units left, over 0.3 s, starting disabled.
		foreach (MenuButton sliding in new[] { ui.buttonStart, ui.buttonMoreGames })
		{
			TweenPosition buttonSlide = sliding.gameObject.AddComponent<TweenPosition>();
			(buttonSlide.from, buttonSlide.duration, buttonSlide.enabled) = (new Vector3(-4, 0, 0), 0.3f, false);
		}
		ui.buttonSettings = Button(home, "Button_Settings", Type.HOME_SETTINGS);
		ui.buttonSocial = Button(home, "Button_Social", Type.HOME_SOCIAL);
		ui.buttonFB = Button(home, "Button_Facebook", Type.HOME_FACEBOOK);
		ui.buttonShare = Button(home, "Button_Share", Type.HOME_SHARE);
		ui.buttonNewsLetter = Button(home, "Button_Newsletter", Type.HOME_NEWSLETTER);
		ui.buttonRemoveAds = Button(home, "Button_RemoveAds", Type.REMOVE_ADS);
		ui.buttonPromoSquadron = Button(home, "Button_Promo", Type.HOME_PROMO_SQUADRON);
		// socialIcon is the Icon child that Button made for the social button.
		ui.socialIcon = ui.buttonSocial.icon.gameObject;
		GameObject aotd = Obj("AppOfTheDay", home);
		aotd.AddComponent<BoxCollider2D>();
		ui.aotd = aotd.AddComponent<AppOfTheDay>();
		// The app of the day opens from its own object: its button is outside the home screen's taps.
		ui.buttonAOTD = Button(null, "Button_AppOfTheDay", Type.HOME_PROMO_SQUADRON);

		GameObject shop = Obj("InApp");
		OpenInAppPurchase.InAppRef removeAds = shop.AddComponent<OpenInAppPurchase.InAppRef>();
		removeAds.productId = "remove_ads";
		// The InAppRef carries the remove_ads product id and is handed to InAppManager as
		// removeAds.
		shop.AddComponent<InAppManager>().removeAds = removeAds;
	}

	static GameObject Prefab(string name, string tag = "Untagged")
	{
		GameObject go = GameObject.CreatePrefab(name);
		go.tag = tag;
		// Every prefab sorts on the EnemyShips layer and has a circle collider and a
		// PooledGameobject, which Pool later collects.
		go.AddComponent<SpriteRenderer>().sortingLayerName = "EnemyShips";
		go.AddComponent<CircleCollider2D>();
		go.AddComponent<PooledGameobject>();
		return go;
	}

	static MovementCurve Curve(float value, float seconds)
	{
		// Linear(0, 0, 1, 0) is zero at both ends, so the curve is flat; seconds becomes
		// CurveDurationFactor.
		return new MovementCurve { BaseValue = value, CurveDurationFactor = seconds, Curve = AnimationCurve.Linear(0, 0, 1, 0) };
	}

	/// <summary>A prefab that drifts at a speed (units per 1/50 s) and heading (half-turns) for some seconds.</summary>
	static GameObject Drifting(string name, string tag, float speed, float heading, float seconds)
	{
		GameObject go = Prefab(name, tag);
		go.AddComponent<Rigidbody2D>();
		Drifter drifter = go.AddComponent<Drifter>();
		drifter.Movements = new List<Movement> { new Movement { SpeedCurve = Curve(speed, seconds), DirectionCurve = Curve(heading, seconds) } };
		// The three lists line up by index: one movement, a Loops entry of 1, and a fire flag of
		// true.
		drifter.Loops = new List<int> { 1 };
		drifter.MovementsCanFire = new List<bool> { true };
		return go;
	}

	static GameObject Enemy(string name, int health, Enemy.ExplosionSound sound, bool powerUp)
	{
		// Every enemy drifts at 0.05 with heading 0 for 5 s and is tagged EnemyShip.
		GameObject go = Drifting(name, "EnemyShip", 0.05f, 0f, 5f);
		Enemy enemy = go.AddComponent<Enemy>();
		enemy.MaxHealth = health;
		enemy.explosionSound = sound;
		enemy.SpawnPowerUp = powerUp;
		return go;
	}

	static GameObject Pickup<T>(string name) where T : Component
	{
		GameObject go = Prefab(name);
		// Unlike Collectible there is no Rigidbody2D or Drifter; TimeToLive is 16.
		go.GetComponent<PooledGameobject>().TimeToLive = 16f;
		go.AddComponent<T>();
		return go;
	}

	/// <summary>A pick-up that drifts down, its glow pulsing.</summary>
	static T Collectible<T>(string name, out SpriteRenderer glow) where T : Component
	{
		GameObject go = Drifting(name, "Untagged", 0.03f, 0f, 8f);
		// The glow is a child SpriteRenderer, handed back through the out parameter for the caller
		// to wire.
		glow = Obj("Glow", go).AddComponent<SpriteRenderer>();
		return go.AddComponent<T>();
	}

	static GameObject EventShip(string name, LevelEventShip.Kind kind)
	{
		// Event ships get no sprite, collider or tag: only the pooled part and their kind.
		GameObject go = GameObject.CreatePrefab(name);
		go.AddComponent<PooledGameobject>();
		go.AddComponent<LevelEventShip>().kind = kind;
		return go;
	}

	static void Pool()
	{
		GameObject bullet = Drifting("Enemy_Bullet", "EnemyBullet", 0.1f, 0f, 3f);
		// Enemy bullets drift at 0.1 for 3 s, with FollowPlayer set to START.
		bullet.GetComponent<Drifter>().FollowPlayer = Drifter.FOLLOW_MODE.START;
		GameObject medium = Enemy("Enemy_Medium", 3, global::Enemy.ExplosionSound.MEDIUM_EXPLOSION, true);
		// Only the medium enemy gets a gun: a TimeChildSpawn whose child is the bullet's
		// PooledGameobject, with BaseCooldown 1.5.
		TimeChildSpawn gun = medium.AddComponent<TimeChildSpawn>();
		gun.ChildPrefab = bullet.GetComponent<PooledGameobject>();
		gun.BaseCooldown = 1.5f;
		GameObject star = Drifting("Star", "Untagged", 0.03f, 0f, 8f);
		star.AddComponent<StarCollectible>();
		PowerUp powerUp = Pickup<PowerUp>("PowerUp_Generic").GetComponent<PowerUp>();
		// The PowerUp's power is its own SpriteRenderer from Prefab; its curve holds 1 throughout.
		powerUp.power = powerUp.GetComponent<SpriteRenderer>();
		powerUp.curve = AnimationCurve.Linear(0, 1, 1, 1);
		// One pulse curve, rising from 0.5 to 1, is shared by bomb, extra life and shield.
		AnimationCurve pulse = AnimationCurve.Linear(0, 0.5f, 1, 1);
		// glow is overwritten by each Collectible call, so each tuple must take it before the next
		// call.
		Bomb bomb = Collectible<Bomb>("Bomb", out SpriteRenderer glow);
		(bomb.bomb, bomb.curve) = (glow, pulse);
		ExtraLife life = Collectible<ExtraLife>("ExtraLife", out glow);
		(life.life, life.curve) = (glow, pulse);
		ShieldCollectible shield = Collectible<ShieldCollectible>("Shield", out glow);
		(shield.bomb, shield.curve) = (glow, pulse);
		GameObject blast = GameObject.CreatePrefab("PlayerBomb");
		blast.AddComponent<CircleCollider2D>();
		blast.AddComponent<PooledGameobject>();
		PlayerBomb playerBomb = blast.AddComponent<PlayerBomb>();
		(playerBomb.curve, playerBomb.radiusFrom, playerBomb.radiusTo, playerBomb.speed, playerBomb.dammage) = (AnimationCurve.Linear(0, 0, 1, 1), 0.5f, 6f, 2f, 50f);
		// The pool's base list, in order: small and medium enemies, bullet, star, power-up, bomb,
		// life, shield, blast, two event ships, then three explosions, 14 in all.
		List<GameObject> prefabs = new List<GameObject>
		{
			Enemy("Enemy_Small", 1, global::Enemy.ExplosionSound.SMALL_EXPLOSION, false), medium, bullet, star, powerUp.gameObject,
			bomb.gameObject, life.gameObject, shield.gameObject, blast,
			EventShip("Level_End_Ship_Going", LevelEventShip.Kind.End), EventShip("Level_Continue_Ship_Coming", LevelEventShip.Kind.Continue),
		};
		for (int i = 1; i <= 3; i++)
		{
			GameObject explosion = GameObject.CreatePrefab("Explosion_" + i);
			// Explosion_1 to Explosion_3 each live 2 s and have only the pooled part.
			explosion.AddComponent<PooledGameobject>().TimeToLive = 2f;
			prefabs.Add(explosion);
		}
		Pool pool = Obj("Pool").AddComponent<Pool>();
		pool.IncrementStep = 1;
		pool.AutomaticSortingLayers = new List<string> { "EnemyShips" };
		// Every prefab above got a PooledGameobject, so this list holds no nulls.
		pool._base_gameobjects = prefabs.ConvertAll(p => p.GetComponent<PooledGameobject>());
	}

	static void Squadron()
	{
		GameObject go = Obj("Squadron");
		Squadron squadron = go.AddComponent<Squadron>();
		squadron.Respawn = go.AddComponent<ShipRespawn>();
		for (int i = 1; i <= 4; i++)
		{
			GameObject ship = Obj("Ship_" + i, go);
			ship.tag = "Player";
			// x = (i - 2.5) * 1.5 spaces the four ships evenly: -2.25, -0.75, 0.75, 2.25.
			ship.transform.localPosition = new Vector3((i - 2.5f) * 1.5f, 0, 0);
			ship.AddComponent<CircleCollider2D>();
			ShipController controller = ship.AddComponent<ShipController>();
			GameObject laser = Obj("Laser_Center", ship);
			laser.tag = "FriendlyBullet";
			laser.AddComponent<BoxCollider2D>();
			PlayerBullet beam = laser.AddComponent<PlayerBullet>();
			(beam.Damage, beam.DestroyUponImpact) = (3f, false);
			laser.AddComponent<Blade>();
			Laser weapon = laser.AddComponent<Laser>();
			weapon.laser = Obj("Ray", laser).AddComponent<LaserRay>();
			weapon.impact = Obj("Impact", laser).AddComponent<LaserImpact>();
			weapon.shoot = Obj("Shoot", laser).AddComponent<LaserImpact>();
			foreach (Component part in new Component[] { weapon.laser, weapon.impact, weapon.shoot })
				part.gameObject.AddComponent<SpriteRenderer>().material = new Material("laser");
			// The laser starts inactive; ShipMode.EnablePreferredWeapon turns it on, as it is at
			// index 0 and PreferredWeapon defaults to 0.
			laser.SetActive(false);
			controller.ActiveMode = ship.AddComponent<ShipMode>();
			controller.ActiveMode.Weapons = new[] { laser };
			controller.Shield = Obj("Shield", ship).AddComponent<ShipShield>();
			controller.Shield.gameObject.SetActive(false);
			controller.GameobjectRenderer = Obj("Models", ship);
			// Models gets four empty children, Model_0 to Model_3.
			for (int model = 0; model < 4; model++) Obj("Model_" + model, controller.GameobjectRenderer);
			squadron.Ships.Add(controller);
		}
	}

	static void Hud()
	{
		ShipSelector selector = Obj("ShipSelector").AddComponent<ShipSelector>();
		selector.lockCollider = Obj("Lock", selector.gameObject);
		// Four indicators, Indicator_1 to Indicator_4, as many as the ships Squadron makes.
		selector.indicators = new ShipIndicator[4];
		for (int i = 0; i < 4; i++)
		{
			GameObject indicator = Obj("Indicator_" + (i + 1), selector.gameObject);
			indicator.AddComponent<UISprite>();
			Transition(indicator, null);
			selector.indicators[i] = indicator.AddComponent<ShipIndicator>();
		}
		GameObject hud = Obj("HUD");
		InGameUIEventHandler handler = hud.AddComponent<InGameUIEventHandler>();
		GameObject bomb = Obj("BombButton", hud);
		bomb.AddComponent<UISprite>();
		bomb.AddComponent<UIButton>();
		bomb.AddComponent<BoxCollider>();
		Transition(bomb, null);
		handler.bomb = bomb.AddComponent<BombButton>();
		// Ring is a child widget passed as rotationWidget with rotationSpeed 2; Fader is a
		// separate child fade.
		handler.bomb.rotationSpeed = 2f;
		handler.bomb.rotationWidget = Obj("Ring", bomb).AddComponent<UIWidget>();
		handler.bomb.fader = Transition(Obj("Fader", bomb), null);
		// The pause button has no receiver for its fade.
		handler.pause = Button(hud, "Button_Pause", Type.INGAME_PAUSE);
	}

	static T Screen<T>(string name, string background, out GameObject bg, out GameObject title) where T : Component
	{
		// The background's 0.5 s fade reports onFinish to the screen; the title also fades over
		// 0.5 s.
		GameObject screen = Screen(name);
		bg = Obj(background, screen);
		bg.AddComponent<UISprite>();
		Transition(bg, screen, "onFinish", 0.5f);
		title = Title(screen, 0.5f);
		return screen.AddComponent<T>();
	}

	static void EndScreens()
	{
		GoodJobUI goodJob = Screen<GoodJobUI>("GoodJob", "Background", out GameObject bg, out GameObject title);
		GameObject screen = goodJob.gameObject;
		goodJob.background = bg;
		goodJob.title = title;
		// Level and Hardness get a TranslatedLabel next to their UILabel.
		goodJob.level = Label<TranslatedLabel>("Level", screen);
		goodJob.hardness = Label<TranslatedLabel>("Hardness", screen);
		GameObject stars = Obj("Stars", screen);
		// The stars come in after the Home button (0.1 s delay, 0.3 s), so they have the last word on input.
		Transition(stars, screen, "testAsk4Rate", 0.5f);
		goodJob.stars = stars.AddComponent<GoodjobStars>();
		goodJob.stars.stars = new LevelStar[3];
		for (int i = 0; i < 3; i++)
		{
			GameObject star = Obj("Star_" + (i + 1), stars);
			star.AddComponent<UISprite>();
			goodJob.stars.stars[i] = star.AddComponent<LevelStar>();
		}
		// Score and Best are the UILabels themselves.
		goodJob.score = Label<UILabel>("Score", screen);
		goodJob.best = Label<UILabel>("Best", screen);
		// Best starts inactive and, though it is a child, goes into Screens so that its showing is
		// watched too.
		goodJob.best.gameObject.SetActive(false);
		Screens.Add(goodJob.best.gameObject);
		// These buttons' fades report onFinish to the GoodJob screen itself.
		goodJob.buttonContinue = Button(screen, "Button_Continue", Type.GOODJOB_CONTINUE, screen);
		goodJob.buttonHome = Button(screen, "Button_Home", Type.GOODJOB_HOME, screen);

		GameOverUI gameOver = Screen<GameOverUI>("GameOver", "GameOverBG", out bg, out title);
		gameOver.background = bg;
		gameOver.title = title;
		gameOver.particles = Obj("Particles", gameOver.gameObject);
		gameOver.particlesMat = new[] { new Material("particles") };
		gameOver.buttonRetry = Button(gameOver.gameObject, "Button_Retry", Type.GAMEOVER_RETRY, gameOver.gameObject);
		gameOver.buttonHome = Button(gameOver.gameObject, "Button_Home", Type.GAMEOVER_HOME, gameOver.gameObject);

		// Continue reuses the GameOverBG name but gets its own background object.
		ContinueAdsUI cont = Screen<ContinueAdsUI>("Continue", "GameOverBG", out bg, out title);
		cont.background = bg;
		cont.title = title;
		cont.text = Obj("Text", cont.gameObject);
		cont.text.AddComponent<UILabel>();
		Transition(cont.text, null);
		cont.particles = Obj("Particles", cont.gameObject);
		cont.particlesMat = new[] { new Material("particles") };
		cont.quitLabel = Label<TranslatedLabel>("Quit", cont.gameObject);
		// buttonRetry holds the Yes button and buttonHome the No button.
		cont.buttonRetry = Button(cont.gameObject, "Button_Yes", Type.CONTINUE_YES, cont.gameObject);
		cont.buttonHome = Button(cont.gameObject, "Button_No", Type.CONTINUE_NO, cont.gameObject);
	}

	static void Game()
	{
		Common();
		GameObject camera = Obj("GameCamera");
		// Camera.main returns the first enabled MainCamera, and this is the only camera Game
		// makes.
		camera.AddComponent<Camera>().tag = "MainCamera";
		camera.AddComponent<Game>();
		GameObject bounds = Obj("GameBounds");
		// Four box colliders sit on one object, tagged OOB, with BoundsThickness 1.
		for (int i = 0; i < 4; i++) bounds.AddComponent<BoxCollider2D>();
		bounds.tag = "OOB";
		GameBounds gameBounds = bounds.AddComponent<GameBounds>();
		gameBounds.BoundsThickness = 1f;
		Obj("GameManager").AddComponent<GameManager>();
		GameObject music = Obj("Music");
		music.AddComponent<AudioSource>().clip = AudioClip.Create("music_level", 1, 1, 44100, false);
		music.AddComponent<MusicSource>().DefaultMusic = ScriptableObject.CreateInstance<Music>();
		// MusicSource.Awake copies DefaultMusic.Bpm, so 120 reaches MusicSource.Bpm only if
		// DefaultMusic is set when Awake runs.
		music.GetComponent<MusicSource>().DefaultMusic.Bpm = 120f;
		Obj("Score").AddComponent<Score>();
		Obj("EditorTimeSkip").AddComponent<EditorTimeSkip>();
		Obj("LevelProgress").AddComponent<LevelProgress>();
		GameObject light = Obj("Light");
		light.AddComponent<SpriteRenderer>();
		// Three planet colours, as many as the Planet_1 to Planet_3 buttons in Home.
		light.AddComponent<LightManager>().PlanetColors = new[] { new Color(1f, 0.9f, 0.7f), new Color(0.7f, 0.8f, 1f), new Color(1f, 0.6f, 0.6f) };
		Obj("Scrolling").AddComponent<Scrolling>();
		Obj("FpsCounter").AddComponent<FpsCounter>();
		Obj("MaterialColorCycle").AddComponent<MaterialColorCycle>();
		GameObject plane = GameObject.CreatePrefab("PlaneModel");
		plane.AddComponent<SpriteRenderer>().material = new Material("plane");
		plane.AddComponent<Lean>();
		// PlaneModel is a prefab with a plane material and a Lean component, handed to
		// LevelPrefabs.
		Obj("LevelPrefabs").AddComponent<LevelPrefabs>().PrefabPlaneModel = plane;
		Obj("SoundMaestro").AddComponent<SoundMaestro>().explosionDelay = 0.1f;
		Obj("CloudManager").AddComponent<CloudManager>();
		Obj("UnityAdsManager").AddComponent<UnityAdsManager>();
		Obj("PlayerInputs").AddComponent<PlayerInputs>();
		// TutoUI hides the Tutorial screen in its Awake.
		Screen("Tutorial").AddComponent<TutoUI>();
		GameObject pause = Screen("Pause");
		pause.AddComponent<PauseUI>();
		Button(pause, "Button_Resume", Type.PAUSE_RESUME);
		Ask4Rate();
		Pool();
		Hud();
		Squadron();
		EndScreens();
		DebugMode debug = Obj("DebugMode").AddComponent<DebugMode>();
		debug.TweenBar = Obj("BarFlash", debug.gameObject).AddComponent<TweenAlpha>();
		debug.TweenBeat = Obj("BeatFlash", debug.gameObject).AddComponent<TweenAlpha>();
		// The chained assignment disables both flash tweens.
		debug.TweenBar.enabled = debug.TweenBeat.enabled = false;
		Obj("Director").AddComponent<Director>();
	}
}
