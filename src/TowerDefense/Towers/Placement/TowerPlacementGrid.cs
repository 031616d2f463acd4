/*
 * Manages one tower board: which cells are occupied, the state of each cell (open, waiting to be
 * bought, destroyed or combo), and the per-column UI and effects placed on the attack row. Awake
 * sizes the collider, marks the attack row EGridWaitBuy and every other row open, spawns a tile
 * for each cell and, through AtAttackCells, one copy of each column prefab. Placement goes through
 * Fits, Occupy and Clear, which track only occupancy; cell state changes through BuyTowerGrid,
 * SetDestroyedGrid and SetComboGrid. GridToWorld and WorldToGrid convert positions and must agree
 * on the half-footprint offset.
 */
using System.Collections.Generic;
using Core.Utilities;
using TeldeVio;
using TowerDefense.UI.HUD;
using UnityEngine;

namespace TowerDefense.Towers.Placement
{
    /// <summary>
    /// A GemBattle board, the player's or (opponent set) the AI's: a grid whose attack row, the
    /// last row on the player's board and row 0 on the AI's, starts for sale. Each column keeps one
    /// set of gauges, cell health bar and effects at its attack cell.
    /// </summary>
    [RequireComponent(typeof(BoxCollider))]
    public class TowerPlacementGrid : MonoBehaviour, IPlacementArea
    {
        /// <summary>
        /// Prices to unlock a cell; each purchase raises the buyer's price by 25%.
        /// </summary>
        public static float GRID_OPENCASH_SELF = 200f;
        /// <summary>
        /// These prices are static, so all player-side grids share one price and all opponent grids
        /// another, and the values persist for as long as the program runs.
        /// </summary>
        public static float GRID_OPENCASH_OPPO = 200f;

        public PlacementTile placementTilePrefab;
        public TowerGridOpen waitBuyBtnPrefab;
        public TowerBloodVis towerBloodUIPrefab;
        public BulletUICtl towerBulletUIPrefab;
        public EnergyUICtl towerEnergyUIPrefab;
        public FreezeBreath FreezeBreathChargePrefab;
        public GameObject energyEffectPrefab;
        public GameObject FreezeBreathChargeEffect;
        /// <summary>
        /// x is the number of columns and y the number of rows.
        /// </summary>
        public IntVector2 dimensions;
        /// <summary>
        /// World units per cell, used by the collider and by both coordinate conversions.
        /// </summary>
        public float gridSize = 1f;
        public bool opponent;

        /// <summary>
        /// True marks an occupied cell; Fits treats any true cell as an overlap.
        /// </summary>
        private bool[,] m_AvailableCells;
        private PlacementGridType[,] m_arrGridType;
        private PlacementTile[,] m_Tiles;
        /// <summary>
        /// Holds one buy button per column; an entry becomes null once that column is bought or
        /// destroyed, or stays null if there is no prefab.
        /// </summary>
        private TowerGridOpen[] m_arrTGO;
        private TowerBloodVis[] arrTowerBloodUi;
        private BulletUICtl[] arrTowerBulletUi;
        private EnergyUICtl[] arrTowerEnergyUi;
        private FreezeBreath[] arrTowerFreezeBreathUi;
        private GameObject[] arrTowerEnergyEffect;
        private GameObject[] arrTowerFreezeBreathEffect;

        private int AttackRow
        {
            // On a board 5 rows deep, the player's attack row is 4 and the opponent's is 0.
            get { return opponent ? 0 : dimensions.y - 1; }
        }

