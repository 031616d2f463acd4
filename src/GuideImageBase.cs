using DG.Tweening;
using Core.Utilities;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 指引图片基类
/// </summary>
public class GuideImageBase : MonoBehaviour
{
    /// <summary>
    /// 是否处于拖拽中
    /// </summary>
    protected bool isDraging;

    /// <summary>
    /// 是否处于拖拽中
    /// </summary>
    public bool IsDraging { get { return isDraging; } }

    /// <summary>
    /// 设置目标对象
    /// </summary>
    /// <param name="target"></param>
    public virtual void SetTarget(GameObject target)
    { }
}
