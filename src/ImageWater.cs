/*
 * Water card that follows the pointer while dragged. On a drop while a target is set, it hides
 * itself, hands its sprite to the target and broadcasts WaterEntered. Any other drop restores its
 * start position, raycasting and its Image_1 child.
 */
using TeldeVio;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;


	public class ImageWater: GuideImageBase,IDragHandler,IBeginDragHandler,IEndDragHandler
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
			levelImage = transform.Find("Image_1").gameObject;
		}
		public override void SetTarget(GameObject target)
		{
			this.target = target;
		}
		Vector3 dragPos;
		public void OnDrag(PointerEventData eventData)
		{

			RectTransformUtility.ScreenPointToWorldPointInRectangle(rectTransform, eventData.position, eventData.enterEventCamera, out dragPos);
			rectTransform.position = dragPos;
		}
		public void OnBeginDrag(PointerEventData eventData)
		{
			isDraging = true;
			// Turning off raycasts on the card lets the slot underneath receive pointer enter and
			// exit, which sets the target.
			tmpImage.raycastTarget = false;
			levelImage.SetActive(false);
		}
		public void OnEndDrag(PointerEventData eventData)
		{
			isDraging = false;
			if (target != null)
			{
				//生成一个1级的水元素塔
				Debug.Log("生成一个1级的水元素塔");
				gameObject.SetActive(false);
				// The target slot takes over this card's sprite, so it must carry an Image
				// component.
				target.GetComponent<Image>().sprite = tmpImage.sprite;
			EventCenter.Ins.BroadCast((int)EventType.WaterEntered);
		}
			else
			{
				rectTransform.anchoredPosition = pos;
				tmpImage.raycastTarget = true;
		levelImage.SetActive(true);
			}
		}
	}
