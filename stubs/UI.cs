// A plain stand-in of Unity's UI and event system: texts and images hold what they show, and characters typed go
// to the selected input field; not the engine.
namespace UnityEngine.UI
{
	public class Text : Behaviour
	{
		public string text = "";
		public Color color = Color.white;

		internal override string Shown () {
			return enabled ? "text \"" + (text ?? "").Replace ("\n", "\\n") + "\"" + Engine.Tint (color) : null;
		}
	}

	public class Image : Behaviour
	{
		public Sprite sprite;
		public Color color = Color.white;

		internal override string Shown () { return enabled ? Engine.Picture (sprite, color) : null; }
	}

	public class InputField : Behaviour
	{
		public enum ContentType { Standard, IntegerNumber }

		public ContentType contentType;
		public Text textComponent;
		public bool interactable = true;

		string m_text = "";

		public string text {
			get { return m_text; }
			set {
				m_text = value ?? "";
				if (textComponent) {
					textComponent.text = m_text;
				}
			}
		}

		public void OnPointerClick (EventSystems.PointerEventData eventData) {
			if (enabled && interactable) {
				EventSystems.EventSystem.current.SetSelectedGameObject (gameObject, eventData);
			}
		}

		// What was typed this frame goes to the selected field: an integer field takes digits and a leading minus.
		internal static void Type (string _typed, bool _backspace) {
			EventSystems.EventSystem events = EventSystems.EventSystem.current;
			InputField field = events && events.currentSelectedGameObject ? events.currentSelectedGameObject.GetComponent<InputField> () : null;
			if (!field || !field.enabled || !field.interactable) {
				return;
			}
			if (_backspace && field.m_text.Length > 0) {
				field.text = field.m_text.Substring (0, field.m_text.Length - 1);
			}
			foreach (char c in _typed) {
				if (field.contentType != ContentType.IntegerNumber || char.IsDigit (c) || c == '-' && field.m_text.Length == 0) {
					field.text = field.m_text + c;
				}
			}
		}
	}
}

namespace UnityEngine.EventSystems
{
	public class BaseEventData
	{
		public BaseEventData (EventSystem eventSystem) { }
	}

	public class PointerEventData : BaseEventData
	{
		public PointerEventData (EventSystem eventSystem) : base (eventSystem) { }
	}

	public class EventSystem : Behaviour
	{
		public static EventSystem current { get { return FindObjectOfType<EventSystem> (); } }

		public GameObject currentSelectedGameObject { get; private set; }

		public void SetSelectedGameObject (GameObject selected, BaseEventData pointer) { currentSelectedGameObject = selected; }
	}
}
