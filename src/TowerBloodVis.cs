/*
 * Maps a health fraction to a stepped X-scale tween on bgImage over 0.3 s. At 0.67 or above the
 * scale goes to 0, from 0.34 up to one third, and below that to two thirds; for example, 0.5 gives
 * 0.333333. At exactly 0 this component destroys itself.
 */
using TowerDefense.Towers;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class TowerBloodVis : MonoBehaviour
{
    public Image bgImage;

	// Use this for initialization
	void Start ()
    {
	}

    public void SetHealthScale(float scale)
    {
        if (scale == 0)
        {
            Destroy(this);
        }
        else if (scale < 0.34f)
        {
            bgImage.rectTransform.DOScaleX(0.666666f, 0.3f);
        }
        else if (scale < 0.67f)
        {
            bgImage.rectTransform.DOScaleX(0.333333f, 0.3f);
        }
        else
        {
            bgImage.rectTransform.DOScaleX(0, 0.3f);
        }
    }

	// Update is called once per frame
	void Update ()
    {
		
	}	
}
