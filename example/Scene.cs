// What the scene builders share: objects placed in the world or under a parent, and blank placeholder art and sound
// named for what they stand for.
using UnityEngine;
using UnityEngine.UI;

static class Scene
{
	public static GameObject Place (string _name, float _x, float _y, Transform _parent = null) {
		var go = new GameObject (_name);
		go.transform.parent = _parent;
		go.transform.localPosition = new Vector3 (_x, _y, 0);
		return go;
	}

	public static Text Label (string _name, string _text, float _x, float _y, Transform _parent = null) {
		Text label = Place (_name, _x, _y, _parent).AddComponent<Text> ();
		label.text = _text;
		return label;
	}

	public static SpriteRenderer Picture (string _name, float _x, float _y, Transform _parent = null) {
		SpriteRenderer picture = Place (_name, _x, _y, _parent).AddComponent<SpriteRenderer> ();
		picture.sprite = Art (_name);
		return picture;
	}

	public static Sprite Art (string _name) {
		Sprite art = Sprite.Create (new Texture2D (1, 1), new Rect (0, 0, 1, 1), new Vector2 (0.5f, 0.5f));
		art.name = _name;
		return art;
	}

	public static AudioClip Sound (string _name, float _seconds) {
		return AudioClip.Create (_name, (int)(_seconds * 1000), 1, 1000, false);
	}
}
