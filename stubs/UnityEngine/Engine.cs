// The engine stand-in's own small API, for the start and the tests only: register a scene's builder
// (Register, Prefab), step a frame (Step), start again from nothing (Reset). Input's fields are set through
// Input itself. Everything else here is the frame that Unity would run: messages found by reflection,
// scene loads, the main thread's SynchronizationContext, mouse messages, coroutines, Invoke, 2D physics.
using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading;
using UnityEngine.Events;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
	public static class Engine
	{
		internal class Routine { public MonoBehaviour owner; public IEnumerator it; public float at; public int frame; }

		class FrameContext : SynchronizationContext
		{
			internal readonly ConcurrentQueue<(SendOrPostCallback, object)> queue = new ConcurrentQueue<(SendOrPostCallback, object)>();
			public override void Post(SendOrPostCallback d, object state) => queue.Enqueue((d, state));
		}

		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<GameObject> doomed = new List<GameObject>();
		internal static readonly List<(MonoBehaviour owner, string method, float at)> invokes = new List<(MonoBehaviour, string, float)>();
		static readonly List<Routine> routines = new List<Routine>();
		static readonly Dictionary<string, Action> builders = new Dictionary<string, Action>();
		static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
		static readonly FrameContext context = new FrameContext();
		internal static string pendingScene;
		internal static Scene scene;
		static GameObject hovered, pressed;
		static int frame;

		public static void Register(string scene, Action builder) => builders[scene] = builder;

		// A prefab made by a scene's builder: cloned by Instantiate, never active itself.
		public static GameObject Prefab(string name, params Type[] components) => new GameObject(name, components) { asset = true };

		public static void Step()
		{
			SynchronizationContext.SetSynchronizationContext(context);
			if (pendingScene != null) Load();
			frame++;
			// Every frame in this stub lasts exactly 1/60 s, whereas Unity's deltaTime follows the
			// real time each frame took.
			Time.deltaTime = 1 / 60f;
			Time.time += Time.deltaTime;
			while (context.queue.TryDequeue(out var item)) Try(() => item.Item1(item.Item2));
			// As in Unity, Start comes before the input events.
			for (bool any = true; any;)
			{
				any = false;
				foreach (MonoBehaviour b in Live())
					if (!b.started) { b.started = any = true; Send(b, "Start"); }
			}
			Mouse();
			Each("Update");
			foreach (Routine r in routines.ToArray())
				if (!r.owner || !r.owner.gameObject.activeInHierarchy) routines.Remove(r);
				else if (frame > r.frame && Time.time >= r.at) { routines.Remove(r); Resume(r); }
			foreach (var call in invokes.ToArray())
				if (!call.owner) invokes.Remove(call);
				else if (Time.time >= call.at) { invokes.Remove(call); Send(call.owner, call.method); }
			// This stub moves bodies once per frame, after Update, coroutines and Invoke, using
			// the frame's deltaTime. Unity instead steps physics on its fixed timestep in the
			// FixedUpdate loop, before Update.
			Physics();
			Each("LateUpdate");
			Each("OnGUI");
			foreach (GameObject g in doomed.ToArray()) DestroyNow(g);
			doomed.Clear();
			Input.keys.Clear();
			Input.mouseDown = Input.mouseUp = false;
		}

		public static void Reset()
		{
			foreach (GameObject g in objects.Where(g => g.transform.parentT is null).ToArray()) DestroyNow(g);
			doomed.Clear();
			routines.Clear();
			invokes.Clear();
			context.queue.Clear();
			pendingScene = null;
			Input.keys.Clear();
			Input.mouseDown = Input.mouseUp = false;
			Input.wheel = 0;
			Input.mousePosition = new Vector3(Screen.width / 2, Screen.height / 2, 0);
		}

		// Every object not kept by DontDestroyOnLoad goes; the builder's objects are awakened after it returns,
		// then sceneLoaded is raised.
		static void Load()
		{
			string name = pendingScene;
			pendingScene = null;
			foreach (GameObject g in objects.Where(g => g.transform.parentT is null && !g.kept).ToArray()) DestroyNow(g);
			int first = objects.Count;
			builders[name]();
			scene = new Scene { name = name };
			foreach (GameObject g in objects.Skip(first).Where(g => g.transform.parentT is null).ToArray())
				if (g.activeInHierarchy) Wake(g);
			Try(() => SceneManager.Loaded(scene));
		}

		static IEnumerable<MonoBehaviour> Live() =>
			objects.Where(g => g.activeInHierarchy && !g.doomed).SelectMany(g => g.components.OfType<MonoBehaviour>()).Where(b => b.enabled).ToArray();

		static void Each(string message)
		{
			foreach (MonoBehaviour b in Live())
				if (b.started && b.enabled && b.gameObject.activeInHierarchy && !b.gameObject.doomed) Send(b, message);
		}

		static void Try(Action action)
		{
			try { action(); }
			catch (Exception e) { Console.WriteLine((e as TargetInvocationException)?.InnerException ?? e); }
		}

		// The message's method is looked for on the most derived class first, private ones too.
		internal static void Send(Component c, string message)
		{
			if (c.destroyed) return;
			if (!methods.TryGetValue((c.GetType(), message), out MethodInfo m))
			{
				for (Type t = c.GetType(); m == null && t != typeof(Component); t = t.BaseType)
					m = t.GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
				methods[(c.GetType(), message)] = m;
			}
			// A message that returns IEnumerator, such as Start, runs as a coroutine.
			if (m != null) Try(() => { if (m.Invoke(c, null) is IEnumerator routine) ((MonoBehaviour)c).StartCoroutine(routine); });
		}

		static void SendAll(GameObject g, string message)
		{
			foreach (MonoBehaviour b in g.components.OfType<MonoBehaviour>().ToArray()) Send(b, message);
		}

		internal static GameObject Wake(GameObject g)
		{
			if (g.activeInHierarchy) Activate(g, true, true);
			return g;
		}

		// Awake the first time an object is active, then OnEnable or OnDisable as it turns on or off.
		internal static void Activate(GameObject g, bool active, bool wakeOnly)
		{
			foreach (Behaviour b in g.components.OfType<Behaviour>().ToArray())
			{
				if (active && !b.awoken)
				{
					b.awoken = true;
					Send(b, "Awake");
					if (b.enabled) Send(b, "OnEnable");
				}
				else if (b.awoken && b.enabled && !wakeOnly) Send(b, active ? "OnEnable" : "OnDisable");
			}
			foreach (Transform child in g.transform.children.ToArray())
				if (child.gameObject.activeSelf) Activate(child.gameObject, active, wakeOnly);
		}

		static void DestroyNow(GameObject root)
		{
			if (root.destroyed) return;
			GameObject[] tree = root.Tree().ToArray();
			foreach (GameObject g in tree)
				if (g.activeInHierarchy)
					foreach (Behaviour b in g.components.OfType<Behaviour>().Where(b => b.awoken && b.enabled).ToArray()) Send(b, "OnDisable");
			foreach (GameObject g in tree)
				foreach (Behaviour b in g.components.OfType<Behaviour>().Where(b => b.awoken).ToArray()) Send(b, "OnDestroy");
			foreach (GameObject g in tree)
			{
				g.destroyed = true;
				g.components.ForEach(c => c.destroyed = true);
				objects.Remove(g);
			}
			root.transform.SetParent(null);
		}

		internal static void Resume(Routine r)
		{
			bool more = false;
			Try(() => more = r.it.MoveNext());
			if (!more) return;
			r.frame = frame;
			r.at = r.it.Current is WaitForSeconds w ? Time.time + w.seconds : 0;
			routines.Add(r);
		}

		// The copy gets every component with its field values; references into the copied hierarchy,
		// UnityEvent listeners included, point at the copy.
		internal static GameObject Clone(GameObject original, Transform parent)
		{
			Dictionary<object, object> map = new Dictionary<object, object>();
			GameObject copy = Copy(original, parent, map);
			foreach (KeyValuePair<object, object> pair in map.Where(p => p.Key is Component).ToArray())
			{
				for (Type t = pair.Key.GetType(); t != typeof(Transform) && t != typeof(Behaviour) && t != typeof(MonoBehaviour) && t != typeof(Component); t = t.BaseType)
					foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
						f.SetValue(pair.Value, Remap(f.GetValue(pair.Key), map));
				if (pair.Key is Behaviour b) ((Behaviour)pair.Value).on = b.on;
			}
			return copy;
		}

		static GameObject Copy(GameObject original, Transform parent, Dictionary<object, object> map)
		{
			GameObject copy = new GameObject(original.name, original.transform.GetType()) { tag = original.tag };
			if (!original.activeSelf) copy.SetActive(false);
			copy.transform.SetParent(parent);
			copy.transform.localPosition = original.transform.localPosition;
			copy.transform.localScale = original.transform.localScale;
			map[original] = copy;
			map[original.transform] = copy.transform;
			foreach (Component c in original.components.Where(c => !(c is Transform)))
				map[c] = copy.AddComponent(c.GetType());
			foreach (Transform child in original.transform.children)
				Copy(child.gameObject, copy.transform, map);
			return copy;
		}

		static object Remap(object value, Dictionary<object, object> map)
		{
			if (value != null && map.TryGetValue(value, out object copy)) return copy;
			if (value is UnityEvent e)
			{
				UnityEvent events = new UnityEvent();
				foreach (UnityAction a in e.listeners)
					events.AddListener(a.Target != null && map.TryGetValue(a.Target, out object target) ? (UnityAction)Delegate.CreateDelegate(typeof(UnityAction), target, a.Method) : a);
				return events;
			}
			return value;
		}

		// Mouse messages go to the object whose CircleCollider2D is under the pointer, the nearest centre first.
		static void Mouse()
		{
			Camera camera = Camera.main;
			if (!camera) return;
			Vector2 point = camera.ScreenToWorldPoint(Input.mousePosition);
			GameObject hit = null;
			float best = float.MaxValue;
			foreach (CircleCollider2D c in Object.FindObjectsOfType<CircleCollider2D>().Where(c => c.enabled))
			{
				float d = Vector2.Distance(c.transform.position, point);
				if (d <= c.radius * Mathf.Max(Math.Abs(c.transform.localScale.x), Math.Abs(c.transform.localScale.y)) && d < best)
				{
					best = d;
					hit = c.gameObject;
				}
			}
			if (hit != hovered)
			{
				if (hovered) SendAll(hovered, "OnMouseExit");
				if (hit) SendAll(hit, "OnMouseEnter");
				hovered = hit;
			}
			if (Input.mouseDown && hit) SendAll(pressed = hit, "OnMouseDown");
			if (Input.mouseUp && pressed)
			{
				SendAll(pressed, "OnMouseUp");
				if (pressed == hit) SendAll(pressed, "OnMouseUpAsButton");
				pressed = null;
			}
		}

		// No gravity: velocity from forces and impulses, slowed by drag; a DistanceJoint2D keeps the body
		// within its distance of connectedAnchor.
		static void Physics()
		{
			float dt = Time.deltaTime;
			foreach (Rigidbody2D rb in Object.FindObjectsOfType<Rigidbody2D>())
			{
				rb.velocity = (rb.velocity + rb.force * dt) * (1 / (1 + dt * rb.drag));
				rb.force = Vector2.zero;
				Vector2 position = (Vector2)rb.transform.position + rb.velocity * dt;
				DistanceJoint2D joint = rb.GetComponent<DistanceJoint2D>();
				// Unity's DistanceJoint2D, unless maxDistanceOnly is set, also pushes a body that
				// is too close back out to the distance. This stub only stops a body from going
				// beyond it, and then stops the body outright.
				if (joint && joint.enabled && Vector2.Distance(position, joint.connectedAnchor) > joint.distance)
				{
					position = joint.connectedAnchor + (position - joint.connectedAnchor).normalized * joint.distance;
					rb.velocity = Vector2.zero;
				}
				rb.transform.position = new Vector3(position.x, position.y, rb.transform.position.z);
			}
		}
	}
}
