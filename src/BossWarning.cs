using TMPro;
using UnityEngine;

/// <summary>
/// Counts down the seconds left before the boss enters the lane.
/// </summary>
public class BossWarning : MonoBehaviour
{
    public TextMeshProUGUI countDownText;
    float countDownTime;

    public void setCountDownTime(float seconds)
    {
        countDownTime = seconds;
        ShowTime();
    }

    void Update()
    {
        if (countDownTime > 0)
        {
            countDownTime = Mathf.Max(countDownTime - Time.deltaTime, 0);
            ShowTime();
        }
    }

    void ShowTime()
    {
        countDownText.text = System.Math.Ceiling(countDownTime).ToString();
    }
}
