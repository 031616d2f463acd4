/*
 * Runs the waves of one endless level against a boss. InitPort loads the level's waves, takes the
 * first wave's line configs and sets up the boss's HP, name, body and skills. StartWaves then has
 * the boss summon. When the summon-end event arrives, each line's tunnel gets its material and a
 * short-lived effect, and a timer then starts the wave lines. Update waits until every started
 * line has finished and no agents are left, then advances CurrentWaveIndex and, after WaveInterval
 * seconds, summons again for the next wave. After the last wave it raises AllWaveCompleted.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using TowerDefense.UI.HUD;
using TeldeVio;
using MoreMountains.NiceVibrations;
using Core.Utilities;

namespace TowerDefense.Level
{
    public class EndlessWaveManager : MonoBehaviour
    {
        public float SpeedScale { get; set; } = 1.0f;
        [Tooltip("Specify list in order")]
        public List<EndlessWave> waves = new List<EndlessWave>();
        protected bool isWaveStarted;
        private string tunelMaterialPath = "UI/Endless/Tunel/tunel_";
        private string faZhenPath = "UI/Endless/Tunel/EndlessFaZhen";
        /// <summary>
        /// Counts down to UpdateWave after the summon effects; it is null when no countdown is
        /// pending.
        /// </summary>
        private Timer faZhenRefreshTimer;
        public List<List<EndlessPortConfig>> LevelData { get; set; }
        public float WaveInterval { get; set; }
        public int CurrentWaveIndex { get; protected set; }
        public List<MeshRenderer> TunelList;
        public event Action AllWaveCompleted;
        Dictionary<string, List<GameObject>> faZhenDic = new Dictionary<string, List<GameObject>>();

        public List<EndlessPortConfig> WaveData { get; set; }

        public int TotalWaves { get; protected set; }
        public int TotalWaveLines { get; set; }
        /// <summary>
        /// Incremented by OneWaveCompleted; Update compares it with TotalWaveLines to detect the
        /// end of a wave.
        /// </summary>
        public int CompletedWaveLine { get; protected set; }
        public int TotalEnemies { get; protected set; }

        public int SpawnedTotalEnemies { get; protected set; }

        public int RemainEnemies { get; protected set; }

        public int Level { get; protected set; }

        void Start()
        {
            //初始化法阵字典
            faZhenDic = new Dictionary<string, List<GameObject>>();
            // Tunnels stay hidden until RefreshFaZhen shows the ones used by the current wave.
            HideTunel();

            // Damage from each EndlessAgentTaskDamage event is subtracted from the boss's current HP.
            EventCenter.Ins.Add<float>((int)EventType.EndlessAgentTaskDamage, OnHit);
            // Each finished line has its tunnel hidden one second later through CloseFaZhen.
            EventCenter.Ins.Add<int>((int)EventType.WaveLineFinish, WaveLineFinish);
        }
        void OnHit(float value)
        {
            float remainHP = Singleton<EndlessBossHPManager>.instance.CurrentHP - value;
            Singleton<EndlessBossHPManager>.instance.SetCurrentHP(remainHP);
        }

        //隐藏所有隧道
        public void HideTunel()
        {
            for (int i = 0; i < TunelList.Count; i++)
            {
                TunelList[i].gameObject.SetActive(false);
            }
        }

        //显示所有隧道
        public void ShowTunel()
        {
            for (int i = 0; i < TunelList.Count; i++)
            {
                TunelList[i].gameObject.SetActive(true);
            }
        }

        /// <summary>
        /// InitPort must run first, because the summon-end handler reads WaveData.
        /// </summary>
        public virtual void StartWaves(int level)
        {
            SummonFaZhen();
        }

        //初始化生成点
        public void InitPort(int level)
        {
            // InitPortData must come first: InitWaveData reads LevelData, and RefreshBoss reads
            // Level and TotalWaves.
            InitPortData(level);
            InitWaveData();
            RefreshBoss();

            // The boss's look and skills come from the first line config of the current wave.
            endless_boss waveBossData = EndlessBossData.GetDataById(WaveData[0].Config.resource);
            if (waveBossData != null)
            {
                Singleton<EndlessBossCtrl>.instance.RefreshBody(waveBossData.image);
            }
            if (!GameConfig.IsNewbie)
            {
                endless_boss bossData = EndlessBossData.GetDataById(WaveData[0].Config.resource);
                if (bossData != null)
                {
                    Singleton<EndlessBossSkillManager>.instance.Init(bossData.skill);
                }
            }
        }

        void InitPortData(int level)
        {
            Debug.Log($"--------------------- 开始第 {level} 关 ---------------------");
            Level = level;
            LevelData = EndlessPortData.GetLevelWaveData(level);
            TotalWaves = LevelData.Count;
            CurrentWaveIndex = 0;

            Singleton<EndlessBossHPManager>.instance.Init();
            // Removing before adding keeps a single subscription when InitPort runs again for
            // another level.
            Singleton<EndlessLevelManager>.instance.DecrementEnemies -= DecrementEnemies;
            Singleton<EndlessLevelManager>.instance.DecrementEnemies += DecrementEnemies;
            // This check comes after the HP reset and the subscription, so both have already
            // happened when it throws.
            if (LevelData.Count == 0)
            {
                throw new Exception($"当前关卡：{level}, 没有关卡数据");
            }
        }

        void SummonFaZhen()
        {
            // The handler removes itself when called, so each summon leads to one refresh.
            EventCenter.Ins.Add((int)EventType.EndlessBossSummonEnd, OnEndlessBossSummonEnd);
            Singleton<EndlessBossCtrl>.instance.ChangeState(EndlessBossActionState.Summon);
        }
        void OnEndlessBossSummonEnd()
        {
            EventCenter.Ins.Remove((int)EventType.EndlessBossSummonEnd, OnEndlessBossSummonEnd);
            HideTunel();
            RefreshFaZhen();
        }

        /// <summary>
        /// For each line of the current wave, sets that tunnel's material from tunel_bg, attaches a
        /// scaled effect to the tunnel, shows the tunnel and plays the effect's first child
        /// particle system. Each effect is destroyed after three times its particle duration, and
        /// the timer waits for the longest of these. For example, durations of 2 s and 3 s give a 9
        /// s wait before UpdateWave.
        /// </summary>
        void RefreshFaZhen()
        {
            float maxDuration = 0;
            for (int i = 0; i < WaveData.Count; i++)
            {
                int tunelId = WaveData[i].Config.tunel;
                int bgId = WaveData[i].Config.tunel_bg;
                Material mat = Resources.Load<Material>($"{tunelMaterialPath}{bgId}");
                TunelList[tunelId - 1].material = mat;
                // The path repeats bgId twice, so bgId 2 loads EndlessFaZhen22.
                GameObject faZhenPrefab = Resources.Load<GameObject>($"{faZhenPath}{bgId}{bgId}");
                GameObject faZhen = UnityEngine.Object.Instantiate(faZhenPrefab);
                //设置法阵的父节点为对应隧道
                faZhen.transform.SetParent(TunelList[tunelId - 1].gameObject.transform);
                faZhen.transform.localPosition = new Vector3(0f, 1f, 0f);
                faZhen.transform.localScale = new Vector3(2f, 2f, 2f);
                TunelList[tunelId - 1].gameObject.SetActive(true);

                ParticleSystem ps = faZhen.transform.GetChild(0).GetComponent<ParticleSystem>();
                ps.Play();
                float duration = ps.main.duration * 3;
                maxDuration = Mathf.Max(maxDuration, duration);
                UnityEngine.Object.Destroy(faZhen, duration);
            }
            // A countdown that is already running is kept, not restarted.
            if (faZhenRefreshTimer == null)
            {
                faZhenRefreshTimer = new Timer(maxDuration, UpdateWave);
            }
        }
        void WaveLineFinish(int WaveLineId)
        {
            StartCoroutine(CloseFaZhen(WaveLineId));
        }
        IEnumerator CloseFaZhen(int WaveLineId)
        {
            yield return new WaitForSeconds(1f);
            Debug.Log("当前列出怪完成,WaveLineId:" + WaveLineId);
            TunelList[WaveLineId - 1].gameObject.SetActive(false);
        }
        //更新敌人计数
        public void DecrementEnemies (int count)
        {
            RemainEnemies -= count;
        }

        /// <summary>
        /// waveline indexes waves directly, without the minus one applied to tunel numbers
        /// elsewhere.
        /// </summary>
        public Vector3 GetWaveEndPos(int waveline)
        {
            return waves[waveline].StartingNode.GetNextNode().transform.position;
        }
        void RefreshBoss()
        {
            //刷新血量
            if (CurrentWaveIndex > 0 || TotalWaves == 1)
            {
                // SwitchHP is skipped for the first wave unless it is the only one, and its
                // argument is true only on the last wave. With 3 waves, index 1 passes false and
                // index 2 passes true.
                Singleton<EndlessBossHPManager>.instance.SwitchHP(CurrentWaveIndex == (TotalWaves - 1));
            }

            Singleton<EndlessBossHPManager>.instance.InitHP(EndlessPortData.GetWaveEnemiesTotalHP(Level, CurrentWaveIndex));
            //刷新名字
            if (GameConfig.IsNewbie)
            {
                Singleton<EndlessBossHPManager>.instance.SetBossInfo("新手关 " + WaveData[0].Config.boss_name);
            }
            else
            {
                // When the run started in newbie levels, the shown level number leaves them out,
                // so Level 7 with NewbieTotalLevel 5 shows level 2.
                int trueLevel = GameConfig.IsNewbieStart ? Level - EndlessPortData.NewbieTotalLevel : Level;
                Singleton<EndlessBossHPManager>.instance.SetBossInfo($"第{trueLevel}关 {WaveData[0].Config.boss_name}");
            }
            // Shows the waves left, counting the current one: with 3 waves, index 0 shows 3.
            Singleton<EndlessBossHPManager>.instance.UpdateWave(TotalWaves - CurrentWaveIndex);
            Singleton<EndlessBossHPManager>.instance.ShowHP();
            Singleton<EndlessScoreManager>.instance.ShowScore();

            //掉落金币
            reward dropReward = EndlessPortData.GetDropReward(Level, CurrentWaveIndex);
            // When no reward is configured, DropCoin keeps its previous value.
            if (dropReward != null)
            {
                Singleton<EndlessLevelManager>.instance.DropCoin = (dropReward != null) ? dropReward.count : 0;
            }
        }

        void InitWaveData()
        {
            //刷新关卡数据
            WaveData = LevelData[CurrentWaveIndex];
            // cooldown is in milliseconds, so 3000 gives a 3 second pause before the next wave.
            WaveInterval = WaveData[0].Config.cooldown / 1000f;
            TotalWaveLines = WaveData.Count;
            CompletedWaveLine = 0;

            SpawnedTotalEnemies = 0;
        }

        void UpdateWave()
        {
            // The timer can fire after the game has ended; in that case no lines start.
            if (Singleton<EndlessGameUI>.instance.state == EndlessGameUI.State.GameOver) return;

            TotalEnemies = EndlessPortData.GetWaveEnemiesCount(Level, CurrentWaveIndex);
            RemainEnemies = TotalEnemies;
            //刷新一波里的每一路敌人
            for (int i = 0; i < WaveData.Count; i++)
            {
                // Lines whose wave is already destroyed are taken off TotalWaveLines, so Update
                // does not wait for them to complete.
                if (waves[WaveData[i].Config.tunel - 1].LineState == EndlessWaveLineState.Destroyed)
                {
                    TotalWaveLines--;
                    continue;
                }
                int waveIndex = this.WaveData[i].Config.tunel - 1;
                // Unsubscribing first keeps one handler per line when later waves reuse the same
                // tunnel.
                waves[waveIndex].WaveCompleted -= OneWaveCompleted;
                waves[waveIndex].WaveCompleted += OneWaveCompleted;
                waves[waveIndex].SpawnNewAgent -= SpawnNewAgent;
                waves[waveIndex].SpawnNewAgent += SpawnNewAgent;
                waves[this.WaveData[i].Config.tunel - 1].StartWave(this.WaveData[i]);
            }

            // The wave counts as started only when at least one line was started.
            if (TotalWaveLines != 0)
            {
                isWaveStarted = true;
                Singleton<EndlessBossSkillManager>.instance.Restart();
                EventCenter.Ins.BroadCast((int)EventType.EndlessBeginWave);
            }
        }

        void SpawnNewAgent()
        {
            SpawnedTotalEnemies++;
            if (GameConfig.IsNewbie)
            {
                // In the newbie guide, the fifth spawn during the drag step stops the second wave.
                // During the fourth-wave step, the done event is sent once spawned agents reach
                // half of TotalEnemies, for example at the 5th spawn of 10.
                if (Singleton<EndlessUIStart>.instance.beginDragStep && SpawnedTotalEnemies >= 5)
                {
                    Singleton<EndlessUIStart>.instance.beginDragStep = false;
                    Singleton<EndlessLevelManager>.instance.StopSecondWave();
                }
                else if (Singleton<EndlessUIStart>.instance.guideFourthWaveStep && (TotalEnemies - SpawnedTotalEnemies * 2) <= 0)
                {
                    Debug.Log("延迟第三波生成完毕");
                    StartCoroutine(BroadCastCreateThirdWaveDone());
                }
            }
           
        }

        IEnumerator BroadCastCreateThirdWaveDone()
        {
            yield return new WaitForSeconds(0.5f);
            Singleton<EndlessUIStart>.instance.guideFourthWaveStep = false;
            EventCenter.Ins.BroadCast((int)EventType.CreateFourthWaveDone);
        }

        public void PauseAllWave()
        {
            for (int i = 0; i < WaveData.Count; i++)
            {
                // Only lines that are spawning are paused; RestartAllWave uses the same filter.
                if (waves[WaveData[i].Config.tunel - 1].LineState != EndlessWaveLineState.Spawning) continue;
                waves[WaveData[i].Config.tunel - 1].PauseWave();
            }
        }

        public void RestartAllWave()
        {
            for (int i = 0; i < WaveData.Count; i++)
            {
                if (waves[WaveData[i].Config.tunel - 1].LineState != EndlessWaveLineState.Spawning) continue;
                waves[WaveData[i].Config.tunel - 1].RestartWave();
            }
        }

        void OneWaveCompleted()
        {
            CompletedWaveLine++;
        }

        public void Update()
        {
            // Ticks the summon countdown; once Tick returns true the timer is dropped, which lets
            // RefreshFaZhen start a new one.
            if (faZhenRefreshTimer != null && faZhenRefreshTimer.Tick(Time.deltaTime))
            {
                faZhenRefreshTimer = null;
            }
            if (!isWaveStarted || Singleton<EndlessGameUI>.instance.state == EndlessGameUI.State.GameOver)
                return;

            // A wave ends only when every started line has reported completion and every wave-line
            // list from AgentInsManager has no agents left; otherwise the check repeats on the
            // next frame.
            if (CompletedWaveLine >= TotalWaveLines)
            {
                
                foreach (var item in Singleton<AgentInsManager>.instance.GetWaveLineList())
                {
                
                    int num = item.getAgentInsNum();
                    if (num != 0) return;
                }
                CurrentWaveIndex++;
                Singleton<EndlessBuffManager>.instance.UpdateBuffList(1);
                Singleton<EndlessBossSkillManager>.instance.Reset();
                if (CurrentWaveIndex >= TotalWaves)
                {
                    SafelyCallSpawningCompleted();
                    return;
                }
                // Clearing the flag stops Update from advancing again while DelayToUpdateWave
                // waits.
                isWaveStarted = false;
                StartCoroutine(DelayToUpdateWave());
            }
        }

        IEnumerator DelayToUpdateWave()
        {
            yield return new WaitForSeconds(WaveInterval);
            InitWaveData();
            RefreshBoss();
            // Repeats the summon, whose end triggers RefreshFaZhen and then the timer for
            // UpdateWave.
            SummonFaZhen();
        }


        /// <summary>
        /// Marks the waves as stopped and updates the wave counter, normally to 0 since
        /// CurrentWaveIndex has reached TotalWaves, then raises AllWaveCompleted if anything is
        /// listening.
        /// </summary>
        protected virtual void SafelyCallSpawningCompleted()
        {
            this.isWaveStarted = false;
            Singleton<EndlessBossHPManager>.instance.UpdateWave(TotalWaves - CurrentWaveIndex);
            if (this.AllWaveCompleted != null)
                this.AllWaveCompleted();
        }
    }
}
