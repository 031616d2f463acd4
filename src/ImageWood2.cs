/*
 * Card that is dragged onto an ImageWood to upgrade it. Starting a drag notifies GuideCtrl and
 * hides the Image child. A drop while a target is set calls Add on the target's ImageWood and
 * hides this card. Any other drop restores position, raycasting and the child, then tells
 * GuideCtrl the drag ended.
 */
using TeldeVio;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class ImageWood2 :  GuideImageBase,IDragHandler,IBeginDragHandler,IEndDragHandler
{
	Vector3 dragPos;
	private GameObject imageWood1;
	private Image tmpImage;
	private Vector2 pos;
	private RectTransform rectTransform;
	private GameObject levelImage;
	public void OnBeginDrag(PointerEventData eventData)
	{
		isDraging = true;
		// With raycasts off, the ImageWood underneath receives pointer enter and exit and sets or
		// clears this card's target.
		tmpImage.raycastTarget = false;
		GuideCtrl.Ins.BeginDrag();
		levelImage.SetActive(false);
	}
	public void OnDrag(PointerEventData eventData)
	{
		RectTransformUtility.ScreenPointToWorldPointInRectangle(rectTransform, eventData.position, eventData.enterEventCamera, out dragPos);
		rectTransform.position = dragPos;
	}

	public void OnEndDrag(PointerEventData eventData)
	{
		isDraging = false;
		if (imageWood1 != null)
		{
			//合成宝石
			Debug.Log("合成宝石");
			// The target comes from ImageWood's pointer handlers, so it carries an ImageWood whose
			// Add performs the upgrade.
			imageWood1.GetComponent<ImageWood>().Add();
			gameObject.SetActive(false);
		}
		else
		{
			rectTransform.anchoredPosition = pos;
			tmpImage.raycastTarget = true;
			levelImage.SetActive(true);
			GuideCtrl.Ins.EndDrag();
		}
	}
	public Vector2 GetStartP => pos;
	private void Awake()
	{
		tmpImage = this.GetComponent<Image>();
		rectTransform = GetComponent<RectTransform>();
		pos = rectTransform.anchoredPosition;
		levelImage = transform.Find("Image").gameObject;
	}
	public override void SetTarget(GameObject target)
	{
		imageWood1 = target;
	}
}
