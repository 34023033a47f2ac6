/*
 * Drives the "obmera" menu through scripted key presses, each Play.Run starting a fresh game, then
 * checks printed output, positions and text colours.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests
{
	[Fact]
	public void DownSelectsLevel1AndShootLoadsIt () {
		string output = Play.Run ("obmera", "press DownArrow\nshow\npress Shoot\nwait 0.1\n");
		// Selector starts at y 1 on Help, so one DownArrow lands on y 0, Level1.
		Assert.Contains ("Selector at (-2, 0)", output);
		Assert.Contains ("Menu at (0, 0) plays MenuSound", output);
		Assert.Contains ("scene Level1", output);
	}

	[Fact]
	public void SelectionStopsAtBothEndsAndQuitQuits () {
		Play.Run ("obmera", "press UpArrow\npress W\n");
		Assert.Equal (1f, Play.At ("Selector").y);
		Assert.Equal (Color.yellow, Play.Find<Text> ("Help").color);
		Assert.Equal (Color.cyan, Play.Find<Text> ("Quit").color);
		// Five S presses overshoot the bottom entry, so Shoot picks Quit, and the show prints
		// nothing after it.
		string output = Play.Run ("obmera", "press S\npress S\npress S\npress S\npress S\npress Shoot\nshow\n");
		Assert.Equal ("scene Menu\nquit\n", output);
	}

	[Fact]
	public void HelpIgnoresKeysForTwoSecondsAndHoldsTheMenuUntilItIsGone () {
		Play.Run ("obmera", "press Shoot\nwait 1\npress X\nwait 1.1\npress DownArrow\n");
		Assert.Equal (0f, Play.At ("HelpScreen").y);
		Assert.Equal (1f, Play.At ("Selector").y);
		// X after 2.1 seconds dismisses help; the DownArrow right after it is ignored, so only the
		// second reaches Selector.
		Play.Run ("obmera", "press Shoot\nwait 2.1\npress X\npress DownArrow\nwait 0.5\npress DownArrow\n");
		Assert.Equal (-15f, Play.At ("HelpScreen").y);
		Assert.Equal (0f, Play.At ("Selector").y);
	}
}
