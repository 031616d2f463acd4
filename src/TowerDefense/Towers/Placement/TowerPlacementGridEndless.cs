/*
 * Keeps a singleton tower grid with two per-cell records. One is an occupancy flag used by Fits,
 * Occupy and Clear. The other is a cell type (open, waiting to be bought, combo, destroyed) that
 * controls buying, coin income and which cells count as free. Awake sizes the collider and
 * allocates occupancy. Start then sets cell types, caches cell world positions, builds one tile
 * per cell and subscribes to two events. About 0.3 seconds later, preCalculateGridUIPos creates
 * the buy buttons and the health, bullet, energy and freeze-breath objects for the attack rows.
 * The attack rows are the last AttackRowNumbers rows, and each per-attack-row array is indexed
 * [column, dimensions.y - 1 - row], so index 0 is the last row. After startCoinGenMode, Update
 * pays currency on a timer for each open or combo attack cell.
 */
using System.Collections.Generic;
using Core.Utilities;
using TeldeVio;
using TMPro;
using TowerDefense.Level;
using TowerDefense.UI.HUD;
using UnityEngine;

namespace TowerDefense.Towers.Placement
{
    /// <summary>
    /// Implements an IPlacementArea by forming a grid at a given coordinates and size.
    /// </summary>
    /// <seealso cref="IPlacementArea" />
    [RequireComponent(typeof(BoxCollider))]
    public class TowerPlacementGridEndless : Singleton<TowerPlacementGridEndless>,IPlacementArea
    {
        public PlacementTile placementTilePrefab = null;
        /// <summary>
        /// SetUpGrid instantiates this prefab once per cell; when it is null no tiles are built and
        /// m_Tiles stays null, so any method that touches a tile would fail.
        /// </summary>
        public PlacementTile placementTilePrefabMobile = null;
        /// <summary>
        /// PreCalculateTowerBloodUi makes one instance per attack cell, parented under the scene
        /// object named BuyButtonContainer and hidden until setTowerPosHealth shows it.
        /// </summary>
        public GameObject towerBloodUIPrefab = null;
        /// <summary>
        /// preCalculateGridUIPos instantiates one of these for each wait-buy cell in the attack
        /// rows; its EndlessTowerGridOpen component is stored in m_arrTGO.
        /// </summary>
        public GameObject waitBuyBtnPrefab = null;
        /// <summary>
        /// GridToWorld adds these four extra z offsets to rows 3, 2, 1 and 0 in that order, in cell
        /// units before scaling by gridSize; all other rows get no offset.
        /// </summary>
        public float gridFreePos = 0f;
        public float gridFreePos2 = 0f;
        public float gridFreePos3 = 0f;
        public float gridFreePos4 = 0f;
        /// <summary>
        /// Column count in x and row count in y; initTileGridType writes rows 0 to 3 directly, so
        /// the grid needs at least four rows.
        /// </summary>
        public IntVector2 dimensions; // Dimensions of our grid
        /// <summary>
        /// Number of rows, counted back from the highest y, that act as attack rows; it is the
        /// second size of every per-attack-row array and of the coin timers.
        /// </summary>
        public int AttackRowNumbers { get; } = 2;
        
       /// <summary>
       /// Scales cell coordinates in GridToWorld and ResizeCollider; its inverse is cached once in
       /// Start, so changing it at run time leaves WorldToGrid using the old value.
       /// </summary>
       [Tooltip("The size of the edge of one grid cell for area. Should match the physical grid size of towers")]
        public float gridSize = 1f; // The physical size of one grid square

        /// <summary>
        /// Stays 0 until Start runs, so WorldToGrid called earlier maps every point to the
        /// footprint offset alone.
        /// </summary>
        private float            m_InvGridSize;     // Inverse of grid size, for quick calculations
        /// <summary>
        /// True means the cell is occupied: Occupy sets it, Clear and BuyTowerGrid reset it, and
        /// Fits reports Overlaps on any true cell in a footprint.
        /// </summary>
        private bool[,]          m_AvailableCells; // Grid to store our placement grid
        /// <summary>
        /// Per-cell state. BuyTowerGrid moves WaitBuy to Open, SetComboGrid moves Open to Combo,
        /// and SetDestroyedGrid sets Destroyed from any state.
        /// </summary>
        private PlacementGridType[,] m_arrGridType;
        /// <summary>
        /// Buy-button components, filled only for wait-buy cells in the attack rows;
        /// SetDestroyedGrid releases and nulls an entry, while OpenAllTowerGrid destroys the object
        /// but leaves the entry.
        /// </summary>
        private EndlessTowerGridOpen[,] m_arrTGO;
        public GameObject[] TowerGridOpenObjArr;
        /// <summary>
        /// Seconds accumulated toward the next payout per attack cell, indexed [column,
        /// dimensions.y - 1 - row]; a negative value disables the cell, and the array is null until
        /// startCoinGenMode, which keeps Update idle.
        /// </summary>
        private float[,] m_arrCoinGenTime;
        /// <summary>
        /// Static, so all grids share it; preCalculateGridUIPos resets it to 200 and
        /// updateGridOpenCoin raises it by 25 percent rounded down.
        /// </summary>
        public static float GRID_OPENCASH = 200f;
        
        public GameObject GridContainer;
        
        /// <summary>
        /// Cached GridToWorld results for a 1x1 footprint, filled by InitGridWorldPos and read
        /// through GetGridWorldPos.
        /// </summary>
        private Vector3[,] GridWorldPosArr;

