// Runs a game through the example's host on a script, as a player would; the world it leaves is there to look at.
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior (DisableTestParallelization = true)]

static class Play
{
	public static string Log;

	public static string Run (string _game, string _script) {
		var output = new StringWriter ();
		var log = new StringWriter ();
		Engine.Log = log;
		Host.Run (_game, new StringReader (_script), output);
		Log = log.ToString ();
		Assert.DoesNotContain ("Error", Log);
		return output.ToString ();
	}

	public static T Find<T> (string _name) { return GameObject.Find (_name).GetComponent<T> (); }

	public static Vector3 At (string _name) { return GameObject.Find (_name).transform.position; }
}
