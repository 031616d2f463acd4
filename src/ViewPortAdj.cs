/*
 * Caches the camera on this object and a background camera found by name, and records both
 * starting positions. It can shake both cameras together, returning each to its cached position
 * when its tween completes. Start also sets the target frame rate to 60.
 */
using Core.Utilities;
using DG.Tweening;
using TeldeVio;
using UnityEngine;
public class ViewPortAdj : Singleton<ViewPortAdj>
{
    /// <summary>
    /// 摄像机原始坐标
    /// </summary>
    private Vector3 cachedCameraPos;

    /// <summary>
    /// 背景摄像机原始坐标
    /// </summary>
    private Vector3 backGroundCameraPos;

    /// <summary>
    /// 缓存的摄像机
    /// </summary>
    public Camera cachedCamera { get; private set; }
    /// <summary>
    /// 背景摄像机
    /// </summary>
    public Camera backGroundCamera { get; private set; }

    /// <summary>
    /// 是否开启游戏可视范围适配
    /// </summary>
    public bool bAdjViewPort = false;

    #region 其他功能
    /// <summary>
    /// 晃动摄像机（当摄像机上的图片出现变化时，首先要刷新图片再调用此方法，这样效果会好些）
    /// </summary>
    public void DOShakePosition()
    {
        // The flag stays true until the main camera's 0.25-second shake completes; the background
        // camera's shake does not clear it.
        GameConfig.IsShaking = true;
        cachedCamera.DOShakePosition(0.25f, 1.5f, 4, 90).OnComplete(() =>
        {
            GameConfig.IsShaking = false;
            cachedCamera.transform.position = cachedCameraPos;
        });
        backGroundCamera.DOShakePosition(0.25f, 1.5f, 4, 90).OnComplete(() =>
        {
            backGroundCamera.transform.position = backGroundCameraPos;
        });
    }
    #endregion
    public void adjViewportRect()
    {
    }

    protected override void Awake()
    {
        base.Awake();
        cachedCamera = GetComponent<Camera>();
        // Needs a scene object named BackCamera that carries a Camera. The positions are read here
        // so that shakes return the cameras to where they started.
        backGroundCamera = GameObject.Find("BackCamera").GetComponent<Camera>();
        cachedCameraPos = cachedCamera.transform.position;
        backGroundCameraPos = backGroundCamera.transform.position;
    }

    void Start()
    {
        adjViewportRect();

        Application.targetFrameRate = 60;
    }

    void Update()
    {

    }
}
