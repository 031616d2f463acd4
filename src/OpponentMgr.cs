using System.Collections.Generic;
using Core.Economy;
using Core.Utilities;
using TowerDefense.Level;
using TowerDefense.Towers;
using TowerDefense.Towers.Placement;
using TowerDefense.UI.HUD;
using UnityEngine;

/// <summary>
/// The AI side of the GemBattle mode: its currency, towers, board (tag PlaceTowerOpponent) and
/// WaveManager, and the tower attacking on each lane, from which Wave picks the monsters it sends.
/// Once the match runs it plays the AI board: every aiInterval seconds it buys a random tower
/// while it can pay and has a free cell, else unlocks a cell of its attack row through the
/// cell's button when it can pay, else merges two towers of one kind and level.
/// </summary>
public class OpponentMgr : Singleton<OpponentMgr>
{
    protected static readonly int MAX_TOWER = 5;

    public int startingCurrency;
    public WaveManager waveManager;
    public float aiInterval = 2f;

    protected List<Tower> m_ListTower = new List<Tower>();
    protected int[] towerAttributeID = new int[MAX_TOWER];
    protected int[] towerLevel = new int[MAX_TOWER];
    protected float m_AiTime;

    public Currency currency { get; protected set; }
    public IPlacementArea m_CurrentArea { get; protected set; }

    protected override void Awake()
    {
        base.Awake();
        currency = new Currency(startingCurrency);
    }

    void Start()
    {
        m_CurrentArea = GameObject.FindGameObjectWithTag("PlaceTowerOpponent").GetComponent<IPlacementArea>();
    }

    void Update()
    {
        if (!UIStart.bGameStart)
        {
            return;
        }
        m_AiTime += Time.deltaTime;
        if (m_AiTime < aiInterval)
        {
            return;
        }
        m_AiTime = 0f;
        if (currency.currentCurrency >= TowerPrice.instance.opponentTowerPrice && m_CurrentArea.getFreePos(1, 1, true).x >= 0)
        {
            RandomTower.instance.randomOpponentTower(false);
            return;
        }
        for (int x = 0; x < MAX_TOWER; x++)
        {
            // Row 0 is the AI's attack row, whose cells wait behind unlock buttons.
            if (currency.currentCurrency >= TowerPlacementGrid.GRID_OPENCASH_OPPO && m_CurrentArea.buyWaitBuyGrid(x, 0))
            {
                return;
            }
        }
        Tower tower = m_ListTower.Find(t => !t.IsMaxLevel && getSameTower(t) != null);
        if (tower != null)
        {
            Tower same = getSameTower(tower);
            GameUI.instance.delTower(same);
            same.Sell();
            GameUI.instance.delTower(tower);
            tower.Sell();
            GameUI.instance.RandomOpponentTower(RandomTower.instance.GetRandomTower(true), tower.gridPosition.x, tower.gridPosition.y, tower.currentLevel + 1);
        }
    }

    protected Tower getSameTower(Tower t)
    {
        return m_ListTower.Find(o => o != t && o.towerName == t.towerName && o.currentLevel == t.currentLevel);
    }

    public void StartWaves()
    {
        waveManager.StartWaves();
    }

    /// <summary>
    /// Adds the difference, so currency-change handling still runs.
    /// </summary>
    public void ResetCurrency(int value)
    {
        currency.AddCurrency(value - currency.currentCurrency);
    }

    public void addTower(Tower t)
    {
        m_ListTower.Add(t);
    }

    public void removeTower(Tower t)
    {
        m_ListTower.Remove(t);
    }

    /// <summary>
    /// Null when no tower stands on the cell.
    /// </summary>
    public Tower getTower(int x, int y)
    {
        return m_ListTower.Find(t => t.gridPosition.x == x && t.gridPosition.y == y);
    }

    public void SetTowerAttID(int waveline, int elfId, int level)
    {
        towerAttributeID[waveline] = elfId;
        towerLevel[waveline] = level;
    }

    public int GetTowerAttID(int waveline)
    {
        return towerAttributeID[waveline];
    }

    public int GetTowerLevel(int waveline)
    {
        return towerLevel[waveline];
    }
}
