using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.ImageEffects;
using Xunit;

public class LevelTests
{
	/// <summary>
	/// Both intro beeps are sent because the hero holds still until PlayBeep2 arrives.
	/// </summary>
	public const string Start = "load Level1\nwait 0.1\nsend Intro PlayBeep1\nsend Intro PlayBeep2\n";

	// Where the hero stands on the ship, from its left end.
	public static float OnShip () { return Play.At ("Obmera").x - Play.At ("Airship").x; }

	[Fact]
	public void HeroWaitsForTheIntroThenRunsTurnsJumpsAndLands () {
		Play.Run ("obmera", "load Level1\nwait 0.1\naxis Horizontal 1\nwait 0.5\n");
		// Still at 4 although right is held, because the intro has not finished.
		Assert.Equal (4f, OnShip (), 0.2f);
		Play.More ("send Intro PlayBeep2\nwait 0.4\n");
		// Once PlayBeep2 arrives he runs 2 units in 0.4 s.
		Assert.Equal (6f, OnShip (), 0.2f);
		Play.More ("axis Horizontal -1\nwait 0.1\naxis Horizontal 0\npress Jump\nwait 0.3\n");
		// A scale of -1 means he now faces left.
		Assert.Equal (-1f, GameObject.Find ("Obmera").transform.localScale.x);
		Assert.InRange (Play.At ("Obmera").y, 2f, 3f);
		Assert.Contains ("plays Land", Play.More ("wait 1.1\nshow\n"));
		Assert.Equal (1f, Play.At ("Obmera").y, 0.2f);
	}

	[Fact]
	public void TheShipCarriesTheHeroAndTheBeltCarriesHimAlong () {
		Play.Run ("obmera", Start + "wait 2\n");
		Assert.Equal (4f, OnShip (), 0.2f);
		// The ship flies left about a unit a second: 98 here, and 90 after ten seconds in the test
		// below.
		Assert.Equal (98f, Play.At ("Airship").x, 0.2f);
		Play.More ("axis Horizontal 1\nwait 1\naxis Horizontal 0\n");
		float onBelt = OnShip ();
		Play.More ("wait 1\n");
		// Standing still on the belt, he moves 3.5 units along the ship in one second.
		Assert.Equal (onBelt + 3.5f, OnShip (), 0.2f);
	}

	[Fact]
	public void ShootFiresJamEveryTwentiethOfASecondWhereTheArmAims () {
		Play.Run ("obmera", Start + "axis Aim Y 1\nwait 0.5\nhold Shoot\nwait 0.5\nrelease Shoot\n");
		// 10 jams in 0.5 s is one every 0.05 s.
		Assert.Equal (10, Play.Count ("Jam(Clone)"));
		Assert.True (Play.At ("Jam(Clone)").y > Play.At ("Gun Arm").y + 3);
		// Aiming by mouse to the right must also work, not only by the aim axis.
		Play.Run ("obmera", Start + "mouse 1000 384\nwait 0.5\npress Shoot\nwait 0.2\n");
		Assert.True (Play.At ("Jam(Clone)").x > Play.At ("Gun Arm").x + 2);
	}

	[Fact]
	public void OffTheEdgeHeFallsAndAfterRHeRespawnsBesideTheShip () {
		Play.Run ("obmera", Start + "axis Horizontal -1\nwait 1.5\naxis Horizontal 0\n");
		// Falling off unparents him from the ship, and the ground is at height 0.
		Assert.Null (GameObject.Find ("Obmera").transform.parent);
		Assert.Equal (0f, Play.At ("Obmera").y, 0.2f);
		float view = Play.At ("Main Camera").x;
		Play.More ("press R\nwait 1.9\n");
		Assert.True (Play.Find<ObmeraController> ("Obmera").IsRespawning);
		// While he is respawning, the camera stays where it was.
		Assert.Equal (view, Play.At ("Main Camera").x);
		Play.More ("wait 0.2\n");
		// About 2.1 s after R he reappears 10 units left of the ship, at height 3.
		Assert.Equal (Play.At ("Airship").x - 10f, Play.At ("Obmera").x, 0.2f);
		Assert.Equal (3f, Play.At ("Obmera").y, 0.2f);
	}

	[Fact]
	public void TheShipFliesLeftTheIconFollowsAndTheViewFollowsTheHero () {
		Play.Run ("obmera", Start + "wait 10\n");
		Assert.Equal (90f, Play.At ("Airship").x, 0.2f);
		// With the ship at 90 the icon sits at -106 + 0.9 × 212 = 84.8.
		Assert.Equal (-106f + 0.9f * 212f, GameObject.Find ("Airship Icon").transform.localPosition.x, 0.5f);
		Assert.Equal (Play.At ("Obmera").x, Play.At ("Main Camera").x, 0.5f);
		Assert.Equal (7f, Play.At ("Main Camera").y);
		Play.More ("press R\nwait 0.1\n");
		Assert.Equal (1f, Play.Find<CameraTracker> ("Main Camera").NoiseAmount, 0.2f);
	}

	[Fact]
	public void ADeathMufflesTheMusicForFiveSeconds () {
		Play.Run ("obmera", Start + "wait 0.1\n");
		var filter = Play.Find<AudioLowPassFilter> ("Music");
		Assert.False (filter.enabled);
		Play.More ("press R\n");
		Assert.True (filter.enabled);
		// The cutoff starts at 800 Hz, reaches 11400 Hz by 2.5 s, and the filter is off by 5.1 s.
		Assert.Equal (800f, filter.cutoffFrequency, 100f);
		Play.More ("wait 2.5\n");
		Assert.Equal (11400f, filter.cutoffFrequency, 100f);
		Play.More ("wait 2.6\n");
		Assert.False (filter.enabled);
	}

	[Fact]
	public void CTurnsTheScreenEffectsOffAndOnTogether () {
		Play.Run ("obmera", Start + "press C\n");
		GameObject main = GameObject.Find ("Main Camera"), output = GameObject.Find ("Output Camera");
		// GameObject.Find sees only active objects, so Scanlines must be inactive or gone.
		Assert.Null (GameObject.Find ("Scanlines"));
		Assert.False (main.GetComponent<NoiseAndGrain> ().enabled || main.GetComponent<VignetteAndChromaticAberration> ().enabled
		              || output.GetComponent<Bloom> ().enabled || output.GetComponent<Fisheye> ().enabled || output.GetComponent<ColorCorrectionCurves> ().enabled);
		Play.More ("press C\n");
		Assert.True (GameObject.Find ("Highlight") && main.GetComponent<NoiseAndGrain> ().enabled && output.GetComponent<Bloom> ().enabled);
	}

	[Fact]
	public void EscapeFleesToGameoverAndAfterTwoSecondsAnyKeyLeadsBackToTheMenu () {
		Assert.EndsWith ("scene Gameover\n", Play.Run ("obmera", Start + "press Escape\nwait 0.1\n"));
		Assert.Equal ("You fled in terror, dooming the bakery forever!", Play.Find<Text> ("Reason Text").text);
		// X at 1.6 s is too early and stays on Gameover. Shoot at 2.2 s counts.
		Assert.EndsWith ("scene Gameover\n", Play.More ("wait 1.5\npress X\nwait 0.1\n"));
		Assert.EndsWith ("scene Menu\n", Play.More ("wait 0.5\npress Shoot\nwait 0.1\n"));
	}
}
