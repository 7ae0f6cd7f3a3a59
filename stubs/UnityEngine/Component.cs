// Stand-in for the Unity engine: Component, Behaviour, MonoBehaviour (messages by name, Invoke, coroutines), Coroutine, WaitForSeconds.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Component : Object
	{
		internal GameObject go;

		// Lifecycle state: Awake called, Start called, OnEnable called (and no OnDisable since).
		internal bool awake, started, live;

		static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

		public GameObject gameObject => go;
		public Transform transform => go.transform;
		public override string name { get => go.name; set => go.name = value; }
		public string tag { get => go.tag; set => go.tag = value; }

		public bool CompareTag(string tag) => go.CompareTag(tag);
		public T GetComponent<T>() => go.GetComponent<T>();
		public T[] GetComponents<T>() => go.GetComponents<T>();
		public T GetComponentInChildren<T>() => go.GetComponentInChildren<T>();
		public T[] GetComponentsInChildren<T>() => go.GetComponentsInChildren<T>();

		internal virtual bool canRun => true;

		// Calls the method of that name (private too, found through the base classes) when the type has one.
		internal void Send(string methodName, object arg = null)
		{
			Type type = GetType();
			if (!methods.TryGetValue((type, methodName), out MethodInfo m))
			{
				for (Type t = type; m == null && t != null; t = t.BaseType)
					m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
						.FirstOrDefault(x => x.Name == methodName && x.GetParameters().Length <= 1);
				methods[(type, methodName)] = m;
			}
			m?.Invoke(this, BindingFlags.DoNotWrapExceptions, null, m.GetParameters().Length == 0 ? null : new[] { arg }, null);
		}

		// Awake when first active in the hierarchy; OnEnable/OnDisable when it comes to run or stops.
		internal void Wake()
		{
			if (destroyed)
				return;
			if (!awake && go.activeInHierarchy)
			{
				awake = true;
				Send("Awake");
			}
			bool on = !destroyed && go.activeInHierarchy && canRun;
			if (on == live)
				return;
			live = on;
			if (!go.activeInHierarchy)
				Coroutine.running.RemoveAll(c => ReferenceEquals(c.owner, this));
			Send(on ? "OnEnable" : "OnDisable");
		}

		internal void Kill()
		{
			if (live)
			{
				live = false;
				Send("OnDisable");
			}
			if (awake)
				Send("OnDestroy");
			destroyed = true;
			go.components.Remove(this);
		}
	}

	public class Behaviour : Component
	{
		bool isEnabled = true;

		public bool enabled
		{
			get => isEnabled;
			set
			{
				if (isEnabled == value)
					return;
				isEnabled = value;
				Wake();
			}
		}

		internal override bool canRun => isEnabled;
	}

	public class MonoBehaviour : Behaviour
	{
		// Pending Invoke/InvokeRepeating calls (scaled time; repeating ones have a rate above 0).
		internal sealed class Invocation
		{
			internal MonoBehaviour owner;
			internal string method;
			internal float time, rate;
		}

		internal static readonly List<Invocation> invokes = new List<Invocation>();

		public void Invoke(string methodName, float time) => InvokeRepeating(methodName, time, 0f);

		public void InvokeRepeating(string methodName, float time, float repeatRate) =>
			invokes.Add(new Invocation { owner = this, method = methodName, time = Time.time + time, rate = repeatRate });

		public void CancelInvoke() => invokes.RemoveAll(i => ReferenceEquals(i.owner, this));
		public void CancelInvoke(string methodName) => invokes.RemoveAll(i => ReferenceEquals(i.owner, this) && i.method == methodName);

		// Runs the routine to its first yield now; it goes on in later frames.
		public Coroutine StartCoroutine(IEnumerator routine)
		{
			var c = new Coroutine { owner = this, routine = routine };
			if (c.Advance())
				Coroutine.running.Add(c);
			return c;
		}

		// Each frame: the invokes that are due, then the coroutines whose wait is over. Those of destroyed behaviours end.
		internal static void RunDue()
		{
			invokes.RemoveAll(i => i.owner.destroyed);
			foreach (Invocation i in invokes.ToArray())
			{
				if (i.time > Time.time || !invokes.Contains(i))
					continue;
				if (i.rate > 0f)
					i.time += i.rate;
				else
					invokes.Remove(i);
				i.owner.Send(i.method);
			}
			Coroutine.running.RemoveAll(c => c.owner.destroyed);
			foreach (Coroutine c in Coroutine.running.ToArray())
				if (PlayerLoop.frame >= c.frame && Time.time >= c.time && Coroutine.running.Contains(c) && !c.Advance())
					Coroutine.running.Remove(c);
		}
	}

	// A running coroutine: resumes at the next frame after a null, or once its WaitForSeconds has passed.
	public sealed class Coroutine
	{
		internal static readonly List<Coroutine> running = new List<Coroutine>();

		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal int frame;
		internal float time;

		internal Coroutine() { }

		internal bool Advance()
		{
			if (!routine.MoveNext())
				return false;
			frame = PlayerLoop.frame + 1;
			time = routine.Current is WaitForSeconds w ? Time.time + w.seconds : 0f;
			return true;
		}
	}

	public sealed class WaitForSeconds
	{
		internal readonly float seconds;

		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}
}
