// Runs a game through the example's host on a script, as a player would; the world it leaves is there to look at.
using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior (DisableTestParallelization = true)]

/// <summary>
/// The game world and these fields are shared, so tests must not run in parallel.
/// </summary>
static class Play
{
	public static string Log;

	static StringWriter s_output;

	// A fresh game, then the script; nothing may log an error.
	public static string Run (string _game, string _script) {
		// New writers come before Host.Start, so neither output nor log carries over from the last
		// game.
		s_output = new StringWriter ();
		Engine.Log = new StringWriter ();
		Host.Start (_game, s_output);
		return More (_script);
	}

	// More of the script, in the same game; what the game printed since it started.
	public static string More (string _script) {
		Host.Script (new StringReader (_script), s_output);
		Log = Engine.Log.ToString ();
		// Any engine log line containing "Error" fails the test.
		Assert.DoesNotContain ("Error", Log);
		// Carriage returns are dropped so expected output can use "\n" alone.
		return s_output.ToString ().Replace ("\r", "");
	}

	// Runs frames until the condition holds, for at most a minute of game time.
	public static void Until (Func<bool> _condition) {
		// 3000 frames of 0.02 s is 60 s.
		for (int i = 0; i < 3000 && !_condition (); i++) {
			More ("wait 0.02\n");
		}
		Assert.True (_condition ());
	}

	// What the screen shows now.
	public static string Show () {
		int shown = s_output.ToString ().Length;
		// The leading newline lets Count match the first line too.
		return "\n" + More ("show\n").Substring (shown);
	}

	/// <summary>
	/// Counts lines beginning with the name, one per object shown.
	/// </summary>
	public static int Count (string _name) { return Show ().Split ("\n" + _name + " at").Length - 1; }

	public static T Find<T> (string _name) { return GameObject.Find (_name).GetComponent<T> (); }

	public static Vector3 At (string _name) { return GameObject.Find (_name).transform.position; }
}
