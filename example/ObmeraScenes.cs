// Obmera's scenes, built in code as Unity's scene files would hold them.
using System;
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.ImageEffects;
using static Scene;

static class ObmeraScenes
{
	/// <summary>
	/// Both levels come from one builder and differ only in GameStatusLogic's IsLevel2; both
	/// endings share End, with their titles. Menu, first, is where Host starts.
	/// </summary>
	public static readonly (string Name, Action Build)[] All = {
		("Menu", Menu), ("Level1", () => Level (false)), ("Level2", () => Level (true)), ("Gameover", () => End ("Game Over")), ("Victory", () => End ("Victory!"))
	};

	// The four options, the selector beside the chosen one, the help screen waiting below the view.
	static void Menu () {
		// The options stand one unit apart, from Help at y 1 down to Quit at y -2, under the title
		// at y 4.
		Label ("Title", "Obmera", 0, 4);
		GameObject menu = Place ("Menu", 0, 0);
		menu.AddComponent<AudioSource> ();
		MenuLogic logic = menu.AddComponent<MenuLogic> ();
		logic.HelpOption = Label ("Help", "Help", 0, 1);
		logic.Level1Option = Label ("Level 1", "Level 1", 0, 0);
		logic.Level2Option = Label ("Level 2", "Level 2", 0, -1);
		logic.QuitOption = Label ("Quit", "Quit", 0, -2);
		// At x -2, y 1, level with Help, the first option.
		logic.Selector = Place ("Selector", -2, 1).AddComponent<Image> ();
		logic.Selector.sprite = Art ("Selector");
		logic.MenuSound = Sound ("MenuSound", 0.2f);
		logic.SelectSound = Sound ("SelectSound", 0.5f);
		// At y -15, far below the menu's rows.
		logic.HelpScreen = Picture ("HelpScreen", 0, -15).gameObject.AddComponent<HelpScreenLogic> ();
	}

