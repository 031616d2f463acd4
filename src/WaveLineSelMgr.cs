/*
 * Manages lane visuals for the standard battle. Lane lines start transparent and are flashed or
 * faded, and per-lane skull markers on both sides blink while a boss warning is active and fade
 * out when it ends. Countdown warning UI objects are placed at the cached screen position of each
 * lane's opponent skull. Start must run first, because it fills selfWarningList and
 * selfSkullUIPos, which the warning methods index by lane. Fire and bomb particles are spawned at
 * lane end points from LevelManager's waveManager or at a given point, and are destroyed after
 * their main duration.
 */
using Core.Utilities;
using System.Collections.Generic;
using DG.Tweening;
using TowerDefense.Level;
using UnityEngine;

public class WaveLineSelMgr : Singleton<WaveLineSelMgr>
{
    /// <summary>
    /// Lane line objects indexed by lane; null slots are skipped by the methods that check them.
    /// </summary>
    public List<GameObject> waveLineList = new List<GameObject>();

    public GameObject cdBossWarningPrefab;
    public List<GameObject> selfSkullList = new List<GameObject>();
    /// <summary>
    /// Opponent-side skulls, paired with selfSkullList by index; Start reads oppoSkullList[i]
    /// whenever selfSkullList[i] is set, so the two lists are expected to line up.
    /// </summary>
    public List<GameObject> oppoSkullList = new List<GameObject>();
    /// <summary>
    /// Last warning state per lane, filled with false in Start; waveLineBossWarning uses it to
    /// ignore repeated calls with the same state.
    /// </summary>
    protected List<bool> selfWarningList;
    /// <summary>
    /// Screen positions where countdown warnings are placed, one per selfSkullList slot, computed
    /// once in Start from each opponent skull's world position.
    /// </summary>
    protected List<Vector3> selfSkullUIPos;

    /// <summary>
    /// Active countdown warning per lane, or null; its fixed length of 5 limits the lane indices
    /// used with the countdown methods to 0 through 4.
    /// </summary>
    protected GameObject[] selfWarningUI = new GameObject[5];

    public GameObject battleAreaObject;
    public GameObject skillFirePrefab;
    public GameObject skillBombPrefab;

    public GameObject bufStopMovePrefab;

    // Start is called before the first frame update
    void Start()
    {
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

        // The skull pass hides markers at alpha 0, like the lane pass above; screen positions are
        // captured only here, so later camera changes are not reflected in warning placement.
        int skullCount = selfSkullList.Count;
        selfWarningList = new List<bool>();
        selfSkullUIPos = new List<Vector3>();
        for (int i = 0; i < skullCount; i++)
        {
            if (selfSkullList[i])
            {
                Color color = new Color(1, 1, 1, 0);
                Renderer render = selfSkullList[i].GetComponent<MeshRenderer>();
                render.material.color = color;

                Renderer render2 = oppoSkullList[i].GetComponent<MeshRenderer>();
                render2.material.color = color;

                Vector3 selfScreenPos = ViewPortAdj.instance.cachedCamera.WorldToScreenPoint(oppoSkullList[i].transform.position);
                selfSkullUIPos.Add(selfScreenPos);
            }
            else
            {
                // A lane without a skull keeps its slot, so selfSkullUIPos stays aligned with lane indices.
                selfSkullUIPos.Add(Vector3.zero);
            }
            selfWarningList.Add(false);
        }
    }

    public void StartCountDownBossWarning(float cdtime, int waveline)
    {
        // One warning per lane: while one exists, further calls are ignored until
        // StopCountDownBossWarning clears the slot.
        if (selfWarningUI[waveline] != null)
            return;
        GameObject warning = Instantiate(cdBossWarningPrefab);
        // The parent is looked up by the name BattleMainUI on each call; if it is not found, the
        // method returns before the slot is recorded.
        var parent = GameObject.Find("BattleMainUI");
        if (!parent)
            return;
        Transform parentTransform = parent.GetComponent<Transform>();

        Transform transform = warning.GetComponent<Transform>();
        // With worldPositionStays true, the position is kept while reparenting; it is then
        // overwritten with the cached screen position.
        transform.SetParent(parentTransform, true);

        warning.transform.position = selfSkullUIPos[waveline];
        // As first sibling, it is drawn before the other children of BattleMainUI, so it sits
        // behind them.
        warning.transform.SetAsFirstSibling();

        var script = warning.GetComponent<BossWarning>();
        if (script)
        {
            // The countdown time reaches BossWarning only when the prefab has that component.
            script.setCountDownTime(cdtime);
        }

        selfWarningUI[waveline] = warning;
    }

