/*
 * Attaches an optional pooled visual effect to an agent and, when the agent is removed, pools the
 * effect and destroys this component.
 */
using UnityEngine;
using TowerDefense.Agents;
using Core.Utilities;
using Core.Health;

public class AgentRegenEffect : AgentEffect
{
    protected GameObject m_RegenFx;

    public void Initialize(GameObject slowfxPrefab = null, Vector3 position = default(Vector3), float scale = 1)
    {
        LazyLoad();
        // Only one effect is spawned per component, so a later call keeps the one already
        // attached.
        if (m_RegenFx == null && slowfxPrefab != null)
        {
            m_RegenFx = slowfxPrefab.TryGetPoolable();
            m_RegenFx.transform.parent = transform;
            m_RegenFx.transform.localPosition = position;
            m_RegenFx.transform.localScale *= scale;
        }
        m_Agent.removed += OnRemoved;
    }

    private void OnRemoved(DamageableBehaviour targetable)
    {
        m_Agent.removed -= OnRemoved;
        ResetAgent();
    }

    private void ResetAgent()
    {
        if (m_RegenFx != null)
        {
            m_RegenFx.TryPool();
            // Initialize multiplied the scale, so it is reset after pooling and the pooled
            // object's next user starts at unit scale.
            m_RegenFx.transform.localScale = Vector3.one;
            m_RegenFx = null;
        }
        Destroy(this);
    }
}
