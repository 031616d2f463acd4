/*
 * Spawns the enemies of one lane on a timer. Init builds a list of spawn instructions from the
 * resource table, binds the lane's start node and starts a repeating timer; after each spawn, the
 * timer is set to the next instruction's delay. SpawnAgent turns an instruction into one or two
 * pooled agents, with stats taken from the monster table for the tower attribute on that lane.
 * WaveManager drives it from outside: it starts and stops lanes, changes delays by element and
 * sets commonAgentHealth. It also changes the shared static time scales, which Update folds into
 * the remaining delays.
 */
using Core.Extensions;
using Core.Utilities;
using TeldeVio;
using System;
using System.Collections.Generic;
using TowerDefense.Agents;
using TowerDefense.Agents.Data;
using TowerDefense.Nodes;
using UnityEngine;

namespace TowerDefense.Level
{
    public class Wave : TimedBehaviour
    {
        public event Action waveCompleted;

        //现在修改为MonoBehaviour，waves原来是scriptableobject
        public List<AgentConfiguration> agentConfigurationList;
        /// <summary>
        /// Holds one entry per resource row, in row order; m_CurrentIndex points at the entry that
        /// spawns next.
        /// </summary>
        public List<SpawnInstruction> spawnInstructions;
        public float totalWaveTime = 10.0f;
        public int totalAgentNum = 20;
        protected int m_CurrentIndex;
        protected RepeatingTimer m_SpawnTimer;
        /// <summary>
        /// Copied into each spawned agent's bRespawn; SpawnCommonAgent clears it only for the
        /// length of a boss spawn.
        /// </summary>
        protected bool bReSpawnState = true;
        //是否已经创建了boss
        public bool bBossCreated { get; set; }
        /// <summary>
        /// These are the scales last applied to this lane; Update compares them with the
        /// WaveManager statics to detect a change.
        /// </summary>
        protected float spawnTimeScale = 1.0f;
        protected float monsterMoveScale = 1.0f;

        protected Node startingNode;
        ///额外添加保存归属于哪条兵线
        protected Agent bossAgent;
        public int waveLineID { get; set; }
        /// <summary>
        /// Fallback health for agents spawned with a health of zero or less; WaveManager raises it
        /// over time.
        /// </summary>
        public float commonAgentHealth { get; set; }

        protected bool bWaveStoped;

        //startingNode 兵线的第一个节点
        protected virtual void initAgentInstructionList()
        {
            spawnInstructions.Clear();
            ConstructSpawnInstruction();
        }

        /// <summary>
        /// Rows with type 0 use configuration slot 0, and every other type uses slot 6. The delay
        /// is the fire column converted from milliseconds to seconds and then scaled: a firetime of
        /// 2500 with spawnTimeScale 1 gives 2.5 s. The hp and speed stored here become multipliers
        /// in SpawnAgent when the lane's attribute has a gem entry.
        /// </summary>
        protected void ConstructSpawnInstruction()
        {
            List<resource> resoruceList = JsonDataCenter.GetList<resource>();
            int num = resoruceList.Count;
            for (int i = 0; i < num; ++i)
            {
                SpawnInstruction instructionTmp = new SpawnInstruction();
                resource resData = resoruceList[i];
                if (resData.type == 0)
                {
                    instructionTmp.agentConfiguration = agentConfigurationList[0];
                }
                else
                {
                    instructionTmp.agentConfiguration = agentConfigurationList[6];
                }
                instructionTmp.delayToSpawn = ((float)GetTimeFromRes(resData, 1) / 1000.0f) * spawnTimeScale;
                instructionTmp.hp = resData.hp;
                instructionTmp.gold = 10.0f;
                instructionTmp.speed = resData.speed;
                spawnInstructions.Add(instructionTmp);
            }
        }

        //用于更新对应fid的属性和delaytimespawn.
        public void UpdateSpawnInstruction(int fid)
        {
            // Recomputes delays from the fid column only for instructions not yet spawned. The
            // current entry's new delay goes straight to the timer, so Init must have created
            // m_SpawnTimer first.
            if (spawnInstructions.Count == 0)
            {
                return;
            }
            List<resource> resoruceList = JsonDataCenter.GetList<resource>();
            int num = resoruceList.Count;
            for (int i = m_CurrentIndex; i < num; ++i)
            {   
                resource resData = resoruceList[i];
                SpawnInstruction instructionTmp = spawnInstructions[i];
                instructionTmp.delayToSpawn = ((float)GetTimeFromRes(resData, fid) / 1000.0f) * spawnTimeScale;
                if (i == m_CurrentIndex)
                {
                    m_SpawnTimer.SetTime(instructionTmp.delayToSpawn);
                }
            }
        }

