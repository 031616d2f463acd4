using TMPro;
using UnityEngine;

namespace TowerDefense.Agents
{
    /// <summary>
    /// The bar that rides above a GemBattle agent and shows the level of the tower that summoned it.
    /// </summary>
    public class AgentHealthBar : MonoBehaviour
    {
        public TextMeshPro levelText;

        /// <summary>
        /// level is zero-based and shown one-based; bosses pass -1 and show none.
        /// </summary>
        public void SetHealthLevel(int level)
        {
            levelText.text = level < 0 ? "" : (level + 1).ToString();
        }
    }
}
