// The host's side of the stand-in loop: scene loading, frames, and setting serialized fields as a scene file would.
using System;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		public static int FrameCount => World.FrameCount;

		// Destroys every object at once, without messages; clears resources, coroutines, input and time.
		public static void Reset()
		{
			World.Reset();
			Resources.Reset();
			Input.Reset();
			Time.Reset();
			Physics.Reset();
		}

		// Objects made until EndLoad wait, as a scene being read does; EndLoad sends Awake and OnEnable in creation order.
		public static void BeginLoad()
		{
			World.BeginLoad();
		}

		public static void EndLoad()
		{
			World.EndLoad();
		}

		public static void LoadScene(string name, int buildIndex, Action build)
		{
			foreach (GameObject go in World.Objects.ToArray())
			{
				if (go.transform.parent is null && !go.m_dontDestroy)
				{
					World.DestroyNow(go);
				}
			}
			World.SceneNames[buildIndex] = name;
			Time.timeSinceLevelLoad = 0f;
			BeginLoad();
			build();
			EndLoad();
			foreach (Component c in World.ActiveComponents())
			{
				if (c is MonoBehaviour mb && mb.m_live)
				{
					World.Send(mb, "OnLevelWasLoaded", buildIndex, true);
				}
			}
		}

		// One frame: Start, fixed steps, Update, coroutines, LateUpdate, end-of-frame coroutines, destroys.
		public static void Frame(float deltaTime = 0.02f)
		{
			World.FrameCount++;
			Time.Advance(deltaTime);
			World.RunStarts();
			float frameDelta = Time.deltaTime;
			Time.deltaTime = Time.fixedDeltaTime;
			for (; Time.s_fixedAccumulator >= Time.fixedDeltaTime - 1e-6f; Time.s_fixedAccumulator -= Time.fixedDeltaTime)
			{
				World.Broadcast("FixedUpdate");
				Physics.Step(Time.fixedDeltaTime);
			}
			Time.deltaTime = frameDelta;
			World.Broadcast("Update");
			World.RunCoroutines(false);
			World.Broadcast("LateUpdate");
			World.RunCoroutines(true);
			World.FlushDestroys();
			Input.EndFrame();
		}

		// Sets an instance field of any visibility, declared on the target's type or a base type.
		public static void SetField(object target, string fieldName, object value)
		{
			const BindingFlags flags = BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
			for (Type t = target.GetType(); t != null; t = t.BaseType)
			{
				FieldInfo field = t.GetField(fieldName, flags);
				if (field != null)
				{
					field.SetValue(target, value);
					return;
				}
			}
			throw new MissingFieldException(target.GetType().Name, fieldName);
		}
	}
}
