// Stand-in for the Unity engine: GameObject (components, activity, tags, layers, SendMessage).
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public sealed class GameObject : Object
	{
		// Every living object, in the order made: the frames walk it.
		internal static readonly List<GameObject> all = new List<GameObject>();

		internal readonly List<Component> components = new List<Component>();
		internal bool keep;
		bool active = true;

		public string tag = "Untagged";
		public int layer;

		public Transform transform { get; private set; }
		public GameObject gameObject => this;

		// A RectTransform among the types gives the object a RectTransform instead of a Transform.
		public GameObject(string name, params Type[] components)
		{
			this.name = name;
			transform = (Transform)Activator.CreateInstance(components.Contains(typeof(RectTransform)) ? typeof(RectTransform) : typeof(Transform));
			transform.go = this;
			this.components.Add(transform);
			all.Add(this);
			foreach (Type type in components)
				if (type != typeof(RectTransform))
					AddComponent(type);
		}

		public bool activeSelf => active;
		public bool activeInHierarchy => active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

		public void SetActive(bool value)
		{
			if (active == value)
				return;
			active = value;
			Refresh();
		}

		public bool CompareTag(string tag) => this.tag == tag;

		public static GameObject[] FindGameObjectsWithTag(string tag) => all.Where(g => g.activeInHierarchy && g.tag == tag).ToArray();

		//MARK: Components

		public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

		internal Component AddComponent(Type type)
		{
			var c = (Component)Activator.CreateInstance(type, true);
			c.go = this;
			components.Add(c);
			c.Wake();
			return c;
		}

		public T GetComponent<T>()
		{
			foreach (Component c in components)
				if (c is T t)
					return t;
			return default;
		}

		public T[] GetComponents<T>() => components.OfType<T>().ToArray();

		// This object first, then its children depth first; active objects only.
		public T[] GetComponentsInChildren<T>() => Tree().Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<T>()).ToArray();
		public T GetComponentInChildren<T>() => GetComponentsInChildren<T>().FirstOrDefault();

		IEnumerable<GameObject> Tree() => transform.children.SelectMany(t => t.gameObject.Tree()).Prepend(this);

		// Calls the method of that name, private too, on every MonoBehaviour of the object that has one.
		public void SendMessage(string methodName, object value = null)
		{
			foreach (Component c in components.ToArray())
				if (c is MonoBehaviour)
					c.Send(methodName, value);
		}

		//MARK: Lifecycle

		// Brings the object and its children up to date with their activity (Awake, OnEnable, OnDisable).
		internal void Refresh()
		{
			foreach (Component c in components.ToArray())
				c.Wake();
			foreach (Transform child in transform.children.ToArray())
				child.gameObject.Refresh();
		}

		internal void Kill()
		{
			foreach (Component c in components.ToArray())
				c.Kill();
			foreach (Transform child in transform.children.ToArray())
				child.gameObject.Kill();
			destroyed = true;
			all.Remove(this);
		}
	}
}
