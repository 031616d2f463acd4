/*
 * Launches hitscan attacks and their muzzle effects. Launch passes HitscanAttack the inverted fire
 * rate and the tower level's attackRise, then plays an effect chosen by idx and remembers it in
 * particleToPlay. The same value divided by five arms effectStopTimer, which Update ticks each
 * frame. After it runs out, the timer is reset and stays idle until the next Launch arms it again.
 */
using ActionGameFramework.Health;
using Core;
using Core.Utilities;
using TowerDefense.Affectors;
using TowerDefense.Towers.Projectiles;
using UnityEngine;

namespace TowerDefense.Towers.TowerLaunchers
{
    /// <summary>
    /// Hitscan Attack Launcher.
    /// Fires hitscan attacks at targets
    /// </summary>
    public class HitscanLauncher : Launcher
    {
        public GameObject fireParticleObj;
        public ParticleSystem fireParticleSystem1;
        public ParticleSystem fireParticleSystem2;

        protected Timer             effectStopTimer;
        protected bool              bTimerStart;
        private   void Awake()
        {
            // The one-second time is only a starting value; each Launch overrides it with SetTime.
            effectStopTimer        = new Timer(1f, stopParticle);
            bTimerStart            = false;
        }

        /// <summary>
        /// Stops and clears whichever effect the latest Launch stored, if any.
        /// </summary>
        protected            void   stopParticle()
        {
            if (particleToPlay)
            {
                particleToPlay.Stop(true, ParticleSystemStopBehavior.StopEmittingAndClear);
            }
        }

        void Update()
        {
            // Ticking happens only while armed; once Tick reports expiry, the timer is disarmed
            // and reset.
            if (bTimerStart &&  effectStopTimer.Tick(Time.deltaTime))
            {
                bTimerStart       = false;
                effectStopTimer.Reset();
            }
        }

        
        protected int               times;

        public override void Launch(Targetable enemy, GameObject attack, Transform firingPoint, int idx = 0)
        {
            // Objects without HitscanAttack are ignored without logging or destroying them.
            var hit                  = attack.GetComponent<HitscanAttack>();
            if (hit               == null)
            {
                return;
            }
            
            AttackAffector af        = GetComponent<AttackAffector>();
            float          fireRate  = 0;
            if (af)
            {
                float rate           = af.towerLevel.GetFireRate();
                // Inverts the level's GetFireRate value: 0.5 gives 2, and zero or below gives 0. A
                // fifth of the result, 0.4 here, is the effect lifetime.
                fireRate             = rate > 0 ? 1 / rate : 0;
            }

            // TowerLevel is looked up on the parent object; if absent, attackRise stays 0.
            TowerLevel towerLevel    = transform.parent.gameObject.GetComponent<TowerLevel>();

            hit.attackRise           = 0;
            if (towerLevel         != null)
            {
                hit.attackRise       = towerLevel.attackRise;
            }                        
            hit.transform.position   = firingPoint.position;
            hit.AttackEnemy(firingPoint.position, enemy, fireRate);

            // idx 0 spawns a fresh effect aimed at the enemy, taking its own particle system or
            // its first child's. idx 1 and all higher values reuse the two serialized systems
            // instead.
            if (idx == 0)
            {
                GameObject effectG   = Instantiate(fireParticleObj, firingPoint.position, Quaternion.identity);
                effectG.transform.LookAt(enemy.position);

                ParticleSystem       fireps  = effectG.GetComponent<ParticleSystem>();
                if (!fireps)
                {
                    fireps                   = effectG.transform.GetChild(0).GetComponent<ParticleSystem>();
                }
                fireps?.Play();
                particleToPlay       = fireps;
                // The instance is destroyed after the stop delay set below.
                Destroy(effectG, fireRate / 5);
            }
            else  if (idx == 1)
            {
                PlayParticles(fireParticleSystem1, firingPoint.position, enemy.position);
                particleToPlay       = fireParticleSystem1;
            }
            else  
            {
                PlayParticles(fireParticleSystem2, firingPoint.position, enemy.position);
                particleToPlay       = fireParticleSystem2;
            }
            
            // The stop timer uses the same fifth of the value, so reused systems stop when spawned
            // effects are destroyed.
            effectStopTimer.SetTime(fireRate / 5);
            bTimerStart             = true;
        }
    }
}