        protected virtual void Awake()
        {
            BoxCollider col = GetComponent<BoxCollider>();
            // The collider spans the whole board, with its origin at the grid's corner. For
            // example, dimensions (4, 5) with gridSize 1 give size (4, 0, 5) and center (2, 0,
            // 2.5).
            col.size = new Vector3(dimensions.x, 0f, dimensions.y) * gridSize;
            col.center = col.size * 0.5f;
            m_AvailableCells = new bool[dimensions.x, dimensions.y];
            m_arrGridType = new PlacementGridType[dimensions.x, dimensions.y];
            m_Tiles = new PlacementTile[dimensions.x, dimensions.y];
            for (int x = 0; x < dimensions.x; x++)
            {
                for (int y = 0; y < dimensions.y; y++)
                {
                    // Attack-row cells start out waiting to be bought; all other cells start open.
                    m_arrGridType[x, y] = y == AttackRow ? PlacementGridType.EGridWaitBuy : PlacementGridType.EGridOpen;
                    if (placementTilePrefab != null)
                    {
                        m_Tiles[x, y] = Instantiate(placementTilePrefab, transform);
                        m_Tiles[x, y].GridPosition = new IntVector2(x, y);
                        // GridToWorld with a 1x1 footprint places each tile at the center of its
                        // cell.
                        m_Tiles[x, y].transform.position = GridToWorld(new IntVector2(x, y), new IntVector2(1, 1));
                        m_Tiles[x, y].SetTileType(m_arrGridType[x, y]);
                    }
                }
            }
            // Each button is told its column, its row and this grid, so a click can call back into
            // this board.
            m_arrTGO = AtAttackCells(waitBuyBtnPrefab);
            for (int x = 0; x < dimensions.x; x++)
            {
                if (m_arrTGO[x] != null)
                {
                    m_arrTGO[x].SetBuyBtnInfo(x, AttackRow, this);
                }
            }
            // These gauges and effects start hidden; setTowerPosHealth and the Play methods show
            // them later.
            arrTowerBloodUi = AtAttackCells(towerBloodUIPrefab);
            arrTowerBulletUi = AtAttackCells(towerBulletUIPrefab);
            arrTowerEnergyUi = AtAttackCells(towerEnergyUIPrefab);
            arrTowerFreezeBreathUi = AtAttackCells(FreezeBreathChargePrefab);
            arrTowerEnergyEffect = AtAttackCells(energyEffectPrefab);
            arrTowerFreezeBreathEffect = AtAttackCells(FreezeBreathChargeEffect);
        }

        /// <summary>
        /// One hidden copy of prefab per column at its attack cell; buy buttons stay shown. All
        /// null without a prefab.
        /// </summary>
        private T[] AtAttackCells<T>(T prefab) where T : Object
        {
            T[] result = new T[dimensions.x];
            // The prefab null check sits in the loop condition, so a missing prefab leaves the
            // whole array null.
            for (int x = 0; prefab != null && x < dimensions.x; x++)
            {
                result[x] = Instantiate(prefab, transform);
                // T can be a GameObject or a component; for a component, its GameObject is the one
                // moved and toggled.
                GameObject go = result[x] as GameObject ?? (result[x] as Component).gameObject;
                go.transform.position = GridToWorld(new IntVector2(x, AttackRow), new IntVector2(1, 1));
                // Only buy buttons start active.
                go.SetActive(prefab is TowerGridOpen);
            }
            return result;
        }

        public IntVector2 getdimsize()
        {
            return dimensions;
        }

        public bool isOpponent()
        {
            return opponent;
        }

        /// <summary>
        /// A random free origin; the attack row is left out unless forceGet, which instead takes
        /// only open cells. (-1, -1) when there is none.
        /// </summary>
        public IntVector2 getFreePos(int xdim, int ydim, bool forceGet = false)
        {
            List<IntVector2> free = new List<IntVector2>();
            IntVector2 size = new IntVector2(xdim, ydim);
            for (int x = 0; x < dimensions.x; x++)
            {
                for (int y = 0; y < dimensions.y; y++)
                {
                    IntVector2 pos = new IntVector2(x, y);
                    // With forceGet, only EGridOpen cells qualify. Without it, rows from AttackRow
                    // minus ydim plus 1 through AttackRow are skipped. For example, on a 5-row
                    // player board a ydim of 2 skips rows 3 and 4, while the opponent board skips
                    // only row 0.
                    bool rowAllowed = forceGet ? m_arrGridType[x, y] == PlacementGridType.EGridOpen : !(y > AttackRow - ydim && y <= AttackRow);
                    if (rowAllowed && Fits(pos, size) == TowerFitStatus.Fits)
                    {
                        free.Add(pos);
                    }
                }
            }
            // One origin is picked at random from all the origins that fit.
            return free.Count > 0 ? free[Random.Range(0, free.Count)] : new IntVector2(-1, -1);
        }

        public BulletUICtl GetBulletUICtl(int x, int y)
        {
            // The y argument is ignored because the gauges exist once per column.
            return arrTowerBulletUi[x];
        }

        public EnergyUICtl GetEnergyUICtl(int x, int y)
        {
            return arrTowerEnergyUi[x];
        }

        public FreezeBreath GetFreezeBreath(int x, int y)
        {
            return arrTowerFreezeBreathUi[x];
        }

