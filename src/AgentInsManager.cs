/*
 * Keeps the live list of spawned agents for each side: the player's agents and the opponent's.
 * Each agent is held both in one flat list and in one of five per-line managers, and
 * addAgent/removeAgent keep the two in step. Every frame, Update re-sorts each flat list by health
 * and then by distance to the destination, and rebuilds the cached "highest health" and "nearest"
 * lists that the targeting queries return. The skill methods use the per-line managers to work out
 * area, line-wide, explosion and chain damage, and they report multi-kills through EventCenter
 * broadcasts.
 */
using System;
using System.Collections.Generic;
using DG.Tweening;
using ActionGameFramework.Health;
using Core.Health;
using Core.Utilities;
using TowerDefense.Agents;
using TowerDefense.Level;
using TowerDefense.Targetting;
using TowerDefense.Towers;
using TowerDefense.UI.HUD;
using UnityEngine;

public class AgentInsManager : Singleton<AgentInsManager>
{
    /// <summary>
    /// Static, so the flag is shared across the scene. It is set while moveAllAgentToCenter pulls
    /// agents together and cleared by restartLevel.
    /// </summary>
    public static bool bBossCreateState = false;
    //Agent list
    protected List<Agent> agentInsList;
    /// <summary>
    /// Agent with the smallest distanceToDest after the last updateAgent. It is null when the list
    /// is empty.
    /// </summary>
    protected Agent agentMinDis;
    /// <summary>
    /// Up to MAX_ATTCNT of the player's agents nearest their destination, in ascending distance
    /// order, rebuilt every frame.
    /// </summary>
    protected List<Targetable> agentInRange;
    /// <summary>
    /// Up to MAX_ATTCNT of the player's agents with the highest healthVal, in descending order,
    /// rebuilt every frame.
    /// </summary>
    protected List<Targetable> agentListMaxHp;
    protected Agent agentMaxHp;

    /// <summary>
    /// Opponent-side mirror of the fields above. It is filled and refreshed the same way, by
    /// updateOpponentAgent.
    /// </summary>
    protected List<Agent> oppoAgentInsList;
    protected Agent oppoAgentMinDis;
    protected List<Targetable> oppoAgentInRange;
    protected List<Targetable> oppoAgentListMaxHp;
    protected Agent oppoAgentMaxHp;

    /// <summary>
    /// Caps how many agents go into the cached lists and how many random draws getAgentListRandom
    /// makes.
    /// </summary>
    protected readonly int MAX_ATTCNT = 5;

    /// <summary>
    /// Scratch array reused by each GetMinDisAgent call. Slot 0 holds the requested line's
    /// candidate, and slots 1 and 2 hold the neighbouring lines' candidates.
    /// </summary>
    protected Agent[] agentTmpArr = new Agent[3];
    protected System.Random mRand;
    public GameObject posResetFx;
    
    public GameObject lightBoltFx;
    public GameObject lightHitFx;

    public ParticleSystem centMovEffect;

    //Agent wave line array
    protected WaveLineAgentInsMgr[] agentWaveLineArray;
    /// <summary>
    /// Indexed by the 0-based waveLineID of each agent. Both sides get exactly five lines in Start.
    /// </summary>
    protected WaveLineAgentInsMgr[] oppoAgentWaveLineArray;

    void Start()
    {
        agentInsList = new List<Agent>();
        agentInRange = new List<Targetable>();
        agentListMaxHp = new List<Targetable>();

        oppoAgentInsList = new List<Agent>();
        oppoAgentInRange = new List<Targetable>();
        oppoAgentListMaxHp = new List<Targetable>();

        // Five line managers per side, with ids 0 to 4. Any waveLineID outside that range would
        // overflow the array indexing used throughout.
        agentWaveLineArray = new WaveLineAgentInsMgr[5];
        for (int i = 0; i < agentWaveLineArray.Length; ++i)
        {
            agentWaveLineArray[i] = new WaveLineAgentInsMgr(i);
        }

        oppoAgentWaveLineArray = new WaveLineAgentInsMgr[5];
        for (int i = 0; i < oppoAgentWaveLineArray.Length; ++i)
        {
            oppoAgentWaveLineArray[i] = new WaveLineAgentInsMgr(i);
        }

        mRand = new System.Random();
    }

