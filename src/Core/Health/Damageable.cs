using System;
using UnityEngine;

namespace Core.Health {
    /// <summary>
    /// Health clamped to 0..maxHealth. healthChanged follows every change, damaged every damage
    /// taken, and died the change that reaches 0.
    /// </summary>
    [Serializable]
    public class Damageable {
        public float maxHealth = 100;

        /// <summary>
        /// While set, TakeDamage does nothing. SetHealth still works.
        /// </summary>
        public bool bInvincible;

        float m_ShieldValue;
        float m_ShieldEndTime;

        public float currentHealth { get; protected set; }

        public float normalisedHealth {
            get { return currentHealth / maxHealth; }
        }

        public bool isDead {
            get { return currentHealth <= 0; }
        }

        public IAlignmentProvider alignmentProvider { get; set; }

        public event Action<HealthChangeInfo> healthChanged;
        public event Action<HealthChangeInfo> damaged;
        public event Action<HealthChangeInfo> died;

        /// <summary>
        /// Full health, no shield.
        /// </summary>
        public void Init() {
            currentHealth = maxHealth;
            m_ShieldValue = 0;
        }

        public void SetHealth(float health) {
            ChangeHealth(health);
        }

        /// <summary>
        /// A shield of value health points that takes damage first, for duration seconds of game
        /// time. A new shield replaces the old one.
        /// </summary>
        public void AddShieldWall(float value, float duration) {
            m_ShieldValue = value;
            m_ShieldEndTime = Time.time + duration;
        }

        /// <summary>
        /// Returns false when no damage applies: already dead, invincible, or an attacker whose
        /// alignment cannot harm this one.
        /// </summary>
        public bool TakeDamage(float damage, IAlignmentProvider damageAlignment) {
            if (isDead || bInvincible) {
                return false;
            }
            if (damageAlignment != null && alignmentProvider != null && !damageAlignment.CanHarm(alignmentProvider)) {
                return false;
            }
            if (m_ShieldValue > 0 && Time.time < m_ShieldEndTime) {
                float absorbed = Mathf.Min(m_ShieldValue, damage);
                m_ShieldValue -= absorbed;
                damage -= absorbed;
            }
            HealthChangeInfo info = ChangeHealth(currentHealth - damage);
            if (damaged != null) {
                damaged(info);
            }
            return true;
        }

        HealthChangeInfo ChangeHealth(float health) {
            HealthChangeInfo info = new HealthChangeInfo {
                damageable = this,
                oldHealth = currentHealth,
                newHealth = Mathf.Clamp(health, 0, maxHealth)
            };
            currentHealth = info.newHealth;
            if (healthChanged != null) {
                healthChanged(info);
            }
            if (info.oldHealth > 0 && currentHealth <= 0 && died != null) {
                died(info);
            }
            return info;
        }
    }
}
