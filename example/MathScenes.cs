// The maths story game's scenes, built in code as Unity's scene files would hold them.
using System;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using static Scene;

static class MathScenes
{
	/// <summary>
	/// Host loads the first entry at start, so the difficulty question opens the game.
	/// </summary>
	public static readonly (string Name, Action Build)[] All = { ("title", Title), ("Main", Story), ("GameOver", GameOver) };

	// The difficulty question: two prompts, then the answers Yes, Sort of and No; the chosen difficulty is kept on "diff".
	static void Title () {
		Transform question = Place ("Question", 0, 0).transform;
		QuestionController logic = question.gameObject.AddComponent<QuestionController> ();
		logic.beep = question.gameObject.AddComponent<AudioSource> ();
		logic.beep.clip = Sound ("Beep", 0.2f);
		logic.prompt1 = Label ("Prompt 1", "Before the story begins...", 0, 2, question);
		logic.prompt2 = Label ("Prompt 2", "Are you good at maths?", 0, 1, question);
		logic.yes = Answer ("Yes", -3, 2, question);
		logic.sortOf = Answer ("Sort of", 0, 1, question);
		logic.no = Answer ("No", 3, 0, question);
		logic.difficultyStorage = Place ("DifficultyValue", 0, 0);
		logic.difficultyStorage.tag = "diff";
		logic.difficultyStorage.AddComponent<DifficultyValue> ();
	}

	/// <summary>
	/// Returns the label's Text, the type the question's answer fields hold; the difficulty goes on
	/// the button script that shares its object.
	/// </summary>
	static Text Answer (string _text, float _x, int _difficulty, Transform _parent) {
		DifficultyButton button = Button<DifficultyButton> (_text, _x, _parent);
		button.difficulty = _difficulty;
		return button.GetComponent<Text> ();
	}

	// A text with a collider for the mouse, and its script.
	static T Button<T> (string _text, float _x, Transform _parent = null) where T : MonoBehaviour, new () {
		// The object is named after its text and stands at y -1; its 2 by 1 collider is what lets
		// Host's send deliver OnMouse messages to it.
		GameObject button = Label (_text, _text, _x, -1, _parent).gameObject;
		button.AddComponent<BoxCollider2D> ().size = new Vector2 (2, 1);
		return button.AddComponent<T> ();
	}

