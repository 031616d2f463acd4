/*
 * Freezes an agent under a pooled particle effect and sends it back to its initial position after
 * a fifth of the play time. It removes itself when the full time ends or the agent is removed.
 * Initialize creates both timers, and Update ticks them.
 */
using UnityEngine;
using TowerDefense.Agents;
using Core.Utilities;
using Core.Health;
using TowerDefense.Towers;

public class AgentResetPosEffect : AgentEffect
{
    protected GameObject m_PosResetFx;
    protected bool bPosReset;
    
    protected Timer m_DestroyTimer;
    protected Timer m_PosResetTimer;

    protected Vector3 m_BackScale;

    public void Initialize(float maxPlaySec, GameObject posResetFx = null,Vector3 position = default(Vector3), float scale = 1)
    {
        // Returns without doing anything if no prefab is given, an effect is already playing, or
        // the agent is missing.
        if (posResetFx == null || m_PosResetFx != null) return;
        if (!m_Agent) return;
        position.y = 0.2f;
        m_PosResetFx = posResetFx.TryGetPoolable();
        m_BackScale = m_PosResetFx.transform.localScale;
        // Parenting keeps the world position, then the next line sets the local offset, with the
        // height forced to 0.2.
        m_PosResetFx.transform.SetParent(transform, true);
        m_PosResetFx.transform.localPosition = position;
        m_PosResetFx.transform.localScale *= scale;
        var particleSys = m_PosResetFx.GetComponent<ParticleSystem>();
        if(particleSys){
            // Simulating to time zero before Play restarts a reused pooled system from its
            // beginning.
            particleSys.Simulate(0.0f);
            particleSys.Play();
        }
        m_Agent.removed += OnRemoved;
        m_DestroyTimer = new Timer(maxPlaySec, RemoveEffect);
        // With maxPlaySec 5, the agent stands still for 1 second and is moved back at 1 second,
        // and the effect ends at 5 seconds.
        m_PosResetTimer = new Timer(maxPlaySec/5, resetInitPosition);
        m_Agent.navMeshNavMeshAgent.speed = 0;

    }
    public void Update()
    {
        if (m_DestroyTimer == null) return;
        m_DestroyTimer.Tick(Time.deltaTime);
        // Stops ticking the position timer once it has fired, so the agent is moved back only
        // once.
        if (!bPosReset)
        {
            m_PosResetTimer.Tick(Time.deltaTime);
        }
        
    }
    protected void RemoveEffect(){
       m_Agent.removed -= OnRemoved;
       ResetAgent();
    }
    protected void resetInitPosition(){
        m_Agent.navMeshNavMeshAgent.speed = m_Agent.originalMovementSpeed;
        m_Agent.ResetAgentToInitialPos();
        bPosReset = true;
    }

    private void OnRemoved(DamageableBehaviour targetable)
    {
        m_Agent.removed -= OnRemoved;
        ResetAgent();
    }

    private void ResetAgent()
    {
        // Speed is restored here too, because Initialize set it to zero and removal can come
        // before the position timer fires.
        m_Agent.navMeshNavMeshAgent.speed = m_Agent.originalMovementSpeed;
        if (m_PosResetFx != null)
        {
            var particleSys = m_PosResetFx.GetComponent<ParticleSystem>();
            if(particleSys){
                particleSys.Stop();
            }
            m_PosResetFx.TryPool();
            m_PosResetFx.transform.localScale = m_BackScale;
            m_PosResetFx = null;
        }
        Destroy(this);
    }
}
