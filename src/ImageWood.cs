/*
 * Wood card that serves first as a merge target and, after upgrading, as a draggable card. While
 * ImageWood2 is dragged, entering or leaving this card sets or clears ImageWood2's target. On
 * drop, ImageWood2 calls Add, which swaps the level-1 child for the level-2 child, enables
 * dragging and broadcasts AddWoodEnter with this card's world position. After that, a drop on a
 * target broadcasts WoodEntered and hides the card; any other drop restores its start position.
 */
using TeldeVio;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;


	public class ImageWood : GuideImageBase,IPointerEnterHandler,IPointerExitHandler,IDragHandler,IBeginDragHandler,IEndDragHandler
	{
		private ImageWood2 imageWood2;
		private GameObject level1;
		private GameObject level2;
		/// <summary>
		/// Stays false until Add runs, so all three drag handlers return early before the upgrade.
		/// </summary>
		private bool canDrag;
		private RectTransform rectTransform;
		private GameObject target;
		private Image tmpImage;
		private Vector2 pos;
		
		public void OnPointerEnter(PointerEventData eventData)
		{
			if (imageWood2.IsDraging)
			{
				imageWood2.SetTarget(this.gameObject);
			}
			
		}
		public void OnPointerExit(PointerEventData eventData)
		{
			if (imageWood2.IsDraging)
			{
				imageWood2.SetTarget(null);
			}
		}

		public RectTransform GetRect => rectTransform;
		public Vector2 GetStartP => pos;
		
		private GameObject levelImage;
		private void Awake()
		{
			rectTransform = GetComponent<RectTransform>();
			// Requires a sibling named Image_Wood2 under the same parent that carries ImageWood2.
			imageWood2 = transform.parent.Find("Image_Wood2").GetComponent<ImageWood2>();
			
			level1 = transform.Find("Image_1").gameObject;
			level2 = transform.Find("Image_2").gameObject;
			
			level2.SetActive(false);
			
			tmpImage = this.GetComponent<Image>();
			rectTransform = GetComponent<RectTransform>();
			pos = rectTransform.anchoredPosition;
			
			// levelImage is the same Image_2 child as level2, so the level-2 badge hides during a
			// drag and reappears when the card returns.
			levelImage = transform.Find("Image_2").gameObject;
		}

		public void Add()
		{
			//升级成二级
			Debug.Log("合成了宝石");
			level1.SetActive(false);
			level2.SetActive(true);
			canDrag = true;
			// The world position is sent with the event so listeners know where the upgraded card
			// sits.
			GuideCtrl.Ins.AddCard();

			EventCenter.Ins.BroadCast((int)EventType.AddWoodEnter, transform.position);
		}
		public override void SetTarget(GameObject target)
		{
			this.target = target;
		}
		Vector3 dragPos;
		public void OnDrag(PointerEventData eventData)
		{
			if (!canDrag) return;
			RectTransformUtility.ScreenPointToWorldPointInRectangle(rectTransform, eventData.position, eventData.enterEventCamera, out dragPos);
			rectTransform.position = dragPos;
		}
		public void OnBeginDrag(PointerEventData eventData)
		{
			if (!canDrag) return;
			isDraging = true;
			tmpImage.raycastTarget = false;
			levelImage.SetActive(false);
		}
		public void OnEndDrag(PointerEventData eventData)
		{
			if (!canDrag) return;
			isDraging = false;
			if (target != null)
			{
				//生成一个2级的木塔
				Debug.Log("生成一个2级的木塔");
				
				EventCenter.Ins.BroadCast((int)EventType.WoodEntered);
				gameObject.SetActive(false);
			}
			else
			{
				rectTransform.anchoredPosition = pos;
				tmpImage.raycastTarget = true;
				levelImage.SetActive(true);
			}
		}
	}
