/*
 * Relays a call to OnFire to the assigned AttackAffector's FireProjectile.
 */
using TowerDefense.Affectors;
using UnityEngine;

namespace TeldeVio
{
    public class TowerFireTrigger : MonoBehaviour
    {
        public AttackAffector Affector;

        public void OnFire()
        {
            Affector.FireProjectile();
        }
    }
}
