// Stand-in for the part of the Unity engine that drives the scripts: the frame loop, messages called
// by name, coroutines, Instantiate and Destroy, and scene loading through builders the host
// registers. Not part of Unity's API: the host program and the tests drive the game through it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class GuiRecord
	{
		public string kind, name;
		public Vector2 point; // screen point of the centre, y up as Input
		public override string ToString() { return kind + " " + name + " at " + (int)point.x + " " + (int)point.y; }
	}

	public static class Engine
	{
		/// <summary>
		/// Every frame advances time by exactly this step, where Unity measures the real time that
		/// passed, so a run repeats exactly the same way.
		/// </summary>
		public const float frameTime = 0.02f;
		internal static List<GameObject> objects = new List<GameObject>();
		internal static List<Object> pendingDestroy = new List<Object>();
		internal static List<Coroutine> coroutines = new List<Coroutine>();
		static List<KeyValuePair<string, Action>> scenes = new List<KeyValuePair<string, Action>>();
		static string pendingLevel;
		static int deferAwake;
		internal static double time, unscaledTime, fixedTime;
		internal static float deltaTime, timeScale = 1;
		internal static int frameCount;

		public static string loadedLevelName;
		public static Dictionary<string, Object> resources = new Dictionary<string, Object>();
		/// <summary>Where the lines the game produces as they happen go: scene, sound, url, print, error.</summary>
		public static Action<string> output;
		public static List<string> errors = new List<string>();
		/// <summary>What the last frame's OnGUI calls drew.</summary>
		public static List<GuiRecord> gui = new List<GuiRecord>();

		public static IEnumerable<GameObject> liveObjects { get { return objects.Where(o => !o.destroyed); } }

		public static void Reset()
		{
			objects.Clear(); pendingDestroy.Clear(); coroutines.Clear(); scenes.Clear(); resources.Clear();
			errors.Clear(); gui.Clear();
			pendingLevel = null; loadedLevelName = null; deferAwake = 0;
			time = unscaledTime = fixedTime = 0; deltaTime = 0; timeScale = 1; frameCount = 0;
			Input.Reset();
			Screen.width = 1024; Screen.height = 768;
			PlayerPrefs.Load();
			Random.seed = 0;
		}

		public static void Emit(string line)
		{
			if (output != null) output(line);
		}

		public static void Register(string sceneName, Action builder) { scenes.Add(new KeyValuePair<string, Action>(sceneName, builder)); }
		public static bool HasScene(string sceneName) { return scenes.Any(s => s.Key == sceneName); }

		/// <summary>Builds a scene's objects, then wakes them all: Awake runs once the whole scene exists.</summary>
		public static void Build(Action builder)
		{
			int first = objects.Count;
			deferAwake++;
			try { builder(); } finally { deferAwake--; }
			foreach (GameObject go in objects.Skip(first).ToList()) AwakeObject(go);
		}

		/// <summary>Takes an object and its children out of the scene, to serve as a prefab.</summary>
		public static GameObject Prefab(GameObject go)
		{
			go.live = false;
			objects.Remove(go);
			foreach (Transform child in go.transform.children) Prefab(child.gameObject);
			return go;
		}

		internal static void RequestLevel(string sceneName)
		{
			if (!HasScene(sceneName)) throw new ArgumentException("Level '" + sceneName + "' couldn't be loaded: no such scene");
			pendingLevel = sceneName;
		}

		public static Type FindType(string name)
		{
			foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies())
			{
				Type t = a.GetType(name) ?? a.GetType("UnityEngine." + name);
				if (t != null) return t;
			}
			return null;
		}

		static Dictionary<string, MethodInfo> methodCache = new Dictionary<string, MethodInfo>();

		static MethodInfo FindMethod(Type type, string name, int args)
		{
			string key = type.FullName + "." + name + "/" + args;
			MethodInfo m;
			if (methodCache.TryGetValue(key, out m)) return m;
			for (Type t = type; m == null && t != null && t != typeof(Component); t = t.BaseType)
				m = t.GetMethods(BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
					.FirstOrDefault(mi => mi.Name == name && mi.GetParameters().Length == args);
			methodCache[key] = m;
			return m;
		}

		internal static bool HasMethod(Component c, string name) { return FindMethod(c.GetType(), name, 0) != null || FindMethod(c.GetType(), name, 1) != null; }

		/// <summary>Calls a message by name, as Unity does; an exception is logged and the frame goes on.</summary>
		public static object Send(Component c, string name, params object[] args)
		{
			if (c == null || c.destroyed) return null;
			MethodInfo m = FindMethod(c.GetType(), name, args.Length);
			if (m == null && args.Length == 1) { m = FindMethod(c.GetType(), name, 0); args = new object[0]; }
			if (m == null) return null;
			try { return m.Invoke(m.IsStatic ? null : c, args); }
			catch (TargetInvocationException e)
			{
				Exception inner = e.InnerException ?? e;
				string line = "error " + inner.GetType().Name + ": " + inner.Message + " in " + c.GetType().Name + "." + name + " " + FirstFrame(inner);
				errors.Add(line);
				Emit(line);
				return null;
			}
		}

		static string FirstFrame(Exception e)
		{
			string trace = e.StackTrace ?? "";
			return trace.Split('\n').FirstOrDefault()?.Trim();
		}

		internal static void AwakeObject(GameObject go)
		{
			if (deferAwake > 0 || !go.live || !go.activeSelf || go.destroyed) return;
			foreach (Component c in go.components.ToArray())
			{
				if (c.awoken) continue;
				c.awoken = true;
				Send(c, "Awake");
			}
		}

		static IEnumerable<Component> Running()
		{
			foreach (GameObject go in objects.ToArray())
				if (go.activeSelf && !go.destroyed)
					foreach (Component c in go.components.ToArray())
						if (c.awoken && !c.destroyed && go.activeSelf && !go.destroyed)
							yield return c;
		}

		/// <summary>One frame: Start, FixedUpdate per 0.02 s of scaled time, Update, coroutines, OnGUI, then destroys and a scene switch.</summary>
		public static void Frame()
		{
			frameCount++;
			unscaledTime += frameTime;
			deltaTime = frameTime * timeScale;
			time += deltaTime;

			foreach (GameObject go in objects.ToArray()) AwakeObject(go);
			foreach (Component c in Running())
				if (!c.started) { c.started = true; Send(c, "Start"); }

			float frameDelta = deltaTime;
			deltaTime = Time.fixedDeltaTime;
			while (fixedTime + Time.fixedDeltaTime <= time + 1e-6)
			{
				fixedTime += Time.fixedDeltaTime;
				foreach (Component c in Running()) if (c.started) Send(c, "FixedUpdate");
			}
			deltaTime = frameDelta;

			foreach (Component c in Running()) if (c.started) Send(c, "Update");
			StepCoroutines();

			gui.Clear();
			// OnGUI runs once per frame here, and Event.current stays as it is. Unity calls OnGUI
			// several times per frame, once for each layout, repaint and input event.
			foreach (Component c in Running())
				if (c.started && HasMethod(c, "OnGUI"))
				{
					GUI.matrix = Matrix4x4.identity;
					GUI.color = Color.white;
					Send(c, "OnGUI");
				}

			Input.EndFrame();
			DestroyPending();
			if (pendingLevel != null) SwitchLevel();
		}

		static void DestroyPending()
		{
			while (pendingDestroy.Count > 0)
			{
				Object[] list = pendingDestroy.ToArray();
				pendingDestroy.Clear();
				foreach (Object o in list)
				{
					if (o is GameObject) DestroyNow((GameObject)o);
					else if (o is Component && !o.destroyed) DestroyComponent((Component)o);
				}
			}
		}

		static void DestroyComponent(Component c)
		{
			if (c.awoken) Send(c, "OnDestroy");
			c.destroyed = true;
			c.gameObject.components.Remove(c);
		}

		static void DestroyNow(GameObject go)
		{
			if (go.destroyed) return;
			foreach (Transform child in go.transform.children.ToArray()) DestroyNow(child.gameObject);
			foreach (Component c in go.components.ToArray()) if (c.awoken && !c.destroyed) Send(c, "OnDestroy");
			foreach (Component c in go.components) c.destroyed = true;
			go.destroyed = true;
			objects.Remove(go);
			coroutines.RemoveAll(co => co.owner.gameObject == (object)go);
			if (go.transform.parentTransform != null) go.transform.parentTransform.children.Remove(go.transform);
		}

		/// <summary>Loads a scene by name now: the objects not kept are destroyed, the builder runs, then OnLevelWasLoaded.</summary>
		public static void SwitchLevel(string sceneName) { RequestLevel(sceneName); SwitchLevel(); }

		static void SwitchLevel()
		{
			string name = pendingLevel;
			pendingLevel = null;
			foreach (GameObject go in objects.ToArray())
				if (go.transform.parentTransform == null && !go.keepOnLoad) DestroyNow(go);
			DestroyPending();
			int index = scenes.FindIndex(s => s.Key == name);
			loadedLevelName = name;
			Build(scenes[index].Value);
			Emit("scene " + name);
			foreach (Component c in Running()) Send(c, "OnLevelWasLoaded", index);
		}

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
		{
			Coroutine co = new Coroutine { owner = owner, startedFrame = frameCount };
			co.stack.Push(routine);
			coroutines.Add(co);
			Advance(co);
			return co;
		}

		static void Advance(Coroutine co)
		{
			co.waitingFor = null;
			while (co.stack.Count > 0)
			{
				IEnumerator top = co.stack.Peek();
				bool more;
				try { more = top.MoveNext(); }
				catch (Exception e)
				{
					string line = "error " + e.GetType().Name + ": " + e.Message + " in coroutine of " + co.owner.GetType().Name + " " + FirstFrame(e);
					errors.Add(line); Emit(line);
					co.stack.Clear();
					break;
				}
				if (!more) { co.stack.Pop(); continue; }
				object current = top.Current;
				if (current is IEnumerator) { co.stack.Push((IEnumerator)current); continue; }
				if (current is WaitForSeconds) co.resumeAt = time + ((WaitForSeconds)current).seconds - 1e-6;
				co.waitingFor = current;
				co.startedFrame = frameCount;
				return;
			}
			co.done = true;
			coroutines.Remove(co);
		}

		static void StepCoroutines()
		{
			foreach (Coroutine co in coroutines.ToArray())
			{
				if (co.done || !coroutines.Contains(co)) continue;
				GameObject go = co.owner.gameObject;
				if (co.owner.destroyed || go.destroyed || !go.activeSelf) { coroutines.Remove(co); continue; }
				// Any yield other than WaitForSeconds or a Coroutine resumes in the next frame
				// after Update, and WaitForEndOfFrame is one of these. In Unity, WaitForEndOfFrame
				// resumes in the same frame, after rendering.
				if (co.waitingFor is WaitForSeconds) { if (time >= co.resumeAt) Advance(co); }
				else if (co.waitingFor is Coroutine) { if (((Coroutine)co.waitingFor).done) Advance(co); }
				else if (co.startedFrame < frameCount) Advance(co);
			}
		}

		internal static Object Instantiate(Object original, Vector3? position, Quaternion? rotation)
		{
			GameObject source = original as GameObject ?? (original as Component)?.gameObject;
			if (source == null) throw new ArgumentException("The thing you want to instantiate is null.");
			Dictionary<Object, Object> map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
			deferAwake++;
			GameObject copy;
			try
			{
				copy = CloneTree(source, map);
				foreach (KeyValuePair<Object, Object> pair in map.ToList())
					if (pair.Key is Component && !(pair.Key is Transform)) CopyFields((Component)pair.Key, (Component)pair.Value, map);
				if (position.HasValue) copy.transform.position = position.Value;
				if (rotation.HasValue) copy.transform.rotation = rotation.Value;
			}
			finally { deferAwake--; }
			foreach (Object o in map.Keys.ToList()) if (o is GameObject) AwakeObject((GameObject)map[o]);
			return original is GameObject ? copy : map[original];
		}

		static GameObject CloneTree(GameObject source, Dictionary<Object, Object> map)
		{
			GameObject copy = new GameObject(source.name) { tag = source.tag };
			copy.activeSelf = source.activeSelf;
			map[source] = copy;
			map[source.transform] = copy.transform;
			copy.transform.localPosition = source.transform.localPosition;
			copy.transform.localRotation = source.transform.localRotation;
			copy.transform.localScale = source.transform.localScale;
			foreach (Component c in source.components)
				if (!(c is Transform)) map[c] = copy.AddComponent(c.GetType());
			foreach (Transform child in source.transform.children)
			{
				GameObject childCopy = CloneTree(child.gameObject, map);
				childCopy.transform.parentTransform = copy.transform;
				copy.transform.children.Add(childCopy.transform);
			}
			return copy;
		}

		static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
		{
			// Every instance field is copied, including private fields without SerializeField. A
			// reference that is not an Object, such as a list, is shared with the original.
			// Unity's Instantiate copies only serialized fields and gives the copy its own lists
			// and arrays.
			for (Type t = from.GetType(); t != typeof(Component); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					f.SetValue(to, CopyValue(f.GetValue(from), map));
		}

		static object CopyValue(object value, Dictionary<Object, Object> map)
		{
			Object o = value as Object;
			if (!ReferenceEquals(o, null) && map.ContainsKey(o)) return map[o];
			if (value is GUIStyle) return ((GUIStyle)value).Clone();
			Array array = value as Array;
			if (array != null && typeof(Object).IsAssignableFrom(array.GetType().GetElementType()))
			{
				Array copy = (Array)array.Clone();
				for (int i = 0; i < copy.Length; i++) copy.SetValue(CopyValue(copy.GetValue(i), map), i);
				return copy;
			}
			return value;
		}
	}
}
