// Stand-in for UnityEngine.Component and Behaviour: the parts attached to a GameObject.
namespace UnityEngine
{
	public class Component : Object
	{
		internal GameObject m_gameObject;

		internal override Object NameHolder => m_gameObject is null ? this : m_gameObject;

		public GameObject gameObject => m_gameObject;
		public Transform transform => m_gameObject?.transform;
		/// <summary>
		/// This is read-only here, where Unity's Component.tag can also be set.
		/// </summary>
		public string tag => m_gameObject.tag;


		public T GetComponent<T>() => m_gameObject.GetComponent<T>();
		public T[] GetComponents<T>() => m_gameObject.GetComponents<T>();
		public T GetComponentInChildren<T>(bool includeInactive = false) => m_gameObject.GetComponentInChildren<T>(includeInactive);
		public T[] GetComponentsInChildren<T>(bool includeInactive = false) => m_gameObject.GetComponentsInChildren<T>(includeInactive);
		public T GetComponentInParent<T>() => m_gameObject.GetComponentInParent<T>();
	}

	public class Behaviour : Component
	{
		[SerializeField] internal bool m_enabled = true;

		public bool enabled
		{
			get { return m_enabled; }
			set
			{
				m_enabled = value;
				World.Sync(this);
			}
		}
	}
}
