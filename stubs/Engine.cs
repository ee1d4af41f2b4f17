// Stand-in for the Unity engine, which cannot be had here: objects, components, messages, frames,
// coroutines and scenes. Only what the game's scripts, the player and the tests call.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
	public class Object
	{
		public string name;
		internal bool destroyed;

		static bool Dead (Object o) => (object)o == null || o.destroyed;
		public static bool operator == (Object a, Object b) => Dead (a) ? Dead (b) : (object)a == b;
		public static bool operator != (Object a, Object b) => !(a == b);
		public static implicit operator bool (Object o) => !Dead (o);

		public static T Instantiate<T> (T original, Vector3 position, Quaternion rotation) where T : Object
		{
			var map = new Dictionary<object, object> ();
			var g = Engine.Clone (original as GameObject, null, map);
			foreach (var c in map.Values.OfType<Component> ())
				for (var t = c.GetType (); t != typeof (Component); t = t.BaseType)
					foreach (var f in t.GetFields (BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly))
						if (f.GetValue (c) is Object o && map.TryGetValue (o, out var copy))
							f.SetValue (c, copy);
			g.transform.position = position;
			g.transform.rotation = rotation;
			Engine.Wake ();
			return g as T;
		}

		public static void Destroy (Object obj, float t = 0) => Engine.doomed.Add ((obj, Time.time + t));
		public static T FindObjectOfType<T> () => FindObjectsOfType<T> ().FirstOrDefault ();
		public static T[] FindObjectsOfType<T> () => Engine.objects.Where (g => g.activeInHierarchy).SelectMany (g => g.GetComponents<T> ()).ToArray ();
	}

	public class GameObject : Object
	{
		public Transform transform;
		public string tag = "Untagged";
		internal bool active = true;
		internal List<Component> comps = new ();

		public GameObject () : this ("New Game Object") { }
		public GameObject (string name)
		{
			this.name = name;
			transform = new Transform { gameObject = this };
			Engine.objects.Add (this);
		}

		public bool activeSelf => active;
		public bool CompareTag (string t) => tag == t;
		public bool activeInHierarchy => active && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
		public void SetActive (bool value)
		{
			active = value;
			Engine.Wake ();
		}
		/// <summary>
		/// Matches the whole name only; Unity's GameObject.Find also reads '/' as a path through
		/// parents.
		/// </summary>
		public static GameObject Find (string name) => Engine.objects.FirstOrDefault (g => g.name == name && g.activeInHierarchy);
		public T GetComponent<T> () => GetComponents<T> ().FirstOrDefault ();
		public T[] GetComponents<T> () => comps.OfType<T> ().ToArray ();
		public T AddComponent<T> () where T : Component, new ()
		{
			var c = new T { gameObject = this };
			comps.Add (c);
			Engine.Wake ();
			return c;
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
		public string tag { get => gameObject.tag; set => gameObject.tag = value; }
		public bool CompareTag (string t) => gameObject.CompareTag (t);
		public T GetComponent<T> () => gameObject.GetComponent<T> ();
		public T GetComponentInParent<T> ()
		{
			for (var t = transform; t != null; t = t.parent)
				if (t.GetComponent<T> () is T c)
					return c;
			return default;
		}
		internal Component Copy () => (Component)MemberwiseClone ();
	}

	public class Transform : Component
	{
		internal Transform up;
		internal List<Transform> children = new ();
		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;

		public Transform parent => up;
		public Vector3 position
		{
			// Positions combine the parent's position and rotation only; there is no scale here,
			// whereas in Unity a parent's scale also scales child offsets.
			get => up == null ? localPosition : up.position + up.rotation * localPosition;
			set => localPosition = up == null ? value : Quaternion.Inverse (up.rotation) * (value - up.position);
		}
		public Quaternion rotation
		{
			get => up == null ? localRotation : up.rotation * localRotation;
			set => localRotation = up == null ? value : Quaternion.Inverse (up.rotation) * value;
		}
		public Vector3 forward => rotation * Vector3.forward;
		public void SetParent (Transform p)
		{
			var (pos, rot) = (position, rotation);
			up?.children.Remove (this);
			up = p;
			p?.children.Add (this);
			position = pos;
			rotation = rot;
		}
		public Transform GetChild (int index) => children[index];
		public Transform FindChild (string n) => children.FirstOrDefault (c => c.gameObject.name == n);
		public void Rotate (Vector3 eulers) => localRotation *= Quaternion.Euler (eulers.x, eulers.y, eulers.z);
		public void LookAt (Transform target) => rotation = Quaternion.LookRotation (target.position - position);
	}

	public class Behaviour : Component
	{
		bool on = true;
		public bool enabled
		{
			get => on;
			set { on = value; Engine.Wake (); }
		}
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, woken, started;
		static Dictionary<(Type, string), MethodInfo> methods = new ();

		internal bool Live => !destroyed && enabled && gameObject.activeInHierarchy;
		/// <summary>
		/// Returns nothing here, where Unity's StartCoroutine returns a Coroutine.
		/// </summary>
		public void StartCoroutine (IEnumerator routine) => Engine.Advance (new Engine.Routine { owner = this, body = routine });
		internal void Send (string message, object arg = null)
		{
			var key = (GetType (), message);
			if (!methods.TryGetValue (key, out var m))
				methods[key] = m = GetType ().GetMethod (message, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance);
			try
			{
				m?.Invoke (this, m.GetParameters ().Length > 0 ? new[] { arg } : null);
			}
			catch (TargetInvocationException e)
			{
				Debug.Log (e.InnerException);
			}
		}
	}

	public class WaitForSeconds
	{
		internal float seconds;
		public WaitForSeconds (float seconds) => this.seconds = seconds;
	}

	public class AsyncOperation
	{
		public bool isDone { get; internal set; }
	}

	/// <summary>Runs the frames: scene loads, messages, physics, coroutines and destroys.</summary>
	public static class Engine
	{
		internal class Routine
		{
			public MonoBehaviour owner;
			public IEnumerator body;
			public float since;
			public int frame;
		}

		public static List<GameObject> objects = new ();
		internal static List<(Object o, float t)> doomed = new ();
		internal static int scene = -1, pending = -1, frame;
		internal static AsyncOperation loadOperation;
		static List<Routine> routines = new ();
		static bool loading;

		public static void Run (float seconds)
		{
			for (var i = (int)MathF.Round (seconds * 60); i > 0 && !Application.quitting; i--)
				Frame ();
		}

		public static void Frame ()
		{
			if (pending >= 0)
				Load ();
			frame++;
			// Every frame is 1/60 s times timeScale, and FixedUpdate runs once per frame with that
			// same deltaTime, unlike Unity, whose fixed step is separate, 0.02 s by default.
			Time.deltaTime = Time.timeScale / 60f;
			Time.time += Time.deltaTime;
			foreach (var m in Behaviours ())
				if (m.Live && !m.started)
				{
					m.started = true;
					m.Send ("Start");
				}
			if (Time.deltaTime > 0)
			{
				Call ("FixedUpdate");
				Physics.Step (Time.deltaTime);
			}
			Call ("Update");
			foreach (var r in routines.ToArray ())
			{
				var ready = r.body.Current switch
				{
					WaitForSeconds w => Time.time - r.since >= w.seconds - 1e-3f,
					AsyncOperation a => a.isDone,
					_ => r.frame < frame
				};
				if (!r.owner.gameObject.activeInHierarchy)
					routines.Remove (r);
				else if (ready)
				{
					routines.Remove (r);
					Advance (r);
				}
			}
			Call ("LateUpdate");
			foreach (var d in doomed.ToArray ())
				if (d.t <= Time.time)
				{
					doomed.Remove (d);
					Kill (d.o);
				}
		}

		internal static void Advance (Routine r)
		{
			(r.since, r.frame) = (Time.time, frame);
			if (r.body.MoveNext ())
				routines.Add (r);
		}

		static MonoBehaviour[] Behaviours () => objects.SelectMany (g => g.comps).OfType<MonoBehaviour> ().ToArray ();

		static void Call (string message)
		{
			foreach (var m in Behaviours ())
				if (m.Live && m.started)
					m.Send (message);
		}

		internal static void SendTo (GameObject g, string message, object arg)
		{
			foreach (var m in g.GetComponents<MonoBehaviour> ())
				if (m.Live)
					m.Send (message, arg);
		}

		/// <summary>Awake once when first active; OnEnable each time a behaviour becomes active and enabled.</summary>
		internal static void Wake ()
		{
			if (loading)
				return;
			foreach (var m in Behaviours ())
			{
				if (m.gameObject.activeInHierarchy && !m.awoken)
				{
					m.awoken = true;
					m.Send ("Awake");
				}
				var live = m.Live;
				if (live && !m.woken)
				{
					m.woken = true;
					m.Send ("OnEnable");
				}
				m.woken = live;
			}
		}

		static void Load ()
		{
			foreach (var g in objects.ToArray ())
				Kill (g);
			routines.Clear ();
			doomed.Clear ();
			(scene, pending, loading) = (pending, -1, true);
			SceneManager.scenes[scene].build ();
			loading = false;
			Wake ();
			if (loadOperation != null)
				loadOperation.isDone = true;
		}

		static void Kill (Object o)
		{
			if (o is GameObject g)
			{
				foreach (var t in g.transform.children.ToArray ())
					Kill (t.gameObject);
				g.transform.up?.children.Remove (g.transform);
				objects.Remove (g);
				g.transform.destroyed = true;
				g.comps.ForEach (c => c.destroyed = true);
			}
			else if (o is Component c)
				c.gameObject.comps.Remove (c);
			o.destroyed = true;
		}

		internal static GameObject Clone (GameObject o, Transform parent, Dictionary<object, object> map)
		{
			var g = new GameObject (parent == null ? o.name + "(Clone)" : o.name) { tag = o.tag, active = o.active };
			map[o] = g;
			map[o.transform] = g.transform;
			g.transform.SetParent (parent);
			(g.transform.localPosition, g.transform.localRotation) = (o.transform.localPosition, o.transform.localRotation);
			foreach (var c in o.comps)
			{
				var k = c.Copy ();
				k.gameObject = g;
				if (k is MonoBehaviour m)
					m.awoken = m.woken = m.started = false;
				g.comps.Add (k);
				map[c] = k;
			}
			foreach (var t in o.transform.children)
				Clone (t.gameObject, g.transform, map);
			return g;
		}
	}
}