    public WaveLineAgentInsMgr[] getOppoWaveLineList()
    {
        return oppoAgentWaveLineArray;
    }

    public WaveLineAgentInsMgr[] GetWaveLineList()
    {
        return agentWaveLineArray;
    }

    /// <summary>
    /// waveLineId is 1-based here, and -1 means every line. For example, waveLineId 2 toggles
    /// CanMove on the agents in array slot 1 only.
    /// </summary>
    public void SetWaveLineCanMove(int waveLineId, bool canMove, bool isOppo = false)
    {
        WaveLineAgentInsMgr[] waveLineList = isOppo ? getOppoWaveLineList() : GetWaveLineList();
        for (int i = 0; i < waveLineList.Length; ++i)
        {
            if (i == waveLineId - 1 || waveLineId == -1)
            {
                var l = waveLineList[i].listAgent;
                for (int j = 0; j < l.Count; ++j)
                {
                    l[j].CanMove = canMove;
                }
            }
        }
    }

    /// <summary>
    /// tunel is 1-based, so tunel 1 reads slot 0. Only Normal agents are returned. A tunel outside
    /// 1 to 5 returns null rather than an empty list.
    /// </summary>
    public List<Agent> GetAgentsByTunel(int tunel, bool isOppo = false)
    {
        WaveLineAgentInsMgr[] waveLineList = isOppo ? getOppoWaveLineList() : GetWaveLineList();
        List<Agent> listAgent = new List<Agent>();
        for (int i = 0; i < waveLineList.Length; ++i)
        {
            if (i == tunel - 1)
            {
                for (int j = 0; j < waveLineList[i].listAgent.Count; ++j)
                {
                    if (waveLineList[i].listAgent[j].AgentType == TeldeVio.SpawnAgentType.Normal)
                    {
                        listAgent.Add(waveLineList[i].listAgent[j]);
                    }
                }
                return listAgent;
            }
        }

        return null;
    }

    //Agent list
    public List<Agent> agentList
    {
        get { return agentInsList; }
    }

    public List<Agent> oppoAgentList
    {
        get { return oppoAgentInsList; }
    }

    public Agent MinDisAgent
    {
        get { return agentMinDis; }
    }

    /// <summary>
    /// lineid is 0-based. With forceGet it returns that line's own nearest agent. Otherwise,
    /// outside endless mode, it also asks lines lineid-1 and lineid+1, and it returns whichever of
    /// the up-to-three candidates is closest to its destination.
    /// </summary>
    public Agent GetMinDisAgent(int lineid, bool oppo,bool forceGet = false,bool noPoison = false)
    {
        if (lineid >= agentWaveLineArray.Length)
        {
            return null;
        }
        if (lineid < 0)
        {
            return null;
        }

        Agent ag;
        if (oppo)
        {
            ag = oppoAgentWaveLineArray[lineid].GetMinDistanceAgent();
        }
        else
        {
            ag = agentWaveLineArray[lineid].GetMinDistanceAgent();
        }

        if (forceGet)
        {
            return ag;
        }
        
        // Slot 0 is written before the neighbour calls. Those calls pass forceGet=true, so they
        // return before touching agentTmpArr and cannot overwrite it.
        agentTmpArr[0] = ag;

        if (EndlessLevelManager.instanceExists == false)
        {
            Agent ag0 = GetMinDisAgent(lineid - 1, oppo, true,noPoison);
            Agent ag1 = GetMinDisAgent(lineid + 1, oppo, true,noPoison);
            agentTmpArr[1] = ag0;
            agentTmpArr[2] = ag1;
        }
        else
        {
            agentTmpArr[1] = null;
            agentTmpArr[2] = null;
        }

        float min_dis_dest = 100000000.0f;
        int final_idx = -1;
        for (int i = 0; i < agentTmpArr.Length; ++i)
        {
            if (agentTmpArr[i] == null)
            {
                continue;
            }

            // The comparison is a strict "<". On a tie the earlier slot wins, so the requested
            // line's own agent is preferred over a neighbour at equal distance.
            if (agentTmpArr[i].distanceToDest < min_dis_dest)
            {
                final_idx = i;
                min_dis_dest = agentTmpArr[i].distanceToDest;
            }
        }

        if (final_idx < 0)
        {
            if (noPoison)
            {
                return GetMinDisAgent(lineid,oppo,forceGet,false);
            }
            return null;
        }

        return agentTmpArr[final_idx];
    }

