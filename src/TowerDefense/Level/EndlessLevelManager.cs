/*
 * Runs an endless tower-defense session level by level. Awake sets up currency, home-base tracking
 * and the wave manager hook, and StartLevel moves the state to SpawningEnemies, which calls
 * BeginLevel. Between levels BeginLevel pauses play and shows an elf upgrade panel or a buff
 * choice; closing either clears isPopDone, and the next Update starts that level's waves. Once all
 * waves are done and no enemies remain, Update calls UpdateLevel, which schedules the next level
 * after two seconds or, past EndlessPortData.MaxLevel, lets the state pass through
 * AllEnemiesSpawned to Win. Newbie runs skip the panels and pause at fixed tutorial steps.
 */
using System.Collections;
using System.Collections.Generic;
using Core.Health;
using TeldeVio;
using System;
using Core;
using Core.Economy;
using Core.Utilities;
using TowerDefense.Agents;
using TowerDefense.Towers.Data;
using TowerDefense.Towers.Placement;
using TowerDefense.UI.HUD;
using TowerDefense.Nodes;
using TowerDefense.Economy;
using UnityEngine;
using UnityEngine.Rendering;
using UnityEngine.SceneManagement;
using Random = UnityEngine.Random;

namespace TowerDefense.Level
{
    /// <summary>
    /// Responsible for the overall state of the current level.
    /// Responsibilities include tracking the number of enemies alive,
    /// Initializing the first wave of enemies and moving to the next level when the previous on is completed.
    /// </summary>
    [RequireComponent(typeof(EndlessWaveManager))]
    public class EndlessLevelManager : Singleton<EndlessLevelManager>
    {
        public EndlessWaveManager WaveManager { get; protected set; }
        public int NumberOfEnemies { get; protected set; }
        public LevelState EndlessLeveltate { get; protected set; }
        public Currency Currency { get; protected set; }
        /// <summary>
        /// Decremented by OnHomeBaseDestroyed; nothing in this class changes the level state when
        /// it reaches zero.
        /// </summary>
        public int NumberOfHomeBasesLeft { get; protected set; }
        public int NumberOfHomeBases { get; protected set; }
        public int CompletedLevels { get; protected set; }
        public int SelectBuffNeddLevels { get; set; }

        public float DropRate
        {
            get => dropRate;
            set
            {
                dropRate = value;
                Debug.Log("设置了掉率" + dropRate);
            }
        }

        public int DropCoin
        {
            get => dropCoin;
            set => dropCoin = value;
        }

        public event Action LevelCompleted;

        public event Action<LevelState, LevelState> LevelStateChanged;

        public event Action<int> numberOfEnemiesChanged;

        public event Action<int> DecrementEnemies;

        public event Action homeBaseDestroyed;

        /// <summary>
        /// Levels count from 1. The first level's port is initialised in BeginLevel, and later
        /// levels' ports are initialised in Update once the panel closes.
        /// </summary>
        protected int startLevel { get; set; } = 1;
        public int CurrentLevel { get; set; } = 1;
        private float dropRate;
        private int dropCoin;
        public TowerLibrary TowerLibrary;
        public int StartingCurrency = 300;
        /// <summary>
        /// Size of towerAttributeID and towerLevel, so SetTowerAttID accepts wave line indices 0 to
        /// 4.
        /// </summary>
        protected static readonly int MAX_TOWER = 5;
        protected int[] towerAttributeID = new int[MAX_TOWER];
        protected int[] towerLevel = new int[MAX_TOWER];
        public TowerPlacementGridEndless SelfPlacementArea;
        public CurrencyGainer CurrencyGainer;
        //是否永久获得资源（例如建造阶段）
        [Header("Setting will allow currency gain during the Intro and Pre-Build phase")]
        public bool alwaysGainCurrency;
        public PlayerHomeBase[] HomeBases;
        public PlayerHomeBase[] playerHomeBases => HomeBases;
        private bool IsAllWaveCompleted = false;
        public List<Node> StartingNodeList;
        public List<Node> EndNodeList;

