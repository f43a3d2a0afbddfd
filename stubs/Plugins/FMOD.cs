// Stand-in for FMOD Studio and its Unity integration: events and VCAs by path keep their state and log what plays.
using System.Collections.Generic;
using UnityEngine;

namespace FMOD
{
	public struct ATTRIBUTES_3D
	{
		public Vector3 position;
	}
}

// FMOD calls return a result code; src ignores every one, so these return void.
namespace FMOD.Studio
{
	public enum STOP_MODE { ALLOWFADEOUT }

	public struct CPU_USAGE
	{
	}

	public class System
	{
		private readonly Dictionary<string, VCA> m_vcas = new Dictionary<string, VCA>();

		public void getCPUUsage(out CPU_USAGE usage)
		{
			usage = new CPU_USAGE();
		}

		/// <summary>
		/// Any path yields a VCA here, but FMOD gives an error for a path in no loaded bank.
		/// </summary>
		public void getVCA(string path, out VCA vca)
		{
			if (!m_vcas.TryGetValue(path, out vca))
			{
				vca = new VCA(path);
				m_vcas.Add(path, vca);
			}
		}
	}

	public class VCA
	{
		private readonly string m_path;
		private float m_level = 1f;

		internal VCA(string path)
		{
			m_path = path;
		}

		public void setFaderLevel(float level)
		{
			m_level = level;
			Debug.Log("FMOD VCA " + m_path + " fader " + level);
		}

		public void getFaderLevel(out float level)
		{
			level = m_level;
		}
	}

	public class EventInstance
	{
		private readonly Dictionary<string, float> m_parameters = new Dictionary<string, float>();
		private ATTRIBUTES_3D m_attributes;

		internal EventInstance(string path)
		{
			Path = path;
		}

		// Host side: what tests look at.
		public string Path { get; }
		public bool IsPlaying { get; private set; }
		public bool IsReleased { get; private set; }

		public void start()
		{
			IsPlaying = true;
			Debug.Log("FMOD start " + Path);
		}

		/// <summary>
		/// The mode is ignored and the instance stops at once, where FMOD's ALLOWFADEOUT lets the
		/// event fade out first.
		/// </summary>
		public void stop(STOP_MODE mode)
		{
			if (!IsPlaying) return;
			IsPlaying = false;
			Debug.Log("FMOD stop " + Path);
		}

		public void release()
		{
			IsReleased = true;
		}

		public void set3DAttributes(ATTRIBUTES_3D attributes)
		{
			m_attributes = attributes;
		}

		public void setParameterValue(string name, float value)
		{
			m_parameters[name] = value;
		}

		public void getParameterValue(string name, out float value)
		{
			m_parameters.TryGetValue(name, out value);
		}
	}
}

namespace FMODUnity
{
	public sealed class EventRefAttribute : global::System.Attribute { }

	public static class RuntimeManager
	{
		public static FMOD.Studio.System StudioSystem { get; } = new FMOD.Studio.System();

		// Host side: every instance created, in order.
		public static List<FMOD.Studio.EventInstance> CreatedInstances { get; } = new List<FMOD.Studio.EventInstance>();

		public static FMOD.Studio.EventInstance CreateInstance(string path)
		{
			var instance = new FMOD.Studio.EventInstance(path);
			CreatedInstances.Add(instance);
			return instance;
		}

		/// <summary>
		/// Sets the position once and ignores the rigidbody, where FMOD keeps the event following
		/// the object.
		/// </summary>
		public static void AttachInstanceToGameObject(FMOD.Studio.EventInstance instance, Transform transform, Rigidbody rigidBody)
		{
			instance.set3DAttributes(transform.gameObject.To3DAttributes());
		}
	}

	public static class RuntimeUtils
	{
		public static FMOD.ATTRIBUTES_3D To3DAttributes(this GameObject go)
		{
			return new FMOD.ATTRIBUTES_3D { position = go.transform.position };
		}
	}
}
