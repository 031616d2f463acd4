/*
 * CanvasScaler that caches its Canvas when enabled, before the base setup runs.
 */
using UnityEngine;
using UnityEngine.UI;

public class ViewPortCavasScaler : CanvasScaler 
{
	private Canvas m_canvas;

	protected override void OnEnable ()
	{
		m_canvas = GetComponent<Canvas>();

		base.OnEnable();
	}
}
