/*
 * Runs the pre-game countdown and then the match clock. On the first Update with both static flags
 * false, a 4-second counter shows 3, 2, 1 and GO!, with one haptic pulse per step. When the
 * counter reaches zero it starts both sides' waves, shows the clock and sets bGameStart. From then
 * on Update adds up elapsed time and displays it as mm:ss. The flags are static, so they keep
 * their values across instances.
 */
using System;
using TowerDefense.Level;
using Core.Utilities;
using TowerDefense.UI.HUD;
using DG.Tweening;
using MoreMountains.NiceVibrations;
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using TowerDefense.Agents;

public class UIStart : Singleton<UIStart>
{
	public static float Max_GameTime = 50;
	public static bool bFirstLoaded = false;
	public static bool bGameStart = false;

	public BuildSidebar buildSideBar;
    public TextMeshProUGUI countDownTextNew;
    public TextMeshProUGUI timeTextNew;
    public TextMeshProUGUI timeStatic;
    public Image bossPic;
    public Image uiStartMssk;
	public Image firstSpeedBg;
	public Image firstSpeedCent;
	public Image secondSpeedBg;
	public Image secondSpeedCent;
    public AudioSource bgMusic;
    protected float startTime;
    protected bool bossCreate = false;
	/// <summary>
	/// One flag per countdown step, indexed by the digit shown (0 for GO!), so each haptic pulse
	/// fires only once.
	/// </summary>
	protected bool[] bVibrate;

    /// <summary>
    /// Seconds elapsed since the countdown ended, not a start timestamp.
    /// </summary>
    public float gameStartTime { get { return startTime; } }

	void Start ()
    {
		bVibrate = new bool[4];
		bVibrate [0] = bVibrate [1] = bVibrate [2] = bVibrate [3] = false;

        // Moves the countdown text to the end of its parent's children so it draws over its
        // siblings.
        countDownTextNew.transform.SetAsLastSibling();
        // bossPic is hidden only when timeStatic is assigned, and secondSpeedBg only when
        // firstSpeedBg is.
        if (timeStatic)
        {
            timeStatic.gameObject.SetActive(false);
            bossPic.gameObject.SetActive(false);
        }
		if (firstSpeedBg) {
			firstSpeedBg.gameObject.SetActive (false);
			secondSpeedBg.gameObject.SetActive (false);
		}
	}

    //秒数补零
    protected string convertSec(float sec)
    {
        // Pads floored seconds to two digits; for example, 7.4 gives "07" and 42 gives "42".
        if (sec < 10)
        {
            return "0" + System.Math.Floor(sec).ToString();
        }
        return System.Math.Floor(sec).ToString();
    }

    //秒换算成分
    protected string convertTime(float sec)
    {
        if(sec < 60)
        {
            return "00:" + convertSec(sec);
        }

        // Minutes stay fractional and are floored only for display. For example, 75 gives 1.25
        // min, which becomes "01:" plus convertSec(15), so "01:15".
        float min = sec / 60;

        if (min < 10)
        {
            return "0" + System.Math.Floor(min).ToString() + ":" + convertSec(sec % 60);
        }
        return System.Math.Floor(min).ToString() + ":" + convertSec(sec % 60);
    }

	//第一次加速;
	public void SetFirstSpeedUp()
    {
		firstSpeedBg.gameObject.SetActive(true);
		firstSpeedBg.color = new Color(1, 1, 1, 0);
		firstSpeedCent.color = new Color(1, 1, 1, 0);
		// The timeline lasts about 2.4 s. Both images fade in over 0.3 s, pause, and blink down to
		// 0.2 alpha and back twice. After a last pause only the centre fades out, leaving the
		// background visible.
		Sequence mySque = DOTween.Sequence();
		mySque.Append(firstSpeedBg.DOColor(new Color(1, 1, 1, 1), 0.3f)).Join(firstSpeedCent.DOColor(new Color(1, 1, 1, 1), 0.3f));
		mySque.AppendInterval(0.2f);
		mySque.Append(firstSpeedBg.DOColor(new Color(1, 1, 1, 0.2f), 0.25f)).Join(firstSpeedCent.DOColor(new Color(1, 1, 1, 0.2f), 0.25f));
		mySque.Append(firstSpeedBg.DOColor(new Color(1, 1, 1, 1), 0.25f)).Join(firstSpeedCent.DOColor(new Color(1, 1, 1, 1), 0.25f));
		mySque.AppendInterval(0.2f);
		mySque.Append(firstSpeedBg.DOColor(new Color(1, 1, 1, 0.2f), 0.25f)).Join(firstSpeedCent.DOColor(new Color(1, 1, 1, 0.2f), 0.25f));
		mySque.Append(firstSpeedBg.DOColor(new Color(1, 1, 1, 1), 0.25f)).Join(firstSpeedCent.DOColor(new Color(1, 1, 1, 1), 0.25f));
		mySque.AppendInterval(0.2f);
		mySque.Append(firstSpeedCent.DOColor(new Color(1, 1, 1, 0), 0.5f));
	}

