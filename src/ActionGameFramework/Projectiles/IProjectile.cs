using System;
using UnityEngine;
namespace ActionGameFramework.Projectiles {
    /// <summary>
    /// Defines the public interface that all projectiles use.
    /// </summary>
    public interface IProjectile {
        /// <summary>
        /// Event fired when the projectile is fired.
        /// </summary>
        event Action fired;
        /// <summary>
        /// Fires the projectile at a point in space.
        /// </summary>
        /// <param name="startPoint">The firing point.</param>
        /// <param name="targetPoint">The target point.</param>
        void FireAtPoint (Vector3 startPoint, Vector3 targetPoint);
        /// <summary>
        /// Fires the projectile in a direction.
        /// </summary>
        /// <param name="startPoint">The origin point of the fire.</param>
        /// <param name="fireVector">The fire vector.</param>
        void FireInDirection (Vector3 startPoint, Vector3 fireVector);
        /// <summary>
        /// Fires the projectile with a pre-calculated velocity.
        /// </summary>
        /// <param name="startPoint">The origin point of the fire.</param>
        /// <param name="fireVelocity">The fire velocity.</param>
        void FireAtVelocity (Vector3 startPoint, Vector3 fireVelocity);
    }
}
