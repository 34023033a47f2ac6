// A plain stand-in of the Unity engine's objects, components, transforms and messages; not the engine.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

	public class ExecuteInEditMode : Attribute { }

	public class Object
	{
		internal bool m_destroyed;

		public virtual string name { get; set; }

		// A destroyed object counts as false and compares equal to null, as in Unity.
		public static implicit operator bool (Object o) { return !ReferenceEquals (o, null) && !o.m_destroyed; }
		public static bool operator == (Object a, Object b) { return a ? ReferenceEquals (a, b) : !b; }
		public static bool operator != (Object a, Object b) { return !(a == b); }
		public override bool Equals (object o) { return base.Equals (o); }
		public override int GetHashCode () { return base.GetHashCode (); }

		internal Object Copy () { return (Object)MemberwiseClone (); }

		// Clones the prefab (or the object holding the component) with its children into the scene; returns the clone of what was passed.
		public static T Instantiate<T> (T original, Vector3 position, Quaternion rotation) where T : Object
		{
			GameObject source = Holder (original);
			GameObject copy = source.Clone (null);
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			return original is GameObject ? copy as T : copy.m_components[source.m_components.IndexOf (original as Component)] as T;
		}

		public static void Destroy (Object obj) { Engine.m_destroying.Add (obj); }

		public static void DontDestroyOnLoad (Object target) { Holder (target).m_kept = true; }

		// The object itself, or the one holding the component.
		static GameObject Holder (Object _object) { return _object as GameObject ?? (_object as Component).gameObject; }

		public static T FindObjectOfType<T> () where T : Object
		{
			foreach (GameObject go in Engine.m_objects) {
				T found = go.activeInHierarchy ? go.GetComponent<T> () : null;
				if (found != null) {
					return found;
				}
			}
			return null;
		}
	}

	public class GameObject : Object
	{
		internal List<Component> m_components = new List<Component> ();
		internal bool m_active = true;
		internal bool m_kept;

		public string tag = "Untagged";
		public int layer;
		public Transform transform { get; private set; }

		public GameObject (string name) {
			this.name = name;
			AddComponent<Transform> ();
			Engine.m_objects.Add (this);
		}

		public bool activeSelf { get { return m_active; } }
		public bool activeInHierarchy { get { return m_active && (transform.m_parent == null || transform.m_parent.gameObject.activeInHierarchy); } }
		public void SetActive (bool value) { m_active = value; }

		// A Transform added (a RectTransform) takes the place of the one the object has.
		public T AddComponent<T> () where T : Component, new () {
			T component = new T ();
			Attach (component);
			return component;
		}

		void Attach (Component _component) {
			_component.gameObject = this;
			if (_component is Transform t) {
				m_components.Remove (transform);
				m_components.Insert (0, t);
				transform = t;
			} else {
				m_components.Add (_component);
			}
		}

		public T GetComponent<T> () {
			foreach (Component c in m_components) {
				if (c is T found) {
					return found;
				}
			}
			return default (T);
		}

		internal GameObject Clone (Transform _parent) {
			var go = new GameObject (_parent == null ? name + "(Clone)" : name) { tag = tag, layer = layer, m_active = m_active };
			go.m_components.Clear ();
			foreach (Component c in m_components) {
				var copy = (Component)c.Copy ();
				if (copy is MonoBehaviour b) {
					b.m_started = false;
				}
				go.Attach (copy);
			}
			go.transform.m_children = new List<Transform> ();
			go.transform.m_parent = _parent;
			if (_parent != null) {
				_parent.m_children.Add (go.transform);
			}
			foreach (Transform child in transform.m_children) {
				child.gameObject.Clone (go.transform);
			}
			return go;
		}

		public static GameObject Find (string name) {
			return Engine.m_objects.Find (go => go.name == name && go.activeInHierarchy);
		}

		/// <summary>
		/// A tag that is not defined gives null in this stub, unlike Unity, which throws; of
		/// several matches this returns the last one in the engine's object list.
		/// </summary>
		public static GameObject FindGameObjectWithTag (string tag) {
			return Engine.m_objects.FindLast (go => go.tag == tag && go.activeInHierarchy);
		}

		// Calls the named method, public or not, on every script of the object; one with no parameter is called even when a value is sent.
		public void SendMessage (string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver) {
			if (!Receive (methodName, value) && options == SendMessageOptions.RequireReceiver) {
				Debug.LogError ("SendMessage " + methodName + " has no receiver!");
			}
		}

		public void BroadcastMessage (string methodName, object parameter = null, SendMessageOptions options = SendMessageOptions.RequireReceiver) {
			if (!Broadcast (methodName, parameter) && options == SendMessageOptions.RequireReceiver) {
				Debug.LogError ("BroadcastMessage " + methodName + " has no receiver!");
			}
		}

		bool Receive (string _method, object _value) {
			bool received = false;
			foreach (Component c in m_components.ToArray ()) {
				received |= c is MonoBehaviour && Engine.Call (c, _method, _value);
			}
			return received;
		}

		bool Broadcast (string _method, object _value) {
			if (!m_active) {
				return false;
			}
			bool received = Receive (_method, _value);
			foreach (Transform child in transform.m_children.ToArray ()) {
				received |= child.gameObject.Broadcast (_method, _value);
			}
			return received;
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }

		public T GetComponent<T> () { return gameObject.GetComponent<T> (); }

		public T GetComponentInParent<T> () {
			for (Transform t = transform; t != null; t = t.parent) {
				T found = t.GetComponent<T> ();
				if (found != null) {
					return found;
				}
			}
			return default (T);
		}

		public void BroadcastMessage (string methodName, object parameter = null, SendMessageOptions options = SendMessageOptions.RequireReceiver) {
			gameObject.BroadcastMessage (methodName, parameter, options);
		}

		// What the object shows on screen through this component, for the host's `show`; null for nothing.
		internal virtual string Shown () { return null; }
	}

	public class Behaviour : Component
	{
		public bool enabled { get; set; } = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool m_started;

		// A script shows its public fields of simple type.
		internal override string Shown () {
			var shown = new List<string> ();
			foreach (FieldInfo f in GetType ().GetFields (BindingFlags.Public | BindingFlags.Instance)) {
				if (f.FieldType.IsPrimitive || f.FieldType.IsEnum || f.FieldType == typeof (string)) {
					object value = f.GetValue (this);
					shown.Add (f.Name + "=" + (value is float v ? Engine.Number (v) : value));
				}
			}
			return shown.Count > 0 ? string.Join (" ", shown) : null;
		}
	}

	// A plain 2D hierarchy: local position, rotation about z and scale, composed through the parents.
	public class Transform : Component
	{
		internal Vector3 m_position;
		internal float m_angle;
		internal Vector3 m_scale = Vector3.one;
		internal Transform m_parent;
		internal List<Transform> m_children = new List<Transform> ();

		public Vector3 localPosition { get { return m_position; } set { m_position = value; } }
		public Vector3 localScale { get { return m_scale; } set { m_scale = value; } }

		internal Vector3 lossyScale {
			get {
				Vector3 s = m_parent == null ? Vector3.one : m_parent.lossyScale;
				return new Vector3 (s.x * m_scale.x, s.y * m_scale.y, s.z * m_scale.z);
			}
		}

		float Angle { get { return (m_parent == null ? 0 : m_parent.Angle) + m_angle; } }

		public Vector3 position {
			get { return m_parent == null ? m_position : m_parent.TransformPoint (m_position); }
			set { m_position = m_parent == null ? value : m_parent.InverseTransformPoint (value); }
		}

		public Quaternion rotation {
			get { return Quaternion.Euler (0, 0, Angle); }
			set { m_angle = value.m_angle - (m_parent == null ? 0 : m_parent.Angle); }
		}

		public Vector3 eulerAngles {
			get { return rotation.eulerAngles; }
			// Only the z angle is taken here; Unity keeps the x and y angles too.
			set { rotation = Quaternion.Euler (0, 0, value.z); }
		}

		public Vector3 right {
			get {
				double a = Angle / Mathf.Rad2Deg;
				return new Vector3 ((float)Math.Cos (a), (float)Math.Sin (a), 0);
			}
		}

		// Setting the parent keeps the world position and rotation.
		public Transform parent {
			get { return m_parent; }
			// Only the world position and angle are kept here. The local scale is left as it is,
			// so the world scale changes with the new parent's, whereas Unity keeps the world
			// scale too.
			set {
				Vector3 p = position;
				float a = Angle;
				if (m_parent != null) {
					m_parent.m_children.Remove (this);
				}
				m_parent = value;
				if (value != null) {
					value.m_children.Add (this);
				}
				position = p;
				rotation = Quaternion.Euler (0, 0, a);
			}
		}

		public Vector3 TransformPoint (Vector3 p) {
			double a = m_angle / Mathf.Rad2Deg;
			float c = (float)Math.Cos (a), s = (float)Math.Sin (a), x = p.x * m_scale.x, y = p.y * m_scale.y;
			// The z of the point is added without the object's z scale, which Unity applies.
			p = new Vector3 (m_position.x + c * x - s * y, m_position.y + s * x + c * y, m_position.z + p.z);
			return m_parent == null ? p : m_parent.TransformPoint (p);
		}

		public Vector3 InverseTransformPoint (Vector3 p) {
			if (m_parent != null) {
				p = m_parent.InverseTransformPoint (p);
			}
			double a = -m_angle / Mathf.Rad2Deg;
			float c = (float)Math.Cos (a), s = (float)Math.Sin (a), x = p.x - m_position.x, y = p.y - m_position.y;
			return new Vector3 ((c * x - s * y) / m_scale.x, (s * x + c * y) / m_scale.y, p.z - m_position.z);
		}

		// Its own scale when not 1 1, its own turn in degrees when turned.
		internal override string Shown () {
			float angle = Mathf.Repeat ((float)Math.Round (m_angle, 2), 360f);
			string scale = m_scale.x != 1f || m_scale.y != 1f ? "scale " + Engine.Number (m_scale.x) + " " + Engine.Number (m_scale.y) : null;
			string turn = angle != 0f ? "angle " + Engine.Number (angle) : null;
			return scale != null && turn != null ? scale + " " + turn : scale ?? turn;
		}
	}

	public class RectTransform : Transform
	{
	}
}
