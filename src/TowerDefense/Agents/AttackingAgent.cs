/*
 * Agent subclass that defers Initialize and Remove to the base class and leaves both path-update
 * hooks empty, ignoring path changes.
 */
using UnityEngine;
using DG.Tweening;

namespace TowerDefense.Agents
{
    public class AttackingAgent : Agent
    {
        public override void Initialize()
        {
            base.Initialize();
        }

        public override void Remove()
        {
            base.Remove();
        }

        protected override void PathUpdate()
        {
        }

        protected override void OnPartialPathUpdate()
        {
        }
    }
}