    public void StopCountDownBossWarning(int waveline)
    {
        // Clearing the slot lets StartCountDownBossWarning create a new warning for this lane.
        Destroy(selfWarningUI[waveline]);
        selfWarningUI[waveline] = null;
    }

    public void waveLineBossWarning(int waveline, bool warn)
    {
        // A call with the same state as the last one returns here, so a running blink is not
        // restarted by repeated warn calls.
        if (selfWarningList[waveline] == warn)
        {
            return;
        }

        selfWarningList[waveline] = warn;
        if (warn)
        {
            if (selfSkullList[waveline])
            {
                Material material = selfSkullList[waveline].GetComponent<MeshRenderer>().material;
                // Kills a fade-out still running from an earlier stop, so it cannot fight the blink.
                material.DOKill();

                // Blink timeline: fade in over 0.4 s, hold 0.3 s, then four out-in pairs of 0.25 s
                // each with 0.3 s holds between them, 3.6 s in total, ending at alpha 1 so the
                // skull stays visible while the warning holds.
                Sequence skullFlag = DOTween.Sequence();
                skullFlag.Append(material.DOColor(new Color(1, 1, 1, 1.0f), 0.4f));
                skullFlag.AppendInterval(0.3f);

                skullFlag.Append(material.DOColor(new Color(1, 1, 1, 0.0f), 0.25f));
                skullFlag.Append(material.DOColor(new Color(1, 1, 1, 1.0f), 0.25f));
                skullFlag.AppendInterval(0.3f);

                skullFlag.Append(material.DOColor(new Color(1, 1, 1, 0.0f), 0.25f));
                skullFlag.Append(material.DOColor(new Color(1, 1, 1, 1.0f), 0.25f));
                skullFlag.AppendInterval(0.3f);

                skullFlag.Append(material.DOColor(new Color(1, 1, 1, 0.0f), 0.25f));
                skullFlag.Append(material.DOColor(new Color(1, 1, 1, 1.0f), 0.25f));
                skullFlag.AppendInterval(0.3f);

                skullFlag.Append(material.DOColor(new Color(1, 1, 1, 0.0f), 0.25f));
                skullFlag.Append(material.DOColor(new Color(1, 1, 1, 1.0f), 0.25f));
            }

            if (oppoSkullList[waveline])
            {
                // The opponent skull runs the same 3.6 s blink on its own material, after killing
                // its own earlier tweens.
                Material material = oppoSkullList[waveline].GetComponent<MeshRenderer>().material;
                material.DOKill();

                Sequence skullFlag = DOTween.Sequence();
                skullFlag.Append(material.DOColor(new Color(1, 1, 1, 1.0f), 0.4f));
                skullFlag.AppendInterval(0.3f);

                skullFlag.Append(material.DOColor(new Color(1, 1, 1, 0.0f), 0.25f));
                skullFlag.Append(material.DOColor(new Color(1, 1, 1, 1.0f), 0.25f));
                skullFlag.AppendInterval(0.3f);

                skullFlag.Append(material.DOColor(new Color(1, 1, 1, 0.0f), 0.25f));
                skullFlag.Append(material.DOColor(new Color(1, 1, 1, 1.0f), 0.25f));
                skullFlag.AppendInterval(0.3f);

                skullFlag.Append(material.DOColor(new Color(1, 1, 1, 0.0f), 0.25f));
                skullFlag.Append(material.DOColor(new Color(1, 1, 1, 1.0f), 0.25f));
                skullFlag.AppendInterval(0.3f);

                skullFlag.Append(material.DOColor(new Color(1, 1, 1, 0.0f), 0.25f));
                skullFlag.Append(material.DOColor(new Color(1, 1, 1, 1.0f), 0.25f));
            }
        }
        else
        {
            // On clear, both skulls have their running tweens killed and fade to alpha 0 over 0.8
            // s; the opponent skull is handled only when the own-side skull is set.
            if (selfSkullList[waveline])
            {
                Material skullMaterial = selfSkullList[waveline].GetComponent<MeshRenderer>().material;
                skullMaterial.DOKill();
                skullMaterial.DOColor(new Color(1, 1, 1, 0), 0.8f);

                Material oppoMaterial = oppoSkullList[waveline].GetComponent<MeshRenderer>().material;
                oppoMaterial.DOKill();
                oppoMaterial.DOColor(new Color(1, 1, 1, 0), 0.8f);
            }
        }
    }