    public List<Targetable> AgentInRange
    {
        get { return agentInRange; }
    }

    public Agent oppoMinDisAgent
    {
        get { return oppoAgentMinDis; }
    }

    public Agent getMaxHpAgent(bool opponent)
    {
        if (opponent)
        {
            return oppoAgentMaxHp;
        }

        return agentMaxHp;
    }

    public List<Targetable> getAgentListMaxHp(bool opponent)
    {
        if (opponent)
        {
            return oppoAgentListMaxHp;
        }

        return agentListMaxHp;
    }

    /// <summary>
    /// Makes min(count, MAX_ATTCNT) random draws with replacement, so the same agent can appear
    /// more than once. With 3 agents there are 3 draws, which may yield, say, [a, a, c]. Entries
    /// whose opponentAgent flag does not match the requested side are dropped.
    /// </summary>
    public List<Targetable> getAgentListRandom(bool opponent)
    {
        List<Agent> insList;
        List<Targetable> list = new List<Targetable>();
        if (opponent)
        {
            insList = oppoAgentInsList;
        }
        else
        {
            insList = agentInsList;
        }

        int cnt = MAX_ATTCNT;
        if (insList.Count < MAX_ATTCNT)
        {
            cnt = insList.Count;
        }

        for (int i = 0; i < cnt; ++i)
        {
            int rand = mRand.Next(0, insList.Count);
            if (insList[rand].opponentAgent == opponent)
            {
                list.Add(insList[rand]);
            }
        }

        return list;
    }

    /// <summary>
    /// Uniform pick from the requested side's flat list, or null when that side has no agents.
    /// </summary>
    public Agent getRandomAgent(bool opponent)
    {
        List<Agent> insList;
        if (opponent)
        {
            insList = oppoAgentInsList;
        }
        else
        {
            insList = agentInsList;
        }

        if (insList.Count == 0)
        {
            return null;
        }

        int rand = mRand.Next(0, insList.Count);
        return insList[rand];
    }

    public List<Targetable> OppoAgentInRange
    {
        get { return oppoAgentInRange; }
    }

    /// <summary>
    /// Rebuilds the player-side caches from scratch. It clears everything first, so an empty list
    /// leaves all caches null or empty.
    /// </summary>
    protected void updateAgent()
    {
        agentInRange.Clear();
        agentListMaxHp.Clear();
        this.agentMinDis = null;
        this.agentMaxHp = null;

        if (this.agentInsList.Count == 0)
        {
            return;
        }

        // Sorts the shared list in place with the highest healthVal first. The comparator returns
        // 1 when left is lower, so for example [40, 90, 60] becomes [90, 60, 40].
        agentInsList.Sort((left, right) => left.healthVal < right.healthVal ? 1 :
            left.healthVal == right.healthVal ? 0 : -1);

        // Index 0 is the healthiest agent only because of the descending sort just above.
        agentMaxHp = agentInsList[0];

        // count is computed once and reused for both passes, so both cached lists hold at most
        // five entries.
        int count = MAX_ATTCNT;
        if (agentInsList.Count < count)
        {
            count = agentInsList.Count;
        }

        for (int i = 0; i < count; ++i)
        {
            if (agentInsList[i].opponentAgent == false)
            {
                agentListMaxHp.Add(agentInsList[i]);
            }
        }

        // Second in-place sort, ascending by distanceToDest. It leaves agentInsList in "closest to
        // destination first" order until the next frame, and StartChainAttack relies on this
        // order.
        agentInsList.Sort((left, right) => left.distanceToDest > right.distanceToDest ? 1 :
            left.distanceToDest == right.distanceToDest ? 0 : -1);

        agentMinDis = agentInsList[0];

        for (int i = 0; i < count; ++i)
        {
            if (agentInsList[i].opponentAgent == false)
            {
                agentInRange.Add(agentInsList[i]);
            }
        }
    }

