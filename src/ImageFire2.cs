/*
 * Second fire card that notifies GuideCtrl when a drag begins. Dropping it while a target is set
 * hides it. Any other drop restores its start position and raycasting, then tells GuideCtrl the
 * drag ended.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class ImageFire2 : GuideImageBase,IDragHandler,IBeginDragHandler,IEndDragHandler
{
	Vector3 dragPos;
	private GameObject imageFire1;
	private Image tmpImage;
	private Vector2 pos;
	private RectTransform rectTransform;

	public void OnBeginDrag(PointerEventData eventData)
	{
		isDraging = true;
		tmpImage.raycastTarget = false;
		// GuideCtrl.EndDrag is called only on the failed-drop path, not when the card is hidden on
		// a successful drop.
		GuideCtrl.Ins.BeginDrag();
	}
	public void OnDrag(PointerEventData eventData)
	{
		RectTransformUtility.ScreenPointToWorldPointInRectangle(rectTransform, eventData.position, eventData.enterEventCamera, out dragPos);
		rectTransform.position = dragPos;
	}

	public void OnEndDrag(PointerEventData eventData)
	{
		isDraging = false;
		if (imageFire1 != null)
		{
			//合成宝石
			Debug.Log("合成宝石");
			// Only the card is hidden here; no event is broadcast on this path.
			gameObject.SetActive(false);
		}
		else
		{
			rectTransform.anchoredPosition = pos;
			tmpImage.raycastTarget = true;
			GuideCtrl.Ins.EndDrag();
		}
	}
	public Vector2 GetStartP => pos;
	private void Awake()
	{
		tmpImage = this.GetComponent<Image>();
		rectTransform = GetComponent<RectTransform>();
		pos = rectTransform.anchoredPosition;
	}
	public override void SetTarget(GameObject target)
	{
		imageFire1 = target;
	}
}
