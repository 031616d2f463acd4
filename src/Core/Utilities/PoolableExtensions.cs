/*
 * Extension forms of Poolable's fetch and return, so a prefab or instance can call them directly
 * with the same pooling rules.
 */
using UnityEngine;

namespace Core.Utilities {
    /// <summary>
    /// GameObject shorthands for Poolable.TryGetPoolable and Poolable.TryPool.
    /// </summary>
    public static class PoolableExtensions {
        public static GameObject TryGetPoolable(this GameObject prefab) {
            return Poolable.TryGetPoolable(prefab);
        }

        /// <summary>
        /// An object not obtained through TryGetPoolable is destroyed rather than pooled.
        /// </summary>
        public static void TryPool(this GameObject go) {
            Poolable.TryPool(go);
        }
    }
}