        /// <summary>
        /// Screen-layout anchor per cell, built from cell (0, 0) with a fixed step in
        /// preCalculateGridUIPos; the UI placement code reads it.
        /// </summary>
        private Vector2[,]    arrGridCentPos;
        /// <summary>
        /// Anchors for the health bars, indexed like the other attack-row arrays so that index 0 is
        /// the last row.
        /// </summary>
        private Vector2[,] m_arrTowerBloodUIPos;
        private TowerBloodVis[,]  arrTowerBloodUi;
        private PlacementTile[,] m_Tiles = null;
        
        
        /// <summary>
        /// Per attack cell UI and effect objects, all created together in PreCalculateTowerBloodUi
        /// and null until it has run.
        /// </summary>
        private Vector2[,] m_arrTowerBulletUIPos;
        private BulletUICtl[,] arrTowerBulletUi;
        private EnergyUICtl[,] arrTowerEnergyUi;
        private FreezeBreath[,] arrTowerFreezeBreathUi;
        private GameObject[,] arrTowerEnergyEffect;
        private GameObject[,] arrTowerFreezeBreathEffect;
        public GameObject energyEffectPrefab;
        public GameObject towerBulletUIPrefab;
        public GameObject towerEnergyUIPrefab;
        public GameObject FreezeBreathChargePrefab;
        public GameObject FreezeBreathChargeEffect;
        /// <summary>
        /// Converts world space coordinates to grid coordinates. This takes into account rotation and offsets introduced 
        /// by the coordinates of the center of the given size.
        /// </summary>
        public IntVector2 WorldToGrid(Vector3 worldLocation, IntVector2 sizeOffset)
        {
            // Calculate our location relative to the middle of the grid.
            Vector3 offsetFromCenter = this.transform.InverseTransformPoint(worldLocation) * m_InvGridSize;

            // Example with gridSize 1 and a 1x1 size: local point (2.4, 0, 1.6) becomes (1.9, 0,
            // 1.1) and rounds to cell (2, 1). GridToWorld adds the row offsets that are not
            // subtracted here, so the two are exact inverses only when those offsets are zero.
            Vector3 gridLocation = offsetFromCenter - new Vector3(sizeOffset.x * 0.5f, 0f, sizeOffset.y * 0.5f);        // 返回格子的中心位置

            // Find the closest grid coordinate.
            int x = Mathf.RoundToInt(gridLocation.x);
            // The grid lies on the transform's local XZ plane, so grid y comes from local z;
            // Mathf.RoundToInt returns the even integer for values ending in .5.
            int y = Mathf.RoundToInt(gridLocation.z);

            return new IntVector2(x, y);
        }

        public IntVector2 getdimsize()
        {
            return dimensions;
        }

        /// <summary>
        /// Awake sets this to false and isOpponent reports it; the shown code never sets it
        /// otherwise.
        /// </summary>
        public bool opponent
        {
            get;
            set;
        }

        public bool isOpponent()
        {
            return opponent;
        }

        public BulletUICtl GetBulletUICtl(int x, int y)
        {
            // 3 - y maps grid row 3 to index 0 and row 2 to index 1, so only those two rows are
            // valid here; the same mapping is used by the two getters below.
            return arrTowerBulletUi[x, 3-y];
        }
        
        public EnergyUICtl GetEnergyUICtl(int x, int y)
        {
            return arrTowerEnergyUi[x, 3-y];
        }
        
        public FreezeBreath GetFreezeBreath(int x, int y)
        {
            return arrTowerFreezeBreathUi[x, 3-y];
        }

        /// <summary>
        /// Returns a random origin whose xdim by ydim footprint fits. It tries one random origin,
        /// then ten more, then scans every origin; if none qualifies it returns (-1, -1). Without
        /// forceGet the last AttackRowNumbers rows are excluded as origins, so with dimensions (5,
        /// 4) and a 1x1 footprint, x is drawn from 0..4 and y from 0..1, because Random.Range with
        /// ints excludes its maximum.
        /// </summary>
        public IntVector2 getFreePos(int xdim, int ydim, bool forceGet = false)
        {
            IntVector2 pos = new IntVector2();
            int AttackRowUse = AttackRowNumbers;
            if (forceGet)
            {
                AttackRowUse = 0;
            }
            int Width = dimensions.x - xdim + 1;
            int Height = dimensions.y - ydim + 1 - AttackRowUse;      // 不能有后排.
            pos.x = Random.Range(0, Width);
            pos.y = Random.Range(0, Height);
            TowerFitStatus status = Fits(pos, new IntVector2(xdim, ydim));
            bool valid = status == TowerFitStatus.Fits;
            // When forced, only the origin cell must be Open; the other cells of a larger
            // footprint are checked for occupancy by Fits but not for type.
            if (valid && forceGet && m_arrGridType[pos.x, pos.y] != PlacementGridType.EGridOpen)
            {
                valid = false;
            }
            if (valid) {
                return pos;
            }

            // Ten more random draws under the same fit and force rules before falling back to the
            // exhaustive scan.
            for (int i = 0; i < 10; i++)
            {
                pos.x = Random.Range(0, Width);
                pos.y = Random.Range(0, Height);
                status = Fits(pos, new IntVector2(xdim, ydim));
                if (!forceGet || (m_arrGridType[pos.x, pos.y] == PlacementGridType.EGridOpen) )
                {
                    if (status == TowerFitStatus.Fits)
                    {
                        return pos;
                    }
                }
            }
            // Goes column by column and takes the first origin whose footprint fits and that
            // satisfies the force rule.
            for (int x = 0; x < Width; x++)
            {
                for (int y = 0; y < Height; y++)
                {
                    if (Fits(new IntVector2(x, y), new IntVector2(xdim, ydim)) == TowerFitStatus.Fits)
                    {
                        if (!forceGet || (m_arrGridType[x, y] == PlacementGridType.EGridOpen))
                        {
                            pos.x = x;
                            pos.y = y;
                            return pos;
                        }
                    }
                }
            }

            // Callers must check for this sentinel before using the position as an index.
            return new IntVector2(-1, -1);
        }
        
