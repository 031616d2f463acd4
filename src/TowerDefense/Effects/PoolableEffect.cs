using Core.Utilities;
using UnityEngine;

namespace TowerDefense.Effects
{
    /// <summary>
    /// A pooled effect whose particle systems start over each time it is taken from the pool.
    /// </summary>
    public class PoolableEffect : Poolable
    {
        public void TurnOnAllSystems()
        {
            foreach (ParticleSystem system in GetComponentsInChildren<ParticleSystem>())
            {
                system.Clear();
                system.Play();
            }
        }
    }
}
