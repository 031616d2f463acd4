/*
 * Spawns a pooled particle effect under this object when F is pressed and moves it forward along
 * world z each frame. It returns the effect to the pool when the effect reaches z 40 or E is
 * pressed. bFired tracks whether an effect is in flight.
 */
using UnityEngine;
using TowerDefense.Agents;
using TowerDefense.Effects;
using Core.Utilities;


public class EffectMove : MonoBehaviour
{
    protected bool bFired;
    public GameObject particlePrefab;
    protected GameObject m_SpawnedEffect;
   

    private PoolableEffect mEff = null;
    // Start is called before the first frame update
    void Start()
    {
        
    }
    protected  void fireObject() {
        if (particlePrefab == null) return;
        // The effect is parented to this object but placed in world space at its position, with a
        // fixed scale of 3.
        m_SpawnedEffect = particlePrefab.TryGetPoolable();
        m_SpawnedEffect.transform.parent = transform;
        Vector3 pos = transform.position;
        m_SpawnedEffect.transform.position = pos;
        m_SpawnedEffect.transform.localScale = new Vector3(3, 3, 3);
        var particleSys = m_SpawnedEffect.GetComponent<ParticleSystem>();
        if (particleSys)
        {
            particleSys.Simulate(0.0f);
            particleSys.Play();
        }
        mEff = m_SpawnedEffect.GetComponent<PoolableEffect>();
        if (mEff != null) {
            mEff.TurnOnAllSystems();
        }
    }

    // Update is called once per frame
    void Update()
    {
        if (!bFired)
        {
            if (Input.GetKeyDown(KeyCode.F))
            {
                fireObject();
                // Stays unfired when there is no prefab, since fireObject returned without
                // spawning.
                bFired = particlePrefab != null;
            }   
        }
        else {
            // E recalls the effect only when a PoolableEffect was found on it; otherwise the
            // effect keeps moving.
            if (Input.GetKeyDown(KeyCode.E) && mEff) {
                mEff.gameObject.TryPool();
                bFired = false;
                mEff = null;
            }
            else
            {
                Vector3 currPos = m_SpawnedEffect.transform.position;
                // The effect moves 30 units per second, so from z 0 it reaches 40 after about 1.33
                // seconds.
                currPos.z += Time.deltaTime* 30;
                m_SpawnedEffect.transform.position = currPos;
                
                if (currPos.z >= 40)
                {
                    m_SpawnedEffect.TryPool();
                    bFired = false;
                    
                    mEff = null;
                }
            }

        }
        
    }

   
}