    public void PlayWaveLineEffect(int id)
    {
        if (id >= waveLineList.Count || waveLineList[id] == null)
        {
            return;
        }

        GameObject skill = GameObject.Instantiate(skillFirePrefab);

        ParticleSystem bombParticle = skill.GetComponent<ParticleSystem>();
        if (bombParticle == null)
        {
            bombParticle = skill.transform.GetChild(0).GetComponent<ParticleSystem>();
        }

        // Uses LevelManager's waveManager for the end position, unlike the endless variant, lives
        // for main.duration instead of a fixed 5 s, and plays no sound.
        bombParticle.transform.position = LevelManager.instance.waveManager.GetWaveEndPos(id);
        bombParticle.Play();
        GameObject.Destroy(skill, bombParticle.main.duration);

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

        GameObject.Destroy(skill, bombParticle.main.duration);
    }

    public void waveLineFlash(int id)
    {
        if (id >= waveLineList.Count || waveLineList[id] == null)
        {
            return;
        }
        // Same 0.77 s flash as in EndlessWaveLineManager: two dips to alpha 0.2, then a 0.25 s
        // fade to 0.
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

    /// <summary>
    /// fadeIn true raises alpha to 1 and false lowers it to 0, over ftime seconds.
    /// </summary>
    public void fadeWaveline(int id, bool fadeIn, float ftime = 0.3f)
    {
        if (id >= waveLineList.Count || waveLineList[id] == null)
        {
            return;
        }
        // The tween starts from the material's current colour; for example, with ftime 0.3 and a
        // current alpha of 0.2, alpha reaches 1 after 0.3 s.
        if (fadeIn)
        {
            Material fadeMaterial = waveLineList[id].GetComponent<MeshRenderer>().material;
            fadeMaterial.DOColor(new Color(1, 1, 1, 1), ftime);

        }
        else
        {
            Material fadeMaterial = waveLineList[id].GetComponent<MeshRenderer>().material;
            fadeMaterial.DOColor(new Color(1, 1, 1, 0), ftime);
        }
    }

    public void attackTowerFixed(int pos)
    {
        if (pos >= waveLineList.Count || waveLineList[pos] == null)
        {
            return;
        }

        // Flashes the hit lane and its neighbours: with 3 lanes, pos 0 flashes 0 and 1, pos 1
        // flashes 0, 1 and 2, and pos 2 flashes 1 and 2; neighbours with a null object are skipped
        // inside waveLineFlash.
        int leftPos = pos - 1;
        int rightPos = pos + 1;

        if (leftPos >= 0)
        {

            waveLineFlash(leftPos);
        }


        waveLineFlash(pos);

        if (rightPos < waveLineList.Count)
        {
            waveLineFlash(rightPos);
        }
    }

    protected bool zeroState = true;
    private void Update()
    {
        // Each press of V plays the bomb effect at battleAreaObject's position.
        if (Input.GetKeyDown(KeyCode.V))
        {
            PlayBattleAreaBombEffect(battleAreaObject.transform.position);
        }

    }

}
