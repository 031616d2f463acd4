/*
 * Scales this camera's and UICamera's orthographic size, and SceneCamera3D's field of view, by how
 * much the screen aspect differs from 1080×1920. This runs on Awake and again whenever Q is
 * pressed.
 */
using UnityEngine;

public class Fitter : MonoBehaviour
{

	private float width = 1080f;
	private float height = 1920f;
	private float size = 64f;
	private Camera myCamera;
	private Camera myCameraUI;
	private Camera myCamera3D;
	private float ratio;
	void Awake()
	{
		ratio = width / height;
		myCamera = GetComponent<Camera>();
		myCameraUI = GameObject.Find("UICamera").GetComponent<Camera>();
		myCamera3D = GameObject.Find("SceneCamera3D").GetComponent<Camera>();
		Calculate();
	}
	void Update()
	{
		//监视摄影机大小
		if (Input.GetKeyDown(KeyCode.Q))
		{
			Calculate();
		}
	}
	private void Calculate()
	{
		float tmpRatio = (float)Screen.width / (float)Screen.height;
		// Example: a 1080×2400 screen gives tmpRatio 0.45, newRatio 1.1125, size 71.2 and field of
		// view 66.75; a 1080×1920 screen keeps 64 and 60.
		float newRatio = ratio - tmpRatio + 1;
		Debug.Log(string.Format("开始变化大小,ratio:{0}  tmpRatio:{1}  newRatio{2}", ratio, tmpRatio, newRatio));
		myCamera.orthographicSize = size * newRatio;
		if (myCameraUI != null)
		{
			myCameraUI.orthographicSize = size * newRatio;
		}

		if (myCamera3D != null)
		{
			myCamera3D.fieldOfView = 60f * newRatio;
		}

	}

}
