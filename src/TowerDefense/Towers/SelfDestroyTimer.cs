/*
 * Returns this object to its pool after a set lifetime, or as soon as it moves to or past a z
 * limit a little beyond the first starting node, invoking the death event first. The Timer is
 * built on first enable with OnTimeEnd passed in, and is reset on later enables so reused pooled
 * objects start a fresh countdown.
 */
using UnityEngine;
using Core.Utilities;
using UnityEngine.Events;
using TowerDefense.Level;

namespace TowerDefense.Towers
{
    public class SelfDestroyTimer : MonoBehaviour
    {
        //存活时间
        public float time = 5f;
        public Timer timer;
        //自动销毁事件
        public UnityEvent death;
        private float farthestZ;

        private void Start()
        {
            // The limit is computed once, from node 0 of the starting node list plus 3 units.
            farthestZ = EndlessLevelManager.instance.StartingNodeList[0].transform.position.z + 3.0f;
        }
        protected virtual void OnEnable()
        {

            if (timer == null)
            {
                timer = new Timer(time, OnTimeEnd);
            }
            else
            {
                timer.Reset();
            }

        }

        protected virtual void Update()
        {
            if (timer == null) return;
            timer.Tick(Time.deltaTime);

            if (gameObject.transform.position.z >= farthestZ)
            {
                OnTimeEnd();
            }
        }

        protected virtual void OnTimeEnd()
        {
            death.Invoke();

            Poolable.TryPool(gameObject);
            // Resetting here as well leaves the countdown fresh when the object is reused.
            timer.Reset();

        }
    }
}
