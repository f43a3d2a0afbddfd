// Stand-ins for UnityEngine.Animator, AudioSource and AudioClip: they record what was asked of them.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Animator : Behaviour
	{
		readonly Dictionary<string, bool> m_bools = new Dictionary<string, bool>();
		internal string m_state;

		/// <summary>
		/// Only records the state name: layer and time are ignored and nothing animates, unlike
		/// Unity.
		/// </summary>
		public void Play(string stateName, int layer = -1, float normalizedTime = float.NegativeInfinity)
		{
			m_state = stateName;
		}

		public bool GetBool(string name) => m_bools.TryGetValue(name, out bool value) && value;

		public void SetBool(string name, bool value)
		{
			m_bools[name] = value;
		}
	}

	public sealed class AudioClip : Object
	{
	}

	public class AudioSource : Behaviour
	{
		[SerializeField] AudioClip m_clip;
		internal AudioClip m_lastPlayed;

		public AudioClip clip
		{
			get { return m_clip; }
			set { m_clip = value; }
		}

		public void Play()
		{
			m_lastPlayed = m_clip;
		}

		public void PlayOneShot(AudioClip clip)
		{
			m_lastPlayed = clip;
		}
	}
}