        public bool isFreeAtackPos(int x, int y)
        {
            // A free attack position is on the attack row, unoccupied, and already bought, so its
            // state is open.
            return y == AttackRow && !m_AvailableCells[x, y] && m_arrGridType[x, y] == PlacementGridType.EGridOpen;
        }

        public bool hasFreeAttackPos()
        {
            for (int x = 0; x < dimensions.x; x++)
            {
                if (isFreeAtackPos(x, AttackRow))
                {
                    return true;
                }
            }
            return false;
        }

        public bool isWaitBuyGrid(int x, int y)
        {
            // Only attack-row cells are ever set to EGridWaitBuy, so this is true only on that
            // row.
            return !m_AvailableCells[x, y] && m_arrGridType[x, y] == PlacementGridType.EGridWaitBuy;
        }

        /// <summary>
        /// GemBattle cells earn no gold; income comes from the level's CurrencyGainer and kills.
        /// </summary>
        public void startCoinGenMode()
        {
        }

        /// <summary>
        /// Buying goes through the cell's button; false when it has none.
        /// </summary>
        public bool buyWaitBuyGrid(int x, int y)
        {
            // Once a column is bought or destroyed its button is null, so this returns false.
            if (y != AttackRow || m_arrTGO[x] == null)
            {
                return false;
            }
            // This simulates a click, so the purchase takes the same path as a tap on the button.
            m_arrTGO[x].OnClick();
            return true;
        }

        /// <summary>
        /// Raises the buyer's price and shows it on the buttons; the bought button then shows its
        /// cooldown.
        /// </summary>
        public void updateGridOpenCoin(int x, int y)
        {
            if (opponent)
            {
                // Each purchase multiplies the price by 1.25 and floors it: 200 becomes 250, then
                // 312, then 390.
                GRID_OPENCASH_OPPO = Mathf.Floor(GRID_OPENCASH_OPPO * 1.25f);
            }
            else
            {
                GRID_OPENCASH_SELF = Mathf.Floor(GRID_OPENCASH_SELF * 1.25f);
            }
            foreach (TowerGridOpen open in m_arrTGO)
            {
                if (open != null)
                {
                    // Only the columns that are still unbought show the new price, truncated to a
                    // whole number.
                    open.cashText.text = ((int)(opponent ? GRID_OPENCASH_OPPO : GRID_OPENCASH_SELF)).ToString();
                }
            }
        }

        /// <summary>
        /// Opens a cell that waits to be bought; the button has removed itself.
        /// </summary>
        public void BuyTowerGrid(int x, int y)
        {
            // Repeat purchases, and purchases of cells that are open, destroyed or combo, do
            // nothing.
            if (m_arrGridType[x, y] != PlacementGridType.EGridWaitBuy)
            {
                return;
            }
            m_arrGridType[x, y] = PlacementGridType.EGridOpen;
            m_arrTGO[x] = null;
            if (m_Tiles[x, y] != null)
            {
                m_Tiles[x, y].SetTileType(PlacementGridType.EGridOpen);
                m_Tiles[x, y].BuyPs();
            }
        }

        public bool SetDestroyedGrid(int x, int y)
        {
            // The column's unbought button is released. The cell then becomes destroyed whatever
            // state it was in, and the method always returns true.
            if (y == AttackRow && m_arrTGO[x] != null)
            {
                m_arrTGO[x].Release();
                m_arrTGO[x] = null;
            }
            m_arrGridType[x, y] = PlacementGridType.EGridDestroyed;
            // The column's health bar is hidden, and setTowerPosHealth will not show it again.
            if (y == AttackRow && arrTowerBloodUi[x] != null)
            {
                arrTowerBloodUi[x].gameObject.SetActive(false);
            }
            if (m_Tiles[x, y] != null)
            {
                m_Tiles[x, y].SetTileType(PlacementGridType.EGridDestroyed);
            }
            return true;
        }

        public bool SetComboGrid(int x, int y)
        {
            // Only open cells can become combo cells.
            if (m_arrGridType[x, y] != PlacementGridType.EGridOpen)
            {
                return false;
            }
            m_arrGridType[x, y] = PlacementGridType.EGridCombo;
            return true;
        }

        /// <summary>
        /// health is 0..1 for the attack cell of column ix; its bar shows from the first loss on.
        /// </summary>
        public void setTowerPosHealth(int ix, float health)
        {
            // At full health (1) the bar stays hidden, and a destroyed attack cell never shows its
            // bar.
            if (arrTowerBloodUi[ix] != null && health < 1f && m_arrGridType[ix, AttackRow] != PlacementGridType.EGridDestroyed)
            {
                arrTowerBloodUi[ix].gameObject.SetActive(true);
                arrTowerBloodUi[ix].SetHealthScale(health);
            }
        }

