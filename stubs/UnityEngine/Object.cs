// Stand-in for UnityEngine.Object: names, Unity's "destroyed is null" semantics, Destroy, Find and Instantiate.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Object
	{
		static int s_nextId;

		internal readonly int m_id = ++s_nextId;
		internal string m_name = string.Empty;
		internal bool m_destroyed;

		public string name
		{
			get { return NameHolder.m_name; }
			set { NameHolder.m_name = value; }
		}

		internal virtual Object NameHolder => this;

		static bool IsNull(Object o) => o is null || o.m_destroyed;

		public static bool operator ==(Object a, Object b)
		{
			bool an = IsNull(a), bn = IsNull(b);
			return an || bn ? an && bn : ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b) => !(a == b);

		public static implicit operator bool(Object o) => !IsNull(o);

		public override bool Equals(object other) => other is Object o ? this == o : other == null && IsNull(this);
		public override int GetHashCode() => m_id;
		public override string ToString() => name + " (" + GetType().FullName + ")";

		// Takes effect at the end of the current frame.
		public static void Destroy(Object obj)
		{
			World.QueueDestroy(obj);
		}

		public static void DestroyImmediate(Object obj)
		{
			World.DestroyNow(obj);
		}

		public static void DontDestroyOnLoad(Object target)
		{
			GameObject go = target as GameObject ?? (target as Component)?.gameObject;
			if (go is not null)
			{
				// Marks the root of the hierarchy here, while Unity applies DontDestroyOnLoad only
				// to root objects and logs a warning for a child.
				go.transform.root.gameObject.m_dontDestroy = true;
			}
		}

		public static T FindObjectOfType<T>()
		{
			foreach (Component c in World.ActiveComponents())
			{
				if (c is T t)
				{
					return t;
				}
			}
			return default;
		}

		public static T[] FindObjectsOfType<T>()
		{
			List<T> found = new List<T>();
			foreach (Component c in World.ActiveComponents())
			{
				if (c is T t)
				{
					found.Add(t);
				}
			}
			return found.ToArray();
		}

		public static Object Instantiate(Object original) => Cloner.Clone(original, null, Quaternion.identity);

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) =>
			Cloner.Clone(original, position, rotation);

		public static T Instantiate<T>(T original) where T : Object => (T)Instantiate((Object)original);
	}
}
