using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 引导遮罩: the dark panel leaves the hole clear around the target. Its GuidanceEventPenetrate lets
/// clicks through inside the target and takes them everywhere else.
/// </summary>
public class RectGuidance : MonoBehaviour
{
    /// <summary>
    /// The clear window, placed in this panel's space.
    /// </summary>
    public RectTransform hole;

    /// <summary>
    /// pos: the target's centre in this panel's space, for targets on another canvas.
    /// </summary>
    public void InitForCamera(Image target, Vector2 pos, float w, float h)
    {
        hole.anchoredPosition = pos;
        hole.sizeDelta = new Vector2(w, h);
        GetComponent<GuidanceEventPenetrate>().SetTargetImage(target);
    }

    /// <summary>
    /// offset: the shift from the target's parent space to this panel's space.
    /// </summary>
    public void InitForCamera(Image target, float w, float h, Vector2 offset)
    {
        InitForCamera(target, target.rectTransform.anchoredPosition + offset, w, h);
    }
}
