using UnityEngine;

namespace TowerDefense.UI
{
    /// <summary>
    /// Holder of a tower's range display; GameUI keeps a reference but draws no radius.
    /// </summary>
    public class RadiusVisualizerController : MonoBehaviour
    {
    }
}