        //用于更新delaytimespawn.
        protected void UpdateSpawnTime(float spScale)
        {
            // Multiplies the remaining delays by spScale instead of reading the table again, so
            // successive calls compound: a 3 s delay rescaled by 0.8 and then by 0.5 becomes 1.2
            // s.
            if (spawnInstructions.Count == 0)
            {
                return;
            }
            List<resource> resoruceList = JsonDataCenter.GetList<resource>();
            int num = resoruceList.Count;
            for (int i = m_CurrentIndex; i < num; ++i)
            {
                resource resData = resoruceList[i];
                SpawnInstruction instructionTmp = spawnInstructions[i];
                instructionTmp.delayToSpawn = instructionTmp.delayToSpawn * spScale;
                if (i == m_CurrentIndex)
                {
                    m_SpawnTimer.SetTime(instructionTmp.delayToSpawn);
                }
            }
        }

        /// <summary>
        /// Rebuilds the instruction list and restarts the lane from its first entry. Any earlier
        /// timer is stopped before it is replaced, so a second Init does not leave two timers
        /// firing. Reading spawnInstructions[0] requires the resource table to have at least one
        /// row.
        /// </summary>
        public virtual void Init(Node snode, int waveLine)
        {
            initAgentInstructionList();
            startingNode = snode;
            bBossCreated = false;
            waveLineID = waveLine;
            bWaveStoped = false;
            m_CurrentIndex = 0;
            StopTimer(m_SpawnTimer);
            m_SpawnTimer = new RepeatingTimer(spawnInstructions[0].delayToSpawn, SpawnCurrent);
            StartTimer(m_SpawnTimer);
        }

        /// <summary>
        /// Picks the delay column for an element id: 1 reads firetime, 2 reads watertime and 3
        /// reads woodtime; any other fid falls back to the constant 1000000.
        /// </summary>
        protected int GetTimeFromRes(resource data, int fid)
        {
            if (fid == 1)
            {
                return data.firetime;
            }
            else if (fid == 2)
            {
                return data.watertime;
            }
            else if (fid == 3)
            {
                return data.woodtime;
            }
            return 1000000;
        }

        /// <summary>
        /// Binds the lane to its start node without building instructions or starting the timer;
        /// PrepareToSpawnAgent does the same.
        /// </summary>
        public void InitNode(Node snode, int waveline)
        {
            startingNode = snode;
            waveLineID = waveline;
        }

        public void PrepareToSpawnAgent(Node snode, int waveline)
        {
            startingNode = snode;
            waveLineID = waveline;
        }

        //现在改成使用这个代替LevelManager生成怪物
        protected override void Update()
        {
            //一直检查或者只有在开始生成怪物的时候检查
            base.Update();

            //游戏开始以后保持，这样只有当技能导致变化的时候之类的才更新
            if (!spawnTimeScale.Equals(WaveManager.SPAWNMONSTER_TIMESCALE) || !monsterMoveScale.Equals(WaveManager.MONSTERMOVE_TIMESCALE))
            {
                // The ratio of the new spawn scale to the old one is applied to the remaining
                // delays. If the shared scale changes from 1 to 0.8, scale is 0.8 and a pending 5
                // s delay becomes 4 s. The move scale is only stored here and applies to agents
                // spawned afterwards.
                float scale = WaveManager.SPAWNMONSTER_TIMESCALE / spawnTimeScale;
                UpdateSpawnTime(scale);
                spawnTimeScale = WaveManager.SPAWNMONSTER_TIMESCALE;
                monsterMoveScale = WaveManager.MONSTERMOVE_TIMESCALE;
            }
        }

        /// <summary>
        /// Stops the timer and sets bWaveStoped, which makes any later SpawnCurrent call return
        /// before spawning.
        /// </summary>
        public void stopWave()
        {
            StopTimer(m_SpawnTimer);
            bWaveStoped = true;
        }