    /// <summary>
    /// Clears each agent's node with SetNode(null, -1) and tweens its X and Z position to the
    /// centre over 0.9 seconds. The Y position is left for the nav mesh. It also disables target
    /// searching through the static Targetter flag.
    /// </summary>
    public void moveAllAgentToCenter()
    {
        float last_time = 0.9f;
        bBossCreateState = true;
        Targetter.bSearchTarget = false;

        //move all agent
        int agent_count = agentInsList.Count;
        Vector3 centPos = GetCenterPos(false);
        for (int i = 0; i < agent_count; ++i)
        {
            agentInsList[i].SetNode(null, -1);
            UnityEngine.AI.NavMeshAgent nvAg = agentInsList[i].navMeshAgent;
            nvAg.transform.DOMoveX(centPos.x, last_time);
            nvAg.transform.DOMoveZ(centPos.z, last_time);
        }
        // Simulate(0) resets the freshly instantiated system to its start before Play, so the
        // effect begins from its first frame at centPos.
        ParticleSystem ps = MonoBehaviour.Instantiate(centMovEffect);
        ps.transform.position = centPos;
        ps.Simulate(0);
        ps.Play();

        //move all oppo agent
        agent_count = oppoAgentInsList.Count;
        centPos = GetCenterPos(true);
        for (int i = 0; i < agent_count; ++i)
        {
            oppoAgentInsList[i].SetNode(null, -1);
            UnityEngine.AI.NavMeshAgent nvAg = oppoAgentInsList[i].navMeshAgent;
            nvAg.transform.DOMoveX(centPos.x, last_time);
            nvAg.transform.DOMoveZ(centPos.z, last_time);    
        }
        ParticleSystem cps = MonoBehaviour.Instantiate(centMovEffect);
        cps.transform.position = centPos;
        cps.Simulate(0);
        cps.Play();

        // Invoked by name 0.1 seconds after the 0.9-second tweens finish, so the call lands at 1.0
        // second, once all agents have arrived.
        Invoke("releaseAllCenterAgent", last_time + 0.1f);
    }

    public void restartLevel()
    {
        bBossCreateState = false;
    }

    public Vector3 GetCenterPos(bool oppo)
    {
        return Vector3.zero;
    }

    /// <summary>
    /// Same rebuild as updateAgent, applied to the opponent list and filtered to agents whose
    /// opponentAgent flag is true.
    /// </summary>
    protected void updateOpponentAgent()
    {
        oppoAgentInRange.Clear();
        oppoAgentListMaxHp.Clear();
        this.oppoAgentMinDis = null;
        this.oppoAgentMaxHp = null;

        if (this.oppoAgentInsList.Count == 0)
        {
            return;
        }

        oppoAgentInsList.Sort((left, right) => left.healthVal < right.healthVal ? 1 :
            left.healthVal == right.healthVal ? 0 : -1);

        oppoAgentMaxHp = oppoAgentInsList[0];

        int count = MAX_ATTCNT;
        if (oppoAgentInsList.Count < MAX_ATTCNT)
        {
            count = oppoAgentInsList.Count;
        }

        for (int i = 0; i < count; ++i)
        {
            if (oppoAgentInsList[i].opponentAgent == true)
            {
                oppoAgentListMaxHp.Add(oppoAgentInsList[i]);
            }
        }

        oppoAgentInsList.Sort((left, right) => left.distanceToDest > right.distanceToDest ? 1 :
            left.distanceToDest == right.distanceToDest ? 0 : -1);

        oppoAgentMinDis = oppoAgentInsList[0];

        for (int i = 0; i < count; ++i)
        {
            if (oppoAgentInsList[i].opponentAgent == true)
            {
                oppoAgentInRange.Add(oppoAgentInsList[i]);
            }
        }
    }