        /// <summary>
        /// False means a between-level panel has closed, or no buffs were available, and the next
        /// Update must start the current level's waves. Update sets it back to true so this happens
        /// once.
        /// </summary>
        private bool isPopDone = true;
        /// <summary>
        /// Tutorial progress flags. In a newbie run, each AllWaveCompleted sets the next flag and
        /// broadcasts that step's event.
        /// </summary>
        private bool isFirstLevelCompleted = false;
        private bool isSecondLevelCompleted = false;
        private bool isThirdLevelCompleted = false;
        /// <summary>
        /// Ensures StopSecondWave pauses the waves only the first time it is called.
        /// </summary>
        private bool isStopSecondWaveCompleted = false;
        /// <summary>
        /// Z distance between the first start node and the first end node, measured in Start. It
        /// places home bases and boss skill positions along every tunnel.
        /// </summary>
        private float tunelLength = 0f;
        /// <summary>
        /// One position per start node, filled in Start; null before Start runs.
        /// </summary>
        private List<Vector3> homeBasePositionList = null;
        /// <summary>
        /// tunelId is 1-based, so id 1 reads the first entry. The position is the start node moved
        /// tunelLength down z, the same point GetTunelWorldPosition gives for Bottom.
        /// </summary>
        public Vector3 GetHomeBasePosition(int tunelId)
        {
            return homeBasePositionList[tunelId - 1];
        }

        /// <summary>
        /// Offsets a tunnel's start node along z. With tunelLength 20 and a start z of 50, Center
        /// gives 40, Bottom gives 30, and any other type keeps 50. tunelId is 1-based, and every
        /// tunnel uses the length measured on the first one.
        /// </summary>
        public Vector3 GetTunelWorldPosition(int tunelId, EndlessBossSkillTunelType tunelType)
        {
            Vector3 nodePosition = StartingNodeList[tunelId - 1].transform.position;
            Vector3 tunelPosition = new Vector3(nodePosition.x, nodePosition.y, nodePosition.z);
            float t = 0f;
            switch (tunelType)
            {
                case EndlessBossSkillTunelType.Center:
                    t = -(tunelLength / 2);
                    break;
                case EndlessBossSkillTunelType.Bottom:
                    t = -(tunelLength);
                    break;
            }

            tunelPosition.z += t;
            return tunelPosition;
        }

       /// <summary>
       /// Set when the upgrade panel is shown; ElfUpgradePanelClosed reads it to get the level
       /// applied to towers.
       /// </summary>
       private TeldeVio.ElfUpgrade elfPanelUpgrade;

        public bool isGameOver
        {
            get { return EndlessLeveltate == LevelState.Win || EndlessLeveltate == LevelState.Lose; }
        }

        public virtual void IncrementNumberOfEnemies()
        {
            NumberOfEnemies++;

            SafelyCallNumberOfEnemiesChanged();
        }
        /// <summary>
        /// Sums currentHealth over the whole HomeBases array without filtering out destroyed bases.
        /// </summary>
        public float GetAllHomeBasesHealth()
        {
            float allHealth = 0;
            for (var i = 0; i < HomeBases.Length; i++)
            {
                allHealth += HomeBases[i].configuration.currentHealth;
            }
            return allHealth;
        }
        /// <summary>
        /// Listeners get DecrementEnemies(1) and then the new count, in that order. The count is
        /// then clamped at zero, and if the state is already AllEnemiesSpawned, reaching zero wins
        /// the level.
        /// </summary>
        public virtual void DecrementNumberOfEnemies()
        {
            NumberOfEnemies--;

            CallDecrementEnemies();
            SafelyCallNumberOfEnemiesChanged();

            if (NumberOfEnemies < 0)
            {
                Debug.LogError("[LEVEL] There should never be a negative number of enemies. Something broke!");
                NumberOfEnemies = 0;
            }

            if (NumberOfEnemies == 0 && EndlessLeveltate == LevelState.AllEnemiesSpawned)
            {
                ChangeLevelState(LevelState.Win);
            }
        }

