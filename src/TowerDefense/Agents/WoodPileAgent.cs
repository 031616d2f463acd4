/*
 * Stationary agent that never moves. Its path, update and stop-buff overrides are empty.
 * Initialize restores full health, makes it invincible, then scales it from 30% back to full size
 * over 0.3 seconds before calling beDamageStart. PlayDeath broadcasts a kill event carrying the
 * agent's Id and then calls Remove. Remove unregisters the agent, destroys its blood bar and
 * disables navigation. It then swaps the appear effect for the death effect and destroys the
 * object one second later.
 */
using TeldeVio;
using TowerDefense.Agents.Data;
using UnityEngine;
using DG.Tweening;
namespace TowerDefense.Agents
{
    public class WoodPileAgent : Agent
    {
        public GameObject appearPS;
        public GameObject diePS;
        public float FireHurtRate
        {
            get;
            set;
        }
        protected override void PathUpdate()
        {
        }
        protected override void OnPartialPathUpdate()
        {
        }
        protected override void Update()
        {
        }
        protected override void LateUpdate()
        {
        }
        public override void Remove()
        {
            Core.Utilities.Singleton<AgentInsManager>.instance.removeAgent(this);
            if (BloodBar != null)
            {
                BloodBar.Target = null;
                Object.Destroy(BloodBar.gameObject);
            }
            configuration.SetHealth(0f);
            OnRemoved();
            if (m_NavMeshAgent.enabled)
            {
                m_NavMeshAgent.isStopped = true;
            }
            m_NavMeshAgent.enabled = false;
            m_CurrentNode = null;
            m_NextNode = null;
            // This changes liveID on every removal.
            liveID++;
            bInDeathAct = false;
            if (MoveStopTime > 0f)
            {
                MoveStopTime = 0f;
            }
            appearPS.SetActive(false);
            // The death effect is switched on before the delayed destroy, so it stays visible for
            // that second.
            diePS.SetActive(true);
            // Invoke looks up DestroySelf by its string name, so renaming the method silently
            // stops the object from being destroyed.
            base.Invoke("DestroySelf", 1f);
        }

        private void DestroySelf()
        {
            Object.Destroy(gameObject);
        }

        protected override void SetAgentStopBuff(buffinfo binfo)
        {
        }
        
        public override void Initialize()
        {
            configuration.SetHealth(configuration.maxHealth);
            // A blocked path starts the agent in Stopped instead of Playing.
            state = ((!isPathBlocked) ? State.Playing : State.Stopped);
            configuration.bInvincible = true;
            // The full size is captured before the next line shrinks the object. Capturing it
            // afterwards would make the tween grow toward the shrunken size.
            mDefaultScale = transform.localScale;
            Sequence sequence = DOTween.Sequence();
            // For example, a scale of (1,1,1) becomes (0.3,0.3,0.3) and tweens back to (1,1,1).
            transform.localScale = transform.localScale * 0.3f;
            Tweener t = transform.DOScale(mDefaultScale, 0.3f);
            sequence.Append(t);
            // beDamageStart runs only after the 0.3 second grow tween finishes.
            sequence.AppendCallback(beDamageStart);
            nodeMoveUpdate = false;
            // This halves the NavMeshAgent speed, for example 4 becomes 2.
            fMoveSpeed = m_NavMeshAgent.speed / 2f;
        }
        public override void PlayDeath()
        {
            // The event is broadcast before Remove runs, so listeners receive the Id while the
            // agent is still registered.
            EventCenter.Ins.BroadCast((int)EventType.EndlessWoodPileBeKilled, Id);
            Remove();
        }
    }
}
