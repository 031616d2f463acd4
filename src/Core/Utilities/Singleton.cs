using UnityEngine;

namespace Core.Utilities {
    /// <summary>
    /// One live instance per type: the last object to Awake becomes instance.
    /// </summary>
    public abstract class Singleton<T> : MonoBehaviour where T : Singleton<T> {
        public static T instance { get; protected set; }

        public static bool instanceExists {
            get { return instance != null; }
        }

        protected virtual void Awake() {
            instance = (T)this;
        }

        /// <summary>
        /// Clears instance only when it is this object, so a newer one stays registered.
        /// </summary>
        protected virtual void OnDestroy() {
            if (instance == this) {
                instance = null;
            }
        }
    }
}