        /// <summary>
        /// ChangeLevelState runs BeginLevel synchronously, so the first panel or waves are set up
        /// before coin generation starts on the placement grid.
        /// </summary>
        public virtual void StartLevel()
        {
            EndlessPortData.Init();
            ChangeLevelState(LevelState.SpawningEnemies);
            SelfPlacementArea.startCoinGenMode();
        }

        /// <summary>
        /// base.Awake runs first so the singleton is registered. Currency is built from
        /// StartingCurrency here, so later edits to StartingCurrency do not reach this run.
        /// </summary>
        protected override void Awake()
        {
            base.Awake();
            for (int i = 0; i < MAX_TOWER; i++)
            {
                towerAttributeID[i] = 0;
            }

            WaveManager = GetComponent<EndlessWaveManager>();
            WaveManager.AllWaveCompleted += AllWaveCompleted;

            EndlessLeveltate = LevelState.Intro;
            NumberOfEnemies = 0;
            Currency = new Currency(StartingCurrency);
            CurrencyGainer.Initialize(Currency);
            NumberOfHomeBases = HomeBases.Length;
            NumberOfHomeBasesLeft = NumberOfHomeBases;
            foreach (PlayerHomeBase homeBase in HomeBases)
            {
                homeBase.removed += OnHomeBaseDestroyed;
            }


        }

        /// <summary>
        /// Subscribes to other singletons' events and to EventCenter; OnDestroy removes each of
        /// these subscriptions.
        /// </summary>
        void Start()
        {
            EndlessBuffSelect.instance.BuffSelectCompleted += OnBuffSelectCompleted;
            EndlessGameUI.instance.GameOverEvent += SafelyCallLevelCompleted;

            EventCenter.Ins.Add((int)EventType.ElfUpgradePanelClosed, ElfUpgradePanelClosed);

            homeBasePositionList = new List<Vector3>();

            // Only the first start/end pair sets the length. With start z 50 and end z 30 it is
            // 20, and each home base position below then sits 20 lower in z than its start node.
            tunelLength = Mathf.Abs(
              StartingNodeList[0].transform.position.z - EndNodeList[0].transform.position.z);

            for (int i = 0; i < StartingNodeList.Count; i++)
            {
                Vector3 nodePosition = StartingNodeList[i].transform.position;
                var v3 = new Vector3
                {
                    x = nodePosition.x, y = nodePosition.y, z = nodePosition.z - tunelLength
                };

                homeBasePositionList.Add(v3);
            }
        }

        /// <summary>
        /// Each frame, unless the game UI reports game over, this ticks currency, starts waves
        /// after a panel has closed, and checks whether the level is finished.
        /// </summary>
        protected virtual void Update()
        {
            if (EndlessGameUI.instance.state == EndlessGameUI.State.GameOver)
            {
                return;
            }
            // Reduces to: gain currency if alwaysGainCurrency is set, otherwise only outside the
            // Building and Intro states.
            if (alwaysGainCurrency || (!alwaysGainCurrency && EndlessLeveltate != LevelState.Building &&
                                       EndlessLeveltate != LevelState.Intro))
                CurrencyGainer.Tick(Time.deltaTime);

            if (!isPopDone)
            {
                isPopDone = true;
                // BeginLevel already set up the first level's port, so only later levels
                // initialise it here.
                if (CurrentLevel > startLevel)
                {
                    WaveManager.InitPort(CurrentLevel);
                }
                EndlessUIStart.instance.Restart();
                WaveManager.StartWaves(CurrentLevel);
            }

            // The conditions short-circuit, so UpdateLevel, which increments CurrentLevel, runs
            // only after a non-newbie level has finished all waves with no enemies alive. A true
            // result means the next level is scheduled; false means the last level was cleared.
            if (EndlessLeveltate == LevelState.SpawningEnemies &&
                IsAllWaveCompleted &&
                NumberOfEnemies == 0 && !GameConfig.IsNewbie && !UpdateLevel())
            {
                ChangeLevelState(LevelState.AllEnemiesSpawned);
            }
        }