        public void PlayEnergyEffect(int x, int y, bool play = true)
        {
            // The y argument is dropped because each column has only one energy effect.
            PlayEnergyEffect(x, play);
        }

        public void PlayEnergyEffect(int x, bool play)
        {
            PlayEffect(arrTowerEnergyEffect[x], play);
        }

        public void PlayFreezeBreathEffect(int x, int y, bool play = true)
        {
            PlayEffect(arrTowerFreezeBreathEffect[x], play);
        }

        /// <summary>
        /// The effect's particle system sits on its root or its first child.
        /// </summary>
        private void PlayEffect(GameObject effect, bool play)
        {
            if (effect == null)
            {
                return;
            }
            ParticleSystem ps = effect.GetComponent<ParticleSystem>();
            if (ps == null)
            {
                ps = effect.transform.GetChild(0).GetComponent<ParticleSystem>();
            }
            // The object is activated before Play so the particles can run, and deactivated when
            // stopped.
            effect.SetActive(play);
            if (play)
            {
                ps.Play();
            }
            else
            {
                ps.Stop();
            }
        }

        public IntVector2 WorldToGrid(Vector3 worldPosition, IntVector2 sizeOffset)
        {
            // Dividing by gridSize gives cell units, and subtracting half the footprint before
            // rounding reverses GridToWorld. For example, with gridSize 1 and a 1x1 footprint,
            // local (2.5, 0, 3.5) maps to cell (2, 3).
            Vector3 local = transform.InverseTransformPoint(worldPosition) * (1f / gridSize);
            return new IntVector2(Mathf.RoundToInt(local.x - sizeOffset.x * 0.5f), Mathf.RoundToInt(local.z - sizeOffset.y * 0.5f));
        }

        public Vector3 GridToWorld(IntVector2 gridPosition, IntVector2 sizeOffset)
        {
            // Returns the center of the footprint: cell (2, 3) with a 1x1 size gives local (2.5,
            // 0, 3.5), scaled by gridSize.
            Vector3 local = new Vector3(gridPosition.x + sizeOffset.x * 0.5f, 0f, gridPosition.y + sizeOffset.y * 0.5f) * gridSize;
            return transform.TransformPoint(local);
        }

        public TowerFitStatus Fits(IntVector2 gridPos, IntVector2 size)
        {
            // targetPos is the exclusive far corner of the footprint.
            IntVector2 targetPos = gridPos + size;
            // For example, on a 5-column board, x 4 with width 2 reaches 6, which is past 5, so
            // the footprint is out of bounds.
            if (gridPos.x < 0 || gridPos.y < 0 || targetPos.x > dimensions.x || targetPos.y > dimensions.y)
            {
                return TowerFitStatus.OutOfBounds;
            }
            for (int y = gridPos.y; y < targetPos.y; y++)
            {
                for (int x = gridPos.x; x < targetPos.x; x++)
                {
                    // Only occupancy is checked here; cells that are waiting to be bought or
                    // destroyed still fit.
                    if (m_AvailableCells[x, y])
                    {
                        return TowerFitStatus.Overlaps;
                    }
                }
            }
            return TowerFitStatus.Fits;
        }

        public void Occupy(IntVector2 gridPos, IntVector2 size)
        {
            SetCells(gridPos, size, true);
        }

        public void Clear(IntVector2 gridPos, IntVector2 size)
        {
            SetCells(gridPos, size, false);
        }

        /// <summary>
        /// An out-of-range footprint throws.
        /// </summary>
        private void SetCells(IntVector2 gridPos, IntVector2 size, bool occupied)
        {
            // Overlaps passes this check, so Occupy and Clear overwrite cells no matter what
            // occupies them.
            if (Fits(gridPos, size) == TowerFitStatus.OutOfBounds)
            {
                throw new System.ArgumentOutOfRangeException("gridPos", "Given footprint is out of range of our grid");
            }
            for (int y = gridPos.y; y < gridPos.y + size.y; y++)
            {
                for (int x = gridPos.x; x < gridPos.x + size.x; x++)
                {
                    m_AvailableCells[x, y] = occupied;
                }
            }
        }

        /// <summary>
        /// The interface's transform is this component's own transform.
        /// </summary>
        Transform IPlacementArea.transform => base.transform;
    }
}
