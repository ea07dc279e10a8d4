// Stand-in for the Unity player's loop (the engine is not rebuilt): it keeps the loaded scene's objects and
// runs frames as the scripts expect: Awake/OnEnable, Start, Update, coroutines and Invokes, OnGUI, delayed
// Destroy, then a scene load. The host registers scene builders, runs frames and presses keys through it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.Advertisements;

namespace UnityEngine
{
	public static class Engine
	{
		public static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		public static readonly List<GameObject> objects = new List<GameObject>();
		public static bool quit;
		internal static string nextScene;
		internal static float time;
		static int frame;

		class Timer { public MonoBehaviour owner; public IEnumerator routine; public string method; public float at; public int frame; }
		static readonly List<Timer> timers = new List<Timer>();
		static readonly List<KeyValuePair<Object, float>> doomed = new List<KeyValuePair<Object, float>>();

		/// <summary>Forgets every object, timer, scene builder, saved pref and setting, as at a fresh start.</summary>
		public static void Reset()
		{
			scenes.Clear(); objects.Clear(); timers.Clear(); doomed.Clear(); PlayerPrefs.values.Clear();
			quit = false; nextScene = null; time = 0; frame = 0;
			Time.timeScale = 1; AudioListener.pause = false; Advertisement.ready = true; Random.random = new System.Random(0);
		}

		/// <summary>Runs one frame of the given length, with the key (if any) held down during it.</summary>
		public static void Frame(float seconds, KeyCode key = KeyCode.None)
		{
			frame++;
			Input.key = key;
			Time.deltaTime = seconds * Time.timeScale;
			time += Time.deltaTime;
			var live = objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components).ToList();
			// Awake and OnEnable wait for the next Frame here, even for objects built by a scene
			// load or Instantiate, where Unity runs them at once.
			foreach (var c in live.Where(c => !c.awake && c.On(false)))
			{
				c.awake = true;
				c.Send("Awake");
				if (c.On()) c.Send("OnEnable");
			}
			foreach (var c in live.Where(c => !c.started && c.On()))
			{
				c.started = true;
				c.Send("Start");
			}
			foreach (var c in live.Where(c => c.started && c.On())) c.Send("Update");
			foreach (var t in timers.Where(t => t.frame < frame && t.at <= time).ToList())
			{
				timers.Remove(t);
				if (!t.owner) continue;
				if (t.routine != null) Run(t.owner, t.routine); else t.owner.Send(t.method);
			}
			foreach (var c in live.Where(c => c.started && c.On())) c.Send("OnGUI");
			foreach (var d in doomed.Where(d => d.Value <= time).ToList())
			{
				doomed.Remove(d);
				// Only GameObjects are destroyed here. A Component passed to Destroy turns into
				// null and Kill returns, whereas Unity removes the component.
				Kill(d.Key as GameObject);
			}
			if (nextScene == null) return;
			var name = nextScene;
			nextScene = null;
			foreach (var g in objects.Where(g => !g.transform.root.gameObject.keep).ToList()) Kill(g);
			scenes[name]();
		}

		internal static void Run(MonoBehaviour owner, IEnumerator routine)
		{
			try
			{
				if (routine.MoveNext())
					timers.Add(new Timer { owner = owner, routine = routine, frame = frame, at = time + ((routine.Current as WaitForSeconds)?.seconds ?? 0) });
			}
			catch (Exception e) { Debug.LogException(e); }
		}

		internal static void Invoke(MonoBehaviour owner, string method, float delay) =>
			timers.Add(new Timer { owner = owner, method = method, frame = frame, at = time + delay });

		internal static void Destroy(Object obj, float delay) => doomed.Add(new KeyValuePair<Object, float>(obj, time + delay));

		static void Kill(GameObject g)
		{
			if (!g) return;
			foreach (var child in g.transform.children.ToList()) Kill(child.gameObject);
			g.transform.parent?.children.Remove(g.transform);
			objects.Remove(g);
			g.destroyed = true;
			// Kill marks objects destroyed without sending OnDisable or OnDestroy, which Unity
			// calls.
			foreach (var c in g.components) c.destroyed = true;
		}

		/// <summary>Instantiate: a fresh copy of the object with its children and components; references inside
		/// the copied hierarchy point at the copies.</summary>
		internal static GameObject Clone(GameObject original, Vector3 position, Quaternion rotation)
		{
			var map = new Dictionary<Object, Object>();
			var clone = Copy(original, map);
			foreach (var c in map.Values.OfType<Component>())
				for (var type = c.GetType(); type != typeof(Object); type = type.BaseType)
					foreach (var f in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
						if (f.GetValue(c) is Object o && map.TryGetValue(o, out var copy)) f.SetValue(c, copy);
			clone.name = original.name + "(Clone)";
			clone.transform.position = position;
			clone.transform.rotation = rotation;
			return clone;
		}

		static GameObject Copy(GameObject original, Dictionary<Object, Object> map)
		{
			var g = (GameObject)original.Copy();
			map[original] = g;
			g.components = original.components.Select(c => { var k = (Component)c.Copy(); k.awake = k.started = false; map[c] = k; return k; }).ToList();
			g.transform = (Transform)map[original.transform];
			g.transform.children = original.transform.children.Select(t => Copy(t.gameObject, map).transform).ToList();
			objects.Add(g);
			return g;
		}

		static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

		internal static void Send(this Component c, string method)
		{
			var key = (c.GetType(), method);
			if (!methods.TryGetValue(key, out var m))
				methods[key] = m = c.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
			try { m?.Invoke(c, null); }
			catch (TargetInvocationException e) { Debug.LogException(e.InnerException); }
		}
	}
}