        protected override void OnDestroy()
        {
            base.OnDestroy();

            if (WaveManager != null)
            {
                WaveManager.AllWaveCompleted -= AllWaveCompleted;
            }
            if (EndlessBuffSelect.instanceExists)
            {
                EndlessBuffSelect.instance.BuffSelectCompleted -= OnBuffSelectCompleted;
            }
            if (EndlessGameUI.instanceExists)
            {
                EndlessGameUI.instance.GameOverEvent -= SafelyCallLevelCompleted;
            }
            EventCenter.Ins.Remove((int)EventType.ElfUpgradePanelClosed, ElfUpgradePanelClosed);
        }

        /// <summary>
        /// The wave manager calls this when every line of the level is done. It awards the level
        /// score, clears boss skills and kills the boss, and IsAllWaveCompleted lets Update advance
        /// once NumberOfEnemies reaches zero. In a newbie run it also pauses and broadcasts the
        /// next tutorial step, and after the third step it broadcasts nothing more.
        /// </summary>
        protected virtual void AllWaveCompleted()
        {
            IsAllWaveCompleted = true;

            int addScore = EndlessPortData.GetLevelScore(CurrentLevel);
            Debug.Log($"--------------------- 通过第{CurrentLevel}关，+{addScore}分 ---------------------");
            EndlessScoreManager.instance.AddScore(addScore);

            EndlessBossSkillManager.instance.ClearSkillList();
            EndlessBossCtrl.instance.ChangeState(EndlessBossActionState.Death);

            if (GameConfig.IsNewbie)
            {
                if (!isFirstLevelCompleted)
                {
                    isFirstLevelCompleted = true;
                    EndlessUIStart.instance.Pause();
                    EventCenter.Ins.BroadCast((int)EventType.KillDone);
                }
                else if (!isSecondLevelCompleted)
                {
                    isSecondLevelCompleted = true;
                    EndlessUIStart.instance.Pause();
                    EventCenter.Ins.BroadCast((int)EventType.KillSecondDone);
                }
                else if (isFirstLevelCompleted && isSecondLevelCompleted && !isThirdLevelCompleted)
                {
                    isThirdLevelCompleted = true;
                    EndlessUIStart.instance.Pause();
                    EventCenter.Ins.BroadCast((int)EventType.KillThirdDone);
                }
            }
        }

        /// <summary>
        /// Example with MaxLevel 10. Finishing level 9 makes CurrentLevel 10 and starts
        /// DelayToNextLevel. Finishing level 10 makes it 11 and returns false, so Update moves to
        /// AllEnemiesSpawned and the run is won.
        /// </summary>
        private bool UpdateLevel()
        {
            CurrentLevel++;
            IsAllWaveCompleted = false;

            if (CurrentLevel > EndlessPortData.MaxLevel)
            {
                return false;
            }

            StartCoroutine(DelayToNextLevel());

            return true;
        }

        /// <summary>
        /// Tutorial path: goes straight to the next level's waves, with no delay, panel or buff
        /// pool.
        /// </summary>
        public void NewbieUpdateLevel()
        {
            CurrentLevel++;
            WaveManager.InitPort(CurrentLevel);
            IsAllWaveCompleted = false;

            EndlessUIStart.instance.Restart();
            WaveManager.StartWaves(CurrentLevel);
        }

        /// <summary>
        /// Two-second gap between levels. BeginLevel checks for game over again because it may
        /// happen during the wait.
        /// </summary>
        private IEnumerator DelayToNextLevel()
        {
            yield return new WaitForSeconds(2f);
            BeginLevel();
        }

        private void BeginLevel()
        {
            if (EndlessGameUI.instance.state == EndlessGameUI.State.GameOver)
            {
                return;
            }
            EndlessBossCtrl.instance.ClearBoss();

            // Only the first level initialises its port here; later levels do it in Update when
            // isPopDone is cleared.
            if (CurrentLevel == startLevel)
            {
                WaveManager.InitPort(CurrentLevel);
            }

            if (!GameConfig.IsNewbie)
            {
                // When the run began in the tutorial, the pool is initialised with the level
                // counted after the tutorial levels. For example, CurrentLevel 5 with
                // NewbieTotalLevel 3 passes 2.
                EndlessBuffData.InitEndlessBuffPool(
                    GameConfig.IsNewbieStart
                        ? CurrentLevel - EndlessPortData.NewbieTotalLevel
                        : CurrentLevel);

                // Waves are not started here. They start in Update after the panel closes and
                // clears isPopDone.
                PopUpPanel();
                EndlessRandomTower.instance.SetCountDown(false, false);
            }
            else
            {
                EndlessUIStart.instance.Restart();
                WaveManager.StartWaves(CurrentLevel);
            }
        }

