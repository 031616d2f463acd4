using ActionGameFramework.Health;
using TeldeVio;
using TowerDefense.Agents;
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
    /// Each shot moves the tower's gauge: a bullet less, or a step of energy (a full energy gauge
    /// gives one energy skill). The freeze breath charges with time and then hits the lane; the
    /// fire tower (301) charges each shot aiming at its target.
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
        protected float m_FreezeTime;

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
            if (towerPtr.FreezeBreathCtrl != null && towerPtr.CanAttack)
            {
                ChargeFreezeBreath(towerPtr.FreezeBreathCtrl);
            }
            if (towerPtr.ElfId == 301)
            {
                AimWood();
            }
            if (m_FireTimer > 0f || !towerPtr.CanAttack || towerTargetter.GetTarget(waveLineID) == null)
            {
                return;
            }
            EndlessBuffBase woodCharge = EndlessBuffManager.instance?.GetBuffInstanceByType(EndlessBuffEffectType.DecreaseWoodChargeTime);
            m_FireTimer = towerLevel.GetFireRate() * (1f - (woodCharge == null ? 0f : woodCharge.GetValue(towerPtr.ElfId)));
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
            if (towerPtr.bulletCtl != null)
            {
                towerPtr.bulletCtl.Shoot();
            }
            if (towerPtr.energyCtl != null)
            {
                towerPtr.SetTowerUICtlProcess(towerPtr.GetTowerUICtrlProgress() + 1);
                if (towerPtr.uiProOffset == 0)
                {
                    towerPtr.PlayEnergyEffect(true, false);
                    EventCenter.Ins.BroadCast((int)EventType.EnergyUp, 100);
                }
            }
        }

        /// <summary>
        /// Charges for FreezeBreath.ChargeTime seconds, then releases DamageCount hits on the lane
        /// over EffectTime seconds (ReleaseCount of them so far) and charges again.
        /// </summary>
        private void ChargeFreezeBreath(FreezeBreath breath)
        {
            m_FreezeTime += Time.deltaTime;
            if (m_FreezeTime < FreezeBreath.ChargeTime)
            {
                breath.ReleaseCount = 0;
                breath.SetProgress(m_FreezeTime);
            }
            else if (m_FreezeTime >= FreezeBreath.ChargeTime + breath.ReleaseCount * breath.EffectTime / breath.DamageCount)
            {
                if (breath.ReleaseCount == 0)
                {
                    breath.PlayFreezeEffect(waveLineID);
                    towerPtr.PlayFreezeBreathEffect(true);
                }
                breath.ReleaseFreeze(waveLineID, towerPtr, alignment);
                if (++breath.ReleaseCount == breath.DamageCount)
                {
                    m_FreezeTime = 0f;
                    towerPtr.PlayFreezeBreathEffect(false);
                }
            }
        }

        /// <summary>
        /// While it waits for its next shot at a target, the tower charges and the target shows
        /// the aim; AgentInsManager takes the aim off a lane with no charging tower.
        /// </summary>
        private void AimWood()
        {
            Agent aim = towerPtr.CanAttack ? towerTargetter.GetTarget(waveLineID) : null;
            if (towerPtr.WoodAimAgent != null && towerPtr.WoodAimAgent != aim)
            {
                towerPtr.WoodAimAgent.StopWoodAimEffect();
            }
            towerPtr.WoodAimAgent = aim;
            towerPtr.IsWoodCharge = aim != null;
            if (aim != null && aim.woodAimEffect != null)
            {
                aim.woodAimEffect.SetActive(true);
            }
        }
    }
}
