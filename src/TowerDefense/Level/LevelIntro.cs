/*
 * Base for level intros: subclasses call SafelyCallIntroCompleted, which raises introCompleted
 * only when a listener is attached.
 */
using System;
using UnityEngine;

namespace TowerDefense.Level
{
    public abstract class LevelIntro : MonoBehaviour
    {
        public event Action introCompleted;

        protected void SafelyCallIntroCompleted()
        {
            if (this.introCompleted != null)
                this.introCompleted();
        }
    }
}
