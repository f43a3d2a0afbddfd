// Stand-in for UnityEngine.GameObject: a named, tagged, layered node holding components.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class GameObject : Object
	{
		internal readonly List<Component> m_components = new List<Component>();
		internal Transform m_transform;
		internal bool m_activeSelf = true;
		internal bool m_asset;
		internal bool m_dontDestroy;

		public GameObject() : this("New Game Object")
		{
		}

		public GameObject(string name)
		{
			m_name = name;
			m_transform = new Transform();
			Attach(m_transform);
			World.Objects.Add(this);
		}

		/// <summary>
		/// Any string is accepted in this stub, while Unity throws when the tag is not defined in
		/// the tag manager.
		/// </summary>
		public string tag { get; set; } = "Untagged";
		public int layer { get; set; }
		public Transform transform => m_transform;
		public GameObject gameObject => this;
		public bool activeSelf => m_activeSelf;

		// Assets (registered prefabs and everything under them) are never active in the hierarchy.
		public bool activeInHierarchy =>
			m_activeSelf && (m_transform.m_parent is null ? !m_asset : m_transform.m_parent.gameObject.activeInHierarchy);

		internal bool ActiveInTree =>
			m_activeSelf && (m_transform.m_parent is null || m_transform.m_parent.gameObject.ActiveInTree);

		public void SetActive(bool value)
		{
			if (m_activeSelf == value)
			{
				return;
			}
			m_activeSelf = value;
			World.Refresh(this);
		}

		internal void Attach(Component c)
		{
			c.m_gameObject = this;
			m_components.Add(c);
			World.Created(c);
		}

		public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

		// Adding a RectTransform replaces the Transform (keeping parent, children and local pose).
		public Component AddComponent(Type componentType)
		{
			if (typeof(Transform).IsAssignableFrom(componentType))
			{
				return ReplaceTransform(componentType);
			}
			Component c = (Component)Activator.CreateInstance(componentType, true);
			Attach(c);
			World.Sync(c);
			return c;
		}

		internal Transform ReplaceTransform(Type transformType)
		{
			Transform old = m_transform;
			Transform t = (Transform)Activator.CreateInstance(transformType, true);
			t.m_gameObject = this;
			t.m_localPosition = old.m_localPosition;
			t.m_localRotation = old.m_localRotation;
			t.m_localScale = old.m_localScale;
			t.m_parent = old.m_parent;
			t.m_children.AddRange(old.m_children);
			t.m_parent?.m_children.Insert(t.m_parent.m_children.IndexOf(old), t);
			t.m_parent?.m_children.Remove(old);
			foreach (Transform child in t.m_children)
			{
				child.m_parent = t;
			}
			m_components[0] = t;
			m_transform = t;
			old.m_destroyed = true;
			return t;
		}

		public T GetComponent<T>()
		{
			foreach (Component c in m_components)
			{
				if (c is T t)
				{
					return t;
				}
			}
			return default;
		}

		public T[] GetComponents<T>()
		{
			List<T> found = new List<T>();
			Collect(found, false, true);
			return found.ToArray();
		}

		public T GetComponentInChildren<T>(bool includeInactive = false)
		{
			T[] all = GetComponentsInChildren<T>(includeInactive);
			return all.Length > 0 ? all[0] : default;
		}

		// Self first, then children depth first; inactive objects are skipped unless asked for.
		public T[] GetComponentsInChildren<T>(bool includeInactive = false)
		{
			List<T> found = new List<T>();
			if (includeInactive || ActiveInTree)
			{
				Collect(found, includeInactive, false);
			}
			return found.ToArray();
		}

		void Collect<T>(List<T> found, bool includeInactive, bool selfOnly)
		{
			foreach (Component c in m_components)
			{
				if (c is T t)
				{
					found.Add(t);
				}
			}
			if (selfOnly)
			{
				return;
			}
			foreach (Transform child in m_transform.m_children)
			{
				if (includeInactive || child.gameObject.m_activeSelf)
				{
					child.gameObject.Collect(found, includeInactive, false);
				}
			}
		}

		/// <summary>
		/// Inactive parents are searched too in this stub, while Unity by default returns only
		/// components on active GameObjects.
		/// </summary>
		public T GetComponentInParent<T>()
		{
			for (Transform t = m_transform; t is not null; t = t.m_parent)
			{
				T found = t.gameObject.GetComponent<T>();
				if (found != null)
				{
					return found;
				}
			}
			return default;
		}

		public void SendMessage(string methodName)
		{
			Send(methodName, null, false);
		}

		public void SendMessage(string methodName, object value)
		{
			Send(methodName, value, true);
		}

		void Send(string methodName, object value, bool hasArg)
		{
			bool received = false;
			foreach (Component c in m_components.ToArray())
			{
				received |= c is MonoBehaviour mb && World.Send(mb, methodName, value, hasArg);
			}
			if (!received)
			{
				Debug.LogError("SendMessage " + methodName + " has no receiver!");
			}
		}

		// A name, or a path "a/b" (a leading '/' anchors it at a root); active objects only.
		public static GameObject Find(string name)
		{
			string[] parts = name.Split('/');
			foreach (GameObject go in World.Objects)
			{
				if (go.activeInHierarchy && MatchesPath(go.m_transform, parts))
				{
					return go;
				}
			}
			return null;
		}

		static bool MatchesPath(Transform t, string[] parts)
		{
			for (int i = parts.Length - 1; i >= 0; i--)
			{
				if (i == 0 && parts[0].Length == 0)
				{
					return t is null;
				}
				if (t is null || t.gameObject.m_name != parts[i])
				{
					return false;
				}
				t = t.m_parent;
			}
			return true;
		}

		/// <summary>
		/// A tag that is not defined gives null in this stub, while Unity throws for it.
		/// </summary>
		public static GameObject FindGameObjectWithTag(string tag)
		{
			foreach (GameObject go in World.Objects)
			{
				if (go.activeInHierarchy && go.tag == tag)
				{
					return go;
				}
			}
			return null;
		}
	}
}
