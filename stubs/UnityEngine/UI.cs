// Stand-ins for UnityEngine.UI: the widgets as data, with their change events.
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
	public class Text : MonoBehaviour
	{
		[SerializeField] string m_text = string.Empty;
		[SerializeField] Color m_color = Color.white;

		public string text
		{
			get { return m_text; }
			set { m_text = value; }
		}

		public Color color
		{
			get { return m_color; }
			set { m_color = value; }
		}
	}

	public class Image : MonoBehaviour
	{
		[SerializeField] Sprite m_sprite;

		public Sprite sprite
		{
			get { return m_sprite; }
			set { m_sprite = value; }
		}
	}

	public class Button : MonoBehaviour, IPointerClickHandler
	{
		[SerializeField] UnityEvent m_onClick = new UnityEvent();

		public UnityEvent onClick => m_onClick;

		// Clicks reach the listeners only while the button is enabled on an active object.
		public virtual void OnPointerClick(PointerEventData eventData)
		{
			// The pointer button in eventData is ignored here, while Unity's Button answers the
			// left button only and also checks interactable.
			if (enabled && gameObject.activeInHierarchy)
			{
				m_onClick.Invoke();
			}
		}
	}

	public class Slider : MonoBehaviour
	{
		[SerializeField] float m_minValue;
		[SerializeField] float m_maxValue = 1f;
		[SerializeField] float m_value;
		[SerializeField] UnityEvent<float> m_onValueChanged = new UnityEvent<float>();

		public UnityEvent<float> onValueChanged => m_onValueChanged;

		/// <summary>
		/// Changing either bound leaves value as it is here; Unity re-clamps it.
		/// </summary>
		public float minValue
		{
			get { return m_minValue; }
			set { m_minValue = value; }
		}

		public float maxValue
		{
			get { return m_maxValue; }
			set { m_maxValue = value; }
		}

		// Clamped to minValue..maxValue; listeners hear of real changes only.
		public float value
		{
			get { return m_value; }
			set
			{
				value = Mathf.Clamp(value, m_minValue, m_maxValue);
				if (value != m_value)
				{
					m_value = value;
					m_onValueChanged.Invoke(value);
				}
			}
		}
	}

	public class Dropdown : MonoBehaviour
	{
		[SerializeField] int m_value;
		[SerializeField] UnityEvent<int> m_onValueChanged = new UnityEvent<int>();

		public UnityEvent<int> onValueChanged => m_onValueChanged;

		/// <summary>
		/// Any int is kept here; Unity clamps the index to its option list.
		/// </summary>
		public int value
		{
			get { return m_value; }
			set
			{
				if (value != m_value)
				{
					m_value = value;
					m_onValueChanged.Invoke(value);
				}
			}
		}
	}

	public class Toggle : MonoBehaviour
	{
		[SerializeField] bool m_isOn;
		[SerializeField] UnityEvent<bool> m_onValueChanged = new UnityEvent<bool>();

		public UnityEvent<bool> onValueChanged => m_onValueChanged;

		public bool isOn
		{
			get { return m_isOn; }
			set
			{
				if (value != m_isOn)
				{
					m_isOn = value;
					m_onValueChanged.Invoke(value);
				}
			}
		}
	}

	// Each frame its Update hands over to HandleWorldCanvas, which subclasses extend.
	public class CanvasScaler : MonoBehaviour
	{
		protected virtual void Awake()
		{
		}

		protected virtual void Update()
		{
			HandleWorldCanvas();
		}

		protected virtual void HandleWorldCanvas()
		{
		}
	}
}
