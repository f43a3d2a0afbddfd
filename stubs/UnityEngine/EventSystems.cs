// Stand-ins for UnityEngine.EventSystems: event data, pointer handler interfaces, EventSystem and EventTrigger.
using System;
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine.EventSystems
{
	public class BaseEventData
	{
		readonly EventSystem m_eventSystem;

		public BaseEventData(EventSystem eventSystem)
		{
			m_eventSystem = eventSystem;
		}

		/// <summary>
		/// Read-only in this stub, while Unity's selectedObject also has a setter that passes the
		/// object to SetSelectedGameObject.
		/// </summary>
		public GameObject selectedObject => m_eventSystem.currentSelectedGameObject;
	}

	public class PointerEventData : BaseEventData
	{
		public PointerEventData(EventSystem eventSystem) : base(eventSystem)
		{
		}
	}

	public interface IPointerEnterHandler
	{
		void OnPointerEnter(PointerEventData eventData);
	}

	public interface IPointerExitHandler
	{
		void OnPointerExit(PointerEventData eventData);
	}

	public interface IPointerDownHandler
	{
		void OnPointerDown(PointerEventData eventData);
	}

	public interface IPointerUpHandler
	{
		void OnPointerUp(PointerEventData eventData);
	}

	public interface IPointerClickHandler
	{
		void OnPointerClick(PointerEventData eventData);
	}

	public class EventSystem : MonoBehaviour
	{
		static EventSystem s_current;

		// The last EventSystem enabled.
		public static EventSystem current => s_current;

		public GameObject currentSelectedGameObject { get; private set; }

		/// <summary>
		/// Only stores the object in this stub, while Unity also runs the deselect handler on the
		/// old selection and the select handler on the new one.
		/// </summary>
		public void SetSelectedGameObject(GameObject selected)
		{
			currentSelectedGameObject = selected;
		}

		void OnEnable()
		{
			s_current = this;
		}

		void OnDisable()
		{
			if (s_current == (object)this)
			{
				s_current = null;
			}
		}
	}

	public enum EventTriggerType
	{
		PointerEnter,
		PointerExit,
		PointerDown,
		PointerUp,
		PointerClick
	}

	// Forwards each pointer event to the callbacks of its entries for that event.
	public class EventTrigger : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler, IPointerDownHandler,
		IPointerUpHandler, IPointerClickHandler
	{
		[Serializable]
		public class TriggerEvent : UnityEvent<BaseEventData>
		{
		}

		[Serializable]
		public class Entry
		{
			public EventTriggerType eventID = EventTriggerType.PointerClick;
			public TriggerEvent callback = new TriggerEvent();
		}

		[SerializeField] List<Entry> m_Delegates = new List<Entry>();

		public List<Entry> triggers
		{
			get { return m_Delegates; }
			set { m_Delegates = value; }
		}

		void Execute(EventTriggerType id, BaseEventData eventData)
		{
			foreach (Entry entry in m_Delegates.ToArray())
			{
				if (entry.eventID == id)
				{
					entry.callback.Invoke(eventData);
				}
			}
		}

		public virtual void OnPointerEnter(PointerEventData eventData) => Execute(EventTriggerType.PointerEnter, eventData);
		public virtual void OnPointerExit(PointerEventData eventData) => Execute(EventTriggerType.PointerExit, eventData);
		public virtual void OnPointerDown(PointerEventData eventData) => Execute(EventTriggerType.PointerDown, eventData);
		public virtual void OnPointerUp(PointerEventData eventData) => Execute(EventTriggerType.PointerUp, eventData);
		public virtual void OnPointerClick(PointerEventData eventData) => Execute(EventTriggerType.PointerClick, eventData);
	}
}