    /// <summary>
    /// Forces an immediate cache rebuild for one side, without waiting for the next Update.
    /// </summary>
    public void updateInsMgrPos(bool opponent)
    {
        if (opponent)
        {
            updateOpponentAgent();
        }
        else
        {
            updateAgent();
        }
    }

    /// <summary>
    /// Skill data is looked up with slevel+1, so the caller passes a 0-based level. atcmod[1] is
    /// the blast radius, and it is measured in the XZ plane after pos.y is zeroed, across all five
    /// lines of the chosen side.
    /// </summary>
    public void ExecBombAttack(Vector3 pos,int sid,int slevel,bool opponent = false)
    {
        var slinfo = TeldeVio.JsonDataCenter.GetSkillLevelInfo(sid, slevel + 1);
        if (null == slinfo)
        {
            return;
        }
        WaveLineAgentInsMgr[] wavelineArr = null;
        if (opponent)
        {
            wavelineArr = this.oppoAgentWaveLineArray;
        }
        else
        {
            wavelineArr = this.agentWaveLineArray;
        }

        pos.y = 0;

        //执行波浪线之间的攻击
        if (slinfo.atcmod.Count < 2)
        {
            return;
        }

        // A config with fewer than two atcmod entries has no radius, so the method returned above
        // without hitting anything.
        float radius = slinfo.atcmod[1];

        int killCount = 0;

        for (int i = 0; i < wavelineArr.Length; ++i)
        {
            var wl = wavelineArr[i];
            // The loop walks backwards. If TakeDamage takes an agent out of listAgent, the indices
            // still to be visited are not shifted.
            for (int j = wl.listAgent.Count - 1; j >= 0; --j)
            {
                var ag = wl.listAgent[j];
                var agpos = ag.transform.position;
                agpos.y = 0;
                var dis = Vector3.Distance(agpos, pos);
                if (radius < dis)
                {
                    continue;
                }
                // Captured before the hit, so only agents killed by this blast are counted, not
                // ones that were already dead.
                var wasDead = ag.isDead;
                // Bubble bombs take no damage here. When the buff's first function value is 3, a
                // broadcast is sent with the bomb's Id and the buff duration.
                if (ag.AgentType == TeldeVio.SpawnAgentType.BubbleBomb)
                {
                    var buffInfo = TeldeVio.JsonDataCenter.GetBuffFromId((int) BubbleBombAgent.BUFFTYPE.DEL);
                    if (null != buffInfo)
                    {
                        if (buffInfo.buff_func[0] == 3)
                        {
                            TeldeVio.EventCenter.Ins.BroadCast((int)TeldeVio.EventType.EndlessBubbleBombBeDizzinessed,
                                (ag as BubbleBombAgent).Id, buffInfo.last);
                        }
                    }

                    continue;
                }
                // Damage is a flat part plus a percentage of max health, floored. For example,
                // with skilleffect[2]=50, skilleffect[1]=10 and maxHealth=1000, the hit is
                // floor(50 + 0.1*1000) = 150.
                float hurt = slinfo.skilleffect[2];
                hurt += slinfo.skilleffect[1] / 100.0f * ag.configuration.maxHealth;
                hurt = (float) Math.Floor(hurt);
                ag.TakeDamage(hurt, agpos, null);
                if (!wasDead && ag.isDead)
                {
                    ++killCount;
                }
                // Survivors get buff effect 3. Agents killed by this blast do not.
                if (ag.isDead == false)
                {
                    ag.SetAgentBuffEffect(3);
                }
            }
        }
        
        // The kill-count event fires only for two or more kills. A single kill is not broadcast.
        if (killCount > 1)
        {
            TeldeVio.EventCenter.Ins.BroadCast((int)TeldeVio.EventType.EndlessOneTimeKillCount,killCount);
        }
    }

