/*
 * Holds one tower level's settings as a ScriptableObject asset made from the editor menu:
 * description and upgrade text, cost, sell, maximum and starting health, and an icon.
 */
using Core.Utilities;
using UnityEngine;
using UnityEngine.Serialization;

namespace TowerDefense.Towers.Data
{
    /// <summary>
    /// Implementation of a ScriptableObject for tower data.
    /// </summary>
    [CreateAssetMenu(fileName = "TowerData.asset", menuName = "TowerDefense/Tower Configuration", order = 1)]
    public class TowerLevelData : ScriptableObject
    {
        public string description;
        public string upgradeDescription;

        public int cost;
        public int sell;
        public int maxHealth;
        public int startingHealth;
        public Sprite icon;
    }
}