        protected virtual void SpawnCurrent()
        {
            //先检查一下，该兵线是否已经停止
            if (bWaveStoped)
            {
                Debug.Log("当前处于兵线停止的状态.");
                return;
            }

            // An exception during spawning is logged, so the timer still advances to the next
            // instruction.
            try
            {
                Spawn();
            }
            catch (Exception e)
            {
                Debug.Log("出错信息:" + e.ToString());
            }

            // When no instruction remains, the completion event fires, the index is parked at
            // Count so Spawn returns early, and the timer stops.
            if (!TrySetupNextSpawn())
            {
                SafelyBroadcastWaveCompletedEvent();
                m_CurrentIndex = spawnInstructions.Count;
                StopTimer(m_SpawnTimer);
            }
        }

        protected void Spawn()
        {
            if (spawnInstructions.Count <= m_CurrentIndex)
            {
                return;
            }
            SpawnInstruction SpawnData = spawnInstructions[m_CurrentIndex];
            SpawnAgent(SpawnData.agentConfiguration, startingNode, SpawnData.hp, SpawnData.speed, SpawnData.gold, false);
        }

        protected bool TrySetupNextSpawn()
        {
            // The Next list extension advances the index; a false result means no further entry
            // exists.
            if (spawnInstructions.Next(ref m_CurrentIndex, false))
            {
                SpawnInstruction SpawnData = spawnInstructions[m_CurrentIndex];
                // A delay of zero or less spawns the next entry at once by recursing into
                // SpawnCurrent, so a run of zero-delay entries spawns within one call chain.
                if (SpawnData.delayToSpawn <= 0)
                {
                    SpawnCurrent();
                    return true;
                }
                else
                {
                    m_SpawnTimer.SetTime(SpawnData.delayToSpawn);
                }
                return true;
            }
            return false;
        }

        protected List<int> GetMonsterDataFromAttributeId(int id)
        {
            geminfo info = new geminfo();
            if (JsonDataCenter.gemInfoDic.TryGetValue(id, out info))
            {
                return info.summon;
            }
            Debug.Log("找不到对应ID的Gem:" + id);
            return null;
        }

        /// <summary>
        /// Groups attribute ids in fours starting at 101: ids 101 to 104 give fid 1, ids 105 to 108
        /// give 2, and ids 109 to 112 give 3. The result selects both a delay column and an agent
        /// configuration slot.
        /// </summary>
        public static int GetFidFromAttribute(int attid)
        {
            return (int)Math.Floor((attid - 101) / 4.0) + 1;
        }

