/*
 * Fires a homing projectile at a lead point computed from the enemy's position, velocity,
 * projectile speed and acceleration. The projectile then tracks the enemy through SetHomingTarget,
 * and the particle effect is aimed at that lead point. A missing component is logged and the
 * object left undestroyed.
 */
using ActionGameFramework.Health;
using ActionGameFramework.Helpers;
using ActionGameFramework.Projectiles;
using UnityEngine;

namespace TowerDefense.Towers.TowerLaunchers
{
    /// <summary>
    /// Fires  Homing Projectiles that track a Targetable Component.
    /// </summary>
    public class HomingLauncher : Launcher
    {
        public ParticleSystem       fireParticleSystem;

        public override void Launch( Targetable enemy, GameObject attack, Transform firingPoint, int idx = 0)
        {
            var homingProj = attack.GetComponent<HomingLinearProjectile>( );
            
            if (homingProj == null)
            {
                Debug.LogError( "No HomingLinearProjectile attached to attack object" );
                return;
            }

            Vector3 origin  = firingPoint.position;
            Vector3 target  = Ballistics.CalculateLinearLeadingTargetPoint(origin, enemy.position, enemy.velocity,
                homingProj.startSpeed, homingProj.acceleration, 2);
            
            // The homing target is set before firing so tracking is in place from the projectile's
            // launch.
            homingProj.SetHomingTarget( enemy );
            homingProj.FireAtPoint(origin, target);

            PlayParticles(fireParticleSystem, origin, target);
        }
    }
}