	// The story: a panel, then three problems (easy, medium, difficult), each followed by its miss panel, which takes a
	// heart and jumps past the win panel, and its win panel, which adds one; the music changes, then stops, between them.
	static void Story () {
		Transform story = Place ("Story", 0, 0).transform;
		GameObject panels = Place ("Panels", 0, 0, story);
		HealthController health = panels.AddComponent<HealthController> ();
		EndFader fader = panels.AddComponent<EndFader> ();
		TimeController timer = panels.AddComponent<TimeController> ();
		MathController maths = panels.AddComponent<MathController> ();
		PanelController controller = panels.AddComponent<PanelController> ();

		controller.screen = Picture ("Screen", 0, 0, story);
		controller.audioSource = Place ("Voice", 0, 0, story).AddComponent<AudioSource> ();
		controller.musicSource = Place ("Music", 0, 0, story).AddComponent<AudioSource> ();
		// A 600-second clip, so the theme keeps playing for the length of a scripted run.
		controller.musicSource.clip = Sound ("Theme", 600);
		controller.musicSource.Play ();
		// Indices carry the jumps. Problem 1 (index 1) wins to 3 (Solved 1), and Missed 1 (2)
		// jumps to 4 (Storm), past Solved 1. Likewise 5 wins to 7 and 6 jumps to 8, then 9 wins to
		// 11 and 10 jumps to 12 (Home). Adding or removing a panel shifts every later index, so
		// these numbers must move with it.
		controller.storyPanels = new Panel[] {
			Page ("Intro", 2),
			Problem ("Problem 1", 0, 8, 3), Missed ("Missed 1", 4), Solved ("Solved 1"),
			Music ("Storm", Sound ("Storm Theme", 600)),
			Problem ("Problem 2", 1, 10, 7), Missed ("Missed 2", 8), Solved ("Solved 2"),
			Music ("Silence", null),
			Problem ("Problem 3", 2, 12, 11), Missed ("Missed 3", 12), Solved ("Solved 3"),
			Page ("Home", 2)
		};

		health.hearts = new SpriteRenderer[6];
		for (int i = 0; i < 6; i++) {
			// Six hearts one unit apart along y 4, from x -4 to x 1.
			health.hearts[i] = Picture ("Heart " + (i + 1), -4 + i, 4, story);
		}
		health.sfx = Place ("Sfx", 0, 0, story).AddComponent<AudioSource> ();
		health.hurt = Sound ("Hurt", 0.5f);
		health.heal = Sound ("Heal", 0.5f);
		health.correct = Sound ("Correct", 0.5f);
		fader.end = Picture ("End", 0, 0, story);
		fader.perfect = Picture ("Perfect", 0, 1, story);
		// The three pies share the spot (4, 3), one over another.
		timer.leftPie = Picture ("Left Pie", 4, 3, story);
		timer.rightPie = Picture ("Right Pie", 4, 3, story);
		timer.blackPie = Picture ("Black Pie", 4, 3, story);

		maths.OK = Label ("OK", "OK", 3, -3, story);
		maths.leftField = Label ("Left", "", -2, -3, story);
		maths.rightField = Label ("Right", "", 0, -3, story);
		maths.operand = Place ("Operand", -1, -3, story).AddComponent<Image> ();
		maths.equals = Place ("Equals", 1, -3, story).AddComponent<Image> ();
		maths.equals.sprite = Art ("Equals");
		maths.answer = Place ("Answer", 2, -3, story).AddComponent<InputField> ();
		maths.answer.textComponent = Label ("Answer Text", "", 2, -3, story);
		// Only whole numbers are meant for this field, and the type command supplies the key
		// presses, Minus for a negative answer.
		maths.answer.contentType = InputField.ContentType.IntegerNumber;
		// A second input field at y -10, well away from the problem row at y -3.
		maths.dummyFocus = Place ("Dummy Focus", 0, -10, story).AddComponent<InputField> ();
		maths.imgPlus = Art ("Plus");
		maths.imgMinus = Art ("Minus");
		maths.imgTimes = Art ("Times");
		maths.imgDivide = Art ("Divide");
		// Each set holds one problem per operator character '+', '-', 'x', '/'; every division
		// comes out whole (8/2, 56/8, 144/12).
		maths.easy = new[] { Sum (2, '+', 3), Sum (9, '-', 4), Sum (3, 'x', 2), Sum (8, '/', 2) };
		maths.medium = new[] { Sum (14, '+', 27), Sum (52, '-', 18), Sum (7, 'x', 6), Sum (56, '/', 8) };
		// 203 - 458 gives a negative answer, -255.
		maths.difficult = new[] { Sum (128, '+', 379), Sum (203, '-', 458), Sum (13, 'x', 17), Sum (144, '/', 12) };
		Place ("EventSystem", 0, 0).AddComponent<EventSystem> ();
	}

	static Panel Page (string _name, float _seconds, Action<Panel> _set = null) {
		// A panel's art and clip share its name, and the clip lasts the given seconds: Page
		// ("Intro", 2) makes 2000 samples at 1000 per second through Scene.Sound.
		var panel = new Panel { image = Art (_name), audio = Sound (_name, _seconds) };
		_set?.Invoke (panel);
		return panel;
	}

	static Panel Problem (string _name, int _difficulty, float _mathTime, int _winIndex) {
		// Problem clips last 1 second. Each problem gets its time (8, 10 or 12) and the index its
		// win goes to.
		return Page (_name, 1, p => { p.isMathProblem = true; p.difficulty = _difficulty; p.mathTime = _mathTime; p.winIndex = _winIndex; });
	}

	/// <summary>
	/// A miss carries the index it jumps to after taking a heart.
	/// </summary>
	static Panel Missed (string _name, int _jumpTo) { return Page (_name, 1.5f, p => { p.removeHealth = true; p.jumpTo = _jumpTo; }); }

	static Panel Solved (string _name) { return Page (_name, 1.5f, p => p.addHealth = true); }

	/// <summary>
	/// Silence passes a null song as the new music.
	/// </summary>
	static Panel Music (string _name, AudioClip _song) { return Page (_name, 2, p => { p.changeMusic = true; p.newSong = _song; }); }

	static MathPack Sum (int _left, char _op, int _right) { return new MathPack { l = _left, op = _op, r = _right }; }

	// Back to the title, or the story again.
	static void GameOver () {
		Label ("Game Over", "The story is over.", 0, 2);
		// Only Start over sets toTitle; Try again keeps the field's default.
		Button<RestartButton> ("Start over", -2).toTitle = true;
		Button<RestartButton> ("Try again", 2);
	}
}
