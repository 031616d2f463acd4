using Core.Health;
using UnityEngine;

namespace ActionGameFramework.Health {
    /// <summary>
    /// A damageable that towers aim at.
    /// </summary>
    public class Targetable : DamageableBehaviour {
        /// <summary>
        /// Generation counter, bumped when the object is removed or reused, so a shot in flight can
        /// tell that its target died or was respawned.
        /// </summary>
        public int liveID;

        /// <summary>
        /// True for the opponent side's agents.
        /// </summary>
        public bool opponentAgent;

        /// <summary>
        /// Current movement, for leading the target; zero unless a subclass sets it.
        /// </summary>
        public virtual Vector3 velocity { get; protected set; }
    }
}
