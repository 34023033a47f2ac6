using System;
using System.Globalization;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MathTests
{
	static string Panel () {
		GameObject screen = GameObject.Find ("Screen");
		// Null while no Screen exists, so WaitFor keeps polling instead of throwing.
		return screen ? screen.GetComponent<SpriteRenderer> ().sprite.name : null;
	}

	/// <summary>
	/// Fails if the panel has not shown within a minute of game time.
	/// </summary>
	static void WaitFor (string _panel) { Play.Until (() => Panel () == _panel); }

	// The answer to the problem on screen, worked out as a player would.
	static int Solve () {
		int left = int.Parse (Play.Find<Text> ("Left").text), right = int.Parse (Play.Find<Text> ("Right").text);
		switch (Play.Find<Image> ("Operand").sprite.name) {
		case "Plus": return left + right;
		case "Minus": return left - right;
		case "Times": return left * right;
		// Any other sprite is division, and it is integer division.
		default: return left / right;
		}
	}

	/// <summary>
	/// Hearts count as held while their renderer is enabled.
	/// </summary>
	static int Hearts () { return Array.FindAll (Play.Find<HealthController> ("Panels").hearts, h => h.enabled).Length; }

	[Fact]
	public void PromptsThenAnswersAppearAndTheChosenDifficultyIsKeptForTheStory () {
		Play.Run ("math", "wait 0.25\n");
		Assert.False (Play.Find<Text> ("Prompt 1").enabled);
		// The beep and the first prompt come between 0.25 s and 0.35 s.
		Assert.Contains ("Question at (0, 0) plays Beep", Play.More ("wait 0.1\nshow\n"));
		Assert.True (Play.Find<Text> ("Prompt 1").enabled);
		Assert.False (Play.Find<Text> ("Prompt 2").enabled);
		Play.More ("wait 1.7\n");
		Assert.True (Play.Find<Text> ("Prompt 2").enabled);
		Assert.False (Play.Find<Text> ("Yes").enabled);
		Play.More ("wait 1\nsend No OnMouseOver\n");
		// The hovered answer is fully opaque and the others stay at 0.6.
		Assert.Equal (1f, Play.Find<Text> ("No").color.a);
		Assert.Equal (0.6f, Play.Find<Text> ("Yes").color.a);
		Play.More ("send No OnMouseExit\nsend Yes OnMouseDown\nwait 0.9\n");
		Assert.Equal (0.6f, Play.Find<Text> ("No").color.a);
		Assert.True (Play.Find<Text> ("Yes").enabled);
		Assert.False (Play.Find<Text> ("No").enabled || Play.Find<Text> ("Sort of").enabled);
		Assert.EndsWith ("scene Main\n", Play.More ("wait 0.2\n"));
		// The DifficultyValue object, found by its tag, outlives the load of Main. Yes is
		// difficulty 2.
		Assert.Equal (2, GameObject.FindGameObjectWithTag ("diff").GetComponent<DifficultyValue> ().difficulty);
	}

	[Fact]
	public void RightAnswersEarnSixHeartsAndThePerfectEnding () {
		// Answers can only be clicked after about 3 s.
		Play.Run ("math", "wait 3.1\nsend Sort of OnMouseDown\n");
		for (int i = 1; i <= 3; i++) {
			WaitFor ("Problem " + i);
			Assert.Contains ("Sfx at (0, 0) plays Correct", Play.More ("type " + Solve () + "\nwait 0.1\nshow\n"));
			Assert.True (Play.Find<Text> ("OK").enabled);
			WaitFor ("Solved " + i);
			Play.More ("wait 2.1\n");
			// Three starting hearts plus one per solved problem gives 4, 5, 6.
			Assert.Equal (3 + i, Hearts ());
		}
		Assert.Equal ("Home", Panel ());
		Assert.False (Play.Find<SpriteRenderer> ("End").enabled);
		Play.More ("wait 1.5\n");
		Assert.True (Play.Find<SpriteRenderer> ("End").enabled);
		Play.More ("wait 2.9\n");
		Assert.Equal (6, Hearts ());
		// Perfect is about halfway through its fade-in.
		Assert.InRange (Play.Find<SpriteRenderer> ("Perfect").color.a, 0.45f, 0.55f);
		Play.More ("wait 3.1\n");
		Assert.Equal (1f, Play.Find<SpriteRenderer> ("End").color.a);
	}

	[Fact]
	public void UnansweredProblemsTakeTheHeartsAndTheStoryEndsInGameOver () {
		Play.Run ("math", "load Main\n");
		var seen = new System.Collections.Generic.HashSet<string> ();
		for (int i = 1; i <= 3; i++) {
			WaitFor ("Problem " + i);
			Assert.InRange (int.Parse (Play.Find<Text> ("Left").text), 2, 9);
			// Left operands run from 2 to 9 and never repeat within one story.
			Assert.True (seen.Add (Play.Find<Text> ("Left").text));
			if (i == 2) {
				Assert.Equal ("Storm Theme", Play.Find<AudioSource> ("Music").clip.name);
			}
			// The music stops only on the third problem.
			Assert.Equal (i == 3, !Play.Find<AudioSource> ("Music").isPlaying);
			WaitFor ("Missed " + i);
			if (i < 3) {
				Play.More ("wait 2.1\n");
				// Each miss takes a heart: 2, then 1. After the third miss comes GameOver.
				Assert.Equal (3 - i, Hearts ());
			}
		}
		Assert.EndsWith ("scene GameOver\n", Play.More ("wait 1.6\n"));
	}

	[Theory]
	[InlineData ("Yes", 1, 2f)]
	[InlineData ("Yes", 2, 7f)]
	[InlineData ("Yes", 3, 9.6f)]
	[InlineData ("No", 2, 5f)]
	[InlineData ("No", 3, 2.5f)]
	[InlineData ("Sort of", 3, 12f)]
	public void TheTimerRunsAsTheChosenDifficultySays (string _answer, int _problem, float _seconds) {
		Play.Run ("math", "wait 3.1\nsend " + _answer + " OnMouseDown\n");
		WaitFor ("Problem " + _problem);
		// The timer must still be running 0.1 s before its time and over 0.1 s after. The
		// invariant culture writes a decimal point in any locale.
		Play.More ("wait " + (_seconds - 0.1f).ToString (CultureInfo.InvariantCulture) + "\n");
		Assert.Equal ("Problem " + _problem, Panel ());
		Play.More ("wait 0.2\n");
		Assert.Equal ("Missed " + _problem, Panel ());
	}

	[Fact]
	public void AfterStartOverTheNewAnswerSetsTheTimer () {
		Play.Run ("math", "wait 3.1\nsend Sort of OnMouseDown\n");
		Play.Until (() => GameObject.Find ("Start over"));
		// Yes in the new story must set a 2 s timer, not keep the earlier Sort of.
		Play.More ("send Start over OnMouseDown\nwait 3.2\nsend Yes OnMouseDown\n");
		WaitFor ("Problem 1");
		Play.More ("wait 2.1\n");
		Assert.Equal ("Missed 1", Panel ());
	}

	[Fact]
	public void ALoneMinusOrAWrongAnswerGoesOnToTheMissPanel () {
		Play.Run ("math", "load Main\n");
		WaitFor ("Problem 1");
		Play.More ("type -\nwait 0.1\n");
		Assert.Equal ("-", Play.Find<Text> ("Answer Text").text);
		Play.More ("press Backspace\ntype 99\nwait 0.1\n");
		Assert.Equal ("99", Play.Find<Text> ("Answer Text").text);
		// A wrong answer shows no OK.
		Assert.False (Play.Find<Text> ("OK").enabled);
		WaitFor ("Missed 1");
	}

	[Fact]
	public void GameOverButtonsBrightenUnderTheMouseAndRestart () {
		Play.Run ("math", "load GameOver\nwait 0.1\nsend Try again OnMouseOver\n");
		Assert.Equal (1f, Play.Find<Text> ("Try again").color.a);
		Assert.Equal (0.6f, Play.Find<Text> ("Start over").color.a);
		string output = Play.More ("send Start over OnMouseDown\nwait 0.1\nload GameOver\nwait 0.1\nsend Try again OnMouseDown\nwait 0.1\n");
		// Start over goes to the title and Try again to Main.
		Assert.EndsWith ("scene GameOver\nscene title\nscene GameOver\nscene Main\n", output);
	}
}
