using System.Collections.Generic;
using Core.Economy;
using Core.Utilities;
using TowerDefense.Level;
using TowerDefense.Towers;
using TowerDefense.Towers.Placement;
using UnityEngine;

/// <summary>
/// The AI side of the GemBattle mode: its currency, towers, board (tag PlaceTowerOpponent) and
/// WaveManager, and the tower attacking on each lane, from which Wave picks the monsters it sends.
/// </summary>
public class OpponentMgr : Singleton<OpponentMgr>
{
    protected static readonly int MAX_TOWER = 5;

    public int startingCurrency;
    public WaveManager waveManager;

    protected List<Tower> m_ListTower = new List<Tower>();
    protected int[] towerAttributeID = new int[MAX_TOWER];
    protected int[] towerLevel = new int[MAX_TOWER];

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
