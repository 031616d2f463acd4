/*
 * Base for agent-attached effect components, caching the sibling Agent on Awake or whenever
 * LazyLoad is called first.
 */
using UnityEngine;

namespace TowerDefense.Agents
{
    public abstract class AgentEffect : MonoBehaviour
    {
        protected Agent m_Agent;

        public virtual void Awake()
        {
            LazyLoad();
        }

        public virtual void LazyLoad()
        {
            if (m_Agent == null)
            {
                m_Agent = GetComponent<Agent>();
            }
        }
    }
}
