/*
 * Shows the summed health of the player's home bases as text. It updates once in Start and again
 * on each damage event from any base.
 */
using Core.Health;
using TowerDefense.Level;
using UnityEngine;
using UnityEngine.UI;
using Core.Utilities;
using System.Globalization;

namespace TowerDefense.UI.HUD
{
    public class PlayerBaseHealth : MonoBehaviour
    {
        public Text display;
        protected float m_MaxHealth;

        protected virtual void Start()
        {
            LevelManager levelManager = LevelManager.instance;
            // With no LevelManager nothing is subscribed and the text keeps its old value.
            if (levelManager == null)
                return;

            if (levelManager.numberOfHomeBases > 0)
            {
                // Every base's damage refreshes the text, which shows the sum over all bases.
                Damageable damageable = levelManager.playerHomeBases[0].configuration;
                for (int i = 0; i < levelManager.numberOfHomeBases; i++)
                    levelManager.playerHomeBases[i].configuration.damaged += OnBaseDamaged;

                // 计算最大生命值
                float currentHealth = damageable.currentHealth;
                float normalisedHealth = damageable.normalisedHealth;
                // Derived from base 0 only. Example: currentHealth 50 with normalisedHealth 0.5
                // gives 100.
                m_MaxHealth = currentHealth / normalisedHealth;
            }

            UpdateDisplay();
        }

        protected virtual void OnBaseDamaged(HealthChangeInfo info)
        {
            UpdateDisplay();
        }

        protected void UpdateDisplay()
        {
            LevelManager levelManager = LevelManager.instance;
            if (levelManager == null) return;

            float totalHealth = levelManager.GetAllHomeBasesHealth();
            // With the invariant culture the decimal separator is always a dot, whatever the
            // player's locale.
            display.text = totalHealth.ToString(CultureInfo.InvariantCulture);
        }
    }
}