        /// <summary>
        /// The panel is chosen from the first config of the first wave. An evolution_lv above zero
        /// shows the elf upgrade panel for that level; otherwise the buff choice is shown. With no
        /// wave data, neither panel appears and isPopDone stays true.
        /// </summary>
        private void PopUpPanel()
        {
            EndlessUIStart.instance.Pause();
            List<List<EndlessPortConfig>> waveList = EndlessPortData.GetLevelWaveData(CurrentLevel);
            if (waveList.Count > 0)
            {
                int level = waveList[0][0].Config.evolution_lv;

                if (level > 0)
                {
                    ShowElfUpgradePanel(level);
                }
                else
                {
                    ShowSelectBuffUI();
                }
            }
        }

        /// <summary>
        /// With no buffs to offer, isPopDone is cleared so the next Update starts the waves without
        /// a panel.
        /// </summary>
        private void ShowSelectBuffUI()
        {
            List<EndlessBuffConfig> buffList = EndlessBuffData.GetRandomBuffList(3);
            if (buffList.Count == 0)
            {
                isPopDone = false;
                return;
            }

            EndlessBuffSelect.instance.Refresh(buffList);
            EndlessBuffSelect.instance.ShowBuffUI();
        }

        private void ShowElfUpgradePanel(int level)
        {
            // Both the prefab in Resources and the scene object at this path must exist, because
            // the result of each lookup is used without a check.
            GameObject prefab = Resources.Load<GameObject>("UI/ElfUpgrade/ElfUpgradePanel");
            Transform parent = GameObject.Find("UICamera/BottomCanvas/Panel").transform;

            GameObject upgradeEffect = GameObject.Instantiate(prefab, parent);
            elfPanelUpgrade = upgradeEffect.GetComponent<ElfUpgrade>();
            elfPanelUpgrade.SetUpgradeLevel(level);
        }

        /// <summary>
        /// Clears isPopDone before applying the chosen buff, so the waves start on the next Update.
        /// </summary>
        private void OnBuffSelectCompleted(int index)
        {
            isPopDone = false;
            EndlessBuffManager.instance.AddBuff(EndlessBuffData.GetBuffByIndex(index));

            EventCenter.Ins.BroadCast((int)EventType.EndlessBuffRefresh);
        }

        /// <summary>
        /// Towers are raised to one below the panel's level; for example, panel level 3 sets a
        /// minimum of 2. This relies on elfPanelUpgrade having been set by ShowElfUpgradePanel.
        /// </summary>
        private void ElfUpgradePanelClosed()
        {
            isPopDone = false;
            EndlessGameUI.instance.UpgradeAllTowerMinLevel(elfPanelUpgrade.GetUpgradeLevel() - 1);
            EndlessRandomTower.instance.SetCountDown(true, true);
        }

        /// <summary>
        /// Re-entering the current state is ignored, so each branch below runs only on an actual
        /// change. AllEnemiesSpawned passes straight on to Win by recursion, and both Win and Lose
        /// collect all drops and raise LevelCompleted.
        /// </summary>
        protected virtual void ChangeLevelState(LevelState newState)
        {
            if (EndlessLeveltate == newState)
            {
                return;
            }

            var oldState = EndlessLeveltate;
            EndlessLeveltate = newState;

            //Handle the event AFTER updating our level state so that we don't get a null reference exception on the LevelStateChanged when evaluating its result
            if (LevelStateChanged != null)
            {
                LevelStateChanged.Invoke(oldState, newState);
            }

            switch (newState)
            {
                case LevelState.SpawningEnemies:
                    BeginLevel();
                    break;
                case LevelState.AllEnemiesSpawned:
                    ChangeLevelState(LevelState.Win);
                    break;
                case LevelState.Lose:
                {
                    SafelyCallLevelCompleted();
                    break;
                }
                case LevelState.Win:
                {
                    SafelyCallLevelCompleted();
                    Debug.Log("--------------------- you are winner ！！！ ---------------------");
                    break;
                }
            }
        }

