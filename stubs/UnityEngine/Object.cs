// Stand-in for the Unity engine's object model: Object, GameObject, Component, Transform, Behaviour and
// MonoBehaviour, with only the members the game's scripts call. Engine.cs runs their messages.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Object
	{
		internal bool destroyed;
		public virtual string name { get; set; }

		// Unity's null: a destroyed object compares equal to null and is false.
		public static implicit operator bool(Object o) => !(o is null) && !o.destroyed;
		public static bool operator ==(Object a, Object b) => a ? ReferenceEquals(a, b) : !b;
		public static bool operator !=(Object a, Object b) => !(a == b);
		public override bool Equals(object o) => ReferenceEquals(this, o);
		public override int GetHashCode() => base.GetHashCode();

		public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
		{
			GameObject copy = Engine.Clone(original, null);
			copy.transform.position = position;
			return Engine.Wake(copy);
		}

		public static GameObject Instantiate(GameObject original, Transform parent) => Engine.Wake(Engine.Clone(original, parent));

		// Done at the end of the frame.
		public static void Destroy(Object o)
		{
			if (o is GameObject g && !g.doomed)
			{
				g.doomed = true;
				Engine.doomed.Add(g);
			}
		}

		public static void DontDestroyOnLoad(Object o) => ((o as GameObject) ?? ((Component)o).gameObject).kept = true;

		// The active components of type T, in the order they were made.
		public static T[] FindObjectsOfType<T>() => Engine.objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<T>()).ToArray();
	}

	public class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool asset, kept, doomed;
		public bool activeSelf { get; private set; } = true;
		public string tag = "Untagged";
		public Transform transform { get; }

		public GameObject(string name, params Type[] components)
		{
			this.name = name;
			transform = (Transform)AddComponent(components.FirstOrDefault(t => t.IsSubclassOf(typeof(Transform))) ?? typeof(Transform));
			foreach (Type type in components.Where(t => !t.IsSubclassOf(typeof(Transform))))
				AddComponent(type);
			Engine.objects.Add(this);
		}

		// A prefab is an asset, so it and its children are never active in the scene.
		public bool activeInHierarchy => activeSelf && !destroyed && (transform.parentT is null ? !asset : transform.parentT.gameObject.activeInHierarchy);

		public Component AddComponent(Type type)
		{
			Component c = (Component)Activator.CreateInstance(type);
			c.gameObject = this;
			components.Add(c);
			return c;
		}

		public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

		public void SetActive(bool value)
		{
			bool was = activeInHierarchy;
			activeSelf = value;
			if (was != activeInHierarchy)
				Engine.Activate(this, value, false);
		}

		internal IEnumerable<GameObject> Tree() => new[] { this }.Concat(transform.children.SelectMany(t => t.gameObject.Tree()));

		public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
		public T[] GetComponentsInChildren<T>() => Tree().SelectMany(g => g.components.OfType<T>()).ToArray();
		public T GetComponentInChildren<T>() => GetComponentsInChildren<T>().FirstOrDefault();

		public T[] GetComponentsInParent<T>()
		{
			List<T> found = new List<T>();
			for (Transform t = transform; !(t is null); t = t.parentT)
				found.AddRange(t.gameObject.components.OfType<T>());
			return found.ToArray();
		}

		public T GetComponentInParent<T>() => GetComponentsInParent<T>().FirstOrDefault();
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
		public override string name { get => gameObject.name; set => gameObject.name = value; }

		public T GetComponent<T>() => gameObject.GetComponent<T>();
		public T[] GetComponentsInChildren<T>() => gameObject.GetComponentsInChildren<T>();
		public bool CompareTag(string tag) => gameObject.tag == tag;
	}

	public class Transform : Component, IEnumerable
	{
		internal Transform parentT;
		internal readonly List<Transform> children = new List<Transform>();
		public Vector3 localPosition;
		public Vector3 localScale = new Vector3(1, 1, 1);

		// No rotation and no inherited scale: a child sits at its parent's position plus its own.
		public Vector3 position
		{
			get => parentT is null ? localPosition : parentT.position + localPosition;
			set => localPosition = parentT is null ? value : value - parentT.position;
		}

		public Transform parent => parentT;

		public void SetParent(Transform parent)
		{
			parentT?.children.Remove(this);
			parentT = parent;
			parent?.children.Add(this);
		}

		public IEnumerator GetEnumerator() => children.ToArray().GetEnumerator();
	}

	// A UI object's position is in screen pixels; there is no layout, so anchoredPosition and sizeDelta are kept as set.
	public class RectTransform : Transform
	{
		public Vector2 anchoredPosition;
		public Vector2 sizeDelta;
		public Rect rect => new Rect(0, 0, sizeDelta.x, sizeDelta.y);
	}

	public class Behaviour : Component
	{
		internal bool awoken, started, on = true;

		public bool enabled
		{
			get => on;
			set
			{
				if (on == value) return;
				on = value;
				if (awoken && gameObject.activeInHierarchy)
					Engine.Send(this, value ? "OnEnable" : "OnDisable");
			}
		}
	}

	public class MonoBehaviour : Behaviour
	{
		// Runs to the first yield at once, then on later frames.
		public void StartCoroutine(IEnumerator routine) => Engine.Resume(new Engine.Routine { owner = this, it = routine });

		public void Invoke(string methodName, float time) => Engine.invokes.Add((this, methodName, Time.time + time));
	}
}
