using ActionGameFramework.Health;
using TeldeVio;
using TowerDefense.Targetting;
using TowerDefense.Towers;
using UnityEngine;

namespace TowerDefense.Affectors
{
    /// <summary>
    /// Every towerLevel.GetFireRate() seconds in which its Targetter finds a target, starts the
    /// tower's Attack animation and fires the projectile through the launcher on this object. The
    /// shot leaves at once, or at the animation's fire event when a TowerFireTrigger of the tower
    /// level points at this affector. A trapped tower (CanAttack false) does not attack.
    /// </summary>
    public class AttackAffector : Affector
    {
        public TowerLevel towerLevel;
        public Targetter towerTargetter;
        public GameObject projectile;
        public Transform[] projectilePoints;

        protected ILauncher m_Launcher;
        protected float m_FireTimer;
        protected bool m_FireOnTrigger;

        public override Targetter GetTargetter()
        {
            return towerTargetter;
        }

        protected virtual void Start()
        {
            m_Launcher = GetComponent<ILauncher>();
            foreach (TowerFireTrigger trigger in towerLevel.GetComponentsInChildren<TowerFireTrigger>())
            {
                m_FireOnTrigger |= trigger.Affector == this;
            }
        }

        protected virtual void Update()
        {
            m_FireTimer -= Time.deltaTime;
            if (m_FireTimer > 0f || !towerPtr.CanAttack || towerTargetter.GetTarget(waveLineID) == null)
            {
                return;
            }
            m_FireTimer = towerLevel.GetFireRate();
            towerLevel.ChangeState(TowerActionState.Attack);
            if (!m_FireOnTrigger)
            {
                FireProjectile();
            }
        }

        /// <summary>
        /// Fires one shot at the current target, if there still is one.
        /// </summary>
        public void FireProjectile()
        {
            Targetable target = towerTargetter.GetTarget(waveLineID);
            if (target == null)
            {
                return;
            }
            Damager damager = projectile.GetComponent<Damager>();
            if (damager != null)
            {
                damager.TowerPtr = towerPtr;
            }
            m_Launcher.Launch(target, projectile, projectilePoints);
        }
    }
}
