// Stand-in for Unity's engine (UnityEngine), not Unity itself: the object model (Object,
// GameObject, Component, Behaviour, MonoBehaviour, Transform). Plain C#, see README.md.
// Left out of Transform: scale does not reach children, and rotations do not compose, so an
// object's eulerAngles and localEulerAngles are the same angles.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public sealed class RequireComponent : Attribute
	{
		public Type m_Type0;
		public RequireComponent(Type requiredComponent) { m_Type0 = requiredComponent; }
	}

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class SerializeField : Attribute { }

	public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

	public class Object
	{
		string _name = "";
		internal bool destroyed;

		public virtual string name { get { return _name; } set { _name = value; } }

		// A destroyed object equals null, as in Unity.
		public static bool operator ==(Object a, Object b)
		{
			bool aNull = (object)a == null || a.destroyed;
			bool bNull = (object)b == null || b.destroyed;
			if (aNull || bNull) return aNull && bNull;
			return ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public static implicit operator bool(Object o) { return o != null; }
		public override bool Equals(object o) { return o is Object other ? this == other : o == null && destroyed; }
		public override int GetHashCode() { return base.GetHashCode(); }
		public override string ToString() { return name; }

		public static Object Instantiate(Object original) { return Host.Instantiate(original, null, null); }
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) { return Host.Instantiate(original, position, rotation); }
		public static void Destroy(Object obj) { Host.Destroy(obj, 0f); }
		public static void Destroy(Object obj, float t) { Host.Destroy(obj, t); }
		public static Object[] FindObjectsOfType(Type type) { return Host.FindObjectsOfType(type); }
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool prefab;
		public bool activeSelf { get; internal set; } = true;
		/// <summary>
		/// Any string can be a tag here. Unity accepts only tags defined in the project and reports
		/// an error for others, both when setting a tag and in CompareTag.
		/// </summary>
		public string tag = "Untagged";
		public Transform transform { get; }
		public GameObject gameObject { get { return this; } }

		public GameObject() : this("New Game Object") { }
		public GameObject(string name)
		{
			this.name = name;
			transform = new Transform();
			Attach(transform);
			Host.Register(this);
		}

		// Active in the scene: itself and every parent active, and not part of a prefab.
		public bool activeInHierarchy
		{
			get { Transform p = transform.parent; return activeSelf && !destroyed && (p == null ? !prefab : p.gameObject.activeInHierarchy); }
		}

		internal void Attach(Component c) { c.gameObject = this; components.Add(c); }

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
		public Component AddComponent(Type type)
		{
			foreach (RequireComponent r in type.GetCustomAttributes(typeof(RequireComponent), true)) {
				if (GetComponent(r.m_Type0) == null) AddComponent(r.m_Type0);
			}
			Component c = (Component)Activator.CreateInstance(type, true);
			Host.Defaults(c);
			Attach(c);
			Host.Added(c);
			return c;
		}

		public T GetComponent<T>() where T : Component { return GetComponent(typeof(T)) as T; }
		public Component GetComponent(Type type)
		{
			foreach (Component c in components) {
				if (!c.destroyed && type.IsInstanceOfType(c)) return c;
			}
			return null;
		}
		public Component GetComponent(string type)
		{
			foreach (Component c in components) {
				if (!c.destroyed && c.GetType().Name == type) return c;
			}
			return null;
		}
		// Itself first, then its children depth first; only active objects are searched.
		public T GetComponentInChildren<T>() where T : Component
		{
			if (!activeSelf) return null;
			T found = GetComponent<T>();
			foreach (Transform child in transform.children) {
				if (found) break;
				found = child.gameObject.GetComponentInChildren<T>();
			}
			return found;
		}

		public void SetActiveRecursively(bool state)
		{
			activeSelf = state;
			foreach (Transform child in transform.children.ToArray()) child.gameObject.SetActiveRecursively(state);
			if (state) Host.AwakeTree(this);
		}

		public bool CompareTag(string tag) { return this.tag == tag; }
		public static GameObject Find(string name) { return Host.Find(name); }

		public void SendMessage(string methodName) { Host.Send(this, methodName, null, false); }
		public void SendMessage(string methodName, object value) { Host.Send(this, methodName, value, false); }
		/// <summary>
		/// The options are ignored, so RequireReceiver never reports a missing receiver as it does
		/// in Unity.
		/// </summary>
		public void SendMessage(string methodName, object value, SendMessageOptions options) { Host.Send(this, methodName, value, false); }
		public void BroadcastMessage(string methodName) { Host.Send(this, methodName, null, true); }
		public void BroadcastMessage(string methodName, object value) { Host.Send(this, methodName, value, true); }
		public void BroadcastMessage(string methodName, SendMessageOptions options) { Host.Send(this, methodName, null, true); }
		public void BroadcastMessage(string methodName, object value, SendMessageOptions options) { Host.Send(this, methodName, value, true); }

		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
		public Collider collider { get { return GetComponent<Collider>(); } }
		public Camera camera { get { return GetComponent<Camera>(); } }
		public Animation animation { get { return GetComponent<Animation>(); } }
		public GUIText guiText { get { return GetComponent<GUIText>(); } }
		public GUITexture guiTexture { get { return GetComponent<GUITexture>(); } }
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
		public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }

		public T GetComponent<T>() where T : Component { return gameObject.GetComponent<T>(); }
		public Component GetComponent(Type type) { return gameObject.GetComponent(type); }
		public Component GetComponent(string type) { return gameObject.GetComponent(type); }
		public T GetComponentInChildren<T>() where T : Component { return gameObject.GetComponentInChildren<T>(); }
		public void SendMessage(string methodName) { gameObject.SendMessage(methodName); }
		public void SendMessage(string methodName, object value) { gameObject.SendMessage(methodName, value); }
		public void BroadcastMessage(string methodName, SendMessageOptions options) { gameObject.BroadcastMessage(methodName, options); }

		public AudioSource audio { get { return gameObject.audio; } }
		public Renderer renderer { get { return gameObject.renderer; } }
		public Rigidbody rigidbody { get { return gameObject.rigidbody; } }
		public Collider collider { get { return gameObject.collider; } }
		public Camera camera { get { return gameObject.camera; } }
		public Animation animation { get { return gameObject.animation; } }
		public GUIText guiText { get { return gameObject.guiText; } }
		public GUITexture guiTexture { get { return gameObject.guiTexture; } }
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, started;

		public static void print(object message) { Debug.Log(message); }
		public void Invoke(string methodName, float time) { Host.Invoke(this, methodName, time); }
		public void CancelInvoke(string methodName) { Host.CancelInvoke(this, methodName); }
	}

	// A child's position is its local position turned by its parent's rotation, plus the parent's
	// position.
	public sealed class Transform : Component
	{
		internal Transform parentTransform;
		internal readonly List<Transform> children = new List<Transform>();
		Vector3 euler;
		public Vector3 localPosition;
		public Vector3 localScale = Vector3.one;

		public Vector3 position
		{
			get { return parent ? parent.position + parent.Turn(localPosition) : localPosition; }
			set { localPosition = parent ? parent.TurnBack(value - parent.position) : value; }
		}
		public Vector3 eulerAngles { get { return euler; } set { euler = new Vector3(Wrap(value.x), Wrap(value.y), Wrap(value.z)); } }
		public Vector3 localEulerAngles { get { return eulerAngles; } set { eulerAngles = value; } }
		public Quaternion rotation { get { return Quaternion.Euler(euler); } set { eulerAngles = value.eulerAngles; } }
		public int childCount { get { return children.Count; } }

		static float Wrap(float a) { a %= 360f; return a < 0 ? a + 360f : a; }

		// Turns v as Unity does for these euler angles: about z, then x, then y; TurnBack undoes it.
		Vector3 Turn(Vector3 v) { return AboutY(AboutX(AboutZ(v, euler.z), euler.x), euler.y); }
		Vector3 TurnBack(Vector3 v) { return AboutZ(AboutX(AboutY(v, -euler.y), -euler.x), -euler.z); }
		static Vector3 AboutX(Vector3 v, float a) { float c = Mathf.Cos(a * Mathf.Deg2Rad), s = Mathf.Sin(a * Mathf.Deg2Rad); return new Vector3(v.x, v.y * c - v.z * s, v.y * s + v.z * c); }
		static Vector3 AboutY(Vector3 v, float a) { float c = Mathf.Cos(a * Mathf.Deg2Rad), s = Mathf.Sin(a * Mathf.Deg2Rad); return new Vector3(v.x * c + v.z * s, v.y, v.z * c - v.x * s); }
		static Vector3 AboutZ(Vector3 v, float a) { float c = Mathf.Cos(a * Mathf.Deg2Rad), s = Mathf.Sin(a * Mathf.Deg2Rad); return new Vector3(v.x * c - v.y * s, v.x * s + v.y * c, v.z); }

		public Transform parent
		{
			get { return parentTransform; }
			set {
				Vector3 world = position;
				if (parentTransform) parentTransform.children.Remove(this);
				parentTransform = value;
				if (value) value.children.Add(this);
				position = world;
			}
		}

		/// <summary>
		/// Only direct children are searched, by exact name. Unity's Transform.Find also follows a
		/// path such as "Arm/Hand".
		/// </summary>
		public Transform Find(string name)
		{
			foreach (Transform child in children) {
				if (child.name == name) return child;
			}
			return null;
		}
		public Transform FindChild(string name) { return Find(name); }

		public void DetachChildren()
		{
			foreach (Transform child in children.ToArray()) child.parent = null;
		}

		public void LookAt(Transform target) { LookAt(target.position); }
		public void LookAt(Vector3 worldPosition)
		{
			Vector3 d = worldPosition - position;
			float flat = Mathf.Sqrt(d.x * d.x + d.z * d.z);
			eulerAngles = new Vector3(-Mathf.Atan2(d.y, flat) * Mathf.Rad2Deg, Mathf.Atan2(d.x, d.z) * Mathf.Rad2Deg, 0);
		}
	}
}