	// The airship (origin at its lower left, 64 by 32) flies left from x 100 at the bakery by x 0; its box reaches below
	// the ground's top (y 0), so a hero standing there goes with it, and its deck's top is at y 1. Along the deck: the hero's start, the belt, a turret, a mine, gears beside a door, a
	// laser fence and an outlet pipe, and the core at the far end.
	static void Level (bool _isLevel2) {
		// Effects and prefabs are made first because the level's objects below take them as
		// fields.
		GameObject explosion = Effect ("Explosion", 1f);
		explosion.AddComponent<CameraShaker> ();
		GameObject sparks = Effect ("Sparks", 0.3f), splat = Effect ("Splat", 0.5f), blast = Effect ("Blast", 0.3f);
		// One Disable Blast serves the gears, the laser fence and the core.
		DisableMechanics disable = Prefab ("Disable Blast").AddComponent<DisableMechanics> ();
		GameObject splattery = Prefab ("Splattery");
		ShrinkThenDestroy respawn = Prefab ("Respawn FX").AddComponent<ShrinkThenDestroy> ();
		respawn.Scale = 2f;
		Coresplosion coresplosion = Prefab ("Coresplosion").AddComponent<Coresplosion> ();
		// A 0.4 square body on layer 9; the hero, below, is on layer 8.
		JamParticleLogic jam = Body (Prefab ("Jam"), 0.4f).AddComponent<JamParticleLogic> ();
		jam.gameObject.layer = 9;
		// From white at 0 to black at 1. The Gradient here is linear between keys, so Evaluate
		// (0.5) gives grey 0.5.
		jam.ScaleLifetime = new Gradient { colorKeys = new[] { new GradientColorKey (Color.white, 0f), new GradientColorKey (new Color (0, 0, 0), 1f) } };
		jam.SplatPrefab = splat;
		jam.SparksPrefab = sparks;
		EnemyBulletLogic bullet = Body (Prefab ("Enemy Bullet"), 0.3f).AddComponent<EnemyBulletLogic> ();
		bullet.ExplosionPrefab = blast;

		Place ("Game Status", 0, 0).AddComponent<GameStatusLogic> ().IsLevel2 = _isLevel2;
		// Centred at y -1 and 2 high, so its top is at y 0; 1000 wide, it runs from x -500 to 500.
		Solid (Place ("Ground", 0, -1), 1000, 2);
		Picture ("Bakery", 5, 3);
		GameObject ship = Place ("Airship", 100, -1);
		ship.AddComponent<AirshipMovement> ();
		// Centred at local (32, 1.5), 64 by 1, the deck spans local x 0 to 64 and local y 1 to 2,
		// so world y 0 to 1 with the ship at y -1.
		Solid (Place ("Deck", 32, 1.5f, ship.transform), 64, 1);
		// An 8-wide belt over local x 8 to 16, centred 0.1 higher than the deck, so its top stands
		// just above the deck's.
		Solid (Place ("Belt", 12, 1.6f, ship.transform), 8, 1).gameObject.AddComponent<BeltLogic> ().Speed = 0.5f;

		// Centred at local y 3 and 2 high, the turret's foot is at local y 2, the deck's top.
		GroundTurretLogic turret = Solid (Place ("Turret", 22, 3, ship.transform), 1, 2).gameObject.AddComponent<GroundTurretLogic> ();
		turret.gameObject.AddComponent<AudioSource> ();
		// The gun points sit 0.8 either side of the turret's centre and 0.2 above it.
		turret.GunShotLeft = Place ("Gun Shot Left", -0.8f, 0.2f, turret.transform).transform;
		turret.GunShotRight = Place ("Gun Shot Right", 0.8f, 0.2f, turret.transform).transform;
		turret.ProjectilePrefab = bullet.gameObject;
		turret.BlastPrefab = blast;
		turret.ExplosionPrefab = explosion;
		turret.HitSound = Sound ("Turret Hit", 0.2f);
		turret.ShootSound = Sound ("Turret Shot", 0.3f);

		// Unlike the solid turret, gears and door, the mine is a body, with a Rigidbody2D.
		MineLogic mine = Body (Place ("Mine", 32, 5, ship.transform), 1).AddComponent<MineLogic> ();
		mine.gameObject.AddComponent<tk2dSpriteAnimator> ();
		mine.gameObject.AddComponent<AudioSource> ();
		mine.ExplosionPrefab = explosion;
		mine.DetectSound = Sound ("Mine Beep", 0.3f);
		mine.HitSound = Sound ("Mine Hit", 0.2f);

		// Gears at local x 40, the door at 43 (4 high), the fence at 45 (0.5 wide, 3 high) and the
		// pipe at 49 keep their order along the deck.
		GearsLogic gears = Solid (Place ("Gears", 40, 4.5f, ship.transform), 1, 1).gameObject.AddComponent<GearsLogic> ();
		gears.gameObject.AddComponent<AudioSource> ();
		gears.DisablePrefab = disable;
		gears.ExplosionPrefab = explosion;
		gears.HitSound = Sound ("Gears Hit", 0.2f);
		Solid (Place ("Door", 43, 3, ship.transform), 1, 4).gameObject.AddComponent<DoorLogic> ().ExplosionPrefab = explosion;
		LaserFenceLogic fence = Solid (Place ("Laser Fence", 45, 3, ship.transform), 0.5f, 3).gameObject.AddComponent<LaserFenceLogic> ();
		fence.DisableBlast = disable;
		// The laser picture sits at the fence's own origin, as its child.
		Picture ("Laser", 0, 0, fence.transform).gameObject.AddComponent<Pulse> ();
		Solid (Place ("Outlet Pipe", 49, 4, ship.transform), 1, 1).gameObject.AddComponent<OutletPipeLogic> ().SplatteryPrefab = splattery;

		// The core hangs at local (58, 6), near the deck's far end at 64.
		CoreLogic core = Place ("Core", 58, 6, ship.transform).AddComponent<CoreLogic> ();
		core.gameObject.AddComponent<AudioSource> ();
		core.Turret = Picture ("Core Turret", 0, -1, core.transform).transform;
		Solid (Place ("CoreGears", 0, 1, core.Turret), 2, 2);
		core.ChargeFX = Picture ("ChargeFX", 0, -1.2f, core.transform);
		core.Beam = Picture ("Beam", 0, -6, core.transform);
		CoreBeamLogic beam = core.Beam.gameObject.AddComponent<CoreBeamLogic> ();
		// Beam Start shares ChargeFX's offset, -1.2 below the core; Beam End, 12 below, is at
		// local ship y -6, under the deck.
		beam.BeamStart = Place ("Beam Start", 0, -1.2f, core.transform).transform;
		beam.BeamEnd = Place ("Beam End", 0, -12, core.transform).transform;
		core.ExplosionPrefab = explosion;
		core.DisablePrefab = disable;
		core.CoresplosionPrefab = coresplosion;
		// The same (58, 6) as the core's place on the ship.
		core.CoreexplosionOffset = new Vector2 (58, 6);
		core.SoundCharge = Sound ("Core Charge", 1f);
		core.SoundFire = Sound ("Core Fire", 1f);
		core.SoundHit = Sound ("Core Hit", 0.2f);

		// The hero starts at world (104, 1): 4 along a ship at x 100, feet on the deck's top at y
		// 1.
		GameObject hero = Place ("Obmera", 104, 1);
		hero.layer = 8;
		// Body makes a 0.8 square first; the resize and offset then make it 0.8 by 1.8, reaching
		// from the feet (y 0) to 1.8 above.
		Body (hero, 0.8f).GetComponent<BoxCollider2D> ().size = new Vector2 (0.8f, 1.8f);
		hero.GetComponent<BoxCollider2D> ().offset = new Vector2 (0, 0.9f);
		hero.AddComponent<Animator> ();
		hero.AddComponent<AudioSource> ();
		hero.AddComponent<MovesWithShip> ();
		ObmeraController player = hero.AddComponent<ObmeraController> ();
		// The sensors sit at the feet, 0.3 either side, inside the collider's 0.4 half-width.
		player.GroundSensorLeft = Place ("Ground Sensor Left", -0.3f, 0, hero.transform).transform;
		player.GroundSensorRight = Place ("Ground Sensor Right", 0.3f, 0, hero.transform).transform;
		player.GunArm = Picture ("Gun Arm", 0, 1.2f, hero.transform).transform;
		AudioSource squirt = player.GunArm.gameObject.AddComponent<AudioSource> ();
		squirt.clip = Sound ("Jam Squirt", 600);
		// Play starts the loop from the first frame, but the stub's AudioSource shows nothing
		// while muted.
		squirt.mute = true;
		squirt.Play ();
		player.JamSpawnPoint = Place ("Jam Spawn Point", 0, -0.8f, player.GunArm).transform;
		// 0.8 below the gun arm's origin, turned -90 degrees about z.
		player.JamSpawnPoint.rotation = Quaternion.Euler (0, 0, -90);
		player.JamProjectile = jam.gameObject;
		player.ExplosionPrefab = explosion;
		player.RespawnFXPRefab = respawn.gameObject;
		player.JumpSound = Sound ("Jump", 0.3f);
		player.LandSound = Sound ("Land", 0.2f);
		player.DieSound = Sound ("Die", 1f);
		player.RespawnSound = Sound ("Respawn", 0.5f);

		GameObject view = Place ("Main Camera", 0, 0);
		// Camera.main looks up this tag and takes the object's Camera, added below as the post's
		// MainCamera.
		view.tag = "MainCamera";
		view.AddComponent<CameraTracker> ().Target = hero.transform;
		view.AddComponent<NoiseAndGrain> ();
		view.AddComponent<VignetteAndChromaticAberration> ();
		PostProcessage post = Place ("Output Camera", 0, 0).AddComponent<PostProcessage> ();
		// The view camera carries noise and vignette; bloom, fisheye and colour curves go on the
		// output camera.
		post.MainCamera = view.AddComponent<Camera> ();
		post.OutputCamera = post.gameObject.AddComponent<Camera> ();
		post.gameObject.AddComponent<Bloom> ();
		post.gameObject.AddComponent<Fisheye> ();
		post.gameObject.AddComponent<ColorCorrectionCurves> ();
		post.Highlight = Picture ("Highlight", 0, 0).gameObject;
		post.Scanlines = Picture ("Scanlines", 0, 0).gameObject;

		GameObject music = Place ("Music", 0, 0);
		music.AddComponent<AudioSource> ().clip = Sound ("Level Music", 600);
		music.GetComponent<AudioSource> ().Play ();
		music.AddComponent<AudioLowPassFilter> ();
		MusicLogic logic = music.AddComponent<MusicLogic> ();
		// Cutoffs, in Hz, for the low-pass filter added above.
		logic.RespawnFreq = 800;
		logic.NormalFreq = 22000;

		Label ("Countdown", "", 0, 3).gameObject.AddComponent<CountdownLogic> ();
		DistanceTrackerLogic tracker = Place ("Distance Tracker", 0, 4).AddComponent<DistanceTrackerLogic> ();
		// 100, the same as the airship's starting x.
		tracker.Distance = 100;
		tracker.AirshipIcon = Icon ("Airship Icon", 106, tracker.transform);
		tracker.BakeryIcon = Icon ("Bakery Icon", -106, tracker.transform);
		IntroBeeps intro = Place ("Intro", 0, 0).AddComponent<IntroBeeps> ();
		intro.gameObject.AddComponent<AudioSource> ();
		intro.Beep1 = Sound ("Beep 1", 0.3f);
		intro.Beep2 = Sound ("Beep 2", 0.5f);
	}