        /// <summary>
        /// Only counts down and notifies listeners; the level state is not changed here.
        /// </summary>
        protected virtual void OnHomeBaseDestroyed(DamageableBehaviour homeBase)
        {
            NumberOfHomeBasesLeft--;

            if (homeBaseDestroyed != null)
            {
                homeBaseDestroyed();
            }
        }

        /// <summary>
        /// Also subscribed to the game UI's GameOverEvent, so it can run from there as well as from
        /// Win or Lose. Drops are picked up before listeners are told.
        /// </summary>
        protected virtual void SafelyCallLevelCompleted()
        {
            Singleton<EndlessDropManager>.instance.PickUpAllDrop();
            if (LevelCompleted != null)
            {
                LevelCompleted();
            }
        }

        protected virtual void SafelyCallNumberOfEnemiesChanged()
        {
            if (numberOfEnemiesChanged != null)
            {
                numberOfEnemiesChanged(NumberOfEnemies);
            }
        }

        protected virtual void CallDecrementEnemies()
        {
            if (DecrementEnemies != null)
            {
                DecrementEnemies(1);
            }
        }

        /// <summary>
        /// index is 0-based here, unlike the tunelId arguments above. The start node must carry an
        /// EndlessSwitchHomeBase component.
        /// </summary>
        public Node SwitchHomeBase(int index)
        {
            EndlessSwitchHomeBase shb = StartingNodeList[index].GetComponent<EndlessSwitchHomeBase>();
            return shb.SwitchHomeBase();
        }

        /// <summary>
        /// waveline indexes the two MAX_TOWER-sized arrays, so valid values are 0 to 4.
        /// </summary>
        public void SetTowerAttID(int waveline, int id, int lvl)
        {
            towerAttributeID[waveline] = id;
            towerLevel[waveline] = lvl;
        }

        /// <summary>
        /// Only a line that is still spawning gets stopped. It is marked Destroyed and removed from
        /// TotalWaveLines, so calling this again for the same line does nothing.
        /// </summary>
        public void StopWaveLine(int index)
        {
            if (WaveManager.waves[index].LineState == EndlessWaveLineState.Spawning)
            {
                WaveManager.waves[index].StopWave();
                WaveManager.waves[index].LineState = EndlessWaveLineState.Destroyed;
                WaveManager.TotalWaveLines--;
            }
        }

        /// <summary>
        /// PauseWave and RestartWave mirror each other across the UI timer, agent movement on all
        /// lines, wave spawning and attacking towers.
        /// </summary>
        public void PauseWave()
        {
            EndlessUIStart.instance.Pause();
            AgentInsManager.instance.SetWaveLineCanMove(-1, false);
            WaveManager.PauseAllWave();

            EndlessGameUI.instance.SetAttackingTowerState(false);
        }

        public void RestartWave()
        {
            EndlessUIStart.instance.Restart();
            AgentInsManager.instance.SetWaveLineCanMove(-1, true);
            WaveManager.RestartAllWave();

            EndlessGameUI.instance.SetAttackingTowerState(true);
        }

        /// <summary>
        /// Sets the balance to curnum by adding the difference. With 300 held and curnum 120,
        /// AddCurrency receives -180.
        /// </summary>
        public void ResetCurrency(int curnum)
        {
            int dltvalue = curnum - Currency.currentCurrency;
            Currency.AddCurrency(dltvalue);
        }

        /// <summary>
        /// DragStep is broadcast on every call, but the waves are paused only on the first.
        /// </summary>
        public void StopSecondWave()
        {
            if (!isStopSecondWaveCompleted)
            {
                isStopSecondWaveCompleted = true;
                PauseWave();
            }

            EventCenter.Ins.BroadCast((int)EventType.DragStep);
        }
    }
}
