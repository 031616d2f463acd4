/*
 * Firing computes a start velocity once, and Update then places the projectile each frame from the
 * closed-form arc, starting at the start point under constant gravity. FireAtPoint picks the
 * velocity: it tries a speed-based solution, then an angle-based one, then a straight line. It
 * passes the result to FireAtVelocity, which resets the flight state and raises fired. Land runs
 * once, when the arc descends to the landing height; it does a short downward sphere cast, damages
 * the first Targetable hit if it is alive, and pools the object.
 */
using System;
using ActionGameFramework.Health;
using ActionGameFramework.Helpers;
using Core.Utilities;
using TowerDefense.Towers.Projectiles;
using UnityEngine;

namespace ActionGameFramework.Projectiles {
    /// <summary>
    /// Flies an arc under gravity and lands when it comes down to the target's height. On landing
    /// it deals its BallisticAttack damage to a Targetable found within hitRadius on hitMask, then
    /// goes back to the pool.
    /// </summary>
    public class BallisticProjectile : MonoBehaviour, IProjectile {
        public BallisticFireMode fireMode;
        public BallisticArcHeight arcPreference;
        public float startSpeed = 10;

        /// <summary>
        /// Elevation in degrees, used in UseLaunchAngle mode and when startSpeed cannot reach.
        /// </summary>
        public float firingAngle = 45;
        public float gravity = 9.81f;
        public float hitRadius = 0.5f;
        public LayerMask hitMask = -1;

        public event Action fired;

        Vector3 m_StartPoint;
        Vector3 m_Velocity;
        float m_LandingHeight;
        float m_FlightTime;
        bool m_Flying;

        public void FireAtPoint(Vector3 startPoint, Vector3 targetPoint) {
            // PreferHigh asks for the high arc in the same way UseHigh does.
            bool high = arcPreference == BallisticArcHeight.UseHigh || arcPreference == BallisticArcHeight.PreferHigh;
            Vector3 velocity = Vector3.zero;
            // The speed solve is tried only in UseLaunchSpeed mode. If it fails, or the mode is
            // different, the angle solve runs. If that fails too, the projectile flies straight at
            // the target at startSpeed.
            bool solved = fireMode == BallisticFireMode.UseLaunchSpeed
                && Ballistics.CalculateBallisticVelocity(startPoint, targetPoint, startSpeed, gravity, high, out velocity);
            if (!solved && !Ballistics.CalculateBallisticVelocityFromAngle(startPoint, targetPoint, firingAngle, gravity, out velocity)) {
                velocity = (targetPoint - startPoint).normalized * startSpeed;
            }
            FireAtVelocity(startPoint, velocity);
            // Set after FireAtVelocity, which resets the landing height to the start height; in
            // the other order the shot would land at its start height.
            m_LandingHeight = targetPoint.y;
        }

        public void FireInDirection(Vector3 startPoint, Vector3 fireVector) {
            // No target height is given, so the shot lands when it comes back down to its start
            // height.
            FireAtVelocity(startPoint, fireVector.normalized * startSpeed);
        }

        public void FireAtVelocity(Vector3 startPoint, Vector3 fireVelocity) {
            transform.position = startPoint;
            m_StartPoint = startPoint;
            m_Velocity = fireVelocity;
            m_LandingHeight = startPoint.y;
            m_FlightTime = 0;
            m_Flying = true;
            if (fired != null) {
                fired();
            }
        }

        void Update() {
            if (!m_Flying) {
                return;
            }
            m_FlightTime += Time.deltaTime;
            float t = m_FlightTime;
            // Computed from t each frame rather than by stepping, so no error builds up. For
            // example, with an upward speed of 10 and gravity of 9.81, at t = 1 the height is 10 -
            // 4.905 = 5.095 above the start.
            Vector3 position = m_StartPoint + m_Velocity * t + Vector3.down * (0.5f * gravity * t * t);
            // Lands only while descending, so a target above the start is passed on the way up.
            // With an upward speed of 10, descent begins after 10 / 9.81, about 1.02 s.
            if (m_Velocity.y - gravity * t < 0 && position.y <= m_LandingHeight) {
                position.y = m_LandingHeight;
                transform.position = position;
                Land(position);
                return;
            }
            transform.position = position;
        }

        void Land(Vector3 point) {
            m_Flying = false;
            RaycastHit hit;
            // The sphere cast starts 2 * hitRadius above the landing point and reaches 4 *
            // hitRadius down, so it checks from 1 unit above to 1 unit below the point at the
            // default 0.5.
            Ray ray = new Ray(point + Vector3.up * (2 * hitRadius), Vector3.down);
            BallisticAttack attack = GetComponent<BallisticAttack>();
            if (attack != null && Physics.SphereCast(ray, hitRadius, out hit, 4 * hitRadius, hitMask)) {
                Targetable target = hit.collider.GetComponent<Targetable>();
                if (target != null && !target.isDead) {
                    // Damage happens only if this object has a BallisticAttack, and only the first
                    // collider hit is checked.
                    attack.DealDamage(target, GetComponent<Damager>());
                }
            }
            // Returns to the pool whether or not anything was hit.
            Poolable.TryPool(gameObject);
        }
    }
}
