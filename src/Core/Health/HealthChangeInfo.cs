using UnityEngine;

namespace Core.Health {
    /// <summary>
    /// Payload of the Damageable events: the health before and after one change.
    /// </summary>
    public struct HealthChangeInfo {
        public Damageable damageable;
        public float oldHealth;
        public float newHealth;

        public float absHealthDifference {
            get { return Mathf.Abs(newHealth - oldHealth); }
        }
    }
}
