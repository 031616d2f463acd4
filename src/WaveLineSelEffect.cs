/*
 * Shows the wave line at full alpha when selected and hides it at zero alpha otherwise.
 */
using UnityEngine;

//波次线选中效果: 拖动火技能塔时点亮所指的波次线, 并带出其波次线编号
public class WaveLineSelEffect : MonoBehaviour
{
    public int waveLineId;

    public void SetWaveLineSel(bool sel)
    {
        GetComponent<MeshRenderer>().material.color = new Color(1, 1, 1, sel ? 1 : 0);
    }
}
