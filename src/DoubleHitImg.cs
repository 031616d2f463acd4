/*
 * Flashes its Image each time the endless kill-count event fires. The image fades in over 1.5 s
 * and back out over 1.5 s, while its scale springs from 0.7 to 1. The handler added in Start is
 * removed in OnDestroy.
 */
using DG.Tweening;
using TeldeVio;
using UnityEngine;
using UnityEngine.UI;

public class DoubleHitImg : MonoBehaviour 
{
	Image _image;
	Color normal;
	Color dark;

	float showTime = 3f;
	Vector3 showV3 = new Vector3(0.7f,0.7f,0.7f);

	bool isShowing;
	void Start () 
	{
		_image = GetComponent<Image>();
		normal = new Color(1, 1, 1, 1);
		dark = new Color(1, 1, 1, 0);
		isShowing = false;
		EventCenter.Ins.Add<int>((int)EventType.EndlessOneTimeKillCount, SetkillCount);
	}

	void OnDestroy()
	{
		EventCenter.Ins.Remove<int>((int)EventType.EndlessOneTimeKillCount, SetkillCount);
	}

	public void SetkillCount(int killCount = 0)
	{
		// Stopping the running tweens first makes a new event restart the flash from the beginning
		// instead of stacking. The count passed in is not used.
		_image.DOKill();
		transform.DOKill();
		_image.color = dark;
		transform.localScale = showV3;
		_image.DOColor(normal, showTime * 0.5f).OnComplete(() => {
			_image.DOColor(dark, showTime * 0.5f);
		});
		transform.DOScale(new Vector3(1, 1,1), showTime * 0.5f).SetEase(Ease.OutElastic);
	}
}
