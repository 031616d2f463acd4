/*
 * Shrinks a UI element to 90% of the scale it had in Awake while a pointer is held on it, and
 * restores that scale on release.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class ChangeBtnScale : MonoBehaviour,IPointerDownHandler,IPointerUpHandler 
{
	RectTransform rect;
	Vector3 startScale;
	public void OnPointerDown(PointerEventData eventData)
	{
		rect.localScale = startScale * 0.9f;
	}
	public void OnPointerUp(PointerEventData eventData)
	{
		rect.localScale = startScale;
	}
	void Awake()
	{
		rect = GetComponent<RectTransform> ();
		startScale = rect.localScale;
	}
}
