using Core.Health;
using TowerDefense.Towers;
using UnityEngine;

namespace ActionGameFramework.Health {
    /// <summary>
    /// Per-shot data: the shooting tower, its alignment and the shot's modifiers. Launcher copies
    /// them from the prefab onto each shot; the damage itself is worked out in BallisticAttack.
    /// </summary>
    public class Damager : MonoBehaviour {
        public IAlignmentProvider alignmentProvider { get; set; }

        public Tower TowerPtr;

        /// <summary>
        /// An enhanced bullet repels its target once; IsRepeled records that it has.
        /// </summary>
        public bool IsEnhancedBullet;
        public bool IsRepeled;

        /// <summary>
        /// One-shot multiplier: Launcher moves it onto a shot and sets the prefab's back to 1.
        /// </summary>
        public float damageMulti = 1;
        public float inSceneUpGradeDamage;
        public bool doubleHit;
    }
}
