// Plain stand-in for the Unity engine (not Unity): the stand-in-only entry `Engine` that keeps the live
// objects, runs the life cycle (Awake, Start, Update, OnGUI, OnDestroy, Invoke), one frame per Step(),
// and loads the scenes and prefabs a host program registers.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		static readonly List<GameObject> s_objects = new List<GameObject>();
		static readonly List<MonoBehaviour> s_behaviours = new List<MonoBehaviour>();
		static readonly List<KeyValuePair<Object, float>> s_destroyQueue = new List<KeyValuePair<Object, float>>();
		class Invocation { public MonoBehaviour target; public string method; public float due; }
		static readonly List<Invocation> s_invokes = new List<Invocation>();
		static readonly Dictionary<int, Action> s_scenes = new Dictionary<int, Action>();
		static readonly Dictionary<string, Func<GameObject>> s_prefabBuilders = new Dictionary<string, Func<GameObject>>();
		static readonly Dictionary<string, GameObject> s_prefabs = new Dictionary<string, GameObject>();
		static readonly Dictionary<Tuple<Type, string, bool>, MethodInfo> s_methods = new Dictionary<Tuple<Type, string, bool>, MethodInfo>();
		static int s_pendingScene = -1;
		static bool s_deferAwake;
		internal static bool s_buildingTemplate;

		/// <summary>True once Application.Quit was called.</summary>
		public static bool QuitRequested { get; internal set; }
		/// <summary>Where every log line goes; the console by default.</summary>
		public static Action<string> Output = Console.WriteLine;

		public static void RegisterScene(int index, Action builder) { s_scenes[index] = builder; }
		public static void RegisterPrefab(string path, Func<GameObject> builder) { s_prefabBuilders[path] = builder; s_prefabs.Remove(path); }
		public static IEnumerable<string> PrefabPaths { get { return s_prefabBuilders.Keys; } }

		/// <summary>Back to an empty world: no objects, no pending work, time 0 (scene and prefab registrations stay).</summary>
		public static void Reset()
		{
			foreach (GameObject go in s_objects.ToArray()) DestroyNow(go);
			s_objects.Clear(); s_behaviours.Clear(); s_destroyQueue.Clear(); s_invokes.Clear();
			s_pendingScene = -1; QuitRequested = false;
			Time.time = 0f; Application.loadedLevel = -1;
			Input.Reset(); GUI.Reset();
		}

		/// <summary>Loads a scene now: destroys every object not kept, builds the scene, then wakes it.</summary>
		public static void LoadScene(int index)
		{
			Action builder;
			if (!s_scenes.TryGetValue(index, out builder)) { Debug.LogError("Scene " + index + " is not registered"); return; }
			foreach (GameObject go in s_objects.ToArray())
				if (go.transform.parent == null && !go.m_keep && !go.m_destroyed) DestroyNow(go);
			Application.loadedLevel = index;
			int first = s_objects.Count;
			s_deferAwake = true;
			try { builder(); }
			finally { s_deferAwake = false; }
			foreach (GameObject go in s_objects.Skip(first).ToArray()) WakeObject(go);
		}

		internal static void RequestScene(int index) { s_pendingScene = index; }

		/// <summary>Runs one frame: Starts, Updates, due Invokes, OnGUI, destroys, then a pending scene load.</summary>
		public static void Step()
		{
			// A frame here runs only Start, Update, due Invokes and OnGUI; FixedUpdate and
			// LateUpdate, which Unity also calls each frame, are never called in this stub.
			Time.time += Time.deltaTime;
			Input.BeginFrame();
			MonoBehaviour[] all = s_behaviours.ToArray();
			foreach (MonoBehaviour b in all)
				if (Runs(b) && !b.m_started) { b.m_started = true; Call(b, "Start", null, false); }
			foreach (MonoBehaviour b in all)
				if (Runs(b) && b.m_started) Call(b, "Update", null, false);
			foreach (Invocation inv in s_invokes.ToArray())
			{
				if (inv.due > Time.time + 1e-4f || !s_invokes.Contains(inv)) continue;
				s_invokes.Remove(inv);
				if (inv.target) Call(inv.target, inv.method, null, false);
			}
			GUI.BeginFrame();
			// OnGUI runs once per frame in this stub, unlike Unity, which calls it at least twice
			// per frame (a layout and a repaint event) and again for each input event.
			foreach (MonoBehaviour b in s_behaviours.ToArray())
				if (Runs(b) && b.m_started) Call(b, "OnGUI", null, false);
			foreach (KeyValuePair<Object, float> d in s_destroyQueue.ToArray())
				if (d.Value <= Time.time + 1e-4f) { s_destroyQueue.Remove(d); if (d.Key) DestroyNow(d.Key); }
			if (s_pendingScene >= 0) { int n = s_pendingScene; s_pendingScene = -1; LoadScene(n); }
		}

		static bool Runs(MonoBehaviour b) { return b && b.m_awoken && b.enabled && b.gameObject.activeInHierarchy; }

		public static IEnumerable<GameObject> Objects() { return s_objects.Where(o => !o.m_destroyed && !o.m_template).ToArray(); }

		internal static void Register(GameObject go) { if (!go.m_template) s_objects.Add(go); }

		internal static void ComponentAdded(Component c)
		{
			MonoBehaviour b = c as MonoBehaviour;
			if (b == null) return;
			Cloner.FillDefaults(b, 0);
			if (c.gameObject.m_template) return;
			s_behaviours.Add(b);
			// Only Awake is called when a behaviour starts up in this stub; OnEnable is never
			// called, unlike Unity, which calls it right after Awake on an enabled behaviour of an
			// active object.
			if (!s_deferAwake && !Cloner.s_cloning && c.gameObject.activeInHierarchy) { b.m_awoken = true; Call(b, "Awake", null, false); }
		}

		internal static void WakeObject(GameObject go)
		{
			if (go.m_template || s_deferAwake || !go.activeInHierarchy) return;
			foreach (Component c in go.m_components.ToArray())
			{
				MonoBehaviour b = c as MonoBehaviour;
				if (b != null && !b.m_awoken && !b.m_destroyed) { b.m_awoken = true; Call(b, "Awake", null, false); }
			}
		}

		internal static void WakeHierarchy(GameObject go)
		{
			WakeObject(go);
			foreach (Transform child in go.transform) WakeHierarchy(child.gameObject);
		}

		internal static void QueueInvoke(MonoBehaviour target, string method, float delay)
		{
			s_invokes.Add(new Invocation { target = target, method = method, due = Time.time + delay });
		}
		internal static void CancelInvoke(MonoBehaviour target, string method)
		{
			s_invokes.RemoveAll(i => i.target == target && (method == null || i.method == method));
		}
		internal static void QueueDestroy(Object obj, float due) { s_destroyQueue.Add(new KeyValuePair<Object, float>(obj, due)); }

		internal static void DestroyNow(Object obj)
		{
			if (obj is GameObject)
			{
				GameObject go = (GameObject)obj;
				foreach (Transform child in go.transform) DestroyNow(child.gameObject);
				foreach (Component c in go.m_components.ToArray()) DestroyComponent(c);
				if (go.transform.m_parent != null) go.transform.m_parent.m_children.Remove(go.transform);
				go.m_destroyed = true;
				s_objects.Remove(go);
			}
			else if (obj is Transform) DestroyNow(((Transform)obj).gameObject);
			else if (obj is Component)
			{
				Component c = (Component)obj;
				DestroyComponent(c);
				c.gameObject.m_components.Remove(c);
			}
			else obj.m_destroyed = true;
		}

		static void DestroyComponent(Component c)
		{
			if (c.m_destroyed) return;
			MonoBehaviour b = c as MonoBehaviour;
			if (b != null && b.m_awoken) Call(b, "OnDestroy", null, false);
			c.m_destroyed = true;
			if (b != null) { s_behaviours.Remove(b); CancelInvoke(b, null); }
		}

		/// <summary>
		/// Calls a method by name whatever its visibility, as Unity does for its messages; with an argument
		/// a one-parameter method is preferred. Exceptions are logged and the frame goes on.
		/// </summary>
		internal static bool Call(Component target, string method, object arg, bool withArg)
		{
			MethodInfo m;
			var key = Tuple.Create(target.GetType(), method, withArg);
			if (!s_methods.TryGetValue(key, out m))
			{
				for (Type t = target.GetType(); t != null && m == null; t = t.BaseType)
				{
					foreach (MethodInfo mi in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					{
						if (mi.Name != method) continue;
						int n = mi.GetParameters().Length;
						if (withArg && n == 1) { m = mi; break; }
						if (n == 0 && m == null) m = mi;
					}
				}
				s_methods[key] = m;
			}
			if (m == null) return false;
			try { m.Invoke(target, m.GetParameters().Length == 1 ? new object[] { arg } : null); }
			catch (TargetInvocationException e) { Debug.LogError(target.GetType().Name + "." + method + ": " + e.InnerException); }
			return true;
		}

		internal static GameObject Prefab(string path)
		{
			GameObject go;
			if (s_prefabs.TryGetValue(path, out go)) return go;
			Func<GameObject> builder;
			if (!s_prefabBuilders.TryGetValue(path, out builder)) return null;
			s_buildingTemplate = true;
			try { go = builder(); }
			finally { s_buildingTemplate = false; }
			s_prefabs[path] = go;
			return go;
		}
	}
}
