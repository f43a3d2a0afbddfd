/*
 * Widens a world-space canvas to the reference camera's aspect before the base scaling runs. With
 * a height of 1080 and an aspect of 16:9, the width becomes 1920. Without a camera, only the base
 * behavior applies.
 */
using UnityEngine;
using UnityEngine.UI;

public class WorldCanvasScaler : CanvasScaler 
{
	[SerializeField] private Camera m_referenceCamera;

	private RectTransform m_transform;

	protected override void Awake()
	{
		m_transform = transform as RectTransform;
		base.Awake();
	}

	protected override void HandleWorldCanvas()
	{
		if (m_referenceCamera == null)
		{
			base.HandleWorldCanvas();
			return;
		}

		float aspect = m_referenceCamera.aspect;

		Vector2 sizeDelta = m_transform.sizeDelta;

		sizeDelta.x = sizeDelta.y * aspect;

		m_transform.sizeDelta = sizeDelta;

		base.HandleWorldCanvas();
	}
}
