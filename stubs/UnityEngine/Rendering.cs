// Stand-ins for UnityEngine.Renderer, MeshRenderer, Material, Sprite and ParticleSystem: data only, nothing is drawn.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Material : Object
	{
		readonly Dictionary<string, Color> m_colors = new Dictionary<string, Color>();

		public Material()
		{
		}

		public Material(Material source)
		{
			m_name = source.m_name;
			m_colors = new Dictionary<string, Color>(source.m_colors);
		}

		public Color color
		{
			get { return GetColor("_Color"); }
			set { SetColor("_Color", value); }
		}

		public Color GetColor(string name) => m_colors.TryGetValue(name, out Color c) ? c : default;

		public void SetColor(string name, Color value)
		{
			m_colors[name] = value;
		}
	}

	public class Renderer : Component
	{
		[SerializeField] bool m_enabled = true;
		[SerializeField] Material m_material;

		public bool enabled
		{
			get { return m_enabled; }
			set { m_enabled = value; }
		}

		// The instance the renderer holds (made on first use); it is not copied per renderer as Unity would.
		public Material material
		{
			get { return m_material ??= new Material(); }
			set { m_material = value; }
		}

		public Material sharedMaterial
		{
			get { return m_material; }
			set { m_material = value; }
		}
	}

	public class MeshRenderer : Renderer
	{
	}

	public sealed class Sprite : Object
	{
	}

	public sealed class ParticleSystem : Component
	{
		[SerializeField] Color m_startColor = Color.white;
		[SerializeField] Vector3 m_velocityOverLifetime;

		public bool isPlaying { get; private set; }

		public MainModule main => new MainModule(this);
		public VelocityOverLifetimeModule velocityOverLifetime => new VelocityOverLifetimeModule(this);

		/// <summary>
		/// isPlaying never turns false again here, whereas Unity clears it once a non-looping
		/// system has finished.
		/// </summary>
		public void Play()
		{
			isPlaying = true;
		}

		// The modules write straight into their particle system, as in Unity.
		public struct MainModule
		{
			readonly ParticleSystem m_system;

			internal MainModule(ParticleSystem system)
			{
				m_system = system;
			}

			public Color startColor
			{
				get { return m_system.m_startColor; }
				set { m_system.m_startColor = value; }
			}
		}

		public struct VelocityOverLifetimeModule
		{
			readonly ParticleSystem m_system;

			internal VelocityOverLifetimeModule(ParticleSystem system)
			{
				m_system = system;
			}

			public float x
			{
				get { return m_system.m_velocityOverLifetime.x; }
				set { m_system.m_velocityOverLifetime.x = value; }
			}

			public float y
			{
				get { return m_system.m_velocityOverLifetime.y; }
				set { m_system.m_velocityOverLifetime.y = value; }
			}

			public float z
			{
				get { return m_system.m_velocityOverLifetime.z; }
				set { m_system.m_velocityOverLifetime.z = value; }
			}
		}
	}
}
