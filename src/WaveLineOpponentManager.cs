/*
 * Spawns opponent-side particle effects: a fire effect at a lane's start transform, turned 180
 * degrees about Y, and a bomb effect at a given point. Each instance starts playing at once and is
 * destroyed after its main duration; each method does nothing when its prefab is unassigned.
 */
using System.Collections.Generic;
using Core.Utilities;
using UnityEngine;

public class WaveLineOpponentManager : Singleton<WaveLineOpponentManager>
{
    public List<Transform> fireSkillStartPosList = new List<Transform>();
    public ParticleSystem skillFirePrefab;
    public ParticleSystem skillBombPrefab;
    public void PlayWaveLineEffect(int index)
    {
        if (skillFirePrefab == null)
            return;
        ParticleSystem skillFire = Instantiate(skillFirePrefab);
        // The index must be within fireSkillStartPosList.
        skillFire.transform.position = fireSkillStartPosList[index].position;
        skillFire.transform.localRotation = Quaternion.Euler(0, 180, 0);
        skillFire.Play();
        Destroy(skillFire.gameObject, skillFire.main.duration);
    }

    public void PlayBattleAreaBombEffect(Vector3 pos)
    {
        if (skillBombPrefab == null)
            return;
        ParticleSystem bombParticle = Instantiate(skillBombPrefab);
        bombParticle.transform.position = pos;
        bombParticle.Play();

        Destroy(bombParticle.gameObject, bombParticle.main.duration);
    }
}
