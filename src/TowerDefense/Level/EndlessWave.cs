/*
 * Spawns the enemies of one wave line on a repeating timer, driven by an EndlessPortConfig.
 * StartWave spawns the first agent at once and then one per interval until the configured amount
 * is reached; the line then marks itself SpawnCompleted and raises WaveLineFinish and
 * WaveCompleted. StopWave, PauseWave and RestartWave control the same timer. If a tick finds the
 * game over, it stops spawning and kills every agent on every wave line.
 */
using System;
using System.Collections.Generic;
using TeldeVio;
using UnityEngine;
using Core.Utilities;
using TowerDefense.Nodes;
using TowerDefense.Agents;
using TowerDefense.Agents.Data;
using TowerDefense.Towers;
using TowerDefense.UI.HUD;

namespace TowerDefense.Level
{
    /// <summary>
    /// Represents a single wave of enemies that will be spawned.
    /// Each wave has a series of enemy types and an interval at which to spawn them.
    /// </summary>
    public class EndlessWave : TimedBehaviour
    {
        public List<AgentConfiguration> AgentConfigurationList;
        //波次的路线编号
        public int WaveLineId = 0;
        /// <summary>
        /// StartWave sets Spawning and the last spawn sets SpawnCompleted; the level manager's
        /// StopWaveLine sets Destroyed.
        /// </summary>
        public EndlessWaveLineState LineState { get; set; }
        //波次的数据指针
        EndlessPortConfig waveData = null;
        //已经生成的人数
        int spawnedEnemies = 0;
        //波次计时器
        protected RepeatingTimer spawnTimer;
        //node起点
        public Node StartingNode = null;
        //是否已经停止生成怪物
        protected bool isWaveStoped = false;
        //波次生成时间缩放倍率
        protected float spawnTimeScale = 1f;
        //怪物移动速度缩放倍率
        protected float monsterMoveScale = 1f;

        public event Action WaveCompleted;
        public event Action SpawnNewAgent;
        //开始生成
        public virtual void StartWave(EndlessPortConfig data)
        {
            LineState = EndlessWaveLineState.Spawning;
            waveData = data;
            isWaveStoped = false;
            spawnedEnemies = 0;
            spawnTimer = new RepeatingTimer(data.Config.interval/1000f, SpawnCurrent);
            StartTimer(spawnTimer);
            SpawnCurrent();
        }
        //停止生成
        public void StopWave()
        {
            StopTimer(spawnTimer);
            isWaveStoped = true;
        }
        //暂停生成
        public void PauseWave()
        {
            PauseTimer(spawnTimer);
        }
        //恢复生成
        public void RestartWave()
        {
            if(spawnTimer != null)
                StartTimer(spawnTimer);
        }

        /// <summary>
        /// Each tick spawns one entry. For amount 3, agents appear at zero, one and two intervals,
        /// and the third spawn completes the line. The !TrySetupNextSpawn branch handles an amount
        /// of 0, which completes on StartWave's own call.
        /// </summary>
        protected virtual void SpawnCurrent()
        {
            // On game over the wave stops and every agent on every wave line is killed. The inner
            // loop ends only when PlayDeath removes the agent from listAgent.
            if(EndlessGameUI.instance.state == EndlessGameUI.State.GameOver)
            {
                StopWave();
                WaveLineAgentInsMgr[] waveLines = AgentInsManager.instance.GetWaveLineList();
                for (var j = 0; j < waveLines.Length; j++)
                {
                    while (waveLines[j].listAgent.Count > 0)
                    {
                        waveLines[j].listAgent[0].PlayDeath();
                    }
                }

                return;
            }

            if (isWaveStoped) return;
            //判断是否已经全部生成
            if (!TrySetupNextSpawn())
            {
                spawnedEnemies = waveData.Config.amount;
                StopWave();
                SafelyBroadcastWaveCompletedEvent();
                return;
            }
            //需要生成则游戏人数++
            spawnedEnemies++;

            if (SpawnNewAgent != null)
            {
                SpawnNewAgent();
            }
            //如果已经生成的人数大于等于波次总人数，那么停止生成
            if (spawnedEnemies >= waveData.Config.amount)
            {
                StopWave();
                SafelyBroadcastWaveCompletedEvent();
            }
        }

