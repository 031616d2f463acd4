/*
 * Drop slot for a bound card. Only while that card is dragging, the slot sets itself as the card's
 * target on pointer enter and clears it on exit.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class ImageTowerPos : MonoBehaviour,IPointerEnterHandler,IPointerExitHandler
{
	private GuideImageBase tmpImageBase;
	public void OnPointerEnter(PointerEventData eventData)
	{
		if (tmpImageBase.IsDraging)
		{
			tmpImageBase.SetTarget(this.gameObject);
		}
		
	}
	public void OnPointerExit(PointerEventData eventData)
	{
		if (tmpImageBase.IsDraging)
		{
			tmpImageBase.SetTarget(null);
		}
	}

	public void Init(GuideImageBase imageBase)
	{
		tmpImageBase = imageBase;
	}
}
