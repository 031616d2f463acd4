using System.Collections.Generic;
using UnityEngine;

namespace Core.Utilities {
    /// <summary>
    /// Keeps inactive instances per prefab for reuse. Works for any prefab, with or without a
    /// Poolable component on it.
    /// </summary>
    public class Poolable : MonoBehaviour {
        static readonly Dictionary<GameObject, Stack<GameObject>> s_Pools = new Dictionary<GameObject, Stack<GameObject>>(ReferenceEqualityComparer.Instance);
        static readonly Dictionary<GameObject, GameObject> s_PrefabOfInstance = new Dictionary<GameObject, GameObject>(ReferenceEqualityComparer.Instance);

        /// <summary>
        /// An active instance of the prefab: a pooled one if any is left, a new one otherwise. Null
        /// only when there is no prefab.
        /// </summary>
        public static GameObject TryGetPoolable(GameObject prefab) {
            if (prefab == null) {
                return null;
            }
            Stack<GameObject> pool;
            if (s_Pools.TryGetValue(prefab, out pool)) {
                while (pool.Count > 0) {
                    GameObject pooled = pool.Pop();
                    // Objects destroyed with their scene or parent are dropped.
                    if (pooled != null) {
                        pooled.SetActive(true);
                        return pooled;
                    }
                    s_PrefabOfInstance.Remove(pooled);
                }
            }
            GameObject instance = Instantiate(prefab);
            instance.SetActive(true);
            s_PrefabOfInstance[instance] = prefab;
            return instance;
        }

        public static T TryGetPoolable<T>(GameObject prefab) where T : Component {
            GameObject instance = TryGetPoolable(prefab);
            return instance == null ? null : instance.GetComponent<T>();
        }

        /// <summary>
        /// Deactivates an instance made by TryGetPoolable and keeps it for reuse. Any other object
        /// is destroyed.
        /// </summary>
        public static void TryPool(GameObject gameObject) {
            GameObject prefab;
            if (!s_PrefabOfInstance.TryGetValue(gameObject, out prefab)) {
                Destroy(gameObject);
                return;
            }
            Stack<GameObject> pool;
            if (!s_Pools.TryGetValue(prefab, out pool)) {
                pool = new Stack<GameObject>();
                s_Pools[prefab] = pool;
            }
            gameObject.SetActive(false);
            if (!pool.Contains(gameObject)) {
                pool.Push(gameObject);
            }
        }
    }
}