        protected virtual void SpawnAgent()
        {
            //生成数组怪物下标值
            endless_enemy endlessenemy = waveData.EnemyDataList[waveData.Config.enemy_id > 0 ? 0 : spawnedEnemies];
            int index = GetIndexByResId(endlessenemy.resource);
            //是否生成为蚂蚁，相比其他monster , 蚂蚁要生成为一队
            bool isAnt = (endlessenemy.resource == 103);

            //根据资源信息配置对应的agent prefab
            string path = string.Format("Prefabs/Enemies/{0}", endlessenemy.resource);
            var prefab = Resources.Load<GameObject>(path);
            Agent agent = GameObject.Instantiate(prefab).GetComponent<Agent>();
            agent.EnemyData = endlessenemy;

            agent.transform.position = StartingNode.transform.position;
            // A paired spawn places two agents 2 units on either side of the start node on x, with
            // identical stats, yet counts as a single spawn toward amount.
            if (isAnt)
            {
                var v3 = agent.transform.position;
                v3.x -= 2f;
                agent.transform.position = v3;
            }

            //配置相应位置与rotation
            agent.transform.rotation = StartingNode.transform.rotation;
            // WaveLineId is 1-based, hence the -1 when it is passed to the agent.
            agent.SetNode(StartingNode,WaveLineId -1);
            agent.opponentAgent = false;
            agent.Initialize();
            // Stats are the wave's base values scaled by the enemy's rates; the coin value stays
            // an integer product.
            float agentHealthData = waveData.Config.b_hp * endlessenemy.hp_rate;
            float agentSpeedData = waveData.Config.b_speed * endlessenemy.speed_rate;
            int agentCoinData = waveData.Config.b_coin * endlessenemy.coin_rate;
            agent.SetAgentData(agentHealthData, agentSpeedData, agentCoinData);
            AgentInsManager.instance.addAgent(agent);

            if (isAnt)
            {
                //蚂蚁产生为一个队
                Agent antAgent = GameObject.Instantiate(prefab).GetComponent<Agent>();
                antAgent.EnemyData = endlessenemy;

                antAgent.transform.position = StartingNode.transform.position;
                var v3 = antAgent.transform.position;
                v3.x += 2f;
                antAgent.transform.position = v3; 
                antAgent.transform.rotation = StartingNode.transform.rotation;
                antAgent.SetNode(StartingNode,WaveLineId -1);
                antAgent.opponentAgent = false;
                antAgent.Initialize();
                antAgent.SetAgentData(agentHealthData, agentSpeedData, agentCoinData);
                AgentInsManager.instance.addAgent(antAgent);
            }

        }

        //根据gemdata获取数据
        protected List<int> GetMonsterDataFromAttributeId(int id)
        {
            geminfo gemData = new geminfo();
            if (JsonDataCenter.gemInfoDic.TryGetValue(id, out gemData))
            {
                return gemData.summon;
            }

            Debug.Log("找不到对应ID的Gem:" + id);
            return null;
        }
        /// <summary>
        /// Spawns only while fewer than amount have been spawned; a false result tells SpawnCurrent
        /// the line is done.
        /// </summary>
        protected bool TrySetupNextSpawn()
        {
            if (spawnedEnemies >= waveData.Config.amount)
            {
                return false;
            }
            SpawnAgent();
            return true;
        }

        int GetIndexByResId(int resId)
        {
            return resId - 100;
        }


        /// <summary>
        /// Marks the line complete, then notifies EventCenter listeners with WaveLineId, then
        /// WaveCompleted subscribers.
        /// </summary>
        protected void SafelyBroadcastWaveCompletedEvent()
        {
            LineState = EndlessWaveLineState.SpawnCompleted;
            EventCenter.Ins.BroadCast((int)EventType.WaveLineFinish, WaveLineId);
            if (WaveCompleted != null)
            {
                WaveCompleted();
            }
        }
    }
}