    /// <summary>
    /// waveline is a 0-based array index here, unlike the 1-based ids of SetWaveLineCanMove. It
    /// hits every living agent on that one line with the same floored flat-plus-percent damage as
    /// ExecBombAttack.
    /// </summary>
    public void ExecWavelineAttack(int waveline,int sid,int slevel,bool opponent = false)
    {
        var slinfo = TeldeVio.JsonDataCenter.GetSkillLevelInfo(sid, slevel + 1);
        if (null == slinfo)
        {
            return;
        }
        WaveLineAgentInsMgr wavelineIns = null;
        if (opponent)
        {
            wavelineIns = this.oppoAgentWaveLineArray[waveline];
        }
        else
        {
            wavelineIns = this.agentWaveLineArray[waveline];
        }

        if (null == wavelineIns)
        {
            return;
        }

        List<Agent> agList = wavelineIns.listAgent;
        int killCount = 0;
        for (int i = agList.Count - 1; i >= 0; --i)
        {
            Agent ag = agList[i];
            if (ag.isDead)
            {
                continue;
            }

            // Bubble bombs are not damaged. A broadcast reports them as destroyed by the fire
            // skill, and they count toward killCount.
            if (ag.AgentType == TeldeVio.SpawnAgentType.BubbleBomb)
            {
                TeldeVio.EventCenter.Ins.BroadCast((int)TeldeVio.EventType.EndlessFireSkillKillBubbleBomb, (ag as BubbleBombAgent).Id);
                ++killCount;
                continue;
            }
            Vector3 pos = ag.transform.position;
            float hurt = slinfo.skilleffect[2];
            hurt += slinfo.skilleffect[1] / 100.0f * ag.configuration.maxHealth;
            hurt = (float) Math.Floor(hurt);
            ag.TakeDamage(hurt, pos, null);
            ag.PlayFireSkillHit();
            if (ag.isDead)
            {
                ++killCount;
            }
        }

        if (killCount > 1)
        {
            TeldeVio.EventCenter.Ins.BroadCast((int)TeldeVio.EventType.EndlessOneTimeKillCount,killCount);
        }
    }

    /// <summary>
    /// Runs CalculateWavelineAttack on each of the five lines of one side. On the player side it
    /// resets deathCount first, and it broadcasts the combined total only when at least 10 agents
    /// died.
    /// </summary>
    public void ExecAllWavelineAttack(int sid, int slevel, bool opponent)
    {
        var slinfo = TeldeVio.JsonDataCenter.GetSkillLevelInfo(sid, slevel + 1);
        if (null == slinfo)
        {
            return;
        }

        if (opponent)
        {
            for (int i = 0; i < oppoAgentWaveLineArray.Length; ++i)
            {
                var wavelineIns = oppoAgentWaveLineArray[i];
                this.CalculateWavelineAttack(slinfo,wavelineIns,sid,slevel);
                
            }
        }
        else
        {
            deathCount = 0;
            for (int i = 0; i < agentWaveLineArray.Length; ++i)
            {
                var wavelineIns = agentWaveLineArray[i];
                this.CalculateWavelineAttack(slinfo,wavelineIns,sid,slevel);
            }

            if (deathCount >= 10)
            {
                TeldeVio.EventCenter.Ins.BroadCast((int)TeldeVio.EventType.EndlessOneTimeKillCount,deathCount);
            }
        }
    }

    /// <summary>
    /// Accumulator shared with CalculateWavelineAttack. It lets one kill total span several line
    /// calls.
    /// </summary>
    private int deathCount;

    /// <summary>
    /// Per-line body of ExecAllWavelineAttack. It applies the same damage formula and bubble-bomb
    /// handling as ExecWavelineAttack, but adds to deathCount instead of broadcasting itself.
    /// </summary>
    void CalculateWavelineAttack(TeldeVio.skilllevelinfo slinfo, WaveLineAgentInsMgr wavelineIns,int sid,int slevel)
    {
        if (null == wavelineIns)
        {
            return;
        }

        List<Agent> agList = wavelineIns.listAgent;
        for (int i = agList.Count - 1; i >= 0; --i)
        {
            Agent ag = agList[i];
            if (ag.isDead)
            {
                continue;
            }
            if (ag.AgentType == TeldeVio.SpawnAgentType.BubbleBomb)
            {
                TeldeVio.EventCenter.Ins.BroadCast((int)TeldeVio.EventType.EndlessFireSkillKillBubbleBomb, (ag as BubbleBombAgent).Id);
                ++deathCount;
                continue;
            }
            Vector3 pos = ag.transform.position;
            float hurt = slinfo.skilleffect[2];
            hurt += slinfo.skilleffect[1] / 100.0f * ag.configuration.maxHealth;
            hurt = (float) Math.Floor(hurt);
            ag.TakeDamage(hurt, pos, null);
            ag.PlayFireSkillHit();
            if (ag.isDead)
            {
                ++deathCount;
            }
        }
    }

