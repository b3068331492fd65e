// Stand-in for the Unity engine, which can't be had here: objects, components and a frame loop of
// simulated time, just enough for the game's scripts to run. Engine.Run drives the frames and
// Engine.Clear ends the scene. A prefab that a caller holds is kept inactive (SetActive(false));
// Instantiate's copies come out active.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		public string name;
		internal bool destroyed;
		internal Object Copy () => (Object)MemberwiseClone ();
		static bool Dead (Object o) => (object)o == null || o.destroyed;
		public static bool operator == (Object a, Object b) => ReferenceEquals (a, b) || Dead (a) && Dead (b);
		public static bool operator != (Object a, Object b) => !(a == b);

		/// <summary>
		/// Only a GameObject can be copied here: a component throws on the cast, while Unity's
		/// Instantiate also accepts components.
		/// </summary>
		public static Object Instantiate (Object original) =>
			Instantiate (original, ((GameObject)original).transform.position, ((GameObject)original).transform.rotation);

		public static Object Instantiate (Object original, Vector3 position, Quaternion rotation)
		{
			var map = new Dictionary<Object, Object> ();
			var g = ((GameObject)original).Clone (map);
			// Every field is shallow-copied, private ones included, and arrays stay shared with
			// the original; Unity copies only serialized fields and gives each copy its own
			// arrays.
			foreach (var c in map.Values)
				for (var t = c.GetType (); t != null; t = t.BaseType)
					foreach (var f in t.GetFields (BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
						if (f.GetValue (c) is Object v && map.TryGetValue (v, out var n))
							f.SetValue (c, n);
			g.transform.mParent = null;
			g.transform.position = position;
			g.transform.rotation = rotation;
			g.SetActive (true);
			return g;
		}

		public static void Destroy (Object obj, float t = 0f) => Engine.timers.Add ((Time.time + t, () => Engine.Kill (obj)));

		public static T[] FindObjectsOfType<T> () where T : Object =>
			Engine.all.Where (g => g.activeInHierarchy).SelectMany (g => g.comps).OfType<T> ().ToArray ();
	}

	public class GameObject : Object
	{
		internal List<Component> comps = new List<Component> ();
		public int layer;
		public bool activeSelf { get; private set; } = true;
		public Transform transform => (Transform)comps[0];
		public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

		public GameObject (string name = null)
		{
			this.name = name;
			comps.Add (new Transform { gameObject = this });
			Engine.all.Add (this);
		}

		public T AddComponent<T> () where T : Component, new ()
		{
			var c = new T { gameObject = this };
			comps.Add (c);
			Wake ();
			return c;
		}

		public T GetComponent<T> () => comps.OfType<T> ().FirstOrDefault ();

		public void SetActive (bool value)
		{
			activeSelf = value;
			// No OnEnable or OnDisable is sent here, unlike in Unity.
			Wake ();
		}

		public void SendMessage (string methodName, params object[] args)
		{
			// A name that no component has is passed over silently, while Unity's SendMessage logs
			// an error by default.
			foreach (var c in comps.ToList ())
				c.Call (methodName, args);
		}

		internal List<GameObject> Children () => Engine.all.Where (g => g.transform.parent == transform).ToList ();

		void Wake ()
		{
			if (!activeInHierarchy)
				return;
			foreach (var b in comps.OfType<MonoBehaviour> ().Where (b => !b.awoken).ToList ()) {
				b.awoken = true;
				b.Call ("Awake");
			}
			foreach (var g in Children ())
				g.Wake ();
		}

		internal GameObject Clone (Dictionary<Object, Object> map)
		{
			var g = (GameObject)Copy ();
			map[this] = g;
			g.comps = comps.Select (c => (Component)(map[c] = c.Copy ())).ToList ();
			foreach (var b in g.comps.OfType<MonoBehaviour> ())
				b.awoken = b.started = false;
			Engine.all.Add (g);
			foreach (var child in Children ())
				child.Clone (map);
			return g;
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
		// Unity keeps this on Behaviour, Collider and Renderer.
		public bool enabled = true;
		public AudioSource audio => GetComponent<AudioSource> ();
		public Rigidbody rigidbody => GetComponent<Rigidbody> ();
		public T GetComponent<T> () => gameObject.GetComponent<T> ();

		internal void Call (string methodName, params object[] args)
		{
			var m = GetType ().GetMethods (BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
				.FirstOrDefault (x => x.Name == methodName && x.GetParameters ().Length == args.Length);
			// A Start declared as IEnumerator is created but never run here, while Unity runs it
			// as a coroutine.
			m?.Invoke (this, BindingFlags.DoNotWrapExceptions, null, args, null);
		}
	}

	public class MonoBehaviour : Component
	{
		internal bool awoken, started;

		public Coroutine StartCoroutine (IEnumerator routine)
		{
			var c = new Coroutine { owner = this, routine = routine };
			Engine.routines.Add (c);
			Engine.Step (c);
			return c;
		}

		public void Invoke (string methodName, float time) => Engine.timers.Add ((Time.time + time, () => {
			if (this != null)
				Call (methodName);
		}));
	}

	public class Transform : Component
	{
		internal Transform mParent;
		public Vector3 localPosition, localEulerAngles, localScale = Vector3.one;

		/// <summary>Setting the parent keeps the world position.</summary>
		public Transform parent {
			get => mParent;
			set {
				var world = position;
				mParent = value;
				position = world;
			}
		}

		// World values are the parent's plus the local ones; the parent's rotation and scale are left out.
		public Vector3 position {
			get => mParent == null ? localPosition : mParent.position + localPosition;
			set => localPosition = mParent == null ? value : value - mParent.position;
		}

		public Vector3 eulerAngles { get => localEulerAngles; set => localEulerAngles = value; }
		public Quaternion rotation { get => Quaternion.Euler (localEulerAngles); set => localEulerAngles = value.eulerAngles; }
		public Vector3 up => rotation * Vector3.up;
		public int childCount => gameObject.Children ().Count;
		public Transform GetChild (int index) => gameObject.Children ()[index].transform;
		public void Rotate (Vector3 eulers) => localEulerAngles += eulers;
		public void Rotate (float x, float y, float z) => Rotate (new Vector3 (x, y, z));
		public void Translate (Vector3 translation) => position += rotation * translation;
	}

	public class Coroutine
	{
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal int frame;
		internal float at;
	}

	public class WaitForSeconds
	{
		internal float seconds;
		public WaitForSeconds (float seconds) => this.seconds = seconds;
	}

	public static class Time
	{
		public static float deltaTime { get; internal set; }
		public static float time { get; internal set; }
		public static float realtimeSinceStartup { get; internal set; }
		public static int frameCount { get; internal set; }
	}

	/// <summary>The stand-in's own frame loop; not part of Unity's API.</summary>
	public static class Engine
	{
		internal static List<GameObject> all = new List<GameObject> ();
		internal static List<Coroutine> routines = new List<Coroutine> ();
		internal static List<(float at, Action run)> timers = new List<(float, Action)> ();

		/// <summary>Runs frames of `step` seconds until `seconds` of simulated time have passed.</summary>
		public static void Run (float seconds, float step = 0.02f)
		{
			for (int i = (int)Math.Round (seconds / step); i > 0; i--) {
				Time.frameCount++;
				Time.deltaTime = step;
				Time.time += step;
				Time.realtimeSinceStartup += step;
				var live = FindBehaviours ();
				foreach (var b in live.Where (b => !b.started)) {
					b.started = true;
					b.Call ("Start");
				}
				foreach (var b in live)
					if (b != null && b.enabled)
						b.Call ("Update");
				foreach (var c in routines.ToList ())
					if (c.owner == null)
						routines.Remove (c);
					else if (Time.frameCount > c.frame && Time.time >= c.at)
						Step (c);
				foreach (var t in timers.ToList ())
					if (t.at <= Time.time) {
						timers.Remove (t);
						t.run ();
					}
			}
		}

		/// <summary>Destroys every object, as a change of scene does.</summary>
		public static void Clear ()
		{
			foreach (var g in all.ToList ())
				Kill (g);
			routines.Clear ();
			timers.Clear ();
		}

		static List<MonoBehaviour> FindBehaviours () => Object.FindObjectsOfType<MonoBehaviour> ().Where (b => b.enabled).ToList ();

		internal static void Step (Coroutine c)
		{
			if (!c.routine.MoveNext ()) {
				routines.Remove (c);
				return;
			}
			c.frame = Time.frameCount;
			c.at = Time.time + (c.routine.Current is WaitForSeconds w ? w.seconds : 0f);
		}

		internal static void Kill (Object obj)
		{
			if (obj is GameObject g) {
				foreach (var child in g.Children ())
					Kill (child);
				g.comps.ForEach (c => c.destroyed = true);
				all.Remove (g);
			} else if (obj is Component c)
				c.gameObject.comps.Remove (c);
			obj.destroyed = true;
		}
	}
}
