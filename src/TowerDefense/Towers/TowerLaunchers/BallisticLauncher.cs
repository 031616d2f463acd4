/*
 * Fires a ballistic projectile from the firing point at the enemy's current position, with no
 * leading. An object lacking BallisticProjectile is logged and destroyed at once.
 */
using UnityEngine;
using ActionGameFramework.Health;
using ActionGameFramework.Projectiles;

namespace TowerDefense.Towers.TowerLaunchers
{
    /// <summary>
    /// Ballistic Projectile Launcher.
    /// Fires Ballistic Projectiles
    /// </summary>
    public class BallisticLauncher : Launcher
    {
        public override void Launch(Targetable enemy, GameObject projectile, Transform firingPoint, int idx = 0)
        {
            Vector3 origin = firingPoint.position;
            var projectileComponent = projectile.GetComponent<BallisticProjectile>( );

            if ( projectileComponent == null )
            {
                Debug.LogError( "No ballistic projectile attached to projectile" );
                DestroyImmediate( projectile );
                return;
            }

            projectileComponent.FireAtPoint(origin, enemy.position);
        }
    }
}
