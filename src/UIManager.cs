/*
 * Switches named groups of UI objects on and off. Opening a category activates its main object and
 * its activated list and deactivates its deactivated list; closing does the reverse. Unknown names
 * are ignored.
 */
using UnityEngine;
using System.Collections.Generic;

public class UIManager : MonoBehaviour
{
	[System.Serializable]
	public class UIInfo
	{
		public string m_name;
		public GameObject m_mainObject;
		public GameObject[] m_activatedObjects;
		public GameObject[] m_deactivatedObjects;
	}
	[SerializeField] private UIInfo[] m_uiCategories;

	private Dictionary<string, UIInfo> m_uiInfos = new Dictionary<string, UIInfo>();

	private void Awake()
	{
		for (int i = 0; i < m_uiCategories.Length; ++i)
		{
			// Dictionary.Add throws on a repeated key, so each category needs a unique m_name.
			m_uiInfos.Add(m_uiCategories[i].m_name, m_uiCategories[i]);
		}
		// The "drafting" category is opened in Awake, so it becomes the starting view whenever a
		// category with that name is configured.
		OpenUICategory("drafting");
	}

	public void OpenUICategory(string name)
	{
		if (!m_uiInfos.ContainsKey(name))
		{
			return;
		}

		SetUIInfo(m_uiInfos[name], true);
	}

	public void CloseUICategory(string name)
	{
		if (!m_uiInfos.ContainsKey(name))
		{
			return;
		}

		SetUIInfo(m_uiInfos[name], false);
	}

	public void CloseAll()
	{
		foreach (UIInfo info in m_uiInfos.Values)
		{
			SetUIInfo(info, false);
		}
	}

	private void SetUIInfo(UIInfo info, bool active)
	{
		if (info.m_mainObject != null)
		{
			info.m_mainObject.SetActive(active);
		}
		foreach (GameObject go in info.m_activatedObjects)
		{
			go.SetActive(active);
		}
		foreach (GameObject go in info.m_deactivatedObjects)
		{
			go.SetActive(!active);
		}
	}
}
