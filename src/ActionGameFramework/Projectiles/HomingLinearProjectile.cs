using System;
using ActionGameFramework.Health;
using Core.Utilities;
using TowerDefense.Towers.Projectiles;
using UnityEngine;

namespace ActionGameFramework.Projectiles {
    /// <summary>
    /// Flies straight from startSpeed, gaining acceleration each second, and keeps steering at its
    /// homing target. On arrival it deals its BallisticAttack damage and goes back to the pool. A
    /// target that dies or is respawned in flight (liveID changed) is not hit; the shot ends at
    /// the target's last position.
    /// </summary>
    public class HomingLinearProjectile : MonoBehaviour, IProjectile {
        public float startSpeed = 10;
        public float acceleration;

        /// <summary>
        /// Distance at which the shot counts as arrived.
        /// </summary>
        public float hitDistance = 0.2f;

        public event Action fired;

        Targetable m_HomingTarget;
        int m_HomingTargetLiveID;
        Vector3 m_TargetPoint;
        bool m_HasTargetPoint;
        Vector3 m_Velocity;
        bool m_Flying;

        public void SetHomingTarget(Targetable target) {
            m_HomingTarget = target;
            m_HomingTargetLiveID = target.liveID;
        }

        public void FireAtPoint(Vector3 startPoint, Vector3 targetPoint) {
            FireAtVelocity(startPoint, (targetPoint - startPoint).normalized * startSpeed);
            m_TargetPoint = targetPoint;
            m_HasTargetPoint = true;
        }

        public void FireInDirection(Vector3 startPoint, Vector3 fireVector) {
            FireAtVelocity(startPoint, fireVector.normalized * startSpeed);
        }

        public void FireAtVelocity(Vector3 startPoint, Vector3 fireVelocity) {
            transform.position = startPoint;
            m_Velocity = fireVelocity;
            m_HasTargetPoint = false;
            m_Flying = true;
            if (fired != null) {
                fired();
            }
        }

        void Update() {
            if (!m_Flying) {
                return;
            }
            bool homing = m_HomingTarget != null && !m_HomingTarget.isDead && m_HomingTarget.liveID == m_HomingTargetLiveID;
            if (homing) {
                m_TargetPoint = m_HomingTarget.position;
                m_HasTargetPoint = true;
            }
            float speed = m_Velocity.magnitude + acceleration * Time.deltaTime;
            if (m_HasTargetPoint) {
                Vector3 toTarget = m_TargetPoint - transform.position;
                if (toTarget.magnitude <= Mathf.Max(speed * Time.deltaTime, hitDistance)) {
                    transform.position = m_TargetPoint;
                    Hit(homing ? m_HomingTarget : null);
                    return;
                }
                m_Velocity = toTarget.normalized * speed;
            } else {
                m_Velocity = m_Velocity.normalized * speed;
            }
            transform.position += m_Velocity * Time.deltaTime;
        }

        void Hit(Targetable target) {
            m_Flying = false;
            m_HomingTarget = null;
            BallisticAttack attack = GetComponent<BallisticAttack>();
            if (target != null && attack != null) {
                attack.DealDamage(target, GetComponent<Damager>());
            }
            Poolable.TryPool(gameObject);
        }
    }
}
