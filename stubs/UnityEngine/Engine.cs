// Stand-in for the Unity engine (UnityEngine): the loaded scene, the frame loop and the scripts' messages.
// The host program (the Player) builds each scene through BuildScene and runs the frames; nothing is rendered.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		// Set by the host: builds the named scene (objects, components, inspector fields, prefabs).
		public static Action<string> BuildScene;
		// Exceptions the scripts threw (Unity logs them and goes on with the next script).
		public static readonly List<Exception> errors = new List<Exception>();
		public static readonly HashSet<string> tags = new HashSet<string> { "Untagged", "Respawn", "Finish", "EditorOnly", "MainCamera", "Player", "GameController" };
		internal static readonly Dictionary<string, int> layers = new Dictionary<string, int> { { "Default", 0 }, { "TransparentFX", 1 }, { "Ignore Raycast", 2 }, { "Water", 4 } };
		internal static readonly Dictionary<string, Object> prefabs = new Dictionary<string, Object>();
		internal static readonly List<GameObject> objects = new List<GameObject>();
		private static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
		private static readonly List<Coroutine> coroutines = new List<Coroutine>();
		private static readonly List<Invocation> invocations = new List<Invocation>();
		private static readonly List<KeyValuePair<Object, float>> toDestroy = new List<KeyValuePair<Object, float>>();
		private static readonly Dictionary<Type, Dictionary<string, MethodInfo>> messages = new Dictionary<Type, Dictionary<string, MethodInfo>>();
		private static List<MonoBehaviour> pendingAwake;
		private static string pendingLevel;
		private static bool pendingAdditive;
		private static bool makingPrefab;
		public static float frameStep = 0.02f;
		public static bool quitRequested;
		public static bool editor;
		// Unity's Script Execution Order (a project setting): scripts given a lower number run before the others each frame.
		public static readonly Dictionary<Type, int> executionOrder = new Dictionary<Type, int>();

		private class Invocation
		{
			public MonoBehaviour owner;
			public string method;
			public float time;
			public float repeat;
		}

		// Clears everything: a new run of the game.
		public static void Reset()
		{
			objects.Clear(); behaviours.Clear(); coroutines.Clear(); invocations.Clear(); toDestroy.Clear();
			prefabs.Clear(); errors.Clear();
			pendingLevel = null; quitRequested = false; pendingAwake = null; editor = false;
			Time.Reset(); Input.Reset(); GUI.Reset(); Screen.Reset();
			Application.loadedLevelName_ = "";
			QualitySettings.currentLevel = QualityLevel.Good;
		}

		public static void DeclareTags(params string[] names) { foreach (string n in names) tags.Add(n); }

		public static void DeclareLayers(params string[] names)
		{
			foreach (string n in names)
			{
				if (layers.ContainsKey(n)) continue;
				int i = 8;
				while (layers.ContainsValue(i)) i++;
				layers[n] = i;
			}
		}

		// Objects made inside this call are prefabs: kept out of the scene, found by Resources.Load(path).
		public static GameObject Prefab(string path, Func<GameObject> make)
		{
			bool before = makingPrefab;
			makingPrefab = true;
			GameObject go;
			try { go = make(); }
			finally { makingPrefab = before; }
			prefabs[path] = go;
			return go;
		}

		// Loads a scene now, as the first scene of the player or the scene opened in the editor.
		public static void LoadScene(string name, bool additive = false)
		{
			if (!additive)
			{
				foreach (GameObject go in objects.ToArray())
					if (go.inScene && !go.keepOnLoad && go.transform.parent == null) DestroyNow(go);
				Application.loadedLevelName_ = name;
			}
			pendingAwake = new List<MonoBehaviour>();
			try
			{
				if (BuildScene == null) throw new UnityException("no host builds scenes");
				BuildScene(name);
			}
			catch (Exception e)
			{
				Log(e);
			}
			List<MonoBehaviour> toWake = pendingAwake;
			pendingAwake = null;
			foreach (MonoBehaviour b in toWake) WakeIfActive(b);
		}

		internal static void RequestLoad(string name, bool additive)
		{
			pendingLevel = name;
			pendingAdditive = additive;
		}

		internal static void Register(GameObject go)
		{
			go.inScene = !makingPrefab;
			objects.Add(go);
		}

		internal static void KeepOnLoad(Object target)
		{
			GameObject go = target as GameObject ?? (target is Component ? ((Component)target).gameObject : null);
			if (go != null) go.transform.root.gameObject.keepOnLoad = true;
		}

		internal static void ComponentAdded(Component c)
		{
			if (pendingAwake != null) FillSerializedFields(c);
			MonoBehaviour b = c as MonoBehaviour;
			if (b == null) return;
			behaviours.Add(b);
			if (pendingAwake != null) pendingAwake.Add(b);
			else WakeIfActive(b);
		}

		private static void WakeIfActive(MonoBehaviour b)
		{
			if (b.destroyed || !b.gameObject.inScene || !b.gameObject.activeInHierarchy || b.awoken) return;
			b.awoken = true;
			Call(b, "Awake");
			if (b.enabled && !b.destroyed) Call(b, "OnEnable");
		}

		// Unity fills a scene component's serialized fields: strings empty, arrays and styles made, missing art as blank placeholders.
		private static void FillSerializedFields(Component c)
		{
			if (!(c is MonoBehaviour)) return;
			for (Type t = c.GetType(); t != typeof(MonoBehaviour); t = t.BaseType)
			{
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (!(f.IsPublic || f.IsDefined(typeof(SerializeField), false)) || f.IsInitOnly || f.GetValue(c) != null) continue;
					Type ft = f.FieldType;
					object value = null;
					if (ft == typeof(string)) value = "";
					else if (ft.IsArray) value = Array.CreateInstance(ft.GetElementType(), 0);
					else if (ft == typeof(Texture) || ft == typeof(Texture2D)) value = new Texture2D(256, 256) { name = f.Name };
					else if (ft == typeof(Material)) value = new Material((Shader)null) { name = f.Name };
					else if (ft == typeof(Font)) value = new Font(f.Name);
					else if (ft == typeof(GUISkin)) value = new GUISkin { name = f.Name };
					else if (ft == typeof(AudioClip)) value = new AudioClip { name = f.Name };
					else if (!typeof(Object).IsAssignableFrom(ft) && ft.IsClass && !typeof(Delegate).IsAssignableFrom(ft) && ft.GetConstructor(Type.EmptyTypes) != null
						&& ((ft.IsSerializable && ft.Assembly == c.GetType().Assembly) || ft.Namespace == "UnityEngine"
						|| (ft.IsGenericType && ft.GetGenericTypeDefinition() == typeof(List<>)))) value = Activator.CreateInstance(ft);
					if (value != null) f.SetValue(c, value);
				}
			}
		}

		internal static void EnabledChanged(Behaviour b)
		{
			MonoBehaviour m = b as MonoBehaviour;
			if (m == null || !m.awoken || !m.gameObject.activeInHierarchy) return;
			Call(m, b.enabled ? "OnEnable" : "OnDisable");
		}

		internal static void ActiveChanged(GameObject go, bool before)
		{
			bool now = go.activeInHierarchy;
			if (before == now) return;
			List<MonoBehaviour> subtree = new List<MonoBehaviour>();
			foreach (MonoBehaviour b in go.GetComponentsInChildren<MonoBehaviour>(true))
				if (b.gameObject.activeInHierarchy == now) subtree.Add(b);
			foreach (MonoBehaviour b in subtree)
			{
				if (now)
				{
					if (!b.awoken) { if (pendingAwake == null) WakeIfActive(b); }
					else if (b.enabled) Call(b, "OnEnable");
				}
				else
				{
					StopCoroutines(b, null);
					if (b.awoken && b.enabled) Call(b, "OnDisable");
				}
			}
		}

		// One frame: Start, Update, invokes, coroutines, LateUpdate, OnGUI, then destruction and level loading.
		public static void Frame()
		{
			// Unity's player loop also steps physics and calls FixedUpdate, but this frame does
			// neither.
			Time.Advance(frameStep);
			foreach (MonoBehaviour b in Running()) if (!b.started && Runs(b)) { b.started = true; StartBehaviour(b); }
			foreach (MonoBehaviour b in Running()) if (b.started && Runs(b)) Call(b, "Update");
			RunInvocations();
			RunCoroutines();
			foreach (MonoBehaviour b in Running()) if (b.started && Runs(b)) Call(b, "LateUpdate");
			if (GUI.HasEvent())
			{
				OnGUI(GUI.Layout);
				GUI.EndLayout();
				OnGUI(GUI.Event);
			}
			OnGUI(GUI.Repaint);
			foreach (Object t in FindObjects(typeof(GUIText), false)) GUI.AddGUIText((GUIText)t);
			GUI.EndFrame();
			EndOfFrame();
		}

		private static void OnGUI(int pass)
		{
			GUI.BeginPass(pass);
			foreach (MonoBehaviour b in Running())
			{
				if (!b.started || !Runs(b)) continue;
				GUI.BeginBehaviour(b);
				Call(b, "OnGUI");
			}
		}

		private static void StartBehaviour(MonoBehaviour b)
		{
			MethodInfo m = Message(b.GetType(), "Start");
			if (m == null) return;
			try
			{
				object r = m.Invoke(b, null);
				if (r is IEnumerator) StartCoroutine(b, (IEnumerator)r, "Start");
			}
			catch (TargetInvocationException e) { Log(e.InnerException); }
		}

		// Still running when its turn comes: an earlier script of the frame may have turned it off.
		private static bool Runs(MonoBehaviour b) { return !b.destroyed && b.enabled && b.gameObject.activeInHierarchy; }

		private static List<MonoBehaviour> Running()
		{
			List<MonoBehaviour> running = behaviours.FindAll(b => !b.destroyed && b.enabled && b.gameObject.inScene && b.gameObject.activeInHierarchy);
			if (executionOrder.Count > 0) running = running.OrderBy(b => { int o; return executionOrder.TryGetValue(b.GetType(), out o) ? o : 0; }).ToList();
			return running;
		}

		private static void EndOfFrame()
		{
			foreach (KeyValuePair<Object, float> d in toDestroy.ToArray())
			{
				if (d.Value > Time.time) continue;
				toDestroy.Remove(d);
				DestroyNow(d.Key);
			}
			behaviours.RemoveAll(b => b.destroyed);
			objects.RemoveAll(g => g.destroyed);
			if (pendingLevel != null)
			{
				string level = pendingLevel;
				pendingLevel = null;
				LoadScene(level, pendingAdditive);
			}
		}

		internal static void Call(MonoBehaviour b, string name)
		{
			MethodInfo m = Message(b.GetType(), name);
			if (m == null) return;
			try { m.Invoke(b, null); }
			catch (TargetInvocationException e) { Log(e.InnerException); }
		}

		internal static void CallMessage(MonoBehaviour b, string name, object value)
		{
			MethodInfo m = FindMethod(b.GetType(), name);
			if (m == null) return;
			try { m.Invoke(b, m.GetParameters().Length == 0 ? null : new object[] { value }); }
			catch (TargetInvocationException e) { Log(e.InnerException); }
		}

		private static MethodInfo Message(Type type, string name)
		{
			Dictionary<string, MethodInfo> found;
			if (!messages.TryGetValue(type, out found)) messages[type] = found = new Dictionary<string, MethodInfo>();
			MethodInfo m;
			if (!found.TryGetValue(name, out m))
			{
				m = FindMethod(type, name);
				if (m != null && m.GetParameters().Length != 0) m = null;
				found[name] = m;
			}
			return m;
		}

		internal static MethodInfo FindMethod(Type type, string name)
		{
			for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
			{
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (m.Name == name) return m;
			}
			return null;
		}

		internal static Type FindType(string name)
		{
			foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies())
			{
				Type t = a.GetType(name) ?? a.GetType("UnityEngine." + name);
				if (t != null && typeof(Component).IsAssignableFrom(t)) return t;
			}
			return null;
		}

		public static void Log(Exception e)
		{
			errors.Add(e);
			Console.Error.WriteLine(e.GetType().Name + ": " + e.Message);
			Console.Error.WriteLine(string.Join("\n", (e.StackTrace ?? "").Split('\n').Take(4)));
		}

		// Coroutines
		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string name)
		{
			Coroutine c = new Coroutine { owner = owner, methodName = name };
			if (routine == null) { c.finished = true; return c; }
			c.stack.Push(routine);
			Advance(c);
			if (!c.finished) coroutines.Add(c);
			return c;
		}

		private static void Advance(Coroutine c)
		{
			c.waitUntil = -1f;
			c.waitFor = null;
			c.startedFrame = Time.frameCount;
			while (c.stack.Count > 0 && !c.finished)
			{
				IEnumerator top = c.stack.Peek();
				bool more;
				try { more = top.MoveNext(); }
				catch (Exception e) { Log(e); c.finished = true; return; }
				if (!more) { c.stack.Pop(); continue; }
				object current = top.Current;
				if (current is IEnumerator) { c.stack.Push((IEnumerator)current); continue; }
				if (current is WaitForSeconds) c.waitUntil = Time.time + ((WaitForSeconds)current).seconds;
				else if (current is Coroutine) c.waitFor = (Coroutine)current;
				// A yielded value of any other type, null included, resumes the routine on a later
				// frame, while Unity resumes WaitForEndOfFrame in the same frame, after rendering.
				return;
			}
			c.finished = true;
		}

		private static void RunCoroutines()
		{
			foreach (Coroutine c in coroutines.ToArray())
			{
				if (c.finished) continue;
				if (c.owner.destroyed || !c.owner.gameObject.activeInHierarchy) { c.finished = true; continue; }
				if (c.startedFrame == Time.frameCount) continue;
				if (c.waitFor != null && !c.waitFor.finished) continue;
				if (c.waitUntil >= 0f && Time.time < c.waitUntil) continue;
				Advance(c);
			}
			coroutines.RemoveAll(c => c.finished);
		}

		internal static void StopCoroutines(MonoBehaviour owner, string name)
		{
			foreach (Coroutine c in coroutines)
				if (c.owner == owner && (name == null || c.methodName == name)) c.finished = true;
		}

		internal static void StopCoroutine(MonoBehaviour owner, IEnumerator routine)
		{
			foreach (Coroutine c in coroutines)
				if (c.owner == owner && c.stack.Contains(routine)) c.finished = true;
		}

		internal static void Invoke(MonoBehaviour owner, string method, float time, float repeat)
		{
			invocations.Add(new Invocation { owner = owner, method = method, time = Time.time + time, repeat = repeat });
		}

		internal static void CancelInvoke(MonoBehaviour owner, string method)
		{
			invocations.RemoveAll(i => i.owner == owner && (method == null || i.method == method));
		}

		internal static bool IsInvoking(MonoBehaviour owner, string method)
		{
			return invocations.Exists(i => i.owner == owner && i.method == method);
		}

		private static void RunInvocations()
		{
			foreach (Invocation i in invocations.ToArray())
			{
				if (i.owner.destroyed) { invocations.Remove(i); continue; }
				if (i.time > Time.time) continue;
				if (i.repeat > 0f) i.time += i.repeat;
				else invocations.Remove(i);
				if (i.owner.isActiveAndEnabled) CallMessage(i.owner, i.method, null);
			}
		}

		// Finding, cloning and destroying objects
		internal static GameObject Find(string name)
		{
			if (name.Contains("/"))
			{
				bool fromRoot = name.StartsWith("/");
				string[] parts = name.TrimStart('/').Split(new[] { '/' }, 2);
				foreach (GameObject go in objects)
				{
					if (!go.inScene || go.destroyed || go.name != parts[0] || (fromRoot && go.transform.parent != null)) continue;
					Transform t = parts.Length > 1 ? go.transform.Find(parts[1]) : go.transform;
					if (t != null && t.gameObject.activeInHierarchy) return t.gameObject;
				}
				return null;
			}
			return objects.Find(g => g.inScene && g.name == name && g.activeInHierarchy);
		}

		internal static List<Object> FindObjects(Type type, bool includeAssets)
		{
			List<Object> found = new List<Object>();
			foreach (GameObject go in objects)
			{
				if (go.destroyed || (!includeAssets && (!go.inScene || !go.activeInHierarchy))) continue;
				if (type.IsInstanceOfType(go)) found.Add(go);
				foreach (Component c in go.components)
					if (type.IsInstanceOfType(c) && !c.destroyed && (includeAssets || !(c is Behaviour) || ((Behaviour)c).enabled)) found.Add(c);
			}
			return found;
		}

		internal static void Destroy(Object obj, float delay)
		{
			if (obj == null) return;
			toDestroy.Add(new KeyValuePair<Object, float>(obj, Time.time + delay));
		}

		public static void DestroyNow(Object obj)
		{
			if (ReferenceEquals(obj, null) || obj.destroyed) return;
			GameObject go = obj as GameObject;
			if (go != null)
			{
				foreach (Transform child in go.transform.Children()) DestroyNow(child.gameObject);
				bool wasActive = go.activeInHierarchy;
				foreach (Component c in go.components.ToArray()) DestroyComponent(c, wasActive);
				go.destroyed = true;
				if (go.transform.parent != null) go.transform.parent.children.Remove(go.transform);
				return;
			}
			Component comp = obj as Component;
			// Unity logs an error when asked to destroy a Transform, while here the call just
			// returns.
			if (comp is Transform) return;
			if (comp != null) { DestroyComponent(comp, comp.gameObject.activeInHierarchy); comp.gameObject.components.Remove(comp); return; }
			obj.destroyed = true;
		}

		private static void DestroyComponent(Component c, bool wasActive)
		{
			MonoBehaviour b = c as MonoBehaviour;
			if (b != null && b.awoken)
			{
				StopCoroutines(b, null);
				if (wasActive && b.enabled) Call(b, "OnDisable");
				Call(b, "OnDestroy");
			}
			c.destroyed = true;
		}

		internal static Object Clone(Object original, Vector3? position, Quaternion? rotation)
		{
			if (original == null) throw new ArgumentException("The Object you want to instantiate is null.");
			GameObject source = original as GameObject ?? (original is Component ? ((Component)original).gameObject : null);
			if (source == null)
			{
				Object copy = (Object)typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(original, null);
				copy.name = original.name + "(Clone)";
				return copy;
			}
			Dictionary<Object, Object> map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
			List<MonoBehaviour> made = new List<MonoBehaviour>();
			GameObject clone = CloneTree(source, null, map, made);
			clone.name = source.name + "(Clone)";
			if (position.HasValue) clone.transform.position = position.Value;
			if (rotation.HasValue) clone.transform.rotation = rotation.Value;
			foreach (KeyValuePair<Object, Object> pair in map) if (pair.Value is Component) Remap((Component)pair.Key, (Component)pair.Value, map);
			foreach (MonoBehaviour b in made)
			{
				behaviours.Add(b);
				if (pendingAwake != null) pendingAwake.Add(b); else WakeIfActive(b);
			}
			if (original is Component) return map[original];
			return clone;
		}

		private static GameObject CloneTree(GameObject source, Transform parent, Dictionary<Object, Object> map, List<MonoBehaviour> made)
		{
			GameObject go = new GameObject(source.name);
			go.activeSelf_ = source.activeSelf_;
			go.layer = source.layer;
			go.tag = source.tag;
			map[source] = go;
			Transform t = go.transform;
			if (parent != null) t.SetParent(parent, false);
			t.localPosition = source.transform.localPosition;
			t.localRotation = source.transform.localRotation;
			t.localScale = source.transform.localScale;
			map[source.transform] = t;
			foreach (Component c in source.components)
			{
				if (c is Transform || c.destroyed) continue;
				Component copy = (Component)Activator.CreateInstance(c.GetType(), true);
				copy.gameObjectRef = go;
				go.components.Add(copy);
				map[c] = copy;
				if (copy is MonoBehaviour) made.Add((MonoBehaviour)copy);
			}
			foreach (Transform child in source.transform.Children()) CloneTree(child.gameObject, t, map, made);
			return go;
		}

		// Copies the fields Unity serializes (all fields of engine components), pointing references inside the copied tree at the copies.
		private static void Remap(Component from, Component to, Dictionary<Object, Object> map)
		{
			if (from is Transform) return;
			bool engine = !(from is MonoBehaviour);
			for (Type t = from.GetType(); t != null && t != typeof(Component); t = t.BaseType)
			{
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (f.Name == "gameObjectRef" || f.IsInitOnly) continue;
					if (!engine && !(f.IsPublic || f.IsDefined(typeof(SerializeField), false)) && t != typeof(Behaviour)) continue;
					if (f.IsNotSerialized && !engine) continue;
					f.SetValue(to, RemapValue(f.GetValue(from), map));
				}
			}
		}

		private static object RemapValue(object value, Dictionary<Object, Object> map)
		{
			Object o = value as Object;
			if (!ReferenceEquals(o, null)) { Object mapped; return map.TryGetValue(o, out mapped) ? mapped : o; }
			Array a = value as Array;
			if (a != null && !a.GetType().GetElementType().IsValueType)
			{
				Array copy = (Array)a.Clone();
				for (int i = 0; i < copy.Length; i++) copy.SetValue(RemapValue(copy.GetValue(i), map), i);
				return copy;
			}
			return value;
		}

		// What the host shows as the scene: the loaded scene's name and its active objects with their components.
		public static string Describe()
		{
			System.Text.StringBuilder sb = new System.Text.StringBuilder();
			sb.AppendLine("scene " + Application.loadedLevelName);
			foreach (GameObject go in objects)
				if (go.inScene && go.transform.parent == null && go.activeInHierarchy) DescribeTree(go, 0, sb);
			return sb.ToString();
		}

		private static void DescribeTree(GameObject go, int depth, System.Text.StringBuilder sb)
		{
			IEnumerable<string> comps = go.components.Where(c => !(c is Transform) && !c.destroyed)
				.Select(c => c.GetType().Name + (c is Behaviour && !((Behaviour)c).enabled ? "(off)" : ""));
			Vector3 p = go.transform.position;
			sb.AppendLine(new string(' ', depth * 2) + go.name + (go.tag != "Untagged" ? " #" + go.tag : "")
				+ string.Format(" ({0:0.##}, {1:0.##}, {2:0.##})", p.x, p.y, p.z) + " [" + string.Join(", ", comps) + "]");
			foreach (Transform child in go.transform.children)
				if (child.gameObject.activeSelf && !child.destroyed) DescribeTree(child.gameObject, depth + 1, sb);
		}
	}
}
