using System.Collections.Generic;
using UnityEngine;
using ActionGameFramework.Health;
using ActionGameFramework.Projectiles;
using Core.Utilities;
using Core;
using TowerDefense.Towers.Projectiles;

namespace TowerDefense.Towers.TowerLaunchers
{
    /// <summary>
    /// Base class for all concrete Launcher classes.
    /// Launching objects is highly dependent on the projectile/attack type created by the tower.
    /// Concrete Launchers know how to handle only a few different types.
    /// </summary>
    public abstract class Launcher : MonoBehaviour, ILauncher
    {
        protected    ParticleSystem particleToPlay;
        
        /// <summary>
        /// Launch a single object at an enemy
        /// </summary>
        /// <param name="enemy"></param>
        public abstract void Launch(Targetable enemy, GameObject attack, Transform firingPoint, int idx = 0);

        /// <summary>
        /// Launch multiple objects at a list of enemies
        /// </summary>
        /// <param name="enemies"></param>
        public virtual void Launch(List<Targetable> enemies, GameObject attack, Transform[] firingPoints, int maxAttack = 1)
        {
            // Fires at up to maxAttack enemies in list order, cycling through the firing points.
            // For example, with 3 points and 5 targets the points used are 0, 1, 2, 0, 1.
            // firingPoints must not be empty, or both the index and the modulo fail.
            int len               = enemies.Count;
            int partIdx           = 0;
            int fpLen             = firingPoints.Length;
            len                   = len > maxAttack ? maxAttack : len;
            for (int idx = 0; idx < len; idx++)
            {
                Targetable  target    = enemies[idx];
                Transform   fp        = firingPoints[partIdx];
                partIdx               = (partIdx + 1) % fpLen;

                Poolable projectile   = Poolable.TryGetPoolable<Poolable>(attack);
                if (projectile == null)
                {
                    // If the pool yields nothing, the rest of the volley is dropped too, not just
                    // this target.
                    return;
                }

                Damager localDamager  = projectile.gameObject.GetComponent<Damager>();
                // Each pooled shot takes the template's current upgrade damage and double-hit
                // values. This requires the template to have a Damager whenever the shot does.
                if (localDamager)
                {
                    Damager damager         = attack.GetComponent<Damager>();
                    localDamager.inSceneUpGradeDamage = damager.inSceneUpGradeDamage;
                    localDamager.doubleHit            = damager.doubleHit;
                }
                // The shot index is passed on; HitscanLauncher uses it to choose which effect to
                // play.
                Launch(target, projectile.gameObject, fp, idx);
            }
        }

        /// <summary>
        /// Launch a single object at an enemy, from the first of the given firing points
        /// </summary>
        /// <param name="enemy"></param>
        /// <param name="firingPoints"></param>
        public virtual void Launch(Targetable enemy, GameObject attack, Transform[] firingPoints)
        {
            // This overload instantiates a new object rather than pooling. A shot with a Damager
            // must also carry a BallisticAttack.
            GameObject shot       = Instantiate(attack);
            Damager localDamager  = shot.GetComponent<Damager>();

            if (localDamager)
            {
                localDamager.IsEnhancedBullet        = attack.GetComponent<Damager>().IsEnhancedBullet;

                Damager damager                             = attack.GetComponent<Damager>();
                localDamager.inSceneUpGradeDamage           = damager.inSceneUpGradeDamage;
                localDamager.doubleHit                      = damager.doubleHit;
                shot.GetComponent<BallisticAttack>().TowerPtr = attack.GetComponent<Damager>().TowerPtr;
                localDamager.damageMulti                    = damager.damageMulti;
                // The multiplier moves onto this shot and the template resets to 1, so the
                // multiplier applies to a single shot only.
                damager.damageMulti                         = 1;
            }

            var launchPoint = firingPoints[0];
            Launch(enemy, shot, launchPoint );
        }

        public void PlayParticles(ParticleSystem particleSystemToPlay, Vector3 origin, Vector3 lookPosition)
        {
            if (particleSystemToPlay == null)
            {
                return;               
            }

            particleSystemToPlay.transform.position = origin;
            particleSystemToPlay.transform.LookAt(lookPosition);
            particleSystemToPlay.Play();
        }

        public Transform GetRandomTransform(Transform[] launchPoints)
        {
            // The integer Random.Range excludes the upper bound, so every index can be picked; an
            // empty array throws.
            int randomTransformIndex = Random.Range(0, launchPoints.Length);
            return launchPoints[randomTransformIndex];
        }
    }
}