        /// <summary>
        /// True only for an unoccupied Open cell; wait-buy, combo and destroyed cells all return
        /// false.
        /// </summary>
        public bool isFreeAtackPos(int x,int y)
        {
            if(m_AvailableCells[x,y])
                return false;
            if (m_arrGridType[x, y] ==   PlacementGridType.EGridOpen)
            {
                return true;
            }
            return false;
        }
        
        public bool IsGridOpen(int x, int y)
        {
            if (m_arrGridType[x, y] != PlacementGridType.EGridOpen )
            {
                return false;
            }
            return true;
        }
        
        /// <summary>
        /// True for an unoccupied cell that is still waiting to be bought.
        /// </summary>
        public bool isWaitBuyGrid(int x, int y)
        {
            if(m_AvailableCells[x,y])
                return false;
            if (m_arrGridType[x, y] ==   PlacementGridType.EGridWaitBuy)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Must run before BuyTowerGrid, which writes into this array. Column i, index j, reads
        /// grid row dimensions.y - 1 - j. Open and combo cells start their timers at 0, and every
        /// other cell gets -1, so it never pays.
        /// </summary>
        public void startCoinGenMode()
        {
            m_arrCoinGenTime = new float[dimensions.x, AttackRowNumbers];
            // 初始化 生成时间都是0秒.
            int isub = dimensions.y - 1;
            for (int i = 0; i < dimensions.x; i++)
            {
                for (int j = 0; j < AttackRowNumbers; j++)
                {
                    if (m_arrGridType[i, isub - j] == PlacementGridType.EGridOpen ||
                        m_arrGridType[i, isub - j] == PlacementGridType.EGridCombo)
                    {
                        m_arrCoinGenTime[i, j] = 0.0f;
                    }
                    else
                    {
                        m_arrCoinGenTime[i, j] = -1.0f;
                    }
                }
            }   
        }

        /// <summary>
        /// Timers only advance while EndlessUIStart reports the game as running. Only
        /// startCoinGenMode and BuyTowerGrid set a timer back to 0, so a disabled cell stays
        /// disabled here.
        /// </summary>
        private void Update()
        {
            if (m_arrCoinGenTime == null)
                return;
            if (!Singleton<EndlessUIStart>.instance.IsGameRunning)
                return;
            float dt = Time.deltaTime;
            // GOLD_TIME is in milliseconds, so 2000 gives a 2 second period.
            float Gen_Time = JsonDataCenter.GOLD_TIME / 1000.0f;     // 单位 秒
            for (int i = 0; i < dimensions.x; i++)
            {
                for (int j = 0; j < AttackRowNumbers; j++)
                {
                    if(m_arrCoinGenTime[i,j] < 0.0f)
                        continue;
                    if (m_arrCoinGenTime[i, j] >= 0.0f)
                    {
                        m_arrCoinGenTime[i, j] += dt;
                        if (m_arrCoinGenTime[i, j] > Gen_Time)
                        {
                            // Subtracting the period keeps the leftover time: with a 2 s period,
                            // 1.99 + 0.02 = 2.01 pays once and leaves 0.01. A cell pays at most
                            // once per frame even after a long frame.
                            m_arrCoinGenTime[i, j] -= Gen_Time;
                            Singleton<EndlessLevelManager>.instance.Currency.AddCurrency(JsonDataCenter.GOLD_ADD);
                        }
                    }
                }
            }
        }
        
        /// <summary>
        /// Only an Open cell can become Combo, and the return value reports whether it did; combo
        /// cells still count for coin income in startCoinGenMode.
        /// </summary>
        public bool SetComboGrid(int x, int y)
        {
            if (m_arrGridType[x, y] == PlacementGridType.EGridOpen)
            {
                m_arrGridType[x, y] = PlacementGridType.EGridCombo;
                return true;
            }

            return false;
        }
        
        /// <summary>
        /// Sets the cell to Destroyed whatever its previous type and always returns true. A pending
        /// buy button is released first so it cannot still be clicked. y must be an attack row,
        /// because the health-bar array is indexed by dimensions.y - 1 - y and only covers those
        /// rows.
        /// </summary>
        public bool SetDestroyedGrid(int x,int y)
        {
           if (m_arrGridType[x, y] == PlacementGridType.EGridWaitBuy)
            {
                if (m_arrTGO[x, y])   // 尚未解锁的格子.. 删除之 
                {
                    m_arrTGO[x, y].Release();
                    m_arrTGO[x, y] = null;
                }
            }
            m_arrGridType[x, y] = PlacementGridType.EGridDestroyed;
            if (arrTowerBloodUi[x, dimensions.y - 1 - y] != null)
            {
                arrTowerBloodUi[x, dimensions.y - 1 - y].gameObject.SetActive(false);
            }
            m_Tiles[x,y].SetTileType(PlacementGridType.EGridDestroyed);

            return true;
        }

        public PlacementTile GetOneTile(int x, int y)
        {
            return m_Tiles[x, y];
        }
        /// <summary>
        /// Converts grid coordinates to world space coordinates.
        /// </summary>
        public Vector3 GridToWorld(IntVector2 gridPosition, IntVector2 sizeOffset)
        {
            float fOffset = 0.0f;
            if (gridPosition.y == 3)
            {
                fOffset = gridFreePos;
            }
            else if (gridPosition.y == 2)
            {
                fOffset = gridFreePos2;
            }else if (gridPosition.y == 1)
            {
                fOffset = gridFreePos3;
            } else if (gridPosition.y == 0)
            {
                fOffset = gridFreePos4;
            }
            
            Vector3 gridLocation = new Vector3(gridPosition.x + sizeOffset.x * 0.5f, 0, gridPosition.y + sizeOffset.y * 0.5f + fOffset) * gridSize;

            
            
            return this.transform.TransformPoint(gridLocation);
        }

        /// <summary>
        /// 检查格子能否放置某 size 的 tower
        /// </summary>
        /// <param name="gridPos"></param>
        /// <param name="size"></param>
        /// <returns></returns>
        public TowerFitStatus Fits(IntVector2 gridPos, IntVector2 size)
        {
            // 大小都合适 在网格范围内  格子都为空
            if (size.x > dimensions.x || size.y > dimensions.y)
            {
                return TowerFitStatus.OutOfBounds;
            }
            // End coordinates are exclusive, so an end equal to dimensions is still inside the
            // grid.
            IntVector2 targetPos = gridPos + size;
            if (gridPos.x < 0 || gridPos.y < 0 || targetPos.x > dimensions.x || targetPos.y > dimensions.y)
            {
                return TowerFitStatus.OutOfBounds;
            }

            for (int y = gridPos.y; y < targetPos.y; y++)
            {
                for (int x = gridPos.x; x < targetPos.x; x++)
                {
                    if (m_AvailableCells[x, y])
                    {
                        return TowerFitStatus.Overlaps;
                    }
                }
            }

            return TowerFitStatus.Fits;
        }

        /// <summary>
        /// Occupies given footprint on our grid.
        /// </summary>
        public void Occupy(IntVector2 gridPos, IntVector2 size)
        {
            IntVector2 targetPos = gridPos + size;
            if (size.x > dimensions.x || size.y > dimensions.y)
            {
                throw new System.ArgumentOutOfRangeException("size", "Given dimensions do not fit in our grid");
            }

            if (gridPos.x < 0 || gridPos.y < 0 || targetPos.x > dimensions.x || targetPos.y > dimensions.y)
            {
                Debug.Log("目标GridPos is:" + gridPos.x + "," + gridPos.y + "," + size.x + "," + size.y);
                throw new System.ArgumentOutOfRangeException("gridPos", "Given footprint is out of range of our grid");
            }

            for (int y = gridPos.y; y < targetPos.y; y++)
            {
                for (int x = gridPos.x; x < targetPos.x; x++)
                {
                    m_AvailableCells[x, y] = true;
                }
            }
        }

        /// <summary>
        /// Clears given footprint from our grid.
        /// </summary>
        public void Clear(IntVector2 gridPos, IntVector2 size)
        {
            IntVector2 targetPos = gridPos + size;
            if (size.x > dimensions.x || size.y > dimensions.y)
            {
                throw new System.ArgumentOutOfRangeException("size", "Given dimensions do not fit in our grid");
            }

            if (gridPos.x < 0 || gridPos.y < 0 || targetPos.x > dimensions.x || targetPos.y > dimensions.y)
            {
                throw new System.ArgumentOutOfRangeException("gridPos", "Given footprint is out of range of our grid");
            }

            for (int y = gridPos.y; y < targetPos.y; y++)
            {
                for (int x = gridPos.x; x < targetPos.x; x++)
                {
                    m_AvailableCells[x, y] = false;
                }
            }
        }

        // Use this for initialization
        protected override void Awake()
        {
            base.Awake();
            ResizeCollider();
            m_AvailableCells = new bool[dimensions.x, dimensions.y];
            opponent = false;
        }

       /// <summary>
       /// Order matters: cell types are set before SetUpGrid reads them, and world positions are
       /// cached before SetUpGrid places tiles from that cache.
       /// </summary>
       void Start()
        {
            initTileGridType();
            InitGridWorldPos();
            m_InvGridSize = 1 / gridSize;       // 预先计算, World*m_InvGridSize 相当于  WorldToGrid
            SetUpGrid();     // 构建地图.
            // Invoke finds the method by its name string, so renaming it stops the call without a
            // compile error. Until it runs, the attack-row arrays, arrGridCentPos and m_arrTGO are
            // null.
            Invoke("preCalculateGridUIPos",0.3f);
            // Subscriptions taken here; both handlers touch arrays created by the delayed call, so
            // the events must not fire before it.
            EventCenter.Ins.Add<int>((int)EventType.EndlessCritBulletNumChange, OnCritBulletNumChange);
            EventCenter.Ins.Add((int)EventType.OpenAllTowerGrid,OpenAllTowerGrid);
        }

       void InitGridWorldPos()
       {
           GridWorldPosArr = new Vector3[dimensions.x, dimensions.y];
           for (int ix = 0; ix < dimensions.x; ++ix)
           {
               for (int iy = 0; iy < dimensions.y; ++iy)
               {
                   GridWorldPosArr[ix, iy] = GridToWorld(new IntVector2(ix, iy), new IntVector2(1, 1));
               }
           }
       }

       /// <summary>
       /// Out-of-range cells return Vector3.zero instead of throwing, so a caller cannot tell that
       /// apart from a real position at the origin.
       /// </summary>
       public Vector3 GetGridWorldPos(int x, int y)
       {
           if (x < 0 || x >= dimensions.x || y < 0 || y >= dimensions.y)
           {
               return Vector3.zero;
           }
           return GridWorldPosArr[x, y];
       }
       
       
       /// <summary>
       /// Pushes the new crit bullet count into the bullet UI of every attack cell.
       /// </summary>
       void OnCritBulletNumChange(int count)
        {
            for (int x = 0; x < dimensions.x; x++)
            {
                for (int y = 0; y < AttackRowNumbers; y++)
                {
                    arrTowerBulletUi[x, y].CritBulletNum = count;
                }
            }
        }

        void preCalculateGridUIPos()
        {
            arrGridCentPos = new Vector2[dimensions.x, dimensions.y];
            // The x and y parts of cell (0, 0)'s world position are the base for all screen
            // anchors below.
            Vector3 gridOrigin = GetGridWorldPos(0, 0);
            // Adjusts the viewport once, only if ViewPortAdj has not already done so, before any
            // UI is positioned.
            if (!Singleton<ViewPortAdj>.instance.bAdjViewPort)
            {
                Singleton<ViewPortAdj>.instance.adjViewportRect();
            }
            
            // Cell centres step by 10.29 from cell (0, 0). For example, column 2, row 3 gives
            // (gridOrigin.x + 20.58, gridOrigin.y + 30.87 - 44.5).
            float cellStep = 10.29f;  // 屏幕坐标
            for (int ix = 0; ix < dimensions.x; ix++)
            {
                for (int iy = 0; iy < dimensions.y; iy++)
                {
                    arrGridCentPos[ix, iy].x = gridOrigin.x + ix * cellStep;
                    arrGridCentPos[ix, iy].y = gridOrigin.y + iy * cellStep - 44.5f;
                }
            }
            // Must follow the arrGridCentPos loop, since the health, bullet, energy and freeze UI
            // are placed from those anchors.
            PreCalculateTowerBloodUi();
            // Indexed by 3 - iy, so row 3 uses 0.5 and row 2 uses 1.
            float[] ZoffsetArr = new[] {0.5f, 1f};
            m_arrTGO = new EndlessTowerGridOpen[dimensions.x, dimensions.y];

            GameObject BuyBtnContainer = GameObject.Find("BuyButtonContainer");
            // The loop below only visits the last AttackRowNumbers rows, so only wait-buy cells
            // there get a button.
            GRID_OPENCASH = 200.0f;
            for (int ix = 0; ix < dimensions.x; ix++)
            {
                for (int iy = dimensions.y - AttackRowNumbers; iy < dimensions.y; iy++)
                {
                    if (m_arrGridType[ix, iy] == PlacementGridType.EGridWaitBuy)
                    {
                        GameObject WaitBuyBtnObj = Instantiate(waitBuyBtnPrefab);
                        WaitBuyBtnObj.transform.SetParent(BuyBtnContainer.transform, false);
                        Vector3 p = WaitBuyBtnObj.transform.position;
                        // Spreads buttons away from column 2: column 0 in row 2 moves by (0 - 2) *
                        // 1 = -2, and column 4 in row 3 moves by +1.
                        p.x = arrGridCentPos[ix, iy].x + (ix-2)*ZoffsetArr[3-iy];
                        p.z = arrGridCentPos[ix, iy].y + 6;
                        p.y = 30f;
                        WaitBuyBtnObj.transform.position = p;
                        
                        EndlessTowerGridOpen WaitBuyBtn = WaitBuyBtnObj.GetComponent<EndlessTowerGridOpen>();
                        if (WaitBuyBtn)
                        {
                            // The button receives its cell, this grid and the current price text,
                            // then checks whether the player can afford it.
                            WaitBuyBtn.SetBuyBtnInfo(ix, iy, this, GRID_OPENCASH.ToString());
                            m_arrTGO[ix, iy] = WaitBuyBtn;
                            WaitBuyBtn.CheckCurrencyEnough();
                        }
                        
                    }
                }
            }
        }

        /// <summary>
        /// ix sub index.
        /// health : 0-1
        /// </summary>
        /// <param name="ix"></param>
        /// <param name="health"></param>
        public void setTowerPosHealth(int ix, float health)
        {
            if (m_arrGridType[ix, dimensions.y - 1] == PlacementGridType.EGridDestroyed &&
                m_arrGridType[ix, dimensions.y - 2] == PlacementGridType.EGridDestroyed)
            {
                return;
            }

            int iTargetY = 0;
            if (m_arrGridType[ix, dimensions.y - 1] == PlacementGridType.EGridDestroyed)
            {
                iTargetY = 1;
            }
            
            if (arrTowerBloodUi[ix, iTargetY] != null && health < 1f)
            {
                arrTowerBloodUi[ix, iTargetY].gameObject.SetActive(true);
                arrTowerBloodUi[ix, iTargetY].SetHealthScale(health);
            }
        }

        /// <summary>
        /// Creates, for each attack cell, a hidden health bar, a hidden bullet UI, a hidden energy
        /// UI, an energy effect, a hidden freeze-breath UI and a freeze-breath effect. Index iy = 0
        /// is the last grid row. It reads arrGridCentPos, so it must run after that array is
        /// filled.
        /// </summary>
        protected  void PreCalculateTowerBloodUi()
        {
            m_arrTowerBloodUIPos = new Vector2[dimensions.x, AttackRowNumbers];
            arrTowerBloodUi = new TowerBloodVis[dimensions.x, AttackRowNumbers];

            int iBaseY = dimensions.y - 1;
            m_arrTowerBulletUIPos = new Vector2[dimensions.x, AttackRowNumbers];
            arrTowerBulletUi  = new BulletUICtl[dimensions.x, AttackRowNumbers];
            arrTowerEnergyUi = new EnergyUICtl[dimensions.x, AttackRowNumbers];
            arrTowerFreezeBreathUi = new FreezeBreath[dimensions.x, AttackRowNumbers];
            
            arrTowerEnergyEffect = new GameObject[dimensions.x, AttackRowNumbers];
            arrTowerFreezeBreathEffect = new GameObject[dimensions.x, AttackRowNumbers];
            
            // Indexed by iy, so the last row spreads by 0.4 per column away from column 2 and the
            // row before it by 0.6.
            float[] ZoffsetArr = new[] {0.4f, 0.6f};
            for (int ix = 0; ix < dimensions.x; ix++)
            {
                for (int iy = 0; iy<AttackRowNumbers; iy++)
                {
                    m_arrTowerBloodUIPos[ix, iy].x = arrGridCentPos[ix, iBaseY-iy].x;
                    m_arrTowerBloodUIPos[ix, iy].y = arrGridCentPos[ix, iBaseY-iy].y;
                    
                    m_arrTowerBulletUIPos[ix, iy].x = arrGridCentPos[ix, iBaseY-iy].x;
                    m_arrTowerBulletUIPos[ix, iy].y = arrGridCentPos[ix, iBaseY-iy].y;
                    
                    GameObject TowerBloodInst = Instantiate(towerBloodUIPrefab);
                    GameObject BuyBtnContainer = GameObject.Find("BuyButtonContainer");
                    TowerBloodInst.transform.SetParent(BuyBtnContainer.transform);
                    Vector3 p = TowerBloodInst.transform.position;
                    p.x = m_arrTowerBloodUIPos[ix, iy].x;
                    // Each row further back sits 1.66 lower on z.
                    p.z = m_arrTowerBloodUIPos[ix, iy].y + 4.2f- iy * 1.66f;
                    p.y = 30f;
                    TowerBloodInst.transform.position = p;
                    TowerBloodInst.transform.localScale = Vector3.one;
                    TowerBloodInst.transform.localRotation = Quaternion.identity;
                    TowerBloodVis TowerBloodScript = TowerBloodInst.GetComponent<TowerBloodVis>();
                    arrTowerBloodUi[ix, iy] = TowerBloodScript;
                    TowerBloodScript.gameObject.SetActive(false);   // 默认不显示近草坪的生命条
                    
                    // Anchors at the centre of a 2x1 footprint starting at this cell, then shifts
                    // 1 world unit on x.
                    Vector3 worldPos = GridToWorld(new IntVector2(ix, iBaseY-iy), new IntVector2(2, 1));
                    
                    GameObject bulletWi = Instantiate(towerBulletUIPrefab);
                    // Parented without keeping its world position, then placed in world space on
                    // the following lines.
                    bulletWi.transform.SetParent(this.transform, false);
                    bulletWi.transform.position = worldPos;
                    Vector3 v2 = bulletWi.transform.position;
                    v2.x -= 1;
                    bulletWi.transform.position = v2;
                    BulletUICtl node = bulletWi.GetComponent<BulletUICtl>();
                    arrTowerBulletUi[ix, iy] = node;
                    node.gameObject.SetActive(false);
                    
                    
                    GameObject EnergyUiObj = Instantiate(towerEnergyUIPrefab);
                    EnergyUiObj.transform.SetParent(BuyBtnContainer.transform);
                    p = EnergyUiObj.transform.position;
                    // Example for column 0 in the last row: x = anchor x + 4.4 + (0 - 2) * 0.4 =
                    // anchor x + 3.6.
                    p.x = m_arrTowerBulletUIPos[ix, iy].x + 4.4f + (ix-2)*ZoffsetArr[iy];
                    p.z = m_arrTowerBulletUIPos[ix, iy].y + 5f;
                    p.y = 30f;
                    EnergyUiObj.transform.position = p;
                    EnergyUiObj.transform.localScale = Vector3.one;
                    EnergyUiObj.transform.localRotation = Quaternion.identity;
                    EnergyUICtl EnergyUi = EnergyUiObj.GetComponent<EnergyUICtl>();
                    arrTowerEnergyUi[ix, iy] = EnergyUi;
                    EnergyUi.gameObject.SetActive(false);

                    // Same anchor as the bullet UI; it is reused for the freeze-breath effect
                    // below.
                    Vector3 worldEnergyEffPos = GridToWorld(new IntVector2(ix, iBaseY-iy), new IntVector2(2, 1));
                    worldEnergyEffPos.x -= 1;
                    // Effects are instantiated without a parent and left active; PlayEnergyEffect
                    // deactivates one when it is stopped.
                    arrTowerEnergyEffect[ix, iy] =  Instantiate(energyEffectPrefab);
                    arrTowerEnergyEffect[ix, iy].transform.position = worldEnergyEffPos;
                    
                    
                    GameObject FreezeBreathUiObj = Instantiate(FreezeBreathChargePrefab);
                    FreezeBreathUiObj.transform.SetParent(BuyBtnContainer.transform);
                    p = FreezeBreathUiObj.transform.position;
                    p.x = m_arrTowerBulletUIPos[ix, iy].x + 4.4f + (ix-2)*ZoffsetArr[iy];
                    p.z = m_arrTowerBulletUIPos[ix, iy].y + 5f;
                    p.y = 30f;
                    FreezeBreathUiObj.transform.position = p;
                    FreezeBreathUiObj.transform.localScale = Vector3.one;
                    FreezeBreathUiObj.transform.localRotation = Quaternion.identity;
                    FreezeBreath FreezeBreathObj = FreezeBreathUiObj.GetComponent<FreezeBreath>();
                    arrTowerFreezeBreathUi[ix, iy] = FreezeBreathObj;
                    FreezeBreathObj.gameObject.SetActive(false);
                    arrTowerFreezeBreathEffect[ix, iy] =  Instantiate(FreezeBreathChargeEffect);
                    arrTowerFreezeBreathEffect[ix, iy].transform.position = worldEnergyEffPos;
                }
            }
        }
        
        
        /// <summary>
        /// Raises the shared price and refreshes every remaining wait-buy button. Starting at 200,
        /// successive calls give 250, 312 (floor of 312.5) and 390.
        /// </summary>
        public void updateGridOpenCoin(int ix,int iy)
        {
            GRID_OPENCASH = Mathf.Floor(GRID_OPENCASH * 1.25f);  
            // 其他的gridWaitBuy的格子, 要进行 按钮上的文字刷新.
            for (int x = 0; x < dimensions.x; x++)
            {
                for (int y = 0; y < dimensions.y; y++)
                {
                    if (m_arrGridType[x, y] == PlacementGridType.EGridWaitBuy)
                    {
                        if (m_arrTGO[x, y])
                        {
                            // Each button re-checks affordability against the new price.
                            m_arrTGO[x, y].cashText.SetText(GRID_OPENCASH.ToString());
                            m_arrTGO[x, y].CheckCurrencyEnough();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Counts a cell as available only by its Open type, not its occupancy. The inner loop
        /// stops above dimensions.y - AttackRowNumbers, so with two attack rows only the last row
        /// is checked.
        /// </summary>
        public bool hasFreeAttackPos() 
        {     
            // 是否有空位可以购买.          
            int isub = dimensions.y - 1;
            // 第三排也能排防守 所以第三排必须空出来才行. 
            for (int ix = 0; ix < dimensions.x; ix++)
            {
                for (int iy = isub; iy > dimensions.y - AttackRowNumbers; iy--)
                {
                    if (m_arrGridType[ix, iy] == PlacementGridType.EGridOpen)
                    {
                        return true;
                    }
                }
            }
            return false;
        }
        
        /// <summary>
        /// Does nothing unless the cell is waiting to be bought. It then opens the cell, marks it
        /// unoccupied, updates the tile and plays its buy effect, and starts its coin timer at 0.
        /// That requires startCoinGenMode to have run and iy to be an attack row.
        /// </summary>
        public void BuyTowerGrid(int ix, int iy)
        {
            if (m_arrGridType[ix, iy] != PlacementGridType.EGridWaitBuy)
                return;
            m_arrGridType[ix, iy] = PlacementGridType.EGridOpen;
            m_AvailableCells[ix, iy] = false;
            m_Tiles[ix, iy].SetTileType(PlacementGridType.EGridOpen);
            m_Tiles[ix, iy].BuyPs();
            m_arrCoinGenTime[ix, dimensions.y - 1 - iy] = 0.0f;
        }

        public void PlayPutPs(int ix, int iy)
        {
            m_Tiles[ix, iy].PutPs();
        }


        /// <summary>
        /// Handles the OpenAllTowerGrid event for the last two rows by index, whatever
        /// AttackRowNumbers is. Each wait-buy cell there is bought, its button destroyed and the
        /// open-tower counter raised. The m_arrTGO entry is left in place, but the cell is now
        /// Open, so type-checked loops skip it.
        /// </summary>
        public void OpenAllTowerGrid()
        {
            int isub = dimensions.y - 1;
            for (int ix = 0; ix < dimensions.x; ++ix)
            {
                if (m_arrGridType[ix, isub - 1] == PlacementGridType.EGridWaitBuy)
                {
                    BuyTowerGrid(ix, isub - 1);
                    Destroy(m_arrTGO[ix, isub - 1].gameObject);
                    GameConfig.EndlessOpenAttackTowerCount++;
                }

                if (m_arrGridType[ix, isub] == PlacementGridType.EGridWaitBuy)
                {
                    BuyTowerGrid(ix, isub);
                    Destroy(m_arrTGO[ix, isub].gameObject);
                    GameConfig.EndlessOpenAttackTowerCount++;
                }
            }
        }
        
        /// <summary>
        /// Acts as if the player clicked that cell's buy button; it returns false when the cell has
        /// no button.
        /// </summary>
        public bool buyWaitBuyGrid(int x, int y)
        {
            EndlessTowerGridOpen node = m_arrTGO[x, y];
            if (node)
            {
                node.OnClick();
            }
            else
            {
                return false;
            }

            return true;
        }

        
        /// <summary>
        /// Every column gets rows 0, 1 and 3 open and row 2 waiting to be bought. The open-tower
        /// counter is raised once in total, not once per column.
        /// </summary>
        void initTileGridType()
        {
            m_arrGridType = new PlacementGridType[dimensions.x, dimensions.y];
            {
                for (int ix = 0; ix < dimensions.x; ix++)
                {
                    m_arrGridType[ix, 0] = PlacementGridType.EGridOpen;
                    m_arrGridType[ix, 1] = PlacementGridType.EGridOpen;
                    m_arrGridType[ix, 2] = PlacementGridType.EGridWaitBuy;
                    m_arrGridType[ix, 3] = PlacementGridType.EGridOpen;
                }
                GameConfig.EndlessOpenAttackTowerCount++;     // 无尽的第一个格子被打开.
            }
        }

        /// <summary>
        /// y is a grid row converted to the attack-row index. The ParticleSystem is taken from the
        /// effect root or else its first child. Playing activates the object first, and stopping
        /// deactivates it.
        /// </summary>
        public void PlayEnergyEffect(int x, int y, bool play = true)
        {
            int isub = dimensions.y - 1 - y;
            if (!arrTowerEnergyEffect[x, isub])
                return;
            ParticleSystem ps = arrTowerEnergyEffect[x, isub].GetComponent<ParticleSystem>();
            if (ps == null)
            {
                ps = arrTowerEnergyEffect[x, isub].transform.GetChild(0).GetComponent<ParticleSystem>();
            }
            if (play)
            {
                if (!arrTowerEnergyEffect[x, isub].gameObject.activeSelf)
                {
                    arrTowerEnergyEffect[x, isub].gameObject.SetActive(true);
                }
                ps.Play();
            }
            else
            {
                ps.Stop();
                arrTowerEnergyEffect[x, isub].gameObject.SetActive(false);
            }

        }
        
        /// <summary>
        /// Shortcut for the last grid row, which maps to attack index 0.
        /// </summary>
        public void PlayEnergyEffect(int x, bool play)
        {
            PlayEnergyEffect(x, dimensions.y - 1, play);
        }

        /// <summary>
        /// Same pattern as PlayEnergyEffect, applied to the freeze-breath effects.
        /// </summary>
        public void PlayFreezeBreathEffect(int x, int y, bool play = true)
        {
            int isub = dimensions.y - 1 - y;
            if (!arrTowerFreezeBreathEffect[x, isub])
                return;
            ParticleSystem ps = arrTowerFreezeBreathEffect[x, isub].GetComponent<ParticleSystem>();
            if (ps == null)
            {
                ps = arrTowerFreezeBreathEffect[x, isub].transform.GetChild(0).GetComponent<ParticleSystem>();
            }
            if (play)
            {
                if (!arrTowerFreezeBreathEffect[x, isub].gameObject.activeSelf)
                {
                    arrTowerFreezeBreathEffect[x, isub].gameObject.SetActive(true);
                }
                ps.Play();
            }
            else
            {
                ps.Stop();
                arrTowerFreezeBreathEffect[x, isub].gameObject.SetActive(false);
            }

        }

        
        /// <summary>
        /// Resizes the collider used on this grid to match our needed dimensions.
        /// </summary>
        private void ResizeCollider()
        {
            BoxCollider col = this.GetComponent<BoxCollider>();
            Vector3 size = new Vector3(dimensions.x, 0f, dimensions.y) * gridSize;
            col.size = size;
            col.center = size * 0.5f;
        }

        /// <summary>
        /// Tiles go under a new child object named Container. Each is placed at its cached cell
        /// position moved 1 unit back on z, typed from m_arrGridType and hidden. Wait-buy tiles
        /// also show a warning.
        /// </summary>
        protected void SetUpGrid()
        {
            PlacementTile tilePrefab = placementTilePrefabMobile;
            if (tilePrefab != null)
            {
                
                // 构建地图
                // Create parent object to parent tiles to
                GameObject container = new GameObject("Container");
                container.transform.parent = this.transform;
                container.transform.localPosition = Vector3.zero;
                container.transform.localRotation = Quaternion.identity;
                
                m_Tiles = new PlacementTile[dimensions.x, dimensions.y];
                
                for (int y = 0; y < dimensions.y; y++)
                {
                    for (int x = 0; x < dimensions.x; x++)
                    {
                        Vector3 worldPos =  GetGridWorldPos(x, y);
                        worldPos.z -= 1;
                        // 预制体
                        PlacementTile tile = GameObject.Instantiate(tilePrefab);
                        tile.GridPosition = new IntVector2(x, y);

                        tile.transform.parent = container.transform;
                        tile.transform.position = worldPos;
                        tile.transform.localRotation = Quaternion.identity;

                        m_Tiles[x, y] = tile;
                        tile.SetTileType(m_arrGridType[x, y]);    // 设置格子的类型
                        tile.SetRender(false, "");
                        
                        if (m_arrGridType[x, y] == PlacementGridType.EGridWaitBuy)
                        {
                            tile.SetWarning(true);
                        }
                    }
                }
            }
        }

        public void CheckAllCanPlace(List<IntVector2> allTowerP)
        {
            // 只计算前排的. 后排不算作前排. 
           int isub= dimensions.y - 1;
            // Forgets the highlighted tile without hiding it; CloseCanPlace is the path that also
            // turns the highlight off.
            currentCanPlace = null;
            for (int x = 0; x < dimensions.x; x++)
            {
                // 第3排 和 第4排. 都需要计算 先只放一个.
                for (int y = isub; y >= dimensions.y - AttackRowNumbers; y--)
                {
                    if (m_arrGridType[x, y] == PlacementGridType.EGridOpen && allTowerP != null)
                    {
                        for (int i = 0; i < allTowerP.Count; i++)
                        {
                            if (allTowerP[i].x == x && allTowerP[i].y == y)
                            {
                                break;
                            }
                        }
                    }
                }
            }
        }
        
        public void PlayPS(List<IntVector2> allTowerP)
        {
            
        }

        public void StopPS()
        {
            
        }

        /// <summary>
        /// The one tile currently highlighted by CheckCanPlaceUpdate, or null.
        /// </summary>
        private PlacementTile currentCanPlace = null;
        /// <summary>
        /// Keeps at most one tile highlighted. A different cell hides the previous tile and shows
        /// the new one, while the same cell does nothing. The tower name is shown only when isEmpty
        /// is true.
        /// </summary>
        public void CheckCanPlaceUpdate(int x, int y,bool isEmpty ,string towerName)
        {
            if (currentCanPlace == null)
            {
                currentCanPlace = m_Tiles[x, y];
                currentCanPlace?.SetRender(true, isEmpty?towerName:"");
            }
            else
            {
                if (currentCanPlace.GridPosition.x != x || currentCanPlace.GridPosition.y != y)
                {
                    CloseCanPlace();
                    currentCanPlace = m_Tiles[x, y];
                    currentCanPlace?.SetRender(true, isEmpty?towerName:"");
                }
            }
        }
        
        /// <summary>
        /// Hides the highlighted tile and clears it, so the next CheckCanPlaceUpdate starts fresh.
        /// </summary>
        public void CloseCanPlace()
        {
            if (currentCanPlace != null)
            {
                currentCanPlace.SetRender(false, "");
                currentCanPlace = null;
            }
        }

        /// <summary>
        /// Hides every open tile in the attack rows but leaves currentCanPlace set, so an unchanged
        /// cell will not be re-shown by CheckCanPlaceUpdate.
        /// </summary>
        public void CloseCanPlaceRenderer()
        {
            int isub= dimensions.y - 1;
            for (int x = 0; x < dimensions.x; x++)
            {
                // 第3排 和 第4排. 都需要 关闭
                for (int y = isub; y >= dimensions.y - AttackRowNumbers; y--)
                {
                    if (m_arrGridType[x, y] == PlacementGridType.EGridOpen)
                    {
                        m_Tiles[x, y].SetRender(false, "");
                    }
                }
            }
        }

        /// <summary>
        /// Explicit IPlacementArea member that returns this component's own transform.
        /// </summary>
        Transform IPlacementArea.transform => base.transform;
    }
}
