using System;
using UnityEngine;

namespace Core.Health {
    /// <summary>
    /// A component around a Damageable. Remove raises removed but leaves destroying or pooling the
    /// object to the subclass.
    /// </summary>
    public class DamageableBehaviour : MonoBehaviour {
        public Damageable configuration = new Damageable();

        public bool isDead {
            get { return configuration.isDead; }
        }

        public virtual Vector3 position {
            get { return transform.position; }
        }

        public event Action<DamageableBehaviour> removed;

        protected virtual void Awake() {
            configuration.Init();
        }

        public virtual void TakeDamage(float damageValue, Vector3 damagePoint, IAlignmentProvider alignment) {
            configuration.TakeDamage(damageValue, alignment);
        }

        /// <summary>
        /// Health to 0, which raises died, then Remove.
        /// </summary>
        protected virtual void Kill() {
            configuration.SetHealth(0);
            Remove();
        }

        public virtual void Remove() {
            OnRemoved();
        }

        protected void OnRemoved() {
            if (removed != null) {
                removed(this);
            }
        }
    }
}
