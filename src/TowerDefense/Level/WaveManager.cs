/*
 * Runs all the lanes of a level together. StartWaves starts the lanes flagged in waveInitStart,
 * binds the others to their start nodes, and loads the boss schedule and the speed-up table. After
 * that, Update runs each frame: it spawns due bosses through the lane's Wave, applies at most one
 * speed-up step to the static scales that every Wave reads, and raises base agent health every
 * 9.99 s. The lists waves, startNodeList and waveInitStart are indexed by lane number in parallel.
 * The public lane methods let other code start, stop and retime single lanes.
 */
using Core.Utilities;
using TeldeVio;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace TowerDefense.Level
{

    public class WaveManager : MonoBehaviour
    {
        public event Action spawningCompleted;
        /// <summary>
        /// spwan boss怪物的兵线节点列表
        /// </summary>
        public List<Nodes.Node> startNodeList;
        /// <summary>
        /// 处理每条兵线是否开始部分
        /// </summary>
        public List<bool> waveInitStart;
        /// <summary>
        /// Starting base health for every lane; Update adds 100 to the running value every 9.99 s.
        /// </summary>
        public float initAgentHealth = 100.0f;

        /// <summary>
        /// 添加一组boss出现的组合数据
        /// </summary>
        protected List<BossSpawnData> bossSpawnList;
        protected int m_CurrentIndex;

        [Tooltip("Specify list in order")]
        public List<Wave> waves = new List<Wave>();

        public bool startWavesOnAwake = false;
        protected bool bWaveStarted;
        /// <summary>
        /// Configuration slot used for boss spawns, passed to Wave.SpawnCommonAgent.
        /// </summary>
        protected static int BOSS_AGGEN_IDX = 6;
        //这里最重要的是需要更新waves的状态，watetimespawn应该在new的时候赋值而不是生成，否则就无法和实时信息同步
        public static float SPAWNMONSTER_TIMESCALE = 1.0f;    //生成怪物的时间缩放率，也就是对应的gemtimespawn除以这个比例
        public static float MONSTERMOVE_TIMESCALE = 1.0f;     //怪物的移动速度的时间缩放率，怪物自身的速度属性乘以这个
        protected bool bOpponent = false;
        /// <summary>
        /// Holds one flag per speed-up row, set once that row has been applied.
        /// </summary>
        protected bool[] bArrMSpeedUp;

        /// <summary>
        /// Seconds gathered toward the next health step.
        /// </summary>
        protected float eTimeUpdate;
        protected float commonAgentHealth;
        public int totalWaves
        {
            get
            {
                return waves.Count;
            }
        }

        public virtual void StartWaves()
        {
            // With no waves, completion is reported at once and bWaveStarted stays false, so
            // Update does nothing.
            if (waves.Count > 0)
            {
                InitCurrentWave();
                bWaveStarted = true;
                eTimeUpdate = 0.0f;
                commonAgentHealth = initAgentHealth;
                //把生成boss的数据初始化
                initBossSpawnData();
            }
            else
            {
                Debug.LogWarning("[LEVEL] No Waves on wave manager. Calling spawningCompleted");
                SafelyCallSpawningCompleted();
            }
        }

        protected void initBossSpawnData()
        {
            ///额外读取boss怪的进入时间数据
            List<boss> bossBuffer = JsonDataCenter.GetList<boss>();
            bossSpawnList = new List<BossSpawnData>();
            for (int j = 0; j < bossBuffer.Count; ++j)
            {
                BossSpawnData bData = new BossSpawnData();
                boss bTmp = bossBuffer[j];
                // A time of 61500 ms becomes 61.5 s.
                bData.time = bTmp.time / 1000.0f;
                bData.hp = bTmp.hp;
                bData.speed = bTmp.speed;
                // Table lanes are 1-based and lane indexes are 0-based, so way 1 becomes lane 0.
                bData.waveline = bTmp.way - 1;
                bData.gold = bTmp.gold;
                //赋值
                bossSpawnList.Add(bData);
            }

            // The first start node's side decides whether this manager shows boss warnings and
            // applies speed-ups. The static scales are reset to 1 because statics keep their
            // values from any earlier run.
            bOpponent = startNodeList[0].bOpponentSide;
            SPAWNMONSTER_TIMESCALE = 1.0f;

            MONSTERMOVE_TIMESCALE = 1.0f;

            List<MonsterSpeedUp> monSpeedUp = JsonDataCenter.monSpeedUp;
            bArrMSpeedUp = new bool[monSpeedUp.Count];
            for (int i = 0; i < bArrMSpeedUp.Length; ++i)
            {
                bArrMSpeedUp[i] = false;
            }
        }

        protected void UpdateMonsterSpeedUp()
        {
            // Applies the first unapplied row whose time has been reached and then stops, so at
            // most one step happens per frame. Agents already on the field are scaled by the ratio
            // of the new move scale to the old one: going from 1 to 1.5 scales them by 1.5.
            // Pending delays are rescaled by each Wave in its own Update.
            float curTime = Core.Utilities.Singleton<UIStart>.instance.gameStartTime;
            List<MonsterSpeedUp> monSpeedUp = JsonDataCenter.monSpeedUp;

            float lastMoveScale = MONSTERMOVE_TIMESCALE;
            for (int i = 0; i < bArrMSpeedUp.Length; ++i)
            {
                if (!bArrMSpeedUp[i] && curTime >= monSpeedUp[i].speedTime)
                {
                    SPAWNMONSTER_TIMESCALE = monSpeedUp[i].spawnTimeScale;
                    MONSTERMOVE_TIMESCALE = monSpeedUp[i].moveSpeedScale;
                    bArrMSpeedUp[i] = true;
                    if (i == 0)
                    {
                        Core.Utilities.Singleton<UIStart>.instance.SetFirstSpeedUp();
                    }
                    else if (i == 1)
                    {
                        Core.Utilities.Singleton<UIStart>.instance.SetSecondSpeedUp();
                    }
                    float curScale = MONSTERMOVE_TIMESCALE / lastMoveScale;
                    AgentInsManager.instance.ScaleAgentSpeed(curScale);
                    break;
                }
            }
        }

        protected void UpdateBossSpawn()
        {
            if (bossSpawnList.Count <= 0)
            {
                return;
            }

            //传送门生成时间和兵线时间的比例是1000
            //然后需要判断是不是已经超过了时间
            float curTime = Core.Utilities.Singleton<UIStart>.instance.gameStartTime;
            // Iterating backwards lets RemoveAt drop a spawned entry without shifting the entries
            // still to be visited.
            for (int i = bossSpawnList.Count - 1; i >= 0; --i)
            {
                BossSpawnData bData = bossSpawnList[i];

                //倒计时警告
                if (!bOpponent)
                {
                    // Both warnings are called on every frame inside their window, from 30 s and
                    // from 5 s before the boss time.
                    if (bData.time - curTime <= 30f)
                    {
                        Core.Utilities.Singleton<WaveLineSelMgr>.instance.StartCountDownBossWarning(30f, bData.waveline);
                    }
                    if (bData.time - curTime < 5f)
                    {
                        Core.Utilities.Singleton<WaveLineSelMgr>.instance.waveLineBossWarning(bData.waveline, true);
                    }
                }

                // Once due, the boss spawns on its lane, its warnings are cleared, and the entry
                // is removed so that it spawns only once.
                if (curTime >= bData.time)
                {

                    waves[bData.waveline].SpawnCommonAgent(BOSS_AGGEN_IDX, bData.hp, bData.speed, bData.gold);
                    if (!bOpponent)
                    {
                        Core.Utilities.Singleton<WaveLineSelMgr>.instance.waveLineBossWarning(bData.waveline, false);
                        Core.Utilities.Singleton<WaveLineSelMgr>.instance.StopCountDownBossWarning(bData.waveline);
                    }
                    bossSpawnList.RemoveAt(i);
                }
            }
        }

        public void Update()
        {
            if (!bWaveStarted)
            {
                return;
            }

            //精英怪和boss的生成时间
            UpdateBossSpawn();

            //怪物加速倍率，115两个时间点
            if (!bOpponent)
            {
                UpdateMonsterSpeedUp();
            }

            eTimeUpdate += Time.deltaTime;
            // The loop catches up if a long frame covers more than one 9.99 s step. Every lane
            // gets the new base health.
            while (eTimeUpdate > 9.99f)
            {
                eTimeUpdate -= 9.99f;
                // With initAgentHealth 100, base health is 200 after 9.99 s and 300 after 19.98 s.
                commonAgentHealth += 100f;
                foreach (Wave wave in waves)
                {
                    wave.commonAgentHealth = commonAgentHealth;
                }
            }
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

        public Vector3 GetWaveEndPos(int waveline)
        {
            // Returns the position of the node that follows the lane's start node.
            return startNodeList[waveline].GetNextNode().transform.position;
        }

        protected virtual void Awake()
        {
            if (startWavesOnAwake)
            {
                StartWaves();
            }
        }

        protected virtual void InitCurrentWave()
        {

            // A lane flagged in waveInitStart starts spawning now; the others are only bound to
            // their node and wait for startWaveLine. Each lane's commonAgentHealth is reset to the
            // starting value.
            for (int i = 0; i < waves.Count; ++i)
            {
                Wave curWave = waves[i];
                curWave.commonAgentHealth = initAgentHealth;
                if (waveInitStart[i])
                {
                    curWave.Init(startNodeList[i], i);
                }
                else
                {
                    curWave.InitNode(startNodeList[i], i);
                }
            }
        }

        public bool startWaveLine(int x, int attid)
        {
            if (x >= waveInitStart.Count)
            {
                return false;
            }
            // Marks the lane as started, restarts it from its first instruction, and then retimes
            // its delays from the attribute's column: attid 106 gives fid 2, which reads
            // watertime.
            waveInitStart[x] = true;
            int fid = Wave.GetFidFromAttribute(attid);

            //设置兵线spawn数据
            waves[x].Init(startNodeList[x], x);
            waves[x].UpdateSpawnInstruction(fid);
            return true;
        }

        public void prepareWaveline(int x)
        {
            if (x >= waveInitStart.Count)
            {
                return;
            }
            // Only rebinds the lane's node; spawning does not start.
            waves[x].PrepareToSpawnAgent(startNodeList[x], x);
        }

        public void UpdateWaveSpawnTime(int x, int attributeId)
        {
            // Retimes the lane's unspawned instructions for a new attribute without restarting the
            // lane.
            waves[x].UpdateSpawnInstruction(Wave.GetFidFromAttribute(attributeId));
        }

        public bool stopWaveLine(int x)
        {
            if (x >= waveInitStart.Count)
            {
                return false;
            }
            // Lanes not flagged as started report false and are left alone.
            if (!waveInitStart[x])
            {
                return false;
            }
            waves[x].stopWave();
            return true;
        }

        protected virtual void SafelyCallSpawningCompleted()
        {
            if (spawningCompleted != null)
            {
                spawningCompleted();
            }
        }

    }
}
