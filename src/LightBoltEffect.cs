/*
 * Plays a bolt effect, stretched and rotated from a source agent toward a target agent, plus a hit
 * effect, both pooled and parented to this agent. Both are removed after maxPlaySec or when the
 * agent is removed. Update ticks the destroy timer created in Initialize. Teardown stops, pools
 * and rescales both effects, then destroys this component.
 */
using UnityEngine;
using TowerDefense.Agents;
using Core.Utilities;
using Core.Health;

public class LightBoltEffect : AgentEffect
{
    protected GameObject m_LightBoltFx;
    protected GameObject m_LightHitFx;
    protected Timer m_DestroyTimer;

    protected Vector3 m_BackScale;
    protected Vector3 m_HitBackScale;
    public void Initialize(float maxPlaySec, GameObject lightBoltPrefab,GameObject lightHit, Agent srcAgent, Agent dstAgent)
    {
        m_LightBoltFx = lightBoltPrefab.TryGetPoolable();
        // If no bolt object was obtained, this returns before the removal handler and the destroy
        // timer are set up.
        if (!m_LightBoltFx) return;
        m_BackScale = m_LightBoltFx.transform.localScale;
        m_LightBoltFx.transform.SetParent(transform, true);
        Vector3 toVec3 = dstAgent.position - srcAgent.position;
        m_LightBoltFx.transform.localPosition = Vector3.zero;
        // The x scale is a tenth of the distance, at least 1, then halved: 30 units gives 1.5 and
        // 4 units gives 0.5.
        float lenNum = toVec3.magnitude/10;
        if(lenNum < 1){
            lenNum = 1;
        }
        lenNum *= 0.5f;
        m_LightBoltFx.transform.localScale = new Vector3(lenNum, 1, 1);
        // A zero vector has no direction for LookRotation, so coincident agents get a straight-up
        // direction instead.
        if(toVec3.magnitude < 0.0001f){
            toVec3.y = 1;
        }
        // Points the bolt's forward axis along the source-to-target vector in world space.
        Quaternion rotation = Quaternion.LookRotation(toVec3, Vector3.up);
        m_LightBoltFx.transform.rotation = rotation;
        var particleSys = m_LightBoltFx.GetComponent<ParticleSystem>();
        if (particleSys)
        {
            particleSys.Simulate(0.0f);
            particleSys.Play();
        }

        m_LightHitFx = lightHit.TryGetPoolable();
        m_HitBackScale = m_LightHitFx.transform.localScale;
        m_LightHitFx.transform.SetParent(transform, true);
        m_LightHitFx.transform.localPosition = Vector3.zero;
        // The hit effect gets a fixed scale of 2, and its original scale is kept so teardown can
        // restore it.
        m_LightHitFx.transform.localScale = new Vector3(2, 2, 2);
         particleSys = m_LightHitFx.GetComponent<ParticleSystem>();
        if (particleSys)
        {
            particleSys.Simulate(0.0f);
            particleSys.Play();
        }
        m_Agent.removed += OnRemoved;
        m_DestroyTimer = new Timer(maxPlaySec, RemoveEffect);
    }

    private static float Wrap180(float angle)
    {
        // Maps any angle into the range -180 to 180; the remainder keeps its sign, so 370 gives 10
        // and -190 gives 170.
        angle %= 360f;
        if (angle < -180f) angle += 360f;
        else if (angle > 180f) angle -= 360f;
        return angle;
    }

    protected float getYRotAngle(Vector3 vec3rot)
    {
        return 0;
    }

    private void Update()
    {
        if (m_DestroyTimer != null)
        {
            m_DestroyTimer.Tick(Time.deltaTime);
        }
        
    }
    protected void RemoveEffect()
    {
        m_Agent.removed -= OnRemoved;
        ResetAgent();
    }

    private void OnRemoved(DamageableBehaviour targetable)
    {
        m_Agent.removed -= OnRemoved;
        ResetAgent();
    }

    private void ResetAgent()
    {
        // Restores the agent's original movement speed before the effects are pooled.
        m_Agent.navMeshNavMeshAgent.speed = m_Agent.originalMovementSpeed;
        if (m_LightBoltFx != null)
        {
            var particleSys = m_LightBoltFx.GetComponent<ParticleSystem>();
            if (particleSys)
            {
                particleSys.Stop();
            }
            m_LightBoltFx.TryPool();
            m_LightBoltFx.transform.localScale = m_BackScale;
            m_LightBoltFx = null;
        }
        if (m_LightHitFx != null)
        {
            var particleSys = m_LightHitFx.GetComponent<ParticleSystem>();
            if (particleSys)
            {
                particleSys.Stop();
            }
            m_LightHitFx.TryPool();
            m_LightHitFx.transform.localScale = m_HitBackScale;
            m_LightHitFx = null;
        }
        Destroy(this);
    }
}
