using ActionGameFramework.Health;
using Core.Utilities;
using UnityEngine;

namespace TowerDefense.Towers.Projectiles
{
    /// <summary>
    /// An attack that hits at once, with the damage rules of the BallisticAttack beside it. The
    /// shot object goes back to the pool, or away, right after the hit.
    /// </summary>
    [RequireComponent(typeof(BallisticAttack))]
    public class HitscanAttack : MonoBehaviour
    {
        public float attackRise;

        /// <summary>
        /// fireRate is shots per second, 0 without an AttackAffector.
        /// </summary>
        public void AttackEnemy(Vector3 origin, Targetable enemy, float fireRate)
        {
            BallisticAttack attack = GetComponent<BallisticAttack>();
            attack.attackRise = attackRise;
            attack.DealDamage(enemy, GetComponent<Damager>());
            Poolable.TryPool(gameObject);
        }
    }
}