    /// <summary>
    /// The per-frame refresh happens before the wood-aim check, so each frame the caches reflect
    /// the lists as they stand at that point.
    /// </summary>
    void Update()
    {
        updateAgent();
        updateOpponentAgent();
        UpdateWoodAim();
    }

    /// <summary>
    /// Endless mode only. For each of the five lines that has agents, it looks for a tower in grid
    /// columns 2 or 3 of that row that is active, has ElfId 301 and has IsWoodCharge set. If no
    /// such tower is found, the wood-aim effect is stopped on every agent in the line.
    /// </summary>
    void UpdateWoodAim()
    {
        if (!EndlessLevelManager.instanceExists)
            return;

        WaveLineAgentInsMgr[] wavelineArr = GetWaveLineList();
        for (int i = 0; i < 5; ++i)
        {
            List<Agent>  listAgent = wavelineArr[i].listAgent;
            bool hasWoodTower = false;
            Tower tower = null;
            if (listAgent.Count != 0)
            {
                for (int j = 2; j <= 3; j++)
                {
                    tower = EndlessGameUI.instance.FindTowerWithGridIdx(i, j);
                    if (tower && tower.gameObject.activeInHierarchy && tower.ElfId == 301 && tower.IsWoodCharge)
                    {
                        hasWoodTower = true;
                        break;
                    }
                }
                if (!hasWoodTower)
                {
                    for (int k = 0; k < listAgent.Count; k++)
                    {
                        listAgent[k].StopWoodAimEffect();
                    }
                }
            }

        }
    }

    /// <summary>
    /// Damages the other agents on the exploding agent's own line that lie within 8 units in the XZ
    /// plane, and returns how many of them are dead afterwards. A line holding one agent or fewer
    /// returns 0 straight away.
    /// </summary>
    public int StartExplodeAttack(Agent ag,float damage)
    {
        WaveLineAgentInsMgr waveLineAgentInsMgr = null;
        if (!ag.opponentAgent)
        {
            waveLineAgentInsMgr = this.agentWaveLineArray[ag.waveLineID];
        }
        else
        {
            waveLineAgentInsMgr = this.oppoAgentWaveLineArray[ag.waveLineID];
        }
        if (waveLineAgentInsMgr.getAgentInsNum() <= 1)
        {
            return 0;
        }

        List<Agent> agList = waveLineAgentInsMgr.listAgent;
        Vector3 pos1 = ag.transform.position;
        int d_cnt = 0;

        for (int i = agList.Count - 1; i >= 0; --i)
        {
            Agent agTmp = agList[i];
            if (agTmp == ag)
            {
                continue;
            }
            Vector3 pos2 = agTmp.transform.position;
            pos1.y = 0;
            pos2.y = 0;
            float dis = Vector3.Distance(pos1, pos2);
            if (dis > 8)
            {
                continue;
            }

            // Bubble bombs in range get a hit broadcast instead of damage, and they are not
            // counted in the return value.
            if (agTmp.AgentType == TeldeVio.SpawnAgentType.BubbleBomb)
            {
                TeldeVio.EventCenter.Ins.BroadCast((int)TeldeVio.EventType.EndlessBossSkillBubbleBombGetHit,(agTmp as BubbleBombAgent).Id);
                continue;
            }
            agTmp.TakeDamage(damage, pos2, null);
            if (agTmp.isDead)
            {
                ++d_cnt;
            }
        }

        return d_cnt;
    }

