/*
 * Blocks raycasts on this graphic everywhere except inside the target image's screen rectangle, so
 * clicks there pass through.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Serialization;


	public class GuidanceEventPenetrate : MonoBehaviour, ICanvasRaycastFilter
	{
		public void SetTargetImage(Image target)
		{
			targetImage = target;
		}
		private Image targetImage;
		public bool IsRaycastLocationValid(Vector2 sp, Camera eventCamera)
		{
			// With no target set, every point counts as a hit.
			if (targetImage==null)
			{
				return true;
			}
			return !RectTransformUtility.RectangleContainsScreenPoint(targetImage.rectTransform, sp, eventCamera);
		}
	}
