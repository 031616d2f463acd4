/*
 * Drives lane visuals in endless mode: each lane line's material starts fully transparent and can
 * be shown, hidden or flashed with DOTween colour tweens. Fire or bomb particle effects are
 * spawned at lane end points or at a given position. Lane indices address waveLineList, and end
 * positions come from EndlessLevelManager's WaveManager for the same index. Spawned effects are
 * destroyed five seconds later, whatever their particle duration.
 */
using System.Collections.Generic;
using Core.Utilities;
using DG.Tweening;
using TowerDefense.Level;
using UnityEngine;

public class EndlessWaveLineManager : Singleton<EndlessWaveLineManager>
{
    /// <summary>
    /// Lane line objects indexed by lane; null slots are allowed and are skipped by the methods
    /// that check them.
    /// </summary>
    public List<GameObject> waveLineList = new List<GameObject>();

    public GameObject battleAreaObject;
    public GameObject skillFirePrefab;
    public GameObject skillBombPrefab;

    public GameObject bufStopMovePrefab;

    // Start is called before the first frame update
    void Start()
    {
        // Sets each present lane's material to white with alpha 0, so lines stay hidden until
        // shown or flashed; unassigned or destroyed entries test false and are skipped.
        int waveLineCount = waveLineList.Count;
        for (int i = 0; i < waveLineCount; i++)
        {
            if (waveLineList[i])
            {
                Color transColor = new Color(1, 1, 1, 0);
                Renderer render = waveLineList[i].GetComponent<MeshRenderer>();
                render.material.color = transColor;
            }
        }
    }


    public void PlayWaveLineEffect(int id)
    {
        // Only indices at or past the list's end and lanes without an object are rejected here.
        if (id >= waveLineList.Count || waveLineList[id] == null)
        {
            return;
        }
            
        
        GameObject skill = GameObject.Instantiate(skillFirePrefab);

        ParticleSystem bombParticle = skill.GetComponent<ParticleSystem>();
        if(bombParticle == null)
        {
            // The prefab may carry its ParticleSystem on the root or on its first child; this
            // fallback expects that child to exist.
            bombParticle = skill.transform.GetChild(0).GetComponent<ParticleSystem>();
        }

        bombParticle.transform.position = EndlessLevelManager.instance.WaveManager.GetWaveEndPos(id);
        bombParticle.Play();
        AudioSourceManager.Ins.Play(AudioEnum.FireSkill);
        // The whole instance is removed after 5 seconds, regardless of how long its particles run.
        GameObject.Destroy(skill, 5);

    }

    public void PlayAllWaveLineEffect()
    {
        // Spawns one fire effect per list slot, including slots whose line object is null, since
        // only the index feeds GetWaveEndPos; the sound plays once after the loop rather than once
        // per lane.
        for (int i = 0; i < waveLineList.Count; i++)
        {
            GameObject skill = GameObject.Instantiate(skillFirePrefab);

            ParticleSystem bombParticle = skill.GetComponent<ParticleSystem>();
            if (bombParticle == null)
            {
                bombParticle = skill.transform.GetChild(0).GetComponent<ParticleSystem>();
            }

            bombParticle.transform.position = EndlessLevelManager.instance.WaveManager.GetWaveEndPos(i);
            bombParticle.Play();
            GameObject.Destroy(skill, 5);
        }
        AudioSourceManager.Ins.Play(AudioEnum.FireSkill);

    }

    public void PlayBattleAreaBombEffect(Vector3 pos)
    {
        if (skillBombPrefab == null)
            return;
        GameObject skill = GameObject.Instantiate(skillBombPrefab);
        ParticleSystem bombParticle = skill.GetComponent<ParticleSystem>();
        if (bombParticle == null)
        {
            bombParticle = skill.transform.GetChild(0).GetComponent<ParticleSystem>();
        }
        bombParticle.transform.position = pos;
        bombParticle.Play();
        AudioSourceManager.Ins.Play(AudioEnum.LightningSkill);

        GameObject.Destroy(skill, 5);
    }

    public void WaveLineFlash(int id)
    {
        if (id >= waveLineList.Count || waveLineList[id] == null)
        {
            return;
        }
        // Worked timeline: alpha goes to 1 in 0.1 s, dips to 0.2 and back to 1 in 0.08 s each,
        // holds 0.05 s, repeats the dip, holds 0.05 s, then fades to 0 over 0.25 s, 0.77 s in
        // total, ending hidden.
        Sequence asAttackSequence = DOTween.Sequence();
        Material fadeMaterial = waveLineList[id].GetComponent<MeshRenderer>().material;
        asAttackSequence.Append(fadeMaterial.DOColor(new Color(1, 1, 1, 1), 0.1f));
        asAttackSequence.Append(fadeMaterial.DOColor(new Color(1, 1, 1, 0.2f), 0.08f));
        asAttackSequence.Append(fadeMaterial.DOColor(new Color(1, 1, 1, 1), 0.08f));

        asAttackSequence.AppendInterval(0.05f);

        asAttackSequence.Append(fadeMaterial.DOColor(new Color(1, 1, 1, 0.2f), 0.08f));
        asAttackSequence.Append(fadeMaterial.DOColor(new Color(1, 1, 1, 1), 0.08f));

        asAttackSequence.AppendInterval(0.05f);

        asAttackSequence.Append(fadeMaterial.DOColor(new Color(1, 1, 1, 0), 0.25f));
    }

    public void SetWaveLineShow(int waveIndex, bool show)
    {
        if (waveIndex >= waveLineList.Count || waveLineList[waveIndex] == null)
        {
            return;
        }
        Material fadeMaterial = waveLineList[waveIndex].GetComponent<MeshRenderer>().material;
        // Sets alpha instantly to 1 or 0, with no tween.
        float opacity = show ? 1 : 0;
        fadeMaterial.color = new Color(1, 1, 1, opacity);
    }

    public void AttackTowerFixed(int pos, bool playEffect = true)
    {
        // Unlike the version in WaveLineSelMgr, which also flashes the neighbouring lanes, this
        // flashes only the given lane; playEffect false makes the call do nothing.
        if (pos >= waveLineList.Count || waveLineList[pos] == null || !playEffect)
        {
            return;
        }
        WaveLineFlash(pos);
    }

    protected bool zeroState = true;



}