	//第二次加速;
	public void SetSecondSpeedUp()
    {
		// Hides the first banner, then plays the same blink timeline on the second pair of images.
		firstSpeedBg.gameObject.SetActive(false);
		secondSpeedBg.gameObject.SetActive(true);
		secondSpeedBg.gameObject.SetActive(true);
		secondSpeedBg.color = new Color(1, 1, 1, 0);
		secondSpeedCent.color = new Color(1, 1, 1, 0);
		Sequence mySque = DOTween.Sequence();
		mySque.Append(secondSpeedBg.DOColor(new Color(1, 1, 1, 1), 0.3f)).Join(secondSpeedCent.DOColor(new Color(1, 1, 1, 1), 0.3f));
		mySque.AppendInterval(0.2f);
		mySque.Append(secondSpeedBg.DOColor(new Color(1, 1, 1, 0.2f), 0.25f)).Join(secondSpeedCent.DOColor(new Color(1, 1, 1, 0.2f), 0.25f));
		mySque.Append(secondSpeedBg.DOColor(new Color(1, 1, 1, 1), 0.25f)).Join(secondSpeedCent.DOColor(new Color(1, 1, 1, 1), 0.25f));
		mySque.AppendInterval(0.2f);
		mySque.Append(secondSpeedBg.DOColor(new Color(1, 1, 1, 0.2f), 0.25f)).Join(secondSpeedCent.DOColor(new Color(1, 1, 1, 0.2f), 0.25f));
		mySque.Append(secondSpeedBg.DOColor(new Color(1, 1, 1, 1), 0.25f)).Join(secondSpeedCent.DOColor(new Color(1, 1, 1, 1), 0.25f));
		mySque.AppendInterval(0.2f);
		mySque.Append(secondSpeedCent.DOColor(new Color(1, 1, 1, 0), 0.5f));
	}

	/// <summary>
	/// Seconds left in the countdown, reset to 4 when it begins. If bFirstLoaded is already true
	/// when this instance runs, this stays at 3 and the display starts at "2".
	/// </summary>
	protected float secToDo = 3;
	void Update()
    {
        if (bGameStart)
        {
			startTime += Time.deltaTime;
            float showTime = startTime;
            // Elapsed time is rounded up, so 0.2 s reads "00:01".
            timeTextNew.text = convertTime((float)Math.Ceiling(showTime));
        }

	    // Starting here means the check below also runs in this same frame, so the first decrement
	    // happens at once.
	    if(!UIStart.bFirstLoaded && !UIStart.bGameStart)
	    {
			UIStart.bFirstLoaded = true;
            secToDo = 4;
        }

		if (UIStart.bFirstLoaded && !UIStart.bGameStart)
        {
            secToDo -= Time.deltaTime * 1;
            // Each band is one second of the 4 s counter: from 3 up shows "3", from 2 up "2", from
            // 1 up "1", and the last second shows "GO!" and hides the start mask.
            if (secToDo >= 3)
            {
                countDownTextNew.text = "3";
				if (!bVibrate [3]) {
					bVibrate [3] = true;
					MMVibrationManager.Haptic(HapticTypes.SoftImpact);
				}
            }
            else if (secToDo >= 2)
            {
                countDownTextNew.text = "2";
				if (!bVibrate [2]) {
					bVibrate [2] = true;
					MMVibrationManager.Haptic(HapticTypes.MediumImpact);
				}
            }
            else if (secToDo >= 1)
            {
                countDownTextNew.text = "1";
				if (!bVibrate [1]) {
					bVibrate [1] = true;
					MMVibrationManager.Haptic(HapticTypes.HeavyImpact);
				}
            }
            else if (secToDo < 1)            
            {
                countDownTextNew.text = "GO!";
				if (!bVibrate [0]) {
					bVibrate [0] = true;
					MMVibrationManager.Haptic(HapticTypes.HeavyImpact);
				}
                uiStartMssk.gameObject.SetActive(false);
            }

            // At zero both sides' waves start and bGameStart ends this branch. The clock begins on
            // the next frame, because its check already ran earlier in this one.
            if (secToDo <= 0)
            {
                if(buildSideBar)
                    buildSideBar.StartWaveButtonPressed();
                countDownTextNew.text = "";
                LevelManager.instance.BuildingCompleted();
                Singleton<OpponentMgr>.instance.StartWaves();
                timeTextNew.gameObject.SetActive(true);
                bGameStart = true;

                if (bgMusic != null)
                {
                    bgMusic.Play();
                }
            }
        }
    }
}
