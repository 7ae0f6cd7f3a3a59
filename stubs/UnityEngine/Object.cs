// Stand-in for the Unity engine: Object, the base of engine objects (name, Destroy, Instantiate, FindObjectsOfType, null once destroyed).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
	public class Object
	{
		string objectName;
		internal bool destroyed;

		static readonly List<(Object obj, float time)> doomed = new List<(Object, float)>();

		public virtual string name { get => objectName; set => objectName = value; }

		// A destroyed object compares equal to null, as in the engine.
		public static bool operator ==(Object a, Object b)
		{
			bool aNull = (object)a == null || a.destroyed, bNull = (object)b == null || b.destroyed;
			return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b) => !(a == b);
		public static implicit operator bool(Object o) => o != null;
		public override bool Equals(object other) => other is Object o ? this == o : other == null && this == null;
		public override int GetHashCode() => RuntimeHelpers.GetHashCode(this);

		//MARK: Destroy

		public static void Destroy(Object obj) => Destroy(obj, 0f);

		// Takes effect at the end of the frame in which t (scaled) seconds have passed.
		public static void Destroy(Object obj, float t)
		{
			if (obj != null)
				doomed.Add((obj, Time.time + t));
		}

		internal static void DestroyDue()
		{
			List<(Object obj, float time)> due;
			while ((due = doomed.FindAll(d => d.time <= Time.time)).Count > 0)
			{
				doomed.RemoveAll(d => d.time <= Time.time);
				foreach ((Object obj, float time) d in due)
					DestroyNow(d.obj);
			}
		}

		internal static void ClearDestroys() => doomed.Clear();

		// A GameObject goes with its children; a component leaves its object (OnDisable, then OnDestroy).
		internal static void DestroyNow(Object obj)
		{
			if (obj == null)
				return;
			if (obj is GameObject g)
			{
				g.transform.parentTransform?.children.Remove(g.transform);
				g.Kill();
			}
			else if (obj is Component c)
				c.Kill();
			else
				obj.destroyed = true;
		}

		public static void DontDestroyOnLoad(Object target) => (target as GameObject ?? ((Component)target).gameObject).keep = true;

		// Components of type T on active objects.
		public static T[] FindObjectsOfType<T>() where T : Object => FindObjectsOfType<T>(false);

		// Components of type T on active objects, or on every object of the scene with includeInactive.
		public static T[] FindObjectsOfType<T>(bool includeInactive) where T : Object =>
			GameObject.all.Where(g => includeInactive || g.activeInHierarchy).SelectMany(g => g.components.OfType<T>()).ToArray();

		//MARK: Instantiate

		public static T Instantiate<T>(T original) where T : Object => (T)Clone(original, null, null);

		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object =>
			(T)Clone(original, position, rotation);

		// Clones the whole hierarchy of the original's object at the root, copying every field of every component;
		// references to objects inside the original hierarchy point at their clones. An active clone wakes up.
		static Object Clone(Object original, Vector3? position, Quaternion? rotation)
		{
			GameObject root = original as GameObject ?? ((Component)original).gameObject;
			var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
			MakeBlanks(root, map);
			foreach (KeyValuePair<object, object> pair in map.ToArray())
				CopyFields(pair.Key, pair.Value, map);
			foreach (GameObject g in map.Values.OfType<GameObject>().ToArray())
			{
				GameObject.all.Add(g);
				foreach (Component c in g.components)
					c.awake = c.started = c.live = false;
			}
			var copy = (GameObject)map[root];
			copy.name = root.name + "(Clone)";
			Transform t = copy.transform;
			t.parentTransform = null;
			t.localPosition = position ?? root.transform.position;
			t.localRotation = rotation ?? root.transform.rotation;
			copy.Refresh();
			return (Object)map[original];
		}

		static void MakeBlanks(GameObject g, Dictionary<object, object> map)
		{
			map[g] = RuntimeHelpers.GetUninitializedObject(typeof(GameObject));
			foreach (Component c in g.components)
				map[c] = RuntimeHelpers.GetUninitializedObject(c.GetType());
			foreach (Transform child in g.transform.children)
				MakeBlanks(child.gameObject, map);
		}

		static void CopyFields(object from, object to, Dictionary<object, object> map)
		{
			for (Type t = from.GetType(); t != null; t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					f.SetValue(to, Remap(f.GetValue(from), map));
		}

		// Objects of the hierarchy become their clones; arrays and lists are new ones; other class values
		// (the engine's and the game's own, as the engine's serializer does) are copied; the rest is shared.
		static object Remap(object v, Dictionary<object, object> map)
		{
			if (v == null)
				return null;
			if (map.TryGetValue(v, out object mapped))
				return mapped;
			Type type = v.GetType();
			if (v is Array a)
			{
				var copy = (Array)a.Clone();
				for (int i = 0; i < copy.Length; i++)
					copy.SetValue(Remap(copy.GetValue(i), map), i);
				return copy;
			}
			if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
			{
				var list = (IList)Activator.CreateInstance(type);
				foreach (object item in (IList)v)
					list.Add(Remap(item, map));
				return list;
			}
			if (!type.IsClass || v is Object || v is Delegate || (type.Namespace ?? "").StartsWith("System"))
				return v;
			object clone = RuntimeHelpers.GetUninitializedObject(type);
			map[v] = clone;
			CopyFields(v, clone, map);
			return clone;
		}
	}
}
