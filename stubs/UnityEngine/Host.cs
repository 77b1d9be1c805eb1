// Stand-in for Unity's engine (UnityEngine), not Unity itself: the host's part and the player loop.
// Scenes are registered by name with code that builds them; a frame runs Start, Update, due
// Invokes, LateUpdate, one OnGUI pass, then destroys and a pending scene switch. See README.md.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Host
	{
		static readonly List<GameObject> objects = new List<GameObject>();
		static readonly List<KeyValuePair<string, Action>> scenes = new List<KeyValuePair<string, Action>>();
		static readonly List<KeyValuePair<Object, float>> destroys = new List<KeyValuePair<Object, float>>();
		static readonly List<Tuple<MonoBehaviour, string, float>> invokes = new List<Tuple<MonoBehaviour, string, float>>();
		static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
		static bool building;
		static int pendingScene = -1;
		static AsyncOperation pendingAsync;

		/// <summary>Exceptions thrown by the game's code in engine calls, logged and passed over as Unity does.</summary>
		public static readonly List<Exception> Errors = new List<Exception>();

		// ---- host side ----

		public static void Reset()
		{
			objects.Clear(); scenes.Clear(); destroys.Clear(); invokes.Clear(); Errors.Clear();
			pendingScene = -1; pendingAsync = null;
			Time.Reset(); Input.Reset(); GUI.color = Color.white;
			Application.loadedLevel = -1; Application.loadedLevelName = "";
		}

		public static void RegisterScene(string name, Action build) { scenes.Add(new KeyValuePair<string, Action>(name, build)); }

		public static void LoadScene(string name) { Switch(SceneIndex(name)); }

		/// <summary>Takes an object, and what is or will be below it, out of the scene.</summary>
		public static GameObject Prefab(GameObject go) { go.prefab = true; return go; }

		/// <summary>
		/// Unlike Unity, a frame calls no FixedUpdate and runs no physics step of its own.
		/// </summary>
		public static void Frame(float deltaTime = 0.02f)
		{
			Time.Advance(deltaTime);
			StartNew();
			Call("Update");
			foreach (var due in invokes.Where(i => i.Item3 <= Time.time).ToList()) {
				invokes.Remove(due);
				if (due.Item1) Call(due.Item1, due.Item2, null, false);
			}
			Call("LateUpdate");
			// Only one OnGUI pass is made: MouseDown on the frame the left button goes down,
			// Repaint otherwise. Unity calls OnGUI several times a frame, once for each layout,
			// input and repaint event.
			Event.current = new Event(Input.GetMouseButtonDown(0) ? EventType.MouseDown : EventType.Repaint, 0);
			Call("OnGUI");
			foreach (var due in destroys.Where(d => d.Value <= Time.time).ToList()) {
				destroys.Remove(due);
				DestroyNow(due.Key);
			}
			if (pendingAsync != null) {
				if (pendingAsync.progress >= 1f) {
					pendingScene = pendingAsync.scene;
					pendingAsync = null;
				} else {
					// Progress rises by a fixed 0.25 a frame, and the scene switches on the frame
					// after it reaches 1. In Unity, progress follows the real load.
					pendingAsync.progress = Mathf.Min(1f, pendingAsync.progress + 0.25f);
				}
			}
			if (pendingScene >= 0) {
				int next = pendingScene;
				pendingScene = -1;
				Switch(next);
			}
			Input.EndFrame();
		}

		public static void Frames(int count, float deltaTime = 0.02f)
		{
			for (int i = 0; i < count; i++) Frame(deltaTime);
		}

		// ---- engine side ----

		internal static int SceneIndex(string name)
		{
			int index = scenes.FindIndex(s => s.Key == name);
			if (index < 0) throw new ArgumentException("Scene '" + name + "' couldn't be loaded: it is not registered");
			return index;
		}

		internal static void RequestScene(int index)
		{
			if (index < 0 || index >= scenes.Count) throw new ArgumentException("Scene " + index + " is not registered");
			pendingScene = index;
		}

		internal static AsyncOperation RequestSceneAsync(int index)
		{
			if (index < 0 || index >= scenes.Count) throw new ArgumentException("Scene " + index + " is not registered");
			pendingAsync = new AsyncOperation { scene = index };
			return pendingAsync;
		}

		static void Switch(int index)
		{
			foreach (GameObject go in objects.Where(o => o.transform.parent == null).ToList()) DestroyNow(go);
			destroys.Clear(); invokes.Clear(); pendingAsync = null;
			Application.loadedLevel = index;
			Application.loadedLevelName = scenes[index].Key;
			building = true;
			try { scenes[index].Value(); } finally { building = false; }
			foreach (GameObject go in objects.ToList()) {
				if (go.transform.parent == null) AwakeTree(go);
			}
		}

		internal static void Register(GameObject go) { objects.Add(go); }

		static IEnumerable<MonoBehaviour> Live()
		{
			return objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<MonoBehaviour>()).Where(b => !b.destroyed).ToList();
		}

		internal static GameObject Find(string name)
		{
			// Only an exact name is matched. Unity's GameObject.Find also takes a path such as
			// "Parent/Child".
			return objects.FirstOrDefault(o => o.name == name && o.activeInHierarchy);
		}

		internal static Object[] FindObjectsOfType(Type type)
		{
			var found = objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components).Where(c => !c.destroyed && type.IsInstanceOfType(c)).ToList();
			Array result = Array.CreateInstance(type, found.Count);
			for (int i = 0; i < found.Count; i++) result.SetValue(found[i], i);
			return (Object[])result;
		}

		// Unity's serializer leaves no public array, string, List or GUIStyle field null.
		internal static void Defaults(Component c)
		{
			if (!(c is MonoBehaviour)) return;
			foreach (FieldInfo f in c.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public)) {
				if (f.GetValue(c) != null || f.IsInitOnly) continue;
				Type t = f.FieldType;
				if (t.IsArray) f.SetValue(c, Array.CreateInstance(t.GetElementType(), 0));
				else if (t == typeof(string)) f.SetValue(c, "");
				else if (t == typeof(GUIStyle) || (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))) f.SetValue(c, Activator.CreateInstance(t));
			}
		}

		internal static void Added(Component c)
		{
			MonoBehaviour b = c as MonoBehaviour;
			if (b != null && !building && c.gameObject.activeInHierarchy) Awake(b);
		}

		internal static void AwakeTree(GameObject go)
		{
			if (building || !go.activeInHierarchy) return;
			foreach (MonoBehaviour b in go.components.OfType<MonoBehaviour>().ToList()) Awake(b);
			foreach (Transform child in go.transform.children.ToList()) AwakeTree(child.gameObject);
		}

		/// <summary>
		/// Awake is the only activation message here. OnEnable, which Unity sends after Awake and
		/// on each enable, is never sent, and neither is OnDisable.
		/// </summary>
		static void Awake(MonoBehaviour b)
		{
			if (b.awoken || b.destroyed) return;
			b.awoken = true;
			Call(b, "Awake", null, false);
		}

		static void StartNew()
		{
			List<MonoBehaviour> fresh;
			while ((fresh = Live().Where(b => b.enabled && b.awoken && !b.started).ToList()).Count > 0) {
				foreach (MonoBehaviour b in fresh) {
					b.started = true;
					Call(b, "Start", null, false);
				}
			}
		}

		static void Call(string message)
		{
			foreach (MonoBehaviour b in Live()) {
				if (b.enabled && b.started && b.gameObject.activeInHierarchy) Call(b, message, null, false);
			}
		}

		internal static void Send(GameObject go, string message, object value, bool children)
		{
			if (!go.activeInHierarchy) return;
			foreach (MonoBehaviour b in go.components.OfType<MonoBehaviour>().ToList()) Call(b, message, value, true);
			if (children) {
				foreach (Transform child in go.transform.children.ToList()) Send(child.gameObject, message, value, true);
			}
		}

		internal static void Broadcast(string message)
		{
			foreach (MonoBehaviour b in Live()) Call(b, message, null, false);
		}

		static void Call(MonoBehaviour b, string message, object value, bool withValue)
		{
			if (b.destroyed) return;
			string key = b.GetType().FullName + "." + message;
			MethodInfo m;
			if (!methods.TryGetValue(key, out m)) {
				for (Type t = b.GetType(); m == null && t != typeof(MonoBehaviour); t = t.BaseType) {
					m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
						.Where(x => x.Name == message && x.GetParameters().Length <= 1)
						.OrderBy(x => x.GetParameters().Length == (withValue ? 1 : 0) ? 0 : 1).FirstOrDefault();
				}
				methods[key] = m;
			}
			// A message that no method handles is passed over silently, even for SendMessage.
			// Unity by default logs that such a message has no receiver.
			if (m == null) return;
			try {
				m.Invoke(b, m.GetParameters().Length == 0 ? null : new object[] { value });
			} catch (TargetInvocationException e) {
				Debug.LogException(e.InnerException);
			}
		}

		internal static void Invoke(MonoBehaviour b, string methodName, float time)
		{
			invokes.Add(Tuple.Create(b, methodName, Time.time + time));
		}

		internal static void CancelInvoke(MonoBehaviour b, string methodName)
		{
			invokes.RemoveAll(i => i.Item1 == b && i.Item2 == methodName);
		}

		internal static void Destroy(Object obj, float t)
		{
			if (obj) destroys.Add(new KeyValuePair<Object, float>(obj, Time.time + t));
		}

		static void DestroyNow(Object obj)
		{
			if (!obj) return;
			GameObject go = obj as GameObject;
			if (go == null) {
				Component c = (Component)obj;
				if (c is MonoBehaviour && ((MonoBehaviour)c).awoken) Call((MonoBehaviour)c, "OnDestroy", null, false);
				c.destroyed = true;
				c.gameObject.components.Remove(c);
				return;
			}
			foreach (Transform child in go.transform.children.ToList()) DestroyNow(child.gameObject);
			foreach (MonoBehaviour b in go.components.OfType<MonoBehaviour>().ToList()) {
				if (b.awoken) Call(b, "OnDestroy", null, false);
			}
			foreach (Component c in go.components) c.destroyed = true;
			if (go.transform.parentTransform) go.transform.parentTransform.children.Remove(go.transform);
			go.destroyed = true;
			objects.Remove(go);
		}

		// Clones the object with its children and components; references to objects inside the
		// cloned hierarchy point at the clones.
		internal static Object Instantiate(Object original, Vector3? position, Quaternion? rotation)
		{
			GameObject source = original as GameObject ?? ((Component)original).gameObject;
			var map = new Dictionary<Object, Object>();
			GameObject clone = CloneTree(source, null, map);
			clone.name = source.name + "(Clone)";
			clone.transform.localPosition = position ?? source.transform.position;
			if (rotation.HasValue) clone.transform.rotation = rotation.Value;
			foreach (var pair in map.ToList()) {
				if (pair.Key is Component && !(pair.Key is Transform)) CopyFields((Component)pair.Key, (Component)pair.Value, map);
			}
			AwakeTree(clone);
			return map[original];
		}

		static GameObject CloneTree(GameObject source, Transform parent, Dictionary<Object, Object> map)
		{
			GameObject clone = new GameObject(source.name);
			clone.tag = source.tag;
			clone.activeSelf = source.activeSelf;
			map[source] = clone;
			map[source.transform] = clone.transform;
			clone.transform.localPosition = source.transform.localPosition;
			clone.transform.eulerAngles = source.transform.eulerAngles;
			clone.transform.localScale = source.transform.localScale;
			if (parent) {
				clone.transform.parentTransform = parent;
				parent.children.Add(clone.transform);
			}
			foreach (Component c in source.components) {
				if (c is Transform || c.destroyed) continue;
				Component copy = (Component)Activator.CreateInstance(c.GetType(), true);
				clone.Attach(copy);
				map[c] = copy;
			}
			foreach (Transform child in source.transform.children.ToList()) CloneTree(child.gameObject, clone.transform, map);
			return clone;
		}

		// Behaviours copy their public and [SerializeField] fields, as Unity's serializer does;
		// the engine's own parts copy all their state.
		static void CopyFields(Component source, Component copy, Dictionary<Object, Object> map)
		{
			bool script = source is MonoBehaviour;
			if (source is Behaviour) ((Behaviour)copy).enabled = ((Behaviour)source).enabled;
			for (Type t = source.GetType(); t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType) {
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
					if (f.IsInitOnly || f.IsNotSerialized || (script && !f.IsPublic && !f.IsDefined(typeof(SerializeField)))) continue;
					f.SetValue(copy, Remap(f.GetValue(source), map));
				}
			}
		}

		static object Remap(object value, Dictionary<Object, Object> map)
		{
			Object o = value as Object;
			if ((object)o != null) return map.TryGetValue(o, out Object mapped) ? mapped : o;
			Array array = value as Array;
			if (array != null) {
				Array copy = Array.CreateInstance(array.GetType().GetElementType(), array.Length);
				for (int i = 0; i < array.Length; i++) copy.SetValue(Remap(array.GetValue(i), map), i);
				return copy;
			}
			if (value is IList && value.GetType().IsGenericType) {
				IList list = (IList)Activator.CreateInstance(value.GetType());
				foreach (object item in (IList)value) list.Add(Remap(item, map));
				return list;
			}
			return value;
		}
	}
}
