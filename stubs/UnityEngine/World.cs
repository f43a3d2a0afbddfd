// Stand-in for the engine's player loop internals: scene objects, messages by name, coroutines and destruction.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	internal static class World
	{
		internal static readonly List<GameObject> Objects = new List<GameObject>();
		internal static readonly List<Coroutine> Coroutines = new List<Coroutine>();
		internal static readonly Dictionary<int, string> SceneNames = new Dictionary<int, string>();
		internal static int FrameCount;

		static readonly List<MonoBehaviour> s_startQueue = new List<MonoBehaviour>();
		static readonly List<Object> s_destroyQueue = new List<Object>();
		static readonly Dictionary<(Type, string, Type, bool), MethodInfo> s_methods =
			new Dictionary<(Type, string, Type, bool), MethodInfo>();
		static List<Component> s_loadCreated;
		static bool s_endOfFramePhase;

		internal static bool Loading => s_loadCreated != null;

		internal static void Reset()
		{
			foreach (GameObject go in Objects)
			{
				go.m_destroyed = true;
				go.m_components.ForEach(c => c.m_destroyed = true);
			}
			Objects.Clear();
			Coroutines.Clear();
			SceneNames.Clear();
			s_startQueue.Clear();
			s_destroyQueue.Clear();
			s_loadCreated = null;
			FrameCount = 0;
		}

		internal static List<Component> ActiveComponents()
		{
			List<Component> list = new List<Component>();
			foreach (GameObject go in Objects)
			{
				if (go.activeInHierarchy)
				{
					list.AddRange(go.m_components);
				}
			}
			return list;
		}

		internal static void Created(Component c)
		{
			s_loadCreated?.Add(c);
		}

		internal static void BeginLoad()
		{
			s_loadCreated = new List<Component>();
		}

		internal static void EndLoad()
		{
			List<Component> created = s_loadCreated;
			s_loadCreated = null;
			created.ForEach(Sync);
		}

		internal static void Refresh(GameObject go)
		{
			foreach (Component c in go.m_components.ToArray())
			{
				Sync(c);
			}
			foreach (Transform child in go.transform.m_children.ToArray())
			{
				Refresh(child.gameObject);
			}
		}

		// Brings a script's Awake/OnEnable/OnDisable state in line with its enabled flag and its object's activity.
		internal static void Sync(Component c)
		{
			if (c is not MonoBehaviour mb || mb.m_destroyed || mb.m_gameObject is null)
			{
				return;
			}
			bool active = mb.m_gameObject.activeInHierarchy;
			if (!active)
			{
				StopCoroutines(mb);
			}
			else if (!mb.m_awoken && !Loading)
			{
				mb.m_awoken = true;
				Send(mb, "Awake");
			}
			bool live = mb.m_awoken && mb.m_enabled && !mb.m_destroyed && mb.m_gameObject.activeInHierarchy;
			if (live == mb.m_live)
			{
				return;
			}
			mb.m_live = live;
			if (live && !mb.m_started)
			{
				s_startQueue.Add(mb);
			}
			Send(mb, live ? "OnEnable" : "OnDisable");
		}

		internal static void RunStarts()
		{
			MonoBehaviour[] pending = s_startQueue.ToArray();
			s_startQueue.Clear();
			foreach (MonoBehaviour mb in pending)
			{
				if (mb.m_live && !mb.m_started)
				{
					mb.m_started = true;
					Send(mb, "Start");
				}
			}
		}

		// Sends a message to every started script that is enabled on an active object.
		internal static void Broadcast(string message)
		{
			List<MonoBehaviour> list = new List<MonoBehaviour>();
			foreach (GameObject go in Objects)
			{
				foreach (Component c in go.m_components)
				{
					if (c is MonoBehaviour mb && mb.m_live && mb.m_started)
					{
						list.Add(mb);
					}
				}
			}
			foreach (MonoBehaviour mb in list)
			{
				if (mb.m_live)
				{
					Send(mb, message);
				}
			}
		}

		internal static void SendToObject(GameObject go, string message, object arg)
		{
			foreach (Component c in go.m_components.ToArray())
			{
				if (c is MonoBehaviour mb && !mb.m_destroyed)
				{
					Send(mb, message, arg, true);
				}
			}
		}

		// Calls the named method (any visibility, declared on the type or a base type) with 0 or 1 argument.
		internal static bool Send(MonoBehaviour mb, string message, object arg = null, bool hasArg = false)
		{
			MethodInfo m = FindMethod(mb.GetType(), message, arg?.GetType(), hasArg);
			if (m == null)
			{
				return false;
			}
			try
			{
				m.Invoke(mb, m.GetParameters().Length == 0 ? null : new[] { arg });
			}
			catch (TargetInvocationException e)
			{
				Debug.LogException(e.InnerException);
			}
			return true;
		}

		static MethodInfo FindMethod(Type type, string name, Type argType, bool hasArg)
		{
			var key = (type, name, argType, hasArg);
			if (s_methods.TryGetValue(key, out MethodInfo found))
			{
				return found;
			}
			const BindingFlags flags = BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
			for (Type t = type; t != null && found == null; t = t.BaseType)
			{
				found = Array.Find(t.GetMethods(flags), m => m.Name == name && Accepts(m.GetParameters(), argType, hasArg));
			}
			return s_methods[key] = found;
		}

		static bool Accepts(ParameterInfo[] p, Type argType, bool hasArg) =>
			p.Length == 0 || hasArg && p.Length == 1 &&
			(argType == null ? !p[0].ParameterType.IsValueType : p[0].ParameterType.IsAssignableFrom(argType));

		internal static void Step(Coroutine c)
		{
			bool more;
			try
			{
				more = c.m_routine.MoveNext();
			}
			catch (Exception e)
			{
				Debug.LogException(e);
				more = false;
			}
			if (!more || c.m_stopped)
			{
				Finish(c);
				return;
			}
			object yielded = c.m_routine.Current;
			c.m_endOfFrame = yielded is WaitForEndOfFrame;
			// Only WaitForEndOfFrame and WaitForSeconds are honoured here; anything else, a nested
			// coroutine included, resumes next frame, whereas Unity waits for a nested one to
			// finish.
			c.m_frame = FrameCount + (c.m_endOfFrame && !s_endOfFramePhase ? 0 : 1);
			c.m_time = yielded is WaitForSeconds w ? Time.time + w.m_seconds : float.NegativeInfinity;
			if (!Coroutines.Contains(c))
			{
				Coroutines.Add(c);
			}
		}

		internal static void Finish(Coroutine c)
		{
			c.m_stopped = true;
			Coroutines.Remove(c);
		}

		static void StopCoroutines(MonoBehaviour mb)
		{
			Coroutines.FindAll(c => c.m_owner == (object)mb).ForEach(Finish);
		}

		// Resumes the coroutines that are due: the ones waiting for the end of the frame, or the others.
		internal static void RunCoroutines(bool endOfFrame)
		{
			s_endOfFramePhase = endOfFrame;
			foreach (Coroutine c in Coroutines.ToArray())
			{
				if (c.m_stopped || c.m_endOfFrame != endOfFrame || FrameCount < c.m_frame || Time.time < c.m_time)
				{
					continue;
				}
				if (c.m_owner.m_destroyed || !c.m_owner.gameObject.activeInHierarchy)
				{
					Finish(c);
					continue;
				}
				Step(c);
			}
			s_endOfFramePhase = false;
		}

		internal static void QueueDestroy(Object obj)
		{
			if (obj is not null)
			{
				s_destroyQueue.Add(obj);
			}
		}

		internal static void FlushDestroys()
		{
			while (s_destroyQueue.Count > 0)
			{
				Object[] list = s_destroyQueue.ToArray();
				s_destroyQueue.Clear();
				foreach (Object o in list)
				{
					DestroyNow(o);
				}
			}
		}

		// OnDisable to the live scripts, then OnDestroy to the awoken ones, then the objects are gone.
		internal static void DestroyNow(Object obj)
		{
			// A Transform is skipped here without a message; Unity logs an error when asked to
			// destroy one.
			if (obj is null || obj.m_destroyed || obj is Transform)
			{
				return;
			}
			List<GameObject> objects = new List<GameObject>();
			List<Component> comps = new List<Component>();
			if (obj is GameObject go)
			{
				Subtree(go, objects);
				objects.ForEach(g => comps.AddRange(g.m_components));
			}
			else
			{
				comps.Add(obj as Component);
			}
			foreach (Component c in comps)
			{
				if (c is MonoBehaviour mb && mb.m_live)
				{
					mb.m_live = false;
					Send(mb, "OnDisable");
				}
			}
			foreach (Component c in comps)
			{
				if (c is MonoBehaviour mb && mb.m_awoken)
				{
					Send(mb, "OnDestroy");
				}
			}
			obj.m_destroyed = true;
			foreach (Component c in comps)
			{
				if (c is null)
				{
					continue;
				}
				c.m_destroyed = true;
				if (c == (object)obj)
				{
					c.m_gameObject?.m_components.Remove(c);
				}
				if (c is MonoBehaviour mb)
				{
					StopCoroutines(mb);
				}
			}
			if (obj is GameObject root)
			{
				root.transform.m_parent?.m_children.Remove(root.transform);
				root.transform.m_parent = null;
				objects.ForEach(g => { g.m_destroyed = true; Objects.Remove(g); });
			}
		}

		// Takes a hierarchy out of the scene (it became part of an asset).
		internal static void Unlist(GameObject go)
		{
			List<GameObject> objects = new List<GameObject>();
			Subtree(go, objects);
			objects.ForEach(g => Objects.Remove(g));
		}

		internal static void Subtree(GameObject go, List<GameObject> list)
		{
			list.Add(go);
			foreach (Transform child in go.transform.m_children)
			{
				Subtree(child.gameObject, list);
			}
		}
	}
}
