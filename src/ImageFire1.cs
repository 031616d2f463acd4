/*
 * Drag-and-drop fire card for a guided step. The card follows the pointer while dragged. If a
 * target was set through SetTarget when the drag ends, the card hides and broadcasts FireEntered.
 * Otherwise it snaps back to the anchored position captured in Awake.
 */
using TeldeVio;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;


	public class ImageFire1 : GuideImageBase,IDragHandler,IBeginDragHandler,IEndDragHandler
	{
		private RectTransform rectTransform;
		private GameObject target;
		private Image tmpImage;
		private Vector2 pos;
		public Vector2 GetStartP => pos;
		private GameObject levelImage;
		private void Awake()
		{
			rectTransform = GetComponent<RectTransform>();
			pos = rectTransform.anchoredPosition;
			tmpImage = this.GetComponent<Image>();
			// Image_1 is hidden while dragging and shown again when the card returns.
			levelImage = transform.Find("Image_1").gameObject;
		}
		public override void SetTarget(GameObject target)
		{
			this.target = target;
		}
		Vector3 dragPos;
		public void OnDrag(PointerEventData eventData)
		{

			// The pointer's screen point is projected onto the card's plane and used directly as
			// its world position.
			RectTransformUtility.ScreenPointToWorldPointInRectangle(rectTransform, eventData.position, eventData.enterEventCamera, out dragPos);
			rectTransform.position = dragPos;
		}
		public void OnBeginDrag(PointerEventData eventData)
		{
			isDraging = true;
			// Disabling raycasts on the card lets objects beneath it, such as an ImageTowerPos,
			// receive the pointer enter and exit events that set or clear the target.
			tmpImage.raycastTarget = false;
			levelImage.SetActive(false);
		}
		public void OnEndDrag(PointerEventData eventData)
		{
			isDraging = false;
			if (target != null)
			{
				//生成一个1级的火元素塔
				Debug.Log("生成一个1级的火元素塔");
				gameObject.SetActive(false);
				EventCenter.Ins.BroadCast((int)EventType.FireEntered);
			}
			else
			{
				rectTransform.anchoredPosition = pos;
				levelImage.SetActive(true);
				tmpImage.raycastTarget = true;
			}
		}
	}
