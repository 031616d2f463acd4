using System;
using Core.Economy;
using Core.Utilities;
using TowerDefense.Economy;
using TowerDefense.Towers.Data;
using UnityEngine;

namespace TowerDefense.Level
{
    /// <summary>
    /// The player's side of the GemBattle mode: currency, the tower attacking on each lane, home
    /// bases and the level state. OpponentMgr keeps the same for the AI side and owns the other
    /// WaveManager.
    /// </summary>
    [RequireComponent(typeof(WaveManager))]
    public class LevelManager : Singleton<LevelManager>
    {
        protected static readonly int MAX_TOWER = 5;

        public TowerLibrary towerLibrary;
        public int startingCurrency;
        public CurrencyGainer currencyGainer;
        public PlayerHomeBase[] playerHomeBases;

        protected int[] towerAttributeID = new int[MAX_TOWER];
        protected int[] towerLevel = new int[MAX_TOWER];

        public Currency currency { get; protected set; }
        public LevelState levelState { get; protected set; }
        public WaveManager waveManager { get; protected set; }

        public int numberOfHomeBases
        {
            get { return playerHomeBases.Length; }
        }

        public event Action<LevelState, LevelState> levelStateChanged;

        protected override void Awake()
        {
            base.Awake();
            waveManager = GetComponent<WaveManager>();
            levelState = LevelState.Building;
            currency = new Currency(startingCurrency);
            currencyGainer.Initialize(currency);
        }

        /// <summary>
        /// Currency is gained only once the waves run.
        /// </summary>
        protected virtual void Update()
        {
            if (levelState == LevelState.SpawningEnemies)
            {
                currencyGainer.Tick(Time.deltaTime);
            }
        }

        /// <summary>
        /// Ends the build phase and starts this side's waves.
        /// </summary>
        public void BuildingCompleted()
        {
            LevelState oldState = levelState;
            levelState = LevelState.SpawningEnemies;
            if (levelStateChanged != null)
            {
                levelStateChanged(oldState, levelState);
            }
            waveManager.StartWaves();
        }

        public float GetAllHomeBasesHealth()
        {
            float allHealth = 0;
            for (int i = 0; i < playerHomeBases.Length; i++)
            {
                allHealth += playerHomeBases[i].configuration.currentHealth;
            }
            return allHealth;
        }

        /// <summary>
        /// Adds the difference, so currency-change handling still runs.
        /// </summary>
        public void ResetCurrency(int value)
        {
            currency.AddCurrency(value - currency.currentCurrency);
        }

        public void SetTowerAttID(int waveLine, int elfId, int level)
        {
            towerAttributeID[waveLine] = elfId;
            towerLevel[waveLine] = level;
        }

        public int GetTowerAttID(int waveLine)
        {
            return towerAttributeID[waveLine];
        }

        public int GetTowerLevel(int waveLine)
        {
            return towerLevel[waveLine];
        }

        /// <summary>
        /// A tower starts the lane that carries its gem's monsters to the other board: the
        /// player's tower starts OpponentMgr's WaveManager, the opponent's (opponent) this side's.
        /// </summary>
        public void startWaveLine(int x, bool opponent, int elfId)
        {
            (opponent ? waveManager : OpponentMgr.instance.waveManager).startWaveLine(x, elfId);
        }

        public void stopWaveLine(int x, bool opponent)
        {
            (opponent ? OpponentMgr.instance.waveManager : waveManager).stopWaveLine(x);
        }
    }
}
