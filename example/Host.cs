// The host's part of Unity for both games: it builds each scene in code, as Unity's scene files would, runs the
// frames and feeds input from a script, one command a line (README.md lists them).
using System;
using System.Globalization;
using System.IO;
using UnityEngine;

public static class Host
{
	public static int Main (string[] args) {
		// The || test binds looser than &&, so this rejects any count other than one and any
		// single word other than the two game names; exit code 2 is returned before anything is
		// built.
		if (args.Length != 1 || args[0] != "obmera" && args[0] != "math") {
			Console.Error.WriteLine ("usage: dotnet run --project example -- obmera|math");
			return 2;
		}
		// Main returns 0 once the script is spent, whether it simply ran out or the game quit
		// first.
		Run (args[0], Console.In, Console.Out);
		return 0;
	}

	public static void Run (string _game, TextReader _script, TextWriter _output) {
		Start (_game, _output);
		Script (_script, _output);
	}

	// A fresh world, the game at its first scene.
	public static void Start (string _game, TextWriter _output) {
		(string Name, Action Build)[] scenes = _game == "obmera" ? ObmeraScenes.All : MathScenes.All;
		Engine.Reset ();
		Engine.Build = name => {
			// The match ignores case, so "load menu" finds "Menu"; when nothing matches,
			// Array.Find returns a default tuple, whose null Build is taken as an unknown scene.
			var scene = Array.Find (scenes, s => string.Equals (s.Name, name, StringComparison.OrdinalIgnoreCase));
			if (scene.Build == null) {
				_output.WriteLine ("scene " + name + " is not built");
				return;
			}
			scene.Build ();
			_output.WriteLine ("scene " + scene.Name);
		};
		// The first entry of the table is the opening scene, and one frame runs straight after it
		// so its first state is stepped before any command.
		Application.LoadLevel (scenes[0].Name);
		Frame (_output);
	}

	// Runs the script's commands until it ends or the game quits.
	public static void Script (TextReader _script, TextWriter _output) {
		// Quitting is checked before each read, so lines after a quit are left unread.
		for (string line; !Engine.Quitting && (line = _script.ReadLine ()) != null; ) {
			line = line.Trim ();
			if (line.Length > 0 && !line.StartsWith ("#")) {
				Command (line, _output);
			}
		}
	}

	static void Command (string _line, TextWriter _output) {
		// words[0] is the command, rest the text after it, last the final word and head the words
		// between. "send Level 1 OnMouseDown" gives head "Level 1" and last "OnMouseDown". Script
		// drops blank lines, so words is never empty.
		string[] words = _line.Split (' ', StringSplitOptions.RemoveEmptyEntries);
		string rest = _line.Substring (words[0].Length).Trim ();
		string head = words.Length > 2 ? string.Join (" ", words, 1, words.Length - 2) : "";
		string last = words[words.Length - 1];
		switch (words[0]) {
		case "wait":
			// The end is pulled in by 0.0001 so time summed from frames that lands a hair short
			// still stops. "wait 1" from time 0 steps until Time.time reaches 0.9999.
			for (float end = Time.time + Number (rest) - 0.0001f; Time.time < end && !Engine.Quitting; ) {
				Frame (_output);
			}
			break;
		case "press":
			// Add reports whether the key was newly held, and only then is it let go after the
			// frame, so pressing a key already taken by hold leaves it held.
			bool held = Engine.Held.Add (rest);
			Engine.Down.Add (rest);
			Frame (_output);
			if (held) {
				Engine.Held.Remove (rest);
			}
			break;
		case "hold":
			// No frame runs here; the key counts from the next wait, press or type.
			Engine.Held.Add (rest);
			Engine.Down.Add (rest);
			break;
		case "release":
			Engine.Held.Remove (rest);
			break;
		case "axis":
			Engine.Axes[head] = Number (last);
			break;
		case "mouse":
			Engine.Mouse = new Vector3 (Number (words[1]), Number (words[2]), 0);
			break;
		case "type":
			foreach (char c in rest) {
				// One frame per character. Digits become "Alpha" plus the digit, '-' becomes
				// "Minus" and letters are upper-cased, so "type -7" gives Minus, then Alpha7.
				Engine.Typed = c.ToString ();
				Engine.Down.Add (char.IsDigit (c) ? "Alpha" + c : c == '-' ? "Minus" : char.ToUpperInvariant (c).ToString ());
				Frame (_output);
			}
			break;
		case "send":
			GameObject target = GameObject.Find (head);
			BoxCollider2D collider = target ? target.GetComponent<BoxCollider2D> () : null;
			// OnMouse messages need an enabled BoxCollider2D, as a click would; other messages
			// need only the object. A refused send writes to standard error, leaving the output
			// untouched.
			if (!target || last.StartsWith ("OnMouse") && !(collider && collider.enabled)) {
				Console.Error.WriteLine ("no active object \"" + head + "\" to take " + last);
			} else {
				target.SendMessage (last);
			}
			break;
		case "load":
			Application.LoadLevel (rest);
			break;
		case "show":
			_output.Write (Engine.Show ());
			break;
		default:
			Console.Error.WriteLine ("unknown command: " + _line);
			break;
		}
	}

	static void Frame (TextWriter _output) {
		Engine.Step ();
		if (Engine.Quitting) {
			_output.WriteLine ("quit");
		}
	}

	/// <summary>
	/// The invariant culture reads "0.5" the same under any locale; text that isn't a number
	/// throws.
	/// </summary>
	static float Number (string _text) { return float.Parse (_text, CultureInfo.InvariantCulture); }
}
