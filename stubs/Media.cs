// A plain stand-in of the Unity engine's sound and rendering parts: they hold their state and show it, nothing is
// heard or drawn; not the engine. Also 2D Toolkit's tk2dSpriteAnimator and the Standard Assets image effects.
using System.Collections.Generic;

namespace UnityEngine
{
	public class AudioClip : Object
	{
		public float length { get; private set; }

		public static AudioClip Create (string name, int lengthSamples, int channels, int frequency, bool stream) {
			return new AudioClip { name = name, length = (float)lengthSamples / frequency };
		}
	}

	// Plays until its clip's length has passed.
	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float pitch = 1f;
		float m_volume = 1f;
		public bool mute;

		float m_started = float.NaN;
		AudioClip m_shot;
		float m_shotStarted;

		// Kept between 0 and 1.
		public float volume { get { return m_volume; } set { m_volume = Mathf.Clamp01 (value); } }

		public bool isPlaying { get { return clip != null && Time.time - m_started < clip.length; } }

		public void Play () { m_started = Time.time; }
		public void Stop () { m_started = float.NaN; }

		public void PlayOneShot (AudioClip clip) {
			m_shot = clip;
			m_shotStarted = Time.time;
		}

		internal override string Shown () {
			var playing = new List<string> ();
			if (isPlaying && !mute) {
				playing.Add ("plays " + clip.name);
			}
			if (m_shot != null && Time.time - m_shotStarted < m_shot.length && !mute) {
				playing.Add ("plays " + m_shot.name);
			}
			if (playing.Count > 0 && volume < 1f) {
				playing.Add ("volume " + Engine.Number (volume));
			}
			return playing.Count > 0 ? string.Join (" ", playing) : null;
		}
	}

	public class AudioLowPassFilter : Behaviour
	{
		public float cutoffFrequency = 5000f;

		internal override string Shown () { return enabled ? "lowpass " + Engine.Number (cutoffFrequency) : null; }
	}

	// A blank placeholder, made as the engine makes sprites; nothing is drawn, so what it is cut from is not kept.
	public class Sprite : Object
	{
		Sprite () { }

		public static Sprite Create (Texture2D texture, Rect rect, Vector2 pivot) { return new Sprite (); }
	}

	public class Texture2D : Object
	{
		public Texture2D (int width, int height) { }
	}

	public class SpriteRenderer : Behaviour
	{
		public Sprite sprite;
		public Color color = Color.white;

		internal override string Shown () { return enabled ? Engine.Picture (sprite, color) : null; }
	}

	public class Camera : Behaviour
	{
		public static Camera main {
			get {
				GameObject go = GameObject.FindGameObjectWithTag ("MainCamera");
				return go ? go.GetComponent<Camera> () : null;
			}
		}

		// An orthographic view 10 high.
		public Vector3 ScreenToWorldPoint (Vector3 position) {
			float unit = 10f / Screen.height;
			Vector3 c = transform.position;
			return new Vector3 (c.x + (position.x - Screen.width / 2f) * unit, c.y + (position.y - Screen.height / 2f) * unit, position.z);
		}
	}

	public class Animator : Behaviour
	{
		Dictionary<string, int> m_integers = new Dictionary<string, int> ();

		public void SetInteger (string name, int value) { m_integers[name] = value; }

		internal override string Shown () {
			var state = new List<string> ();
			foreach (var pair in m_integers) {
				state.Add (pair.Key + "=" + pair.Value);
			}
			return state.Count > 0 ? string.Join (" ", state) : null;
		}
	}

	// Alive for its duration from when it is first asked.
	public class ParticleSystem : Component
	{
		public float duration = 1f;

		float m_born = float.NaN;

		public bool IsAlive () {
			if (float.IsNaN (m_born)) {
				m_born = Time.time;
			}
			return Time.time - m_born < duration;
		}
	}

	public struct GradientColorKey
	{
		public Color color;
		public float time;

		public GradientColorKey (Color col, float time) {
			color = col;
			this.time = time;
		}
	}

	// Linear between its colour keys.
	public class Gradient
	{
		public GradientColorKey[] colorKeys = { new GradientColorKey (Color.white, 0f) };

		public Color Evaluate (float time) {
			GradientColorKey[] k = colorKeys;
			for (int i = 1; i < k.Length; i++) {
				if (time <= k[i].time) {
					float t = Mathf.Clamp01 ((time - k[i - 1].time) / (k[i].time - k[i - 1].time));
					Color a = k[i - 1].color, b = k[i].color;
					return new Color (a.r + (b.r - a.r) * t, a.g + (b.g - a.g) * t, a.b + (b.b - a.b) * t, a.a + (b.a - a.a) * t);
				}
			}
			return k[k.Length - 1].color;
		}
	}

	// Editor only: draws nothing.
	public static class Gizmos
	{
		public static void DrawLine (Vector3 from, Vector3 to) { }
		public static void DrawWireCube (Vector3 center, Vector3 size) { }
	}
}

public class tk2dSpriteAnimator : UnityEngine.Behaviour
{
	string m_clip;

	public void Play (string name) { m_clip = name; }

	internal override string Shown () { return m_clip == null ? null : "animation " + m_clip; }
}

namespace UnityStandardAssets.ImageEffects
{
	// An effect shows its name while it is on.
	public class ImageEffect : UnityEngine.Behaviour
	{
		internal override string Shown () { return enabled ? GetType ().Name : null; }
	}

	public class NoiseAndGrain : ImageEffect { }
	public class VignetteAndChromaticAberration : ImageEffect { }
	public class Bloom : ImageEffect { }
	public class Fisheye : ImageEffect { }
	public class ColorCorrectionCurves : ImageEffect { }
}
