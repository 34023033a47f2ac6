using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class FightTests
{
	// Jam straight ahead breaks the turret, then the hero walks to 20 along the deck.
	static void ClearTurret (string _level = "Level1") {
		Play.Run ("obmera", LevelTests.Start.Replace ("Level1", _level) + "hold Shoot\n");
		Play.Until (() => !GameObject.Find ("Turret"));
		Play.More ("release Shoot\naxis Aim X 1\n");
		WalkTo (20);
	}

	// From where the hero stands, jam aimed up a little.
	static void ShootUntilGone (string _name, float _aim) {
		Play.More ("axis Aim Y " + _aim.ToString (System.Globalization.CultureInfo.InvariantCulture) + "\nhold Shoot\n");
		Play.Until (() => !GameObject.Find (_name));
		Play.More ("release Shoot\naxis Aim Y 0\n");
	}

	static ObmeraController Hero () { return Play.Find<ObmeraController> ("Obmera"); }

	static void WalkTo (float _x) {
		Play.More ("axis Horizontal 1\n");
		Play.Until (() => LevelTests.OnShip () >= _x);
		Play.More ("axis Horizontal 0\n");
	}

	[Fact]
	public void ATurretInRangeFiresBothWaysAndItsBulletKillsTheHero () {
		Play.Run ("obmera", LevelTests.Start + "axis Horizontal 1\nwait 1\naxis Horizontal 0\n");
		Play.Until (() => GameObject.Find ("Enemy Bullet(Clone)"));
		Assert.Contains ("plays Turret Shot", Play.Show ());
		Assert.Equal (2, Play.Count ("Enemy Bullet(Clone)"));
		Assert.Equal (2, Play.Count ("Blast(Clone)"));
		Play.Until (() => Hero ().IsRespawning);
		Assert.Equal (1, Play.Count ("Enemy Bullet(Clone)"));
	}

	[Fact]
	public void JamBurstsBulletsAndWearsTheTurretDownToAnExplosion () {
		Play.Run ("obmera", LevelTests.Start + "axis Horizontal 1\nwait 1\naxis Horizontal 0\n");
		Play.Until (() => GameObject.Find ("Enemy Bullet(Clone)"));
		Play.More ("hold Shoot\n");
		Play.Until (() => Play.Find<GroundTurretLogic> ("Turret").Health < 10);
		Assert.True (GameObject.Find ("Sparks(Clone)") && GameObject.Find ("Splat(Clone)"));
		Play.Until (() => !GameObject.Find ("Turret"));
		Assert.True (GameObject.Find ("Explosion(Clone)"));
		Play.More ("wait 1\n");
		Assert.False (Hero ().IsRespawning);
	}

	[Fact]
	public void JamShrinksAlongItsGradientAndIsGoneAfterItsLifetime () {
		Play.Run ("obmera", LevelTests.Start + "axis Aim Y 1\nwait 0.5\npress Shoot\nwait 1.5\n");
		Assert.Equal (0.5f, GameObject.Find ("Jam(Clone)").transform.localScale.x, 0.05f);
		Play.More ("wait 1.6\n");
		Assert.Null (GameObject.Find ("Jam(Clone)"));
	}

	[Fact]
	public void AMineDriftsAtTheHeroAndBlowsUpKillingHimUnlessJamWearsItDown () {
		Play.Run ("obmera", LevelTests.Start + "hold Shoot\nwait 1.5\nrelease Shoot\naxis Horizontal 1\n");
		Play.Until (() => Play.Show ().Contains ("animation Mine_target plays Mine Beep"));
		Vector3 start = Play.At ("Mine");
		Play.More ("axis Horizontal 0\nwait 0.3\n");
		Assert.True (Play.At ("Mine").x < start.x - 0.5f);
		Play.Until (() => Hero ().IsRespawning);
		Play.More ("wait 0.1\n");
		Assert.Null (GameObject.Find ("Mine"));
		ClearTurret ();
		Play.More ("axis Aim Y 0.18\nhold Shoot\n");
		Play.Until (() => Play.Find<MineLogic> ("Mine").Health < 5);
		Play.Until (() => !GameObject.Find ("Mine"));
		Assert.False (Hero ().IsRespawning);
	}

	[Fact]
	public void BrokenGearsBlowTheDoorSwitchTheFenceOffAndOpenThePipe () {
		ClearTurret ();
		Play.More ("axis Aim Y 0.07\nhold Shoot\n");
		Play.Until (() => Play.Find<GearsLogic> ("Gears").Health < 20);
		Play.Until (() => !GameObject.Find ("Gears"));
		Play.More ("wait 0.05\n");
		Assert.Null (GameObject.Find ("Laser Fence"));
		Assert.True (Play.Find<OutletPipeLogic> ("Outlet Pipe").Activated);
		Assert.Equal (1, Play.Count ("Splattery(Clone)"));
		Assert.InRange (Play.Find<DoorLogic> ("Door").WobbleTime, 0f, 0.99f);
		Play.More ("wait 1\n");
		Assert.Null (GameObject.Find ("Door"));
	}

	[Fact]
	public void ALiveLaserFenceKillsTheHeroWhoTouchesIt () {
		ClearTurret ();
		ShootUntilGone ("Mine", 0.18f);
		Assert.Equal (20, Play.Find<GearsLogic> ("Gears").Health);
		Play.More ("axis Horizontal 1\n");
		Play.Until (() => Hero ().IsRespawning);
		Assert.Equal (Play.At ("Laser Fence").x, Play.At ("Explosion(Clone)").x, 1f);
	}

	[Fact]
	public void TheCoreLocksOnChargesAndItsBeamKillsTheHeroThenRests () {
		ClearTurret ();
		ShootUntilGone ("Gears", 0.07f);
		ShootUntilGone ("Mine", 0.18f);
		WalkTo (54);
		float angle = GameObject.Find ("Core").transform.eulerAngles.z;
		Play.Until (() => Play.Find<SpriteRenderer> ("ChargeFX").enabled);
		Assert.NotEqual (angle, GameObject.Find ("Core").transform.eulerAngles.z);
		Assert.False (Play.Find<SpriteRenderer> ("Beam").enabled);
		Play.Until (() => Hero ().IsRespawning);
		Assert.True (Play.Find<SpriteRenderer> ("Beam").enabled);
		Play.More ("wait 4.2\n");
		Assert.False (Play.Find<SpriteRenderer> ("Beam").enabled);
	}

	// Clears the way, walks to 50 and shoots the core until it detonates.
	static void Detonate (string _level) {
		ClearTurret (_level);
		ShootUntilGone ("Gears", 0.07f);
		ShootUntilGone ("Mine", 0.18f);
		WalkTo (50);
		ShootUntilGone ("Beam", 0.35f);
		Play.More ("wait 1\n");
	}

	[Theory]
	[InlineData ("Level1", "Excellent work! But can you beat the second wave?")]
	[InlineData ("Level2", "You are a Jam Master!")]
	public void OffTheShipBeforeTheCoreBlowsTheLevelIsWon (string _level, string _reason) {
		Detonate (_level);
		int remaining = Play.Find<CoreLogic> ("Core").DetonationSecondsRemaining;
		Play.More ("axis Aim Y 0.35\nhold Shoot\nwait 2\nrelease Shoot\n");
		Assert.Contains ("Countdown at (0, 3) text \"Escape to safety!\\n" + (remaining - 2) + "\"", Play.Show ());
		Assert.Equal (2, Play.Log.Split ("Core Destroyed!").Length);
		float ship = Play.At ("Airship").x;
		Play.More ("axis Horizontal -1\n");
		Play.Until (() => GameObject.Find ("Coresplosion(Clone)"));
		Assert.Equal (ship, Play.At ("Airship").x);
		Play.More ("wait 1\n");
		Assert.Equal (0.5f, Time.timeScale);
		Assert.True (Play.Find<AudioSource> ("Music").volume < 1f);
		Play.Until (() => GameObject.Find ("Reason Text"));
		Assert.Equal (_reason, Play.Find<Text> ("Reason Text").text);
		Assert.Equal (1f, Time.timeScale);
	}

	[Fact]
	public void DyingAfterTheCoreBlowsSpeedsTheCountdownAndCatchesTheHero () {
		Detonate ("Level1");
		CoreLogic core = Play.Find<CoreLogic> ("Core");
		int remaining = core.DetonationSecondsRemaining;
		// Half a second into a second of the countdown, so that a second at four times the speed shows as 4 fewer.
		Play.Until (() => core.DetonationSecondsRemaining < remaining);
		Play.More ("wait 0.5\npress R\nwait 1\n");
		Assert.Equal (remaining - 5, core.DetonationSecondsRemaining);
		Play.Until (() => GameObject.Find ("Reason Text"));
		Assert.Equal ("You were caught in the explosion of the airship.", Play.Find<Text> ("Reason Text").text);
	}

	[Fact]
	public void TheShipReachingTheBakeryFirstDestroysIt () {
		Assert.EndsWith ("scene Gameover\n", Play.Run ("obmera", "load Level1\nwait 90.5\n"));
		Assert.Equal ("The bakery was reduced to rubble. ", Play.Find<Text> ("Reason Text").text);
	}

	[Fact]
	public void EffectsEndOnTheirOwnAndTheLaserPulses () {
		Play.Run ("obmera", LevelTests.Start + "press R\nwait 0.25\n");
		Assert.Equal (1f, GameObject.Find ("Respawn FX(Clone)").transform.localScale.x, 0.1f);
		Assert.Equal (0.5f + Mathf.Sin (Time.time) * 0.25f, GameObject.Find ("Laser").transform.localScale.y, 0.01f);
		Play.More ("wait 0.3\n");
		Assert.Null (GameObject.Find ("Respawn FX(Clone)"));
		Assert.True (GameObject.Find ("Explosion(Clone)"));
		Play.More ("wait 0.5\n");
		Assert.Null (GameObject.Find ("Explosion(Clone)"));
		Assert.Equal (0.5f + Mathf.Sin (Time.time) * 0.25f, GameObject.Find ("Laser").transform.localScale.y, 0.01f);
	}
}