    /// <summary>
    /// Finds chainStart in its side's list, which Update has sorted by distance to destination. It
    /// then takes up to the next three entries after it, bolting each one to the entry before it.
    /// For example, with chainStart at index 2 and 7 agents, the bolts run 3←2, 4←3 and 5←4.
    /// </summary>
    public void StartChainAttack(Agent chainStart, IAlignmentProvider alignment, float chainAttackHurt)
    {
        List<Agent> list = null;
        if (chainStart.opponentAgent)
        {
            list = oppoAgentInsList;
        }
        else
        {
            list = agentInsList;
        }

        int count = list.Count;
        List<Agent> chainList = new List<Agent>();

        // The loop stops at count-1, so a chainStart in the last slot, or one not in the list at
        // all, produces no chain.
        for (int i = 0; i < count - 1; ++i)
        {
            if (list[i] != chainStart)
            {
                continue;
            }

            int cnt = 0;
            for (int j = i + 1; j < count; ++j)
            {
                // An agent that already carries a LightBoltEffect gets no new bolt and no damage,
                // but it still uses up one of the three chain slots through cnt.
                if (list[j].GetComponent<LightBoltEffect>() == null)
                {
                    list[j].gameObject.AddComponent<LightBoltEffect>()
                        .Initialize(2, lightBoltFx, lightHitFx, list[j], list[j - 1]);
                    chainList.Add(list[j]);
                }
                ++cnt;
                if (cnt >= 3)
                {
                    break;
                }
            }
        }

        // Only Normal agents take damage. Other agent types that were linked still show the bolt.
        foreach(Agent ag in chainList)
        {
            if (ag.AgentType != TeldeVio.SpawnAgentType.Normal)
            {
                continue;
            }
            ag.TakeDamage(chainAttackHurt, ag.position, alignment);
        }
        chainList.Clear();
    }

    /// <summary>
    /// waveLineID selects the manager directly, so it must be in 0 to 4.
    /// </summary>
    protected void addWaveLineAgent(Agent ag)
    {
        if (ag.opponentAgent)
        {
            oppoAgentWaveLineArray[ag.waveLineID].addAgentIns(ag);
        }
        else
        {
            agentWaveLineArray[ag.waveLineID].addAgentIns(ag);
        }
    }

    protected void delWaveLineAgent(Agent ag)
    {
        if (ag.opponentAgent)
        {
            oppoAgentWaveLineArray[ag.waveLineID].delAgentIns(ag);
        }
        else
        {
            agentWaveLineArray[ag.waveLineID].delAgentIns(ag);
        }
    }

    /// <summary>
    /// Registers the agent in its line manager and at the end of its side's flat list. It enters
    /// the cached lists only at the next update.
    /// </summary>
    public void addAgent(Agent ag)
    {
        this.addWaveLineAgent(ag);

        if (ag.opponentAgent == false)
        {
            agentInsList.Add(ag);
        }
        else
        {
            oppoAgentInsList.Add(ag);
        }
    }

    /// <summary>
    /// Applies one speed scale to every agent on both sides.
    /// </summary>
    public void ScaleAgentSpeed(float fscale)
    {
        for (int i = 0; i < this.agentInsList.Count; ++i)
        {
            var ag = agentInsList[i];
            ag.SetMoveSpeedScale(fscale);
        }
        
        for (int i = 0; i < this.oppoAgentInsList.Count; ++i)
        {
            var ag = oppoAgentInsList[i];
            ag.SetMoveSpeedScale(fscale);
        }
    }

    /// <summary>
    /// Clears the agent from its line, its flat list, the max-health list and the max-health
    /// reference. agentInRange and the nearest-agent field can still hold it until the next update
    /// rebuilds them.
    /// </summary>
    public void removeAgent(Agent ag)
    {
        this.delWaveLineAgent(ag);

        if (ag.opponentAgent == false)
        {
            agentInsList.Remove(ag);
            agentListMaxHp.Remove(ag);
            if (this.agentMaxHp == ag)
            {
                this.agentMaxHp = null;
            }
        }
        else
        {
            oppoAgentInsList.Remove(ag);
            oppoAgentListMaxHp.Remove(ag);
            if (this.oppoAgentMaxHp == ag)
            {
                this.oppoAgentMaxHp = null;
            }
        }
    }

    public Agent getMostFrontAgent()
    {
        return null;
    }

    public Agent getMostHealthAgent()
    {
        return null;
    }
}