        //这里的bOpponent表示当前虚拟点是被玩家放置防守塔的，而不是你自己, 这个参数会在Inspector参数中赋值，然后这个赋值有设计代码分开传递下来，
        //写死就是了
        protected virtual Agent SpawnAgent(AgentConfiguration agentConfig, Node node, float health = 0.0f, float speed = 0f, float gold = 0f, bool boss = false)
        {
            Vector3 tmpPos = node.GetRandomPointInNodeArea();
            //修改添加等级技能
            int attid = 0;
            int level = 0;
            // The tower attribute and level for this lane come from LevelManager when the node is
            // on the opponent side, and from OpponentMgr otherwise.
            if (node.bOpponentSide)
            {
                attid = Level.LevelManager.instance.GetTowerAttID(waveLineID);
                level = Level.LevelManager.instance.GetTowerLevel(waveLineID);
            }
            else
            {
                attid = OpponentMgr.instance.GetTowerAttID(waveLineID);
                level = OpponentMgr.instance.GetTowerLevel(waveLineID);
            }

            
            bool bDouble = false;
            List<int> monsterdata = null;
            // Boss spawns skip the gem lookup, so their health, speed and gold are used as passed
            // in.
            if (!boss)
            {
                monsterdata = GetMonsterDataFromAttributeId(attid);
            }
            
            //重新计算health
            if (monsterdata != null && !boss)
            {
                // With a gem entry, the first summon id and level + 1 select a monster row, and
                // the passed health and speed act as multipliers: a row hp of 200 with a passed
                // 1.5 gives 300. The configuration is replaced by the slot for the attribute's
                // fid, gold comes from the row, and a second summon value above 1 spawns a pair.
                monster resData = JsonDataCenter.GetMonsterData(monsterdata[0], level + 1);
                int fid = GetFidFromAttribute(attid);
                agentConfig = agentConfigurationList[fid];
                health = resData.hp * health;
                speed = resData.speed * speed;
                if (monsterdata[1] > 1)
                {
                    bDouble = true;
                }
                gold = resData.gold;
            }
            if (boss)
            {
                // Boss agents get level -1 on their health bar.
                level = -1;
            }

            // The agent comes from the pool for the prefab; if the pool returns none, nothing
            // spawns and null is returned.
            Poolable poolable = Poolable.TryGetPoolable<Poolable>(agentConfig.agentPrefab.gameObject);
            if (poolable == null)
            {
                return null;
            }

            Agent agentSpawned = poolable.GetComponent<Agent>();

            if (bDouble)
            {
                // A pair is spread along x: the first agent sits 2 units left of the sampled
                // point, and the second sits 2 units right of it after the += 4 below.
                tmpPos.x -= 2f;
            }

            agentSpawned.transform.position = tmpPos;
            agentSpawned.Initialize();
            agentSpawned.SetNode(node, waveLineID);
            agentSpawned.opponentAgent = node.bOpponentSide;
            agentSpawned.transform.rotation = node.transform.rotation;
            //计算后续收到技能的影响

            if (health <= 0)
            {
                // The fallback scales the lane's base health by the configuration: a
                // commonAgentHealth of 300 with a healthScale of 2 gives 600.
                health = commonAgentHealth * agentConfig.healthScale;
            }
            // Speed is multiplied by the move scale in force at spawn time, and gold is truncated
            // to an int.
            agentSpawned.SetAgentData(health, speed * monsterMoveScale, (int)gold);
            agentSpawned.bRespawn = bReSpawnState;

            //采用等级
            agentSpawned.healthBar.SetHealthLevel(level);
            // Agents on the opponent side are turned and given a different health-bar offset.
            if (agentSpawned.opponentAgent)
            {
                //既然是看向玩家，那么必须调整朝向
                agentSpawned.transform.Rotate(45.0f, 180.0f, 0f);
                agentSpawned.healthBar.transform.localPosition = new Vector3(0f, 0.88f, -0.62f);
            }
            else
                agentSpawned.healthBar.transform.localPosition = new Vector3(0f, 1.5f, 0f);
            
            AgentInsManager.instance.addAgent(agentSpawned);

            // The second agent repeats the setup of the first with the same stats, and the method
            // then returns this second agent.
            if (bDouble)
            {
                poolable = Poolable.TryGetPoolable<Poolable>(agentConfig.agentPrefab.gameObject);
                if (poolable == null)
                {
                    return null;
                }
                agentSpawned = poolable.GetComponent<Agent>();
                tmpPos.x += 4f;
                agentSpawned.transform.position = tmpPos;
                agentSpawned.Initialize();
                agentSpawned.SetNode(node, waveLineID);
                agentSpawned.opponentAgent = node.bOpponentSide;
                agentSpawned.transform.rotation = node.transform.rotation;

                agentSpawned.SetAgentData(health, speed * monsterMoveScale, (int)gold);
                agentSpawned.bRespawn = bReSpawnState;

                //采用等级和护甲
                agentSpawned.healthBar.SetHealthLevel(level);
                AgentInsManager.instance.addAgent(agentSpawned);
                if (agentSpawned.opponentAgent)
                {
                    //既然是看向玩家，那么必须调整朝向
                    agentSpawned.transform.Rotate(45.0f, 180.0f, 0f);
                    agentSpawned.healthBar.transform.localPosition = new Vector3(0f, 0.88f, -0.62f);
                }
                else
                    agentSpawned.healthBar.transform.localPosition = new Vector3(0f, 1.5f, 0f);
            }

            return agentSpawned;
        }

        //ontimeboss调用
        public void SpawnCommonAgent(int idspawn, float health, float speed, int gold)
        {
            // Spawns with the boss flag from configuration slot idspawn. bReSpawnState is false
            // only during this call, so these agents get bRespawn false and later timed spawns get
            // true again.
            AgentConfiguration agentConfig = agentConfigurationList[idspawn];
            bReSpawnState = false;
            SpawnAgent(agentConfig, startingNode, health, speed, gold, true);
            bReSpawnState = true;
        }

        protected void SafelyBroadcastWaveCompletedEvent()
        {
            if (waveCompleted != null)
            {
                waveCompleted();
            }
        }

    }
}