	/// <summary>
	/// Each prefab starts as a picture of its name at the origin; the object Engine.Prefab returns
	/// is the one later components go on.
	/// </summary>
	static GameObject Prefab (string _name) { return Engine.Prefab (Picture (_name, 0, 0).gameObject); }

	// An effect gone when its particles end.
	static GameObject Effect (string _name, float _duration) {
		GameObject effect = Prefab (_name);
		// In the stub, a ParticleSystem counts its duration from the first IsAlive call, not from
		// when it is made.
		effect.AddComponent<ParticleSystem> ().duration = _duration;
		effect.AddComponent<ExplosionTest> ();
		return effect;
	}

	static BoxCollider2D Solid (GameObject _object, float _width, float _height) {
		BoxCollider2D box = _object.AddComponent<BoxCollider2D> ();
		box.size = new Vector2 (_width, _height);
		return box;
	}

	// A square that moves by its velocity.
	static GameObject Body (GameObject _object, float _size) {
		Solid (_object, _size, _size);
		_object.AddComponent<Rigidbody2D> ();
		return _object;
	}

	static RectTransform Icon (string _name, float _x, Transform _parent) {
		// Unlike Scene.Place, the RectTransform is added to a bare object; its position is set
		// after parenting, so it stays relative to the tracker.
		RectTransform icon = new GameObject (_name).AddComponent<RectTransform> ();
		icon.gameObject.AddComponent<Image> ().sprite = Art (_name);
		icon.parent = _parent;
		icon.localPosition = new Vector3 (_x, 0, 0);
		return icon;
	}

	// The reason the level ended, then back to the menu.
	static void End (string _title) {
		Label ("Title", _title, 0, 2);
		Label ("Reason Text", "", 0, 0);
		// The leave object is given "Menu", which matches the first scene, as the scene to go to.
		Place ("Leave", 0, 0).AddComponent<LeaveOrWhatever> ().SceneToLeaveTo = "Menu";
	}
}
