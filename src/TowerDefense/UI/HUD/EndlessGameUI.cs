/*
 * Runs the endless-mode tower board from the 3D scene camera. It keeps the list of placed towers
 * and turns pointer input into ghost-tower drags, merges, swaps and placements, while a small
 * state machine moves between Normal, Building, BuildingWithDrag, Paused and GameOver. Pointer
 * positions are wrapped into rays from m_Camera and raycast against layer masks to find a grid
 * cell (m_GridPosition) or a tower. The drag ghost (m_CurrentTower) and the tower being dragged
 * (towerToMove) are shared by the drag, highlight-check and drop methods. Lane losses arrive as
 * broadcasts registered in Start; they destroy attack rows and can end the game through a timer
 * that Update ticks.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Core.Health;
using Core.Utilities;
using JetBrains.Annotations;
using TeldeVio;
using TowerDefense.Level;
using TowerDefense.Nodes;
using TowerDefense.Towers;
using TowerDefense.Towers.Placement;
using Core.Input;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace TowerDefense.UI.HUD
{
    /// <summary>
    /// Unity adds a Camera to this object if none is present, but the camera used for every ray and
    /// screen projection here is looked up by name in Awake.
    /// </summary>
    [RequireComponent(typeof(Camera))]
    public class EndlessGameUI : Singleton<EndlessGameUI>
    {
        /// <summary>
        /// Cap on m_listTower. addTower disables the buy button when the count reaches it, and
        /// delTower re-enables the button only when removing from a list of exactly this size.
        /// updateLightTowerAttRise derives its column count from it: 20 / 3 = 6 by integer
        /// division.
        /// </summary>
        public readonly int MAX_TOWERNUM = 20;
        /// <summary>
        /// Number of lanes stopped on game over. Awake sizes the first dimension of TowerDestroyArr
        /// with it.
        /// </summary>
        public int TotalWaveLines { get; } = 5;

        /// <summary>
        /// Awake reads this once to size the second dimension of TowerDestroyArr. DestroyTowerGrid
        /// maps row index r to grid row 3 - r, so the default 2 covers grid rows 3 and then 2.
        /// </summary>
        public int AttackRowNumbers { get; set; } = 2;

        /// <summary>
        /// Modes handled by SetState. Building and BuildingWithDrag both count as isBuilding, and
        /// GameOver is terminal because SetState refuses any change once it is reached.
        /// </summary>
        public enum State
        {
            Normal,
            Building,
            Paused,
            GameOver,
            BuildingWithDrag,
        }

        //并不是所有摄像机图层，进行过滤

        public LayerMask placementAreaMask;
        /// <summary>
        /// Layers hit by WavelineAreaRaycast when a fire-skill tower is dropped; the hit collider
        /// must carry a WaveLineSelEffect to choose the lane.
        /// </summary>
        public LayerMask waveLineMask;
        /// <summary>
        /// Layers hit by BattleAreaRaycast for the bomb skill; the hit point becomes the centre of
        /// the bomb attack.
        /// </summary>
        public LayerMask battleAreaMask;

        /// <summary>
        /// Layers used to pick existing towers in PickTowerInGrid, TrySelectTower and OnPressed; a
        /// hit only counts when its collider has a Tower component.
        /// </summary>
        public LayerMask towerSelectionLayer;
        public LayerMask ghostWorldPlacementMask;
        /// <summary>
        /// Only MoveGhostToCenter uses this radius, for its sphere cast from the screen centre.
        /// </summary>
        public float sphereCastRadius = 1.0f;
        /// <summary>
        /// Awake overwrites this from the child path BottomCanvas/Panel/TowerBuyBtn. Its
        /// EndlessRandomTower component receives the enable and disable calls, and its cashText
        /// child shows the price.
        /// </summary>
        public Button randomTowerBtn;
        public Button SkillTowerBtn;

        #region FloatText映射

        /// <summary>
        /// Prefabs used as pool keys by generateBloodText. A crit hit takes bloodCrit, otherwise
        /// poison takes bloodPoison, otherwise bloodText is used.
        /// </summary>
        public TextMoveDoTween bloodText;
        public TextMoveDoTween bloodPoison;
        public TextMoveDoTween bloodCrit;

        /// <summary>
        /// Templates cloned by the Float*Word methods; each object needs a TextMoveDoTween
        /// component beside the Image.
        /// </summary>
        public Image SlowDownWord;
        public Image CritWord;
        public Image FrostWord;
        public Image RestrainWord;

        #endregion

        /// <summary>
        /// Written only through SetState, apart from the initial Normal set in Awake, so
        /// stateChanged listeners see every later transition.
        /// </summary>
        public State state { get; private set; }
        
        /// <summary>
        /// Set by disableRandomTowerBtn and cleared by enableRandomTowerBtn. OnCurrencyChanged
        /// reads it to try re-enabling the button on each currency change.
        /// </summary>
        public bool tdBuyDisable { get; protected set; } // 购买按钮不可点击
        /// <summary>
        /// Raised by SetState with (old, new) after state has been updated. It is not raised when
        /// the state is unchanged or the game is already over.
        /// </summary>
        public event Action<State, State> stateChanged;
        /// <summary>
        /// Raised from OnCurrencyChanged when the ghost's current cell turns valid after
        /// m_GhostPlacementPossible was false.
        /// </summary>
        public event Action ghostBecameValid;
        /// <summary>
        /// Raised only by DeselectTower, with null; SelectTower reaches it through its own
        /// DeselectTower call.
        /// </summary>
        public event Action<Tower> selectionChanged;

        /// <summary>
        /// True while a build or drag ghost exists; a selected real tower does not count.
        /// </summary>
        public bool HasTower => m_CurrentTower != null;

        public Tower currentSelectedTower { get; private set; }

        /// <summary>
        /// Last cell computed by MoveGhostWithRaycastHit or RandomPlaceTower. It is (-1, -1) after
        /// MoveGhost found no placement-grid hit.
        /// </summary>
        public IntVector2 currentGrid => m_GridPosition;

        /// <summary>
        /// Found lazily in OnSuccessBuyTower. Until then, the colour changes in
        /// disableRandomTowerBtn and enableRandomTowerBtn are skipped.
        /// </summary>
        protected TMPro.TextMeshProUGUI towerPriceText = null; // 随机塔价格文字引用

        public bool isTowerSelected => currentSelectedTower != null;

        /// <summary>
        /// The placed tower being dragged. startDragTower hides it with showTower(false), and it is
        /// either shown again in CancelPlaceTower or sold when a drop moves, swaps or replaces it.
        /// </summary>
        protected Tower towerToMove;

        /// <summary>
        /// Raised by SafelyCallGameOverEvent, the callback of the overTimer that DestroyTowerGrid
        /// or AllHeartLose creates.
        /// </summary>
        public event Action GameOverEvent;

        /// <summary>
        /// Timers for GrowUp feature towers, ticked by Update. towerTimeDic maps each timerID back
        /// to its tower so delTower can drop the timer together with the tower.
        /// </summary>
        protected List<Timer> listTowerTimer = new List<Timer>();
        protected Dictionary<int, Tower> towerTimeDic = new Dictionary<int, Tower>();
        /// <summary>
        /// Every tower registered through addTower. MinLevel, the buy-button cap, grid lookups,
        /// buff effects and light-tower bonuses all read it, so placements and removals must go
        /// through addTower and delTower to keep it consistent.
        /// </summary>
        protected List<Tower> m_listTower = new List<Tower>();

        /// <summary>
        /// Placement grid most recently under the pointer. MoveGhostOntoWorld sets it to null when
        /// the pointer leaves the grid, and selfTowerPlaceArea, RandomPlaceTower and Start find it
        /// again by the PlaceTower tag.
        /// </summary>
        private IPlacementArea m_CurrentArea;
        private IntVector2 m_GridPosition;
        private Camera m_Camera;
        /// <summary>
        /// Ghost instance for the current build or drag. Its controller is the tower prefab that is
        /// instantiated when the ghost is placed.
        /// </summary>
        private TowerPlacementGhost m_CurrentTower;
        /// <summary>
        /// Fit result from the last MoveGhostWithRaycastHit. OnCurrencyChanged compares against it
        /// so ghostBecameValid fires only on a false-to-true change.
        /// </summary>
        private bool m_GhostPlacementPossible;

        #region 3D场景塔建造升级特效 
        public GameObject TowerUpgradeEffectPrefab;
        public GameObject TowerAppearEffectPrefab;
        public GameObject TowerUpgradeEffectPrefabGuide;
        public GameObject TowerAppearEffectPrefabGuide;
        /// <summary>
        /// PlayFirstAppearEffect picks one of these three by the prefix of the tower's name.
        /// </summary>
        public GameObject fireAppearEffect1;
        public GameObject waterAppearEffect1;
        public GameObject woodAppearEffect1;
        #endregion

        #region 新特性
        /// <summary>
        /// Level of the dragged tower, copied from towerToMove in startDragTower. Merge checks
        /// compare against it, and PlaceGhost and DragBuyTower(IntVector2) pass it to Initialize
        /// and then reset it to 0.
        /// </summary>
        protected int dragTowerLevel = 0;  // 拖动塔的级数
        /// <summary>
        /// Screen offset from the pointer to the selected tower's projected centre, set in
        /// CalSelTowerScreenOffset. MoveGhost and SkillPlayEndDrag add it to the pointer so the
        /// ghost keeps the point where the tower was grabbed.
        /// </summary>
        protected Vector2 selTowerOffset;

        /// <summary>
        /// Lowest currentLevel in m_listTower, or 0 when the list is empty. UpdateMinLevelArr
        /// recomputes it after every add, remove and mass upgrade.
        /// </summary>
        public int MinLevel;
        #endregion

        protected bool bLoaded = false;
        /// <summary>
        /// Finds the grid by the PlaceTower tag the first time it is needed and caches it in
        /// m_CurrentArea. It returns null when no tagged object exists. Because it writes
        /// m_CurrentArea, callers such as DestroyTowerGrid and DisplaceTower use m_CurrentArea
        /// directly after checking this property.
        /// </summary>
        public IPlacementArea selfTowerPlaceArea
        {
            get
            {
                if (m_CurrentArea == null)
                {
                    GameObject towerPlace = GameObject.FindGameObjectWithTag("PlaceTower");
                    if (towerPlace != null)
                    {
                        m_CurrentArea = towerPlace.GetComponent<IPlacementArea>();
                    }
                }

                return m_CurrentArea;
            }
        }
        /// <summary>
        /// Created when the game ends, ticked by Update and set back to null by
        /// SafelyCallGameOverEvent.
        /// </summary>
        private Timer overTimer = null; // 游戏死亡计时器

        /// <summary>
        /// [lane, row] flags for destroyed attack rows. Lane count is TotalWaveLines and row count is
        /// AttackRowNumbers.
        /// </summary>
        private bool[,] TowerDestroyArr;

        /// <summary>
        /// onEndTowerDrag clears this renderer's material at the start of every drop.
        /// </summary>
        public MeshRenderer temporaryMat;
        /// <summary>
        /// Tower under the pointer from the latest CheckTowerPlace or CheckTowerPlaceNew call.
        /// </summary>
        private Tower checkTowerPlaceTower;
        /// <summary>
        /// The single tower currently showing its can-place highlight. The check methods switch it
        /// so at most one tower is lit, and CloseCanPlace clears it.
        /// </summary>
        private Tower currentCanPlaceTower;
        /// <summary>
        /// Same grid as m_CurrentArea, typed as TowerPlacementGridEndless and assigned once in
        /// Start. Unlike m_CurrentArea, it is not cleared when the pointer leaves the grid, so drop
        /// handling can still query it.
        /// </summary>
        private TowerPlacementGridEndless dragTowerPlacement;
        private WaveLineSelEffect currentEffect;
        /// <summary>
        /// Screen-pixel offset added in TryMoveGhost. With Unity's screen y pointing up, the
        /// ghost's ray is cast 55 pixels below the pointer.
        /// </summary>
        private Vector2 dragOffect = new Vector2(0f, -55f);


        /// <summary>
        /// Uses -1 to mean no tower seen yet. For levels [3, 1, 2] the minimum becomes 1; for an
        /// empty list it stays -1, and Mathf.Max turns that into 0.
        /// </summary>
        private void UpdateMinLevelArr()
        {
            int minLevelval = -1;
            for (int i = 0; i < m_listTower.Count; ++i)
            {
                if (minLevelval == -1 || m_listTower[i].currentLevel < minLevelval)
                {
                    minLevelval = m_listTower[i].currentLevel;
                }
            }

            MinLevel = Mathf.Max(minLevelval, 0);
        }

        /// <summary>
        /// Registers a placed tower and refreshes MinLevel. Towers in grid row 2 or above are
        /// switched to attack mode, while rows 0 and 1 keep their flag. Reaching MAX_TOWERNUM (the
        /// 20th tower) disables the buy button.
        /// </summary>
        public void addTower(Tower t)
        {
            m_listTower.Add(t);
            UpdateMinLevelArr();
            if (t.gridPosition.y >= 2)
            {
                t.bInAttackMode = true;
            }

            if (m_listTower.Count >= MAX_TOWERNUM)
                disableRandomTowerBtn();
        }

        /// <summary>
        /// Handler for the PlayBuffPS broadcast. Buff 1 shows the buff effect on every tower. Buffs
        /// 2, 3 and 4 select elf ids 101, 201 and 301 and show the effect only on towers with that
        /// ElfId. Buff 0 and any other id show nothing.
        /// </summary>
        public void PlayBuffPS(int get_buffID)
        {
            int elfid_to_play = 0;

            switch (get_buffID)
            {
                case 0: // 没有精灵加成
                    break;
                case 1: // 初级精灵
                    for (int i = 0; i < m_listTower.Count; ++i)
                    {
                        var tower = m_listTower[i];
                        tower.CurrentTowerLevel.ShowBuffPS();
                    }
                    break;
                case 2: // 冰之精灵
                    elfid_to_play = 101;
                    break;
                case 3: // 风之精灵
                    elfid_to_play = 201;
                    break;
                case 4: // 木之精灵
                    elfid_to_play = 301;
                    break;
            }

            // elfid_to_play stays 0 for buffs 0 and 1 and for unknown ids, so this filtered pass
            // runs only for the three elf cases.
            if (elfid_to_play > 1)
            {
                for (int i = 0; i < m_listTower.Count; ++i)
                {
                    var tower = m_listTower[i];
                    if (tower.ElfId == elfid_to_play)
                    {
                        tower.CurrentTowerLevel.ShowBuffPS();
                    }
                }
            }
        }

        /// <summary>
        /// Linear scan that returns the first registered tower in cell (x, y), or null for an empty
        /// cell.
        /// </summary>
        public Tower FindTowerWithGridIdx(int x, int y)
        {
            foreach (var tower in m_listTower)
            {
                if (tower.gridPosition.x == x && tower.gridPosition.y == y)
                {
                    return tower;
                }
            }

            return null;
        }

        /// <summary>
        /// Counts only towers in grid rows 0 and 1, leaving the attack rows out. For example,
        /// towers in rows 0, 1 and 2 give 2.
        /// </summary>
        public int GetTowerNum()
        {
            int numTowers = 0;
            foreach (var tower in m_listTower)
            {
                if (tower.gridPosition.y == 0 || tower.gridPosition.y == 1)
                {
                    ++numTowers;
                }
            }

            return numTowers;
        }

        public bool towerInList(Tower t)
        {
            return m_listTower.Contains(t);
        }

        public void SetAttackingTowerState(bool canAttack)
        {
            foreach (var tower in m_listTower)
            {
                tower.CanAttack = canAttack;
            }
        }
        
        /// <summary>
        /// Removes a tower from every registry. If it owns a GrowUp timer, that timer and its map
        /// entry go first; each foreach stops with break right after its removal, so no enumerator
        /// is advanced after its collection changes. The button is re-enabled only when the list
        /// was exactly full before removal, for example going from 20 to 19.
        /// </summary>
        public void delTower(Tower t)
        {
            foreach (var d in towerTimeDic)
            {
                if (d.Value == t)
                {
                    foreach (var v in listTowerTimer)
                    {
                        if (d.Key == v.timerID)
                        {
                            listTowerTimer.Remove(v);
                            break;
                        }
                    }

                    towerTimeDic.Remove(d.Key);
                    break;
                }
            }
            int val = m_listTower.Count;
            m_listTower.Remove(t);
            UpdateMinLevelArr();
            if (val == MAX_TOWERNUM)
                enableRandomTowerBtn();
        }

        /// <summary>
        /// Clears the three registries only; tower objects, MinLevel and the buy-button state are
        /// not touched here.
        /// </summary>
        public void restartLevel()
        {
            m_listTower.Clear();
            listTowerTimer.Clear();
            towerTimeDic.Clear();
        }

        /// <summary>
        /// Returns another tower with the same name and level, or null; deleteSameLvlTower uses
        /// this pairing.
        /// </summary>
        public Tower findSameLvlTower(Tower t)
        {
            foreach (var d in m_listTower)
            {
                if (d != t && d.currentLevel == t.currentLevel && d.towerName == t.towerName)
                {
                    return d;
                }
            }
            return null;
        }

        public bool isBuilding => state == State.Building || state == State.BuildingWithDrag;

        /// <summary>
        /// Destroys the ghost, asks for Normal state and clears the selection. Once the game is
        /// over, SetState ignores the Normal request, but the ghost is still destroyed and the
        /// selection still cleared.
        /// </summary>
        public void CancelGhostPlacement()
        {
            if (m_CurrentTower)
            {
                Destroy(m_CurrentTower.gameObject);
            }

            m_CurrentTower = null;

            SetState(State.Normal);
            DeselectTower();
        }

        /// <summary>
        /// isBuilding covers both build states, so this is also accepted when already in
        /// BuildingWithDrag; the same holds for ReturnToBuildMode.
        /// </summary>
        public void ChangeToDragMode()
        {
            if (!isBuilding)
            {
                throw new InvalidOperationException("Trying to return to Build With Dragging Mode when not in Build Mode");
            }

            SetState(State.BuildingWithDrag);
        }

        public void ReturnToBuildMode()
        {
            if (!isBuilding)
            {
                throw new InvalidOperationException("Trying to return to Build Mode when not in Drag Mode");
            }

            SetState(State.Building);
        }

        /// <summary>
        /// Central transition. Same-state calls and any call after GameOver do nothing, and leaving
        /// Paused or GameOver restores timeScale 1. Entering Paused or GameOver from Building first
        /// cancels the ghost. That nested call sets Normal and raises stateChanged(Building,
        /// Normal); this call then sets the final state and raises stateChanged(Building, Paused)
        /// with the captured oldState.
        /// </summary>
        private void SetState(State newState)
        {
            if (state == newState)
                return;

            if (state == State.GameOver)
            {
                CommonDebugHelper.DebugError("已经游戏结束了，为什么还在修改状态");
                return;
            }
            CommonDebugHelper.Debug(string.Format("设置了状态 state:{0} newState:{1} ",state,newState));
            var oldState = state;
            if (oldState == State.Paused || oldState == State.GameOver)
            {
                Time.timeScale = 1.0f;
            }

            switch (newState)
            {
                case State.Paused:
                case State.GameOver:
                    {
                        if (oldState == State.Building)
                        {
                            CancelGhostPlacement();
                        }
                        // timeScale is also set to 1 when entering Paused or GameOver, so this
                        // method never changes the speed of time away from 1.
                        Time.timeScale = 1.0f;
                    }
                    // Shares the assignment and notification with the other valid states.
                    goto case State.Normal;
                case State.Normal:
                case State.Building:
                case State.BuildingWithDrag:
                    state = newState;
                    if (stateChanged != null)
                        stateChanged(oldState, state);
                    break;
                default:
                    // Reached only by State values outside the declared members, such as an int
                    // cast to State.
                    throw new ArgumentOutOfRangeException("newState", newState, null);
            }
        }

        /// <summary>
        /// After this, SetState refuses every other transition, so pause, build and drag requests
        /// have no effect.
        /// </summary>
        public void GameOver()
        {
            CommonDebugHelper.Debug("游戏结束了");
            SetState(State.GameOver);
        }

        public void Pause()
        {
            SetState(State.Paused);
        }

        public void Unpause()
        {
            SetState(State.Normal);
        }
        
        /// <summary>
        /// Allowed only from Normal. Any leftover ghost is cancelled first so one ghost exists at a
        /// time, then a ghost is built from the prefab before the state changes.
        /// </summary>
        public void SetToDragMode([NotNull]Tower towerToBuild)
        {
            if (state != State.Normal)
            {
                throw new InvalidOperationException("Trying to enter drag mode when not in Normal mode");
            }

            if (m_CurrentTower != null)
            {
                CancelGhostPlacement();
            }

            SetUpGhostTower(towerToBuild);

            SetState(State.BuildingWithDrag);
        }

        /// <summary>
        /// Finds the library prefab whose towerName matches the placed tower and records the
        /// tower's level. It then hides the placed tower and enters drag mode with a ghost of that
        /// prefab. If no prefab matches, betowerprefab stays null and SetUpGhostTower throws
        /// ArgumentNullException.
        /// </summary>
        public void startDragTower(Tower towerOld)
        {
            Tower betowerprefab = null;
            foreach (var towerPrefab in EndlessLevelManager.instance.TowerLibrary)
            {
                if (towerPrefab.towerName != towerOld.towerName)
                    continue;
                else
                {
                    betowerprefab = towerPrefab;
                    break;
                }
            }

            dragTowerLevel = towerOld.currentLevel;
            towerOld.showTower(false);
            towerToMove = towerOld;
            SetToDragMode(betowerprefab);

            // A bomb-skill ghost shows its attack area sized from the dragged level and the
            // tower's elf id.
            if (towerOld.towerFeature == EFeatureTower.Skill_Bomb)
            {
                // 设置伤害范围
                m_CurrentTower.SetAttackArea(dragTowerLevel, towerOld.ElfId);
            }
        }

        /// <summary>
        /// Same rules as SetToDragMode, but ends in Building instead of BuildingWithDrag.
        /// </summary>
        public void SetToBuildMode([NotNull]Tower towerToBuild)
        {
            if (state != State.Normal)
            {
                throw new InvalidOperationException("Trying to enter Build mode when not in Normal mode");
            }

            if (m_CurrentTower != null)
            {
                CancelGhostPlacement();
            }

            SetUpGhostTower(towerToBuild);

            SetState(State.Building);
        }
        
        /// <summary>
        /// True only when no tower is under the pointer and the cell from the last ghost move is
        /// non-negative and reported free for attack by the endless grid. The cell comes from
        /// m_GridPosition, not from pinfo.
        /// </summary>
        protected bool isFreeAttackGrid(PointerInfo pinfo)
        {
            //check ghostTower and building exist, prohibit pass through wall.
            UIPointer pointer = WrapPointer(pinfo);
            Tower tower = PickTowerInGrid(pointer);
            if (tower != null)
                return false;

            if (m_GridPosition.x >= 0 && m_GridPosition.y >= 0)
            {
                if (((TowerPlacementGridEndless)m_CurrentArea).isFreeAtackPos(m_GridPosition.x, m_GridPosition.y))
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Same shape as isFreeAttackGrid, but asks the grid whether the last ghost cell is a
        /// wait-to-buy cell.
        /// </summary>
        protected bool isWaitBuyAttackGrid(PointerInfo pinfo)
        {
            //check ghostTower and building exist, prohibit pass through wall.
            UIPointer pointer = WrapPointer(pinfo);
            Tower tower = PickTowerInGrid(pointer);
            if (tower != null)
                return false;

            if (m_GridPosition.x >= 0 && m_GridPosition.y >= 0)
            {
                if (m_CurrentArea.isWaitBuyGrid(m_GridPosition.x, m_GridPosition.y))
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Merge-target test, run only when there is no ghost or its cell does not fit. The dragged
        /// tower must be below max level. The tower under the pointer must be a different tower
        /// with the same name and the drag level, and its IsStartBondage must be false.
        /// </summary>
        protected bool isValidateCombineTarget(PointerInfo pinfo)
        {
            if (!m_CurrentTower || !IsGhostAtValidPosition(false))
            {
                if (towerToMove.IsMaxLevel)
                    return false;
                //非自己可目标
                UIPointer pointer = WrapPointer(pinfo);
                Tower twToSel = PickTowerInGrid(pointer);

                if (twToSel && twToSel.IsStartBondage)
                {
                    return false;
                }
                if (twToSel && twToSel != towerToMove)
                {
                    var level = dragTowerLevel;
                    if (towerToMove && twToSel.currentLevel == level && twToSel.towerName == towerToMove.towerName)
                    {
                        return true;
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Swap-target test: any other tower under the pointer whose IsStartBondage is false, while
        /// a drag is in progress and the ghost has no fitting cell.
        /// </summary>
        protected bool IsSubstitute(PointerInfo pinfo)
        {
            if (!m_CurrentTower || !IsGhostAtValidPosition(false))
            {
                //非自己可目标
                UIPointer pointer = WrapPointer(pinfo);
                Tower twToSel = PickTowerInGrid(pointer);

                if (twToSel && twToSel.IsStartBondage)
                {
                    return false;
                }
                if (twToSel && twToSel != towerToMove && towerToMove)
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Newbie-guide swap test. Both towers must have no feature (EFeatureTower.NULL), and the
        /// IsStartBondage flag is not checked here.
        /// </summary>
        protected bool IsSubstituteGuide(PointerInfo pinfo)
        {
            if (!m_CurrentTower || !IsGhostAtValidPosition(false))
            {
                //非自己可目标
                UIPointer pointer = WrapPointer(pinfo);
                Tower twToSel = PickTowerInGrid(pointer);

                // 交易
                if (twToSel && twToSel != towerToMove && towerToMove)
                {
                    if (twToSel.towerFeature == EFeatureTower.NULL &&
                        towerToMove.towerFeature == EFeatureTower.NULL)
                    {
                        return true;
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Returns the name of the other tower under the pointer, or an empty string.
        /// CopyTargetTower treats the empty string as no target.
        /// </summary>
        protected string getTargetTowerName(PointerInfo pinfo)
        {
            if (m_CurrentTower == null || !IsGhostAtValidPosition(false))
            {
                UIPointer pointer = WrapPointer(pinfo);
                Tower twToSel = PickTowerInGrid(pointer);

                if (twToSel != null)
                {
                    if (twToSel != towerToMove)
                    {
                        return twToSel.towerName;
                    }
                }
            }

            return "";
        }

        /// <summary>
        /// Raises every tower below level to exactly level; the shown level and scale use the
        /// 1-based level + 1. Values outside 0 to MaxTowerLevel - 1 are ignored. For example, level
        /// 2 turns towers at 0, 1 and 3 into 2, 2 and 3, and MinLevel becomes 2. The config flag
        /// and the description refresh run even when no tower changed.
        /// </summary>
        public void UpgradeAllTowerMinLevel(int level)
        {
            if (level < 0
                || level > ElfUpgradeData.MaxTowerLevel - 1)
                return;

            for (var i = 0; i < m_listTower.Count; ++i)
            {
                if ( m_listTower [i].currentLevel < level)
                {
                    m_listTower[i].currentLevel = level;
                    m_listTower[i].CurrentTowerLevel.SetShowLevel(level + 1);
                    m_listTower[i].CurrentTowerLevel.SetScale(level + 1);
                    PlayUpgradeEffect(m_listTower[i]);
                }
            }

            GameConfig.IsUpgradeTowerLevel = true;
            UpdateMinLevelArr();
            EndlessRandomTower.instance.UpdateDescDisplay();
        }

        /// <summary>
        /// GrowUp timer callback. It draws random towers until one without a feature comes back; on
        /// the 20th redraw the loop gives up and takes getRTower instead. The GrowUp tower is then
        /// replaced through DisplaceTower, which places the new tower one level higher, capped at
        /// 4.
        /// </summary>
        protected void growUpTower(Tower tower)
        {
            Tower randomTower = EndlessRandomTower.instance.GetRandomTower(EFeatureTower.NULL);
            int whileToken = 20;
            while (randomTower.towerFeature != EFeatureTower.NULL)
            {
                randomTower = EndlessRandomTower.instance.GetRandomTower(EFeatureTower.NULL);
                // 由于某些功能塔没有连续几率无法跳出死循环
                whileToken--;

                if (whileToken <= 0)
                {
                    randomTower = EndlessRandomTower.instance.getRTower();

                    Debug.LogError("超级循环发生了.");
                    break;
                }
            }
            DisplaceTower(randomTower, tower, 1);
        }

        /// <summary>
        /// Destroys the first intact attack row of lane xidx and can end the game. Enemies on that
        /// lane are sent toward the node returned by SwitchHomeBase, the tower in the lost cell is
        /// sold, and the grid cell is marked destroyed. When every row of this lane is destroyed,
        /// all lanes stop, boss skills clear, every agent plays death, and overTimer is started.
        /// </summary>
        public void DestroyTowerGrid(int xidx)
        {
            // Rows fall from the back. With AttackRowNumbers 2 and nothing lost yet, index 0 is
            // taken: flag [xidx, 0] is set and cell (xidx, 3) is cleared. The next call takes
            // index 1 and cell (xidx, 2).
            for (int tableIdx = 0; tableIdx < AttackRowNumbers; tableIdx++)
            {
                if (!TowerDestroyArr[xidx, tableIdx])
                {
                    Node newHomebase = EndlessLevelManager.instance.SwitchHomeBase(xidx);
                    WaveLineAgentInsMgr[] waveLines = AgentInsManager.instance.GetWaveLineList();
                    //将此行所有敌人的地点换为最靠近home的塔
                    for (int j = 0; j < waveLines[xidx].listAgent.Count; j++)
                    {
                        waveLines[xidx].listAgent[j].ChangeNextNode(newHomebase);
                    }

                    TowerDestroyArr[xidx, tableIdx] = true;

                    // The tower is unregistered before Sell, so m_listTower never holds a sold
                    // tower.
                    Tower temp = FindTowerWithGridIdx(xidx, 3 - tableIdx);
                    if (temp)
                    {
                        delTower(temp);
                        temp.Sell();
                    }

                    // Without a grid the cell is not marked destroyed, though the row flag above
                    // is already set.
                    if (selfTowerPlaceArea == null)
                    {
                        break;
                    }
                    else
                    {
                        m_CurrentArea.SetDestroyedGrid(xidx, 3 - tableIdx);
                    }

                    // Only one row is destroyed per call.
                    break;
                }
            }

            // Only lane xidx is checked, so losing every row of a single lane ends the game.
            bool gameOver = true;
            for (int colIdx = 0; colIdx < AttackRowNumbers; colIdx++)
            {
                if (!TowerDestroyArr[xidx, colIdx])
                {
                    gameOver = false;
                    break;
                }
            }

            if (gameOver)
            {
                for (int i = 0; i < TotalWaveLines; i++)
                {
                    EndlessLevelManager.instance.StopWaveLine(i);
                }
                EndlessBossSkillManager.instance.ClearSkillList();
                
                WaveLineAgentInsMgr[] waveLines = AgentInsManager.instance.GetWaveLineList();
                for (int i = 0; i< waveLines.Length; i++)
                {
                    // The loop always takes index 0, so it ends only when PlayDeath removes that
                    // agent from listAgent.
                    while (waveLines[i].listAgent.Count > 0)
                    {
                        waveLines[i].listAgent[0].PlayDeath();
                    }
                }

                // GameOver runs before the timer is created, so any state change requested during
                // the 1.2 delay is refused.
                GameOver();
                overTimer = new Timer(1.2f, SafelyCallGameOverEvent);
            }
        }

        /// <summary>
        /// A boss skill that reaches the lane's end hurts the lane's home base as an enemy does.
        /// </summary>
        private void LoseHeart(int damage, int lane)
        {
            // The home base is the node after the lane's starting node. Its normalised health is
            // copied to the grid's display, and a dead base costs the lane one attack row through
            // DestroyTowerGrid.
            PlayerHomeBase homeBase = EndlessLevelManager.instance.StartingNodeList[lane].GetNextNode().GetComponent<PlayerHomeBase>();
            homeBase.TakeDamage(damage, homeBase.position, null);
            selfTowerPlaceArea.setTowerPosHealth(lane, homeBase.configuration.normalisedHealth);
            if (homeBase.isDead)
            {
                DestroyTowerGrid(lane);
            }
        }

        /// <summary>
        /// Handler for the all-hearts-lost broadcast. It clears boss skills, calls SwitchHP(true)
        /// and sets the boss HP to 0, hides the tunnel and stops every lane. It then switches to
        /// GameOver, kills every agent and starts the same 1.2 game-over timer as DestroyTowerGrid.
        /// Here GameOver runs before the agents die, the reverse of DestroyTowerGrid.
        /// </summary>
        private void AllHeartLose()
        {
            EndlessBossSkillManager.instance.ClearSkillList();

            EndlessBossHPManager.instance.SwitchHP(true);
            EndlessBossHPManager.instance.SetCurrentHP(0.0f);

            EndlessLevelManager.instance.WaveManager.HideTunel();

            for (int i = 0; i < TotalWaveLines; i++)
            {
                EndlessLevelManager.instance.StopWaveLine(i);
            }

            WaveLineAgentInsMgr[] waveLines = AgentInsManager.instance.GetWaveLineList();
            GameOver();
            for (int i = 0; i < waveLines.Length; i++)
            {
                while (waveLines[i].listAgent.Count > 0)
                {
                    waveLines[i].listAgent[0].PlayDeath();
                }
            }

            overTimer = new Timer(1.2f, SafelyCallGameOverEvent);
        }

        /// <summary>
        /// Timer callback. The null check skips raising when nobody subscribed, and clearing
        /// overTimer makes Update stop ticking it.
        /// </summary>
        private void SafelyCallGameOverEvent()
        {
            if (GameOverEvent != null)
                GameOverEvent();

            overTimer = null;
        }



        /// <summary>
        /// For a fire or bomb skill ghost, broadcasts EndlessStartDragSkill with true. A missing
        /// ghost, a feature-less tower or any other feature does nothing.
        /// </summary>
        public void CheckAllCanPlace()
        {
            if (m_CurrentTower != null)
            {
                if (m_CurrentTower.controller.towerFeature == EFeatureTower.NULL)
                    return;
                
                if (m_CurrentTower.controller.towerFeature == EFeatureTower.Skill_Fire ||
                    m_CurrentTower.controller.towerFeature == EFeatureTower.Skill_Bomb)
                {
                    TeldeVio.EventCenter.Ins.BroadCast((int)EventType.EndlessStartDragSkill, true); 
                    return;
                }
            }
        }

        /// <summary>
        /// Counterpart of CheckAllCanPlace: it broadcasts false for skill ghosts, then hides the
        /// grid's can-place rendering. When m_CurrentArea was cleared by leaving the grid, the grid
        /// is found again by tag. The cast throws InvalidCastException if the grid is not a
        /// TowerPlacementGridEndless.
        /// </summary>
        public void CloseCanPlaceRenderer()
        {
             if (m_CurrentTower && m_CurrentTower.controller &&
                (m_CurrentTower.controller.towerFeature == EFeatureTower.Skill_Fire ||
                 m_CurrentTower.controller.towerFeature == EFeatureTower.Skill_Bomb))
            {
                TeldeVio.EventCenter.Ins.BroadCast((int)EventType.EndlessStartDragSkill, false);
            }

            if (m_CurrentArea != null)
            {
                ((TowerPlacementGridEndless)m_CurrentArea).CloseCanPlaceRenderer();
            }
            else
            {
                GameObject towerPlace = GameObject.FindGameObjectWithTag("PlaceTower");
                if (towerPlace != null)
                {
                    ((TowerPlacementGridEndless)towerPlace.GetComponent<IPlacementArea>()).CloseCanPlaceRenderer();
                }
            }

        }

        /// <summary>
        /// Per-frame drag highlight for a feature-less ghost. Over another tower, an attack-mode
        /// tower marks the cell as not placeable. Otherwise, if the dragged tower is not in attack
        /// mode, the target gets the single can-place highlight, and the ghost snaps to the
        /// target's cell. Over an empty cell the grid reports free for attack, the cell is marked
        /// placeable for this tower's name and the ghost snaps there. Any other cell closes all
        /// highlights.
        /// </summary>
        public void CheckTowerPlace(PointerInfo pointerInfo)
        {

            if (m_CurrentArea != null && m_CurrentArea is TowerPlacementGridEndless)
            {
                checkTowerPlaceTower = isFreeAttackGridOnDrag(pointerInfo);

                if (checkTowerPlaceTower != null)
                {
                    Debug.Log(checkTowerPlaceTower.name);
                    // 检查所有塔，将最后一个可放置的标志重置
                    if (m_CurrentTower.controller.towerFeature == EFeatureTower.NULL)
                    {
                        if (checkTowerPlaceTower.bInAttackMode)
                        {
                            ((TowerPlacementGridEndless)m_CurrentArea).
                                CheckCanPlaceUpdate(m_GridPosition.x,m_GridPosition.y, false, "");
                        }
                        else if (!towerToMove.bInAttackMode)
                        {
                            if (currentCanPlaceTower == null)
                            {
                                currentCanPlaceTower = checkTowerPlaceTower;
                                currentCanPlaceTower.CurrentTowerLevel.SetCanPlace(true);
                            }
                            else if (currentCanPlaceTower != checkTowerPlaceTower)
                            {
                                currentCanPlaceTower.CurrentTowerLevel.SetCanPlace(false);
                                currentCanPlaceTower = checkTowerPlaceTower;
                                currentCanPlaceTower.CurrentTowerLevel.SetCanPlace(true);
                            }
                        }

                        m_CurrentTower.gameObject.transform.position 
                            = ((TowerPlacementGridEndless)m_CurrentArea).GridToWorld(checkTowerPlaceTower.gridPosition, 
                                m_CurrentTower.controller.dimensions);
                        return;
                    }
                }
                else if (m_GridPosition.x >= 0 && m_GridPosition.y >= 0)
                {
                    if (m_CurrentArea.isFreeAtackPos(m_GridPosition.x, m_GridPosition.y))
                    {
                        if (m_CurrentTower.controller.towerFeature == EFeatureTower.NULL)
                        {
                            ((TowerPlacementGridEndless)m_CurrentArea).
                                CheckCanPlaceUpdate(m_GridPosition.x, m_GridPosition.y, true, towerToMove.towerName);
                            m_CurrentTower.gameObject.transform.position
                                = ((TowerPlacementGridEndless)m_CurrentArea).GridToWorld(m_GridPosition, 
                                    m_CurrentTower.controller.dimensions);
                            return;
                        }
                    }
                    else
                    {
                        CloseCanPlace();
                        return;
                    }
                }
                else
                {
                    CloseCanPlace();
                    return;
                }
            }
            else
            {
                // Off the endless grid, only the drag grid's highlight is closed, and only for
                // feature-less ghosts.
                if (m_CurrentTower.controller.towerFeature == EFeatureTower.NULL)
                {
                    dragTowerPlacement.CloseCanPlace();
                }
            }
        }

        /// <summary>
        /// Clears both the grid highlight and the single tower highlight, and forgets that tower so
        /// the next match lights up again.
        /// </summary>
        public void CloseCanPlace()
        {
            dragTowerPlacement.CloseCanPlace();
            if (currentCanPlaceTower != null)
            {
                currentCanPlaceTower.CurrentTowerLevel.SetCanPlace(false);
                currentCanPlaceTower = null;
            }
        }

        /// <summary>
        /// Variant of CheckTowerPlace that stores the target cell on the ghost with SetGridPosition
        /// instead of moving it; onEndTowerDrag reads that cell on drop. Rows 0 and 1 are reported
        /// placeable with an empty name. Rows 2 and 3 follow the tower rules of CheckTowerPlace,
        /// and the dragged tower's own cell also counts as placeable. Off the grid, the stored cell
        /// becomes (-1, -1).
        /// </summary>
        public void CheckTowerPlaceNew(PointerInfo pointerInfo)
        {

            if (m_CurrentArea != null && m_CurrentArea is TowerPlacementGridEndless)
            {
                if (m_GridPosition.x >= 0 && m_GridPosition.y >= 0)
                {
                    if (m_GridPosition.y == 0 || m_GridPosition.y == 1)
                    {
                        ((TowerPlacementGridEndless)m_CurrentArea)
                            .CheckCanPlaceUpdate(m_GridPosition.x, m_GridPosition.y, true, "");
                        m_CurrentTower.SetGridPosition(m_GridPosition.x, m_GridPosition.y);
                        return;
                    }
                    else if (m_GridPosition.y == 2 || m_GridPosition.y == 3)
                    {
                        checkTowerPlaceTower = isFreeAttackGridOnDrag(pointerInfo);

                        if (checkTowerPlaceTower != null)
                        {
                            // 检查所有塔，将最后一个可放置的标志重置
                            if (m_CurrentTower.controller.towerFeature == EFeatureTower.NULL)
                            {
                                // Unlike CheckTowerPlace, this marks the target tower's own cell
                                // rather than m_GridPosition.
                                if (checkTowerPlaceTower.bInAttackMode)
                                {
                                    ((TowerPlacementGridEndless)m_CurrentArea).
                                        CheckCanPlaceUpdate(checkTowerPlaceTower.gridPosition.x,
                                            checkTowerPlaceTower.gridPosition.y, false, "");
                                }
                                else if (!towerToMove.bInAttackMode)
                                {
                                    if (currentCanPlaceTower == null)
                                    {
                                        currentCanPlaceTower = checkTowerPlaceTower;
                                        currentCanPlaceTower.CurrentTowerLevel.SetCanPlace(true);
                                    }
                                    else if (currentCanPlaceTower != checkTowerPlaceTower)
                                    {
                                        currentCanPlaceTower.CurrentTowerLevel.SetCanPlace(false);
                                        currentCanPlaceTower = checkTowerPlaceTower;
                                        currentCanPlaceTower.CurrentTowerLevel.SetCanPlace(true);
                                    }
                                }

                                m_CurrentTower.SetGridPosition(checkTowerPlaceTower.gridPosition.x,
                                    checkTowerPlaceTower.gridPosition.y);
                                return;
                            }
                        }
                        else
                        {
                            if (((TowerPlacementGridEndless)m_CurrentArea).isFreeAtackPos(m_GridPosition.x, m_GridPosition.y))
                            {
                                ((TowerPlacementGridEndless)m_CurrentArea)
                                    .CheckCanPlaceUpdate(m_GridPosition.x, m_GridPosition.y, true, towerToMove.towerName);
                                m_CurrentTower.SetGridPosition(m_GridPosition.x, m_GridPosition.y);
                                return;
                            }
                            else if (m_GridPosition == towerToMove.gridPosition)
                            {
                                ((TowerPlacementGridEndless)m_CurrentArea)
                                    .CheckCanPlaceUpdate(m_GridPosition.x, m_GridPosition.y, true, towerToMove.towerName);
                                m_CurrentTower.SetGridPosition(m_GridPosition.x, m_GridPosition.y);
                                return;
                            }

                            ((TowerPlacementGridEndless)m_CurrentArea)
                                .CheckCanPlaceUpdate(m_GridPosition.x, m_GridPosition.y, true, "");
                            m_CurrentTower.SetGridPosition(m_GridPosition.x, m_GridPosition.y);
                            return;
                        }
                    }
                }
            }
            else
            {
                dragTowerPlacement.CloseCanPlace();
                m_CurrentTower.SetGridPosition(-1, -1);
            }
        }

        /// <summary>
        /// Returns the tower under the pointer while towerToMove is set; otherwise it returns null.
        /// </summary>
        protected Tower isFreeAttackGridOnDrag(PointerInfo pinfo)
        {
            //check ghostTower and building exist, prohibit pass through wall.
            UIPointer pointer = WrapPointer(pinfo);
            Tower tower = PickTowerInGrid(pointer);

            if (tower == null)
                return null;

            if (towerToMove == null)
                return null;

            return tower;
        }

        /// <summary>
        /// Cancels the drag without pointer data and restores the dragged tower through
        /// CancelPlaceTower.
        /// </summary>
        public void EndDragCancelPlaceTower()
        {
            Debug.Log("强行释放了m_CurrentTower");
            CancelPlaceTower(null);
        }

        /// <summary>
        /// Drop handler. Feature towers are refused with an error log. In the newbie guide, only a
        /// feature-less swap counts and advances the guide; anything else cancels. Otherwise the
        /// cell stored by CheckTowerPlaceNew decides. A closed cell or the tower's own cell
        /// cancels, an occupied cell goes to DragBuyTower(Tower) for a merge or swap, and an open
        /// empty cell moves the tower there.
        /// </summary>
        public void onEndTowerDrag(PointerInfo pointerInfo)
        {
            if(temporaryMat!=null)
                temporaryMat.material = null;
            if (!m_CurrentTower || !m_CurrentTower.controller)
            {
                CancelPlaceTower(pointerInfo);
                return;
            }

            if (m_CurrentTower.controller.towerFeature != EFeatureTower.NULL)
            {
                Debug.LogError("只能移动3种塔");
                return;
            }

            if (GameConfig.IsNewbie)
            {
                bool swapped = false;
                if (EndlessLevelManager.instanceExists && IsSubstituteGuide(pointerInfo))
                {
                    if (CheckCanChangePos(pointerInfo) == true)
                        swapped = true;
                }
                if (swapped)
                {
                    GuideCtrl.Ins.DragDone();

                    Debug.Log("交换了位置");
                }
                else
                {
                    GuideCtrl.Ins.EndDrag5_1();

                    //取消播放新建特效
                    CancelPlaceTower(pointerInfo);
                    Debug.Log("没有放置在火塔上");
                }
                return;
            }

            // A stored column of -1 means CheckTowerPlaceNew found no grid cell on the last drag
            // frame, so the drop falls through to cancel.
            if (m_CurrentTower.gridPositionX != -1)
            {
                var dragGridPosition = new IntVector2(m_CurrentTower.gridPositionX, m_CurrentTower.gridPositionY);
                if (!dragTowerPlacement.IsGridOpen(dragGridPosition.x, dragGridPosition.y))
                {
                    CancelPlaceTower(pointerInfo);
                    return;
                }

                if (dragGridPosition == towerToMove.gridPosition)
                {
                    CancelPlaceTower(pointerInfo);
                    return;
                }
                // The target is found by the stored cell rather than by a fresh raycast, so it
                // matches the cell that was highlighted.
                Tower shouldDragToTower = null;
                for (int i = 0; i < m_listTower.Count; ++i)
                {
                    if (m_listTower[i].gridPosition == dragGridPosition)
                    {
                        shouldDragToTower = m_listTower[i];
                        break;
                    }
                }

                if (shouldDragToTower != null)
                {
                    DragBuyTower(shouldDragToTower);
                    return;
                }
                else
                {
                    DragBuyTower(dragGridPosition);
                    return;
                }
            }

            CancelPlaceTower(pointerInfo);
        }
         
        /// <summary>
        /// Guide swap. New towers are first placed at each other's cells, each keeping its own name
        /// and level. Only then are both old towers unregistered and sold, the ghost removed, and
        /// Occupy called for the new towers. For example, a level-2 tower at (1,2) dropped on a
        /// level-0 tower at (3,2) gives the level-0 kind at (1,2) and the dragged kind at level 2
        /// at (3,2).
        /// </summary>
        private bool CheckCanChangePos(PointerInfo pointerInfo)
        {
            //非自己可目标
            UIPointer pointer = WrapPointer(pointerInfo);
            Tower twToSel = PickTowerInGrid(pointer);

            if (twToSel == null)
            {
                return false;
            }

            IntVector2 posToMove = new IntVector2(towerToMove.gridPosition.x,towerToMove.gridPosition.y);
            IntVector2 posToDrag = new IntVector2(twToSel.gridPosition.x,twToSel.gridPosition.y);

            // Without a grid the swap is abandoned: the ghost goes and the dragged tower is shown
            // again.
            if (m_CurrentArea == null)
            {
                CancelGhostPlacement();
                towerToMove.showTower(true);
                return false;
            }

            Tower newCopyCatTower = PlaceTowerForce(EndlessRandomTower.instance.getTowerByName(twToSel.towerName), posToMove, twToSel.currentLevel + 1, false);
            Tower newFireTower = PlaceTowerForce(m_CurrentTower.controller, posToDrag, towerToMove.currentLevel + 1, false);

            // 先销毁被移动的塔
            if (towerToMove != null)
            {
                delTower(towerToMove);
                towerToMove.showTower(true);
                towerToMove.Sell();
                towerToMove = null;
            }

            delTower(twToSel);
            twToSel.showTower(true);
            twToSel.Sell();
            twToSel = null;

            // 再取消Ghost进行重建
            CancelGhostPlacement();

            newCopyCatTower.placementArea.Occupy(newCopyCatTower.gridPosition, newCopyCatTower.dimensions);
            newFireTower.placementArea.Occupy(newFireTower.gridPosition, newFireTower.dimensions);
            newCopyCatTower.CheckCtrl();
            newFireTower.CheckCtrl();
            TowerPlacementGridEndless.instance.PlayPutPs(newFireTower.gridPosition.x, newFireTower.gridPosition.y);
            return true;
        }

        /// <summary>
        /// Places a tower with no fit or currency check. A temporary ghost is built only to get its
        /// controller prefab and is destroyed afterwards. level is 1-based here, so Initialize
        /// receives level - 1. The swap callers call Occupy on the result themselves.
        /// </summary>
        public Tower PlaceTowerForce(Tower newTower, IntVector2 pos, int level, bool playEffect = true)
        {
            TowerPlacementGhost curTower = Instantiate(newTower.towerGhostPrefab);
            curTower.Initialize(newTower);

            var ctower = Instantiate(curTower.controller);
            // The wave-line flash follows playEffect, so the silent placements used by swaps skip
            // both the flash and the upgrade effect.
            ctower.PlayWaveLineFlash = playEffect;
            ctower.Initialize(m_CurrentArea, pos, level - 1);

            if (playEffect)
            {
                // 升级效果
                PlayUpgradeEffect(ctower);
            }

            addTower(ctower);
            Destroy(curTower.gameObject);

            return ctower;
        }

        /// <summary>
        /// Applies a dropped skill tower at the pointer plus selTowerOffset, using the dragged
        /// tower's elf id and level. Fire needs a wave-line hit whose collider has a
        /// WaveLineSelEffect, and attacks by that waveLineId. Bomb needs a battle-area hit and
        /// attacks at the hit point. Returns false when nothing usable was hit.
        /// </summary>
        protected bool SkillPlayEndDrag(PointerInfo pointer)
        {
            PointerInfo opt = new PointerActionInfo();
            opt.currentPosition = pointer.currentPosition;
            opt.previousPosition = pointer.previousPosition;
            opt.delta = pointer.delta;
            opt.startedOverUI = pointer.startedOverUI;
            opt.currentPosition.x += selTowerOffset.x;
            opt.currentPosition.y += selTowerOffset.y;
            UIPointer point = new UIPointer
            {
                overUI = false, //随便，没用到
                pointer = opt,
                overWaveLine = false,
                ray = m_Camera.ScreenPointToRay(opt.currentPosition)
            };

            int elfId = towerToMove.ElfId;
            int level = towerToMove.currentLevel;
            if (m_CurrentTower.controller.towerFeature == EFeatureTower.Skill_Fire)
            {
                WavelineAreaRaycast(ref point);
                if (point.overWaveLine)
                {
                     var curNode = point.wavelineHit.Value.collider.GetComponent<WaveLineSelEffect>();
                     if (curNode)
                     {
                         EndlessWaveLineManager.instance.PlayWaveLineEffect(curNode.waveLineId);
                         AgentInsManager.instance.ExecWavelineAttack(curNode.waveLineId, elfId, level);
                         // Only the fire branch increments the skill-use counter.
                         GameConfig.EndlessPortUseSkillTowerCount++;
                         return true;
                    }
                }
            }
            else if (m_CurrentTower.controller.towerFeature == EFeatureTower.Skill_Bomb)
            {
                BattleAreaRaycast(ref point);
                if (point.overWaveLine)
                {
                    EndlessWaveLineManager.instance.PlayBattleAreaBombEffect(point.wavelineHit.Value.point);
                    AgentInsManager.instance.ExecBombAttack(point.wavelineHit.Value.point, elfId, level);
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Undoes a drag. It removes the ghost, shows the dragged tower again and reruns CheckCtrl
        /// at once. A CopyCat may turn into a copy of the tower under the pointer through
        /// CopyTargetTower; any other tower becomes the selection. The state ends as Normal.
        /// </summary>
        protected void CancelPlaceTower(PointerInfo pointerInfo)
        {
            CancelGhostPlacement();

            if (towerToMove)
            {
                towerToMove.showTower(true);
                towerToMove.CheckCtrl(); // 放回去后立即判断功能
                if (towerToMove.towerFeature == EFeatureTower.CopyCat)
                {
                    CopyTargetTower(pointerInfo);
                }
                else
                {
                    currentSelectedTower = towerToMove;
                }

                towerToMove = null;
            }

            SetState(State.Normal);
        }

        /// <summary>
        /// Reads the target name while towerToMove is still set, so the dragged tower itself is
        /// never its own target. With a library match, the CopyCat is sold and unregistered, and
        /// the matched prefab is placed in the same cell through RandomPlaceTower at level 0; a
        /// given cell makes the cost 0. With no match, the CopyCat stays and becomes the selection.
        /// </summary>
        protected void CopyTargetTower(PointerInfo pointerInfo)
        {
            var towerName = getTargetTowerName(pointerInfo);
            Tower towerByName = null;
            if (towerName.Length > 0)
            {
                towerByName = EndlessRandomTower.instance.getTowerByName(towerName);
            }
            currentSelectedTower = towerToMove;
            if (towerByName)
            {
                int posx = currentSelectedTower.gridPosition.x;
                int posy = currentSelectedTower.gridPosition.y;
                currentSelectedTower.Sell();
                delTower(currentSelectedTower);
                towerToMove = null;
                RandomPlaceTower(towerByName, posx, posy, 0, -1, false);
            }
        }

        /// <summary>
        /// Rejects pointers over UI unless force is set, then hands off to BuyTower(UIPointer).
        /// </summary>
        public bool TryPlaceTower(PointerInfo pointerInfo, bool force = false)
        {
            UIPointer pointer = WrapPointer(pointerInfo);

            if (pointer.overUI && !force)
            {
                Debug.Log("在UI上了，直接返回");
                return false;
            }

            return BuyTower(pointer, force);
        }

        /// <summary>
        /// Raycasts even over UI but throws the hit away in that case. Returns the Tower on the hit
        /// collider, or null.
        /// </summary>
        protected Tower PickTowerInGrid(UIPointer pointer)
        {
            RaycastHit worldHit;
            if (Physics.Raycast(pointer.ray, out worldHit, float.MaxValue, towerSelectionLayer))
            {
                if (pointer.overUI)
                    return null;

                return worldHit.collider.GetComponent<Tower>();
            }

            return null;
        }

        /// <summary>
        /// Shifts the pointer by dragOffect before building the ray, and MoveGhost then adds
        /// selTowerOffset as well. For example, a pointer at (500, 400) with grab offset (10, -20)
        /// casts from (510, 325).
        /// </summary>
        public void TryMoveGhost(PointerInfo pointerInfo, bool hideWhenInvalid = true)
        {
            if (m_CurrentTower == null)
                return;

            PointerInfo opt = new PointerActionInfo();
            opt.currentPosition = pointerInfo.currentPosition+ dragOffect;
            opt.previousPosition = pointerInfo.previousPosition;
            opt.delta = pointerInfo.delta;
            opt.startedOverUI = pointerInfo.startedOverUI;

            UIPointer point = new UIPointer
            {
                overUI = false, //随便，没用到
                pointer = opt,
                overWaveLine = false,
                ray = m_Camera.ScreenPointToRay(opt.currentPosition)
            };

            if (point.overUI && hideWhenInvalid)
            {
                m_CurrentTower.Hide();
                return;
            }

            MoveGhost(point, hideWhenInvalid);
        }

        /// <summary>
        /// Allowed only in Normal. The previous selection is dropped, and the new tower's removed
        /// event is hooked so the selection clears if it dies. Selecting then starts a drag of the
        /// same tower at once.
        /// </summary>
        public void SelectTower(Tower tower)
        {
            if (state != State.Normal)
            {
                throw new InvalidOperationException("Trying to select whilst not in a normal state");
            }
            DeselectTower();

            currentSelectedTower = tower;

            if (currentSelectedTower != null)
            {
                currentSelectedTower.removed += OnTowerDied;
            }

            startDragTower(tower);
        }

        /// <summary>
        /// Temporarily points the selection at the matching tower so SellSelectedTower sells it,
        /// then puts the previous reference back. SellSelectedTower throws outside Normal, and its
        /// DeselectTower raises selectionChanged(null).
        /// </summary>
        public bool deleteSameLvlTower(Tower tower)
        {
            Tower sameLvlTower = findSameLvlTower(tower);
            if (sameLvlTower == null)
            {
                return false;
            }
            
            Tower selectedTower = currentSelectedTower;
            currentSelectedTower = sameLvlTower;
            SellSelectedTower();

            currentSelectedTower = selectedTower;
            return true;
        }
        
        /// <summary>
        /// A max-level tower is left as it is and stays selected; any other tower upgrades itself
        /// in place and the selection is cleared.
        /// </summary>
        public void UpgradeSelectedTower()
        {
            if (state != State.Normal)
            {
                throw new InvalidOperationException("Trying to upgrade whilst not in Normal state");
            }
            if (currentSelectedTower == null)
            {
                throw new InvalidOperationException("Selected Tower is null");
            }

            if (currentSelectedTower.IsMaxLevel)
                return;
            currentSelectedTower.UpgradeTower();
            DeselectTower();
        }

        /// <summary>
        /// Produces a merge result. It sells and unregisters the selected tower, then asks
        /// EndlessRandomTower for a tower one level higher in the same cell. The name is kept,
        /// except that a feature-less tower passes an empty name when GameConfig.CreateRandomTower
        /// is set. For example, a level-1 tower named X at (2,3) becomes randomTower(2, 3, 2, "X").
        /// </summary>
        protected bool randomUpgradeTower()
        {
            if (state != State.Normal)
            {
                throw new InvalidOperationException("Trying to upgrade whilst not in Normal state");
            }
            if (currentSelectedTower == null)
            {
                throw new InvalidOperationException("Selected Tower is null");
            }

            if (currentSelectedTower.IsMaxLevel)
                return false;
            string towerName = currentSelectedTower.towerName            ;
            if (currentSelectedTower.towerFeature == EFeatureTower.NULL && GameConfig.CreateRandomTower)
                towerName = "";
            int curLvl = currentSelectedTower.currentLevel + 1;
            int posx = currentSelectedTower.gridPosition.x;
            int posy = currentSelectedTower.gridPosition.y;
            currentSelectedTower.Sell();
            delTower(currentSelectedTower);
            EndlessRandomTower.instance.randomTower(posx, posy, curLvl, towerName);
            DeselectTower();

            return true;
        }

        /// <summary>
        /// Both Normal state and a selection are required, or InvalidOperationException is thrown.
        /// Sell runs before delTower.
        /// </summary>
        public void SellSelectedTower()
        {
            if (state != State.Normal)
            {
                throw new InvalidOperationException("Trying to sell tower whilst not in Normal state");
            }
            if (currentSelectedTower == null)
            {
                throw new InvalidOperationException("Selected Tower is null");
            }
            currentSelectedTower.Sell();
            delTower(currentSelectedTower);
            DeselectTower();
        }
        
        /// <summary>
        /// Places only when a ghost exists and fits; an invalid position is ignored rather than
        /// thrown.
        /// </summary>
        public void BuyTower()
        {
            if (!isBuilding)
            {
                throw new InvalidOperationException("Trying to buy towers when not in Build Mode");
            }
            
            if(m_CurrentTower == null || !IsGhostAtValidPosition())
                return;
            
            PlaceTower();
        }

        /// <summary>
        /// Returns false outside build mode. If the ghost is missing or does not fit, a tower under
        /// the pointer with the same name and drag level is merged through randomUpgradeTower. With
        /// no tower there, a placement-layer hit places the ghost and a miss cancels it. A fitting
        /// ghost is placed after a raycast with force and a zero-cost purchase.
        /// </summary>
        public bool BuyTower(UIPointer pointer, bool force = false)
        {
            if (!isBuilding)
            {
                return false;
            }

            if (!m_CurrentTower || !IsGhostAtValidPosition())
            {
                Tower tower = PickTowerInGrid(pointer);
                if (tower)
                {
                    Tower newTower = m_CurrentTower.controller;

                    var level = dragTowerLevel;
                    if (tower.currentLevel == level && tower.towerName == newTower.towerName)
                    {
                        CancelGhostPlacement();
                        currentSelectedTower = tower;
                        SetState(State.Normal);
                       // The state must be Normal first because randomUpgradeTower throws in any
                       // other state.
                       randomUpgradeTower();
                    }
                }
                else {
                    PlacementAreaRaycast(ref pointer, false);
                    if (!pointer.raycast.HasValue || pointer.raycast.Value.collider == null)
                    {
                        CancelGhostPlacement();
                        return false;
                    }
                    PlaceGhost(pointer);
                }
                return true;
            }

            PlacementAreaRaycast(ref pointer, force);
            if (!pointer.raycast.HasValue || pointer.raycast.Value.collider == null)
            {
                CancelGhostPlacement();
                return false;
            }

            // The purchase costs 0 here, but its result still decides the placement. true is
            // returned once the raycast has hit.
            bool purchased = EndlessLevelManager.instance.Currency.TryPurchase(0);
            if (purchased)
                PlaceGhost(pointer);
            return true;
        }

        /// <summary>
        /// Drop on an occupied cell. With the same name and drag level, the target is selected and
        /// replaced one level up through randomUpgradeTower. Otherwise the two towers swap, as in
        /// CheckCanChangePos: each moves to the other's cell keeping its own name and level, the
        /// two old towers are sold, and the new ones occupy their cells.
        /// </summary>
        private void DragBuyTower(Tower sTower)
        {
            Tower newTower = m_CurrentTower.controller;

            var level = dragTowerLevel;
            if (sTower.currentLevel == level && sTower.towerName == newTower.towerName)
            {
                CancelGhostPlacement();
                currentSelectedTower = sTower;
                // Normal must be set before randomUpgradeTower, which throws in any other state.
                SetState(State.Normal);
                randomUpgradeTower();
                return;
            }

            IntVector2 posToMove = new IntVector2(towerToMove.gridPosition.x, towerToMove.gridPosition.y);
            IntVector2 posToDrag = new IntVector2(sTower.gridPosition.x, sTower.gridPosition.y);
            Tower newCopyCatTower = PlaceTowerForce(EndlessRandomTower.instance.getTowerByName(sTower.towerName), posToMove, sTower.currentLevel + 1, false);
            Tower newFireTower = PlaceTowerForce(m_CurrentTower.controller, posToDrag, towerToMove.currentLevel + 1, false);

            // 先销毁被移动的塔
            if (towerToMove != null)
            {
                delTower(towerToMove);
                towerToMove.showTower(true);
                towerToMove.Sell();
                towerToMove = null;
            }

            delTower(sTower);
            sTower.showTower(true);
            sTower.Sell();
            sTower = null;

            // 再取消Ghost进行重建
            CancelGhostPlacement();

            newCopyCatTower.placementArea.Occupy(newCopyCatTower.gridPosition, newCopyCatTower.dimensions);
            newFireTower.placementArea.Occupy(newFireTower.gridPosition, newFireTower.dimensions);
            newCopyCatTower.CheckCtrl();
            newFireTower.CheckCtrl();
            TowerPlacementGridEndless.instance.PlayPutPs(newFireTower.gridPosition.x, newFireTower.gridPosition.y);
        }

        /// <summary>
        /// Drop on an empty open cell. A new tower of the ghost's prefab is created there at the
        /// drag level, and the elf entry effect plays. The old tower is then unregistered and sold,
        /// so the net result is a move.
        /// </summary>
        private void DragBuyTower(IntVector2 dragGridPosition)
        {
            Tower newTower = Instantiate(m_CurrentTower.controller);
            newTower.Initialize(m_CurrentArea, dragGridPosition, dragTowerLevel);
            addTower(newTower);
            PlayToAttackEffect(newTower.ElfId, newTower.transform.position);
            // Reset before cancelling the ghost so the next build starts at level 0.
            dragTowerLevel = 0;
            CancelGhostPlacement();
            if (towerToMove != null)
            {
                delTower(towerToMove);
                towerToMove.showTower(true);
                towerToMove.Sell();
                towerToMove = null;
            }
            if (m_CurrentTower != null && m_CurrentTower.controller != null)
                Destroy(m_CurrentTower.controller.gameObject);
        }

        /// <summary>
        /// Plays the tower level's own upgrade effect together with the upgrade sound.
        /// </summary>
        public void PlayUpgradeEffect(Tower newTower)
        {
            newTower.CurrentTowerLevel.PlayUpGradeEffect(); 
            AudioSourceManager.Ins.Play(AudioEnum.Upgrade); // 播放塔升级音效
        }

        /// <summary>
        /// Unhooks OnTowerDied before clearing, so a later removal of the old tower cannot clear a
        /// newer selection.
        /// </summary>
        public void DeselectTower()
        {
            if (currentSelectedTower != null)
            {
                currentSelectedTower.removed -= OnTowerDied;
            }
            currentSelectedTower = null;
            if (selectionChanged != null)
                selectionChanged(null);
        }

        /// <summary>
        /// Valid only when the grid reports Fits for the ghost's dimensions at m_GridPosition;
        /// false without a ghost or a grid.
        /// </summary>
        public bool IsGhostAtValidPosition(bool opponent = false)
        {
            if (m_CurrentTower == null || m_CurrentArea == null)
            {
                return false;
            }

            return m_CurrentArea.Fits(m_GridPosition, m_CurrentTower.controller.dimensions) == TowerFitStatus.Fits;
        }

        /// <summary>
        /// Throws outside build mode. Otherwise it only checks that a ghost and a grid exist;
        /// currency is not checked.
        /// </summary>
        public bool IsValidPurchase()
        {
            if (!isBuilding)
            {
                throw new InvalidOperationException("Trying to check ghost position when not in a build mode");
            }

            if (m_CurrentTower == null || m_CurrentArea == null)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Turns the ghost into a real tower at m_GridPosition. lvl 0 requires a fitting cell and
        /// throws otherwise, while a positive lvl skips the fit check. After registration the ghost
        /// is cancelled. Then a first-appear, appear or upgrade effect plays, and level-0 towers
        /// get feature processing.
        /// </summary>
        public void PlaceTower(int lvl = 0, bool isUpgrade = false, bool opponent = false, bool isFirstAppear = false)
        {
            if (!isBuilding)
            {
                throw new InvalidOperationException("Trying to place tower when not in a Build Mode");
            }

            if (lvl <= 0 && !IsGhostAtValidPosition(opponent))
            {
                throw new InvalidOperationException("Trying to place tower on an invalid area");
            }

            if (m_CurrentArea == null)
            {
                return;
            }

            Tower newTower = Instantiate(m_CurrentTower.controller);
            newTower.opponentSide = opponent;
            newTower.Initialize(m_CurrentArea, m_GridPosition, lvl);
            addTower(newTower);
            CancelGhostPlacement();

            // 播放特效
            if (isFirstAppear)
            {
                PlayFirstAppearEffect(newTower.towerName, newTower.transform.position);
            }
            else
            {
                if (!isUpgrade)
                {
                    PlayAppearEffect(newTower.transform.position);
                }
                else
                {
                    PlayUpgradeEffect(newTower);
                }
            }

            //建塔时加载吐火功能塔
            if (lvl == 0)
            {
                ProcessFeatureTower(newTower);
            }
        }

        /// <summary>
        /// Chooses the effect by name prefix; a name matching none of the three prefixes plays
        /// nothing.
        /// </summary>
        public void PlayFirstAppearEffect(string towerName, Vector3 worldPos)
        {
            if (towerName.StartsWith("GrowUpTower"))
            {
                PlayAppearEffect(worldPos, fireAppearEffect1);
            }
            else if (towerName.StartsWith("BlinkTower"))
            {
                PlayAppearEffect(worldPos, woodAppearEffect1);
            }
            else if (towerName.StartsWith("CopyCatTower"))
            {
                PlayAppearEffect(worldPos, waterAppearEffect1);
            }
        }

        /// <summary>
        /// Effect pattern shared with the other effect helpers. Spawn at worldPos raised 5 units,
        /// take the root ParticleSystem or else the first child's, play it, and destroy the object
        /// after the system's main duration.
        /// </summary>
        private void PlayAppearEffect(Vector3 worldPos, GameObject prefab)
        {
            var effect = Instantiate(prefab);
            effect.transform.position = worldPos;

            var newPos = effect.transform.position;
            newPos.y += 5;
            effect.transform.position = newPos;
            var ps = effect.GetComponent<ParticleSystem>();
            if (ps == null)
            {
                ps = effect.transform.GetChild(0).GetComponent<ParticleSystem>();
            }

            ps.Play();
            Destroy(effect, ps.main.duration);
        }

        /// <summary>
        /// Same spawn pattern with the guide appear prefab.
        /// </summary>
        public void PlayAppearEffectGuide(Vector3 worldPos)
        {
            var effect = Instantiate(TowerAppearEffectPrefabGuide);
            effect.transform.position = worldPos;

            var newPos = effect.transform.position;
            newPos.y += 5;
            effect.transform.position = newPos;
            var ps = effect.GetComponent<ParticleSystem>();
            if (ps == null)
            {
                ps = effect.transform.GetChild(0).GetComponent<ParticleSystem>();
            }

            ps.Play();
            Destroy(effect, ps.main.duration);
        }

        /// <summary>
        /// Same spawn pattern with the standard appear prefab, used by PlaceTower for non-upgrade
        /// placements.
        /// </summary>
        public void PlayAppearEffect(Vector3 worldPos)
        {
            var effect = Instantiate(TowerAppearEffectPrefab);
            effect.transform.position = worldPos;

            var newPos = effect.transform.position;
            newPos.y += 5;
            effect.transform.position = newPos;
            var ps = effect.GetComponent<ParticleSystem>();
            if (ps == null)
            {
                ps = effect.transform.GetChild(0).GetComponent<ParticleSystem>();
            }

            ps.Play();
            Destroy(effect, ps.main.duration);
        }

        /// <summary>
        /// Same spawn pattern with the guide upgrade prefab at an explicit position.
        /// </summary>
        public void GuidePlayUpgradeEffect(Vector3 position)
        {
            var effect = Instantiate(TowerUpgradeEffectPrefabGuide);
            effect.transform.position = position;

            var newPos = effect.transform.position;
            newPos.y += 5;
            effect.transform.position = newPos;
            var ps = effect.GetComponent<ParticleSystem>();
            if (ps == null)
            {
                ps = effect.transform.GetChild(0).GetComponent<ParticleSystem>();
            }

            ps.Play();
            Destroy(effect, ps.main.duration);
        }

        /// <summary>
        /// Only GrowUp towers get a Timer of 10 that calls growUpTower. It goes into listTowerTimer
        /// for Update to tick, and into towerTimeDic by timerID so delTower can find it. When it
        /// fires, growUpTower replaces the tower through DisplaceTower, whose delTower removes this
        /// timer and its entry.
        /// </summary>
        protected void ProcessFeatureTower(Tower ctower)
        {
            switch (ctower.towerFeature)
            {
                case EFeatureTower.GrowUp:
                    Timer t = new Timer(10, () =>
                    {
                        growUpTower(ctower);
                    });
                    listTowerTimer.Add(t);
                    towerTimeDic.Add(t.timerID, ctower);
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Advances the tower price through TowerPrice and refreshes the price label, finding
        /// cashText under the buy button the first time. The button is disabled when the new price
        /// exceeds current currency. Nothing happens when no TowerPrice instance exists.
        /// </summary>
        protected void OnSuccessBuyTower()
        {
            TowerPrice instance = TowerPrice.instance;
            if (!instance)
            {
                return;
            }
            instance.onTowerBuySuccess();

            //更新价格
            if (!towerPriceText)
            {
                towerPriceText = randomTowerBtn.transform.Find("cashText").GetComponent<TMPro.TextMeshProUGUI>();
                if (towerPriceText)
                {
                    towerPriceText.text = (instance.currentTowerPrice).ToString();
                }
            }
            else
            {
                towerPriceText.text = (instance.currentTowerPrice).ToString();
            }

            if (instance.currentTowerPrice > EndlessLevelManager.instance.Currency.currentCurrency)
                disableRandomTowerBtn();
        }
        
        /// <summary>
        /// Greys the price label to 0.5 and sets tdBuyDisable, which OnCurrencyChanged uses to
        /// retry enabling.
        /// </summary>
        public void disableRandomTowerBtn()
        {
            randomTowerBtn.GetComponent<EndlessRandomTower>().ChangeBtnClick();
            if (towerPriceText)
                towerPriceText.color = new Color(0.5f, 0.5f, 0.5f);
            tdBuyDisable = true;
        }

        /// <summary>
        /// Refuses while the price exceeds currency or the list is at MAX_TOWERNUM, so callers can
        /// call it at any time. With price 50 and currency 40, the button stays disabled.
        /// </summary>
        public void enableRandomTowerBtn()
        {
            if (TowerPrice.instance.currentTowerPrice > EndlessLevelManager.instance.Currency.currentCurrency)
                return;
            if (m_listTower.Count >= MAX_TOWERNUM)
                return;
            if (towerPriceText)
                towerPriceText.color = new Color(1.0f, 1.0f, 1.0f);
            if (randomTowerBtn)
                randomTowerBtn.GetComponent<EndlessRandomTower>().ChangeBtnClickNormal();
            tdBuyDisable = false;
        }

        /// <summary>
        /// Skips values that floor to 0, such as 0.7. It projects the world point to screen and
        /// takes a pooled text, with crit, then poison, then plain as the priority. The value shown
        /// is "-" plus the value truncated to a long, so 12.9 shows "-12". The panel is looked up
        /// by the path MainUI/TextPanel on every call.
        /// </summary>
        public void generateBloodText(Vector3 wpos, float val,bool crit = false, bool doubleHit = false, bool poison = false)
        {
            if (Mathf.FloorToInt(val) == 0)
                return;
            Vector3 spos = m_Camera.WorldToScreenPoint(wpos);

            TextMoveDoTween loseBlood;
            if(crit)
                loseBlood = Poolable.TryGetPoolable<TextMoveDoTween>(bloodCrit.gameObject);
            else if (poison)
                loseBlood = Poolable.TryGetPoolable<TextMoveDoTween>(bloodPoison.gameObject);
            else
                loseBlood = Poolable.TryGetPoolable<TextMoveDoTween>(bloodText.gameObject);
            if (loseBlood)
            {
                loseBlood.GetComponent<Transform>().SetParent(GameObject.Find("MainUI/TextPanel").GetComponent<Transform>(), true);
                string showstr;
                    showstr = "-";

                showstr += (long)val;
                loseBlood.moveBloodText(spos.x, spos.y, showstr, crit);
            }
        }

        /// <summary>
        /// Unlike damage text, these words are fresh instances, parented without keeping world
        /// position and then animated from the projected screen point.
        /// </summary>
        public void FloatSlowDownWord(Vector3 worldPos)
        {
            Vector3 spos = m_Camera.WorldToScreenPoint(worldPos);
            var flo = GameObject.Instantiate<GameObject>(SlowDownWord.gameObject);
            flo.GetComponent<Transform>().SetParent(GameObject.Find("MainUI/TextPanel").GetComponent<Transform>(), false);
            flo.GetComponent<TextMoveDoTween>().FloatSlowDownWord(spos.x, spos.y);
        }

        /// <summary>
        /// Same pattern as FloatSlowDownWord with the crit template.
        /// </summary>
        public void FloatCritWord(Vector3 worldPos)
        {
            Vector3 spos = m_Camera.WorldToScreenPoint(worldPos);
            var flo = GameObject.Instantiate<GameObject>(CritWord.gameObject);
            flo.GetComponent<Transform>().SetParent(GameObject.Find("MainUI/TextPanel").GetComponent<Transform>(), false);
            flo.GetComponent<TextMoveDoTween>().FloatCritWord(spos.x, spos.y);
        }

        /// <summary>
        /// Same pattern as FloatSlowDownWord with the frost template.
        /// </summary>
        public void FloatFrostWord(Vector3 worldPos)
        {
            Vector3 spos = m_Camera.WorldToScreenPoint(worldPos);
            var flo = GameObject.Instantiate<GameObject>(FrostWord.gameObject);
            flo.GetComponent<Transform>().SetParent(GameObject.Find("MainUI/TextPanel").GetComponent<Transform>(), false);
            flo.GetComponent<TextMoveDoTween>().FloatFrostWord(spos.x, spos.y);
        }

        /// <summary>
        /// Same pattern as FloatSlowDownWord with the restrain template.
        /// </summary>
        public void FloatRestrainWord(Vector3 worldPos)
        {
            Vector3 spos = m_Camera.WorldToScreenPoint(worldPos);
            var flo = GameObject.Instantiate<GameObject>(RestrainWord.gameObject);
            flo.GetComponent<Transform>().SetParent(GameObject.Find("MainUI/TextPanel").GetComponent<Transform>(), false);
            flo.GetComponent<TextMoveDoTween>().FloatRestrainWord(spos.x, spos.y);
        }

        /// <summary>
        /// Caches the grid in both typed fields and subscribes to three broadcasts: all hearts
        /// lost, one heart lost with (damage, lane), and buff effects by id.
        /// </summary>
        void Start()
        {
            var towerPlace = GameObject.FindGameObjectWithTag("PlaceTower");
            if (towerPlace != null)
            {
                m_CurrentArea = towerPlace.GetComponent<IPlacementArea>();
                dragTowerPlacement = ( towerPlace.GetComponent<IPlacementArea>()) as TowerPlacementGridEndless;
            }
            EventCenter.Ins.Add((int)EventType.EndlessHeartAllLose, AllHeartLose);
            EventCenter.Ins.Add<int, int>((int)EventType.EndlessLoseHeart, LoseHeart);
            EventCenter.Ins.Add<int>((int)EventType.PlayBuffPS, PlayBuffPS);
        }

        /// <summary>
        /// Replaces oldTower in its cell with newTower and carries over opponentSide. The old tower
        /// is unregistered and sold before the new one is created; if no grid can be found, the old
        /// tower is still sold and nothing replaces it.
        /// </summary>
        public void DisplaceTower(Tower newTower, Tower oldTower, int lvl = 0)
        {
            IntVector2 gridPosition;
            gridPosition.x = oldTower.gridPosition.x;
            gridPosition.y = oldTower.gridPosition.y;
            var opponenetSide = oldTower.opponentSide;
            // The new level is one above the old, capped at 4: level 1 becomes 2, and levels 3 and
            // 4 both become 4.
            var ctLevel = oldTower.currentLevel + 1;
            if (ctLevel > 4)
                ctLevel = 4;
            delTower(oldTower);
            oldTower.showTower(true);
            oldTower.Sell();
            if (selfTowerPlaceArea == null)
            {
                return;
            }
            Tower tower = Instantiate(newTower);
            tower.opponentSide = opponenetSide;
            tower.Initialize(m_CurrentArea, gridPosition, ctLevel);
            addTower(tower);
        }

        /// <summary>
        /// Buys and places tow. Returns false when there is no grid, no free cell, no ghost prefab
        /// or not enough currency, and true after placing. An unspecified cell uses the grid's
        /// first free 1x1 cell at the current tower price, and only these purchases advance the
        /// price through OnSuccessBuyTower. A given cell costs 0 and sells any dragged tower.
        /// forceCost other than -1 overrides either cost.
        /// </summary>
        public bool RandomPlaceTower(Tower tow, int posx = -1, int posy = -1, int lvl = 0, int forceCost = -1, bool isUpgrade = false, bool isFirstAppear = false)
        {
            if (m_CurrentArea == null)
            {
                GameObject towerPlace = GameObject.FindGameObjectWithTag("PlaceTower");
                if (towerPlace == null)
                {
                    return false;
                }
                else
                {
                    m_CurrentArea = towerPlace.GetComponent<IPlacementArea>();
                    if (m_CurrentArea == null)
                        return false;
                }
            }
            bool isSpePos = false;
            // Both coordinates must be negative to auto-pick a cell; (-1, 3) counts as a given
            // cell.
            if (posx < 0 && posy < 0)
            {
                IntVector2 freeVec = m_CurrentArea.getFreePos(1, 1);
                if (freeVec.x < 0 && freeVec.y < 0)
                    return false;
                else
                {
                    m_GridPosition.x = freeVec.x;
                    m_GridPosition.y = freeVec.y;
                }
            }
            else
            {
                m_GridPosition.x = posx;
                m_GridPosition.y = posy;
                isSpePos = true;
            }

            if (tow.towerGhostPrefab == null)
                return false;

            int costval = TowerPrice.instance.currentTowerPrice;
            if (isSpePos)
            {
                costval = 0;
            }
            if (forceCost != -1)
                costval = forceCost;
            bool hasEnoughCurrency = EndlessLevelManager.instance.Currency.TryPurchase(costval);

            if (!hasEnoughCurrency)
                return false;
            SetUpGhostTower(tow);
            m_CurrentTower.Show();

            if (hasEnoughCurrency)
            {
                TeldeVio.GameConfig.EndlessBuyTowerCount++;
                if (isSpePos)
                {
                    if (towerToMove != null)
                    {
                        delTower(towerToMove);
                        towerToMove.showTower(true);
                        towerToMove.Sell();
                        towerToMove = null;
                    }
                }

                if (!isSpePos)
                {
                    OnSuccessBuyTower();
                }

                // Building is set first because PlaceTower throws outside build mode.
                SetState(State.Building);
                PlaceTower(lvl, isUpgrade, false, isFirstAppear);
            }

            return true;
        }

        /// <summary>
        /// Tests the pointer ray against the ghost's own collider only, ignoring layers and UI; it
        /// throws outside Building.
        /// </summary>
        public bool IsPointerOverGhost(PointerInfo pointerInfo)
        {
            if (state != State.Building)
            {
                throw new InvalidOperationException("Trying to tap on ghost tower when not in Build Mode");
            }
            UIPointer pointer = WrapPointer(pointerInfo);
            RaycastHit worldHit;
            return m_CurrentTower.ghostCollider.Raycast(pointer.ray, out worldHit, float.MaxValue);
        }

        /// <summary>
        /// Ignored outside Normal, over UI, on a miss, or on a tower whose IsStartBondage is set.
        /// The grab offset is recorded after SelectTower has already started the drag, and later
        /// ghost moves use it.
        /// </summary>
        public void TrySelectTower(PointerInfo info)
        {
            if (state != State.Normal)
            {
                return;
            }

            UIPointer pointer = WrapPointer(info);

            RaycastHit worldHit;
            if (!Physics.Raycast(pointer.ray, out worldHit, float.MaxValue, towerSelectionLayer) || pointer.overUI)
            {
                return;
            }

            var tower = worldHit.collider.GetComponent<Tower>();

            if (tower != null)
            {
                if (tower.IsStartBondage)
                    return;
                SelectTower(tower);
                CalSelTowerScreenOffset(info, tower);
            }
        }

        /// <summary>
        /// The raycast runs before the UI check, but a press over UI is still ignored.
        /// </summary>
        public void OnPressed(PointerInfo info)
        {
            UIPointer point = WrapPointer(info);
            RaycastHit hit;
            var hasHit = Physics.Raycast(point.ray, out hit, float.MaxValue, towerSelectionLayer);
            if (point.overUI)
                return;
            
            if (hasHit)
            {
                var clickTower = hit.collider.GetComponent<Tower>();
                if (clickTower != null)
                {
                    clickTower.OnPressed();
                }
            }
        }

        /// <summary>
        /// A tower projecting to (400, 300) with the pointer at (390, 320) gives offset (10, -20).
        /// Adding it to later pointer positions aims rays at the tower's centre rather than at the
        /// pointer.
        /// </summary>
        protected void CalSelTowerScreenOffset(PointerInfo info, Tower tower)
        {
            var spos = m_Camera.WorldToScreenPoint(tower.transform.position);
            selTowerOffset.x = spos.x - info.currentPosition.x;
            selTowerOffset.y = spos.y - info.currentPosition.y;
        }
        
        /// <summary>
        /// Throws outside build mode or without a ghost; otherwise it returns the ghost's world
        /// position.
        /// </summary>
        public Vector3 GetGhostPosition()
        {
            if (!isBuilding)
            {
                throw new InvalidOperationException("Trying to get ghost position when not in a Build Mode");
            }
            if (m_CurrentTower == null)
            {
                throw new InvalidOperationException("Trying to get ghost position for an object that does not exist");
            }
            return m_CurrentTower.transform.position;
        }

        /// <summary>
        /// Sphere casts from the screen centre with sphereCastRadius, so a near miss of the grid
        /// still lands the ghost on a cell. Otherwise the ghost is moved onto whatever the centre
        /// ray hits, without hiding.
        /// </summary>
        public void MoveGhostToCenter()
        {
            if (state != State.Building)
            {
                throw new InvalidOperationException("Trying to move ghost when not in Build Mode");
            }

            Ray ray = m_Camera.ScreenPointToRay(new Vector2(Screen.width * 0.5f, Screen.height * 0.5f));

            RaycastHit rchit;
            if (Physics.SphereCast(ray, sphereCastRadius, out rchit, float.MaxValue, placementAreaMask))
            {
                MoveGhostWithRaycastHit(rchit);
            }
            else
            {
                MoveGhostOntoWorld(ray, false);
            }
        }
        
        /// <summary>
        /// Looks up the buy button and the scene camera by path and name; a missing object throws
        /// NullReferenceException here. The initial state is set directly, with no event.
        /// TowerDestroyArr is sized from TotalWaveLines and AttackRowNumbers, 5 × 2 by default.
        /// </summary>
        protected override void Awake()
        {
            base.Awake();

            randomTowerBtn = transform.Find("BottomCanvas/Panel/TowerBuyBtn").GetComponent<Button>();
            
            state = State.Normal;
            m_Camera = GameObject.Find("SceneCamera3D").GetComponent<Camera>();
            TowerDestroyArr = new bool[TotalWaveLines, AttackRowNumbers];
        }

        /// <summary>
        /// Resets Time.timeScale to 1 whenever this object is destroyed.
        /// </summary>
        protected override void OnDestroy()
        {
            base.OnDestroy();
            Time.timeScale = 1.0f;
        }

        /// <summary>
        /// Subscribes only if the level manager already exists at enable time; OnDisable undoes the
        /// same subscription under the same check.
        /// </summary>
        protected virtual void OnEnable()
        {
            if (EndlessLevelManager.instanceExists)
            {
                EndlessLevelManager.instance.Currency.currencyChanged += OnCurrencyChanged;
            }
        }

        protected virtual void OnDisable()
        {
            if (EndlessLevelManager.instanceExists)
            {
                EndlessLevelManager.instance.Currency.currencyChanged -= OnCurrencyChanged;
            }
        }

        /// <summary>
        /// Builds a ray from the raw pointer position and records whether that pointer is over UI;
        /// overWaveLine starts false.
        /// </summary>
        protected UIPointer WrapPointer(PointerInfo pointerInfo)
        {
            return new UIPointer { overUI = IsOverUI(pointerInfo), pointer = pointerInfo, overWaveLine = false, ray = m_Camera.ScreenPointToRay(pointerInfo.currentPosition) };
        }

        /// <summary>
        /// Maps the pointer kind to an EventSystem pointer id. The mouse cursor is -1, mouse button
        /// b is -b - 1 (button 0 is -1, button 1 is -2), and a touch uses its touch id. Any other
        /// PointerInfo type throws ArgumentException.
        /// </summary>
        protected bool IsOverUI(PointerInfo pointerInfo)
        {
            EventSystem current = EventSystem.current;
            int id;

            var cursorInfo = pointerInfo as MouseCursorInfo;
            var mouseButtonInfo = pointerInfo as MouseButtonInfo;
            var touchInfo = pointerInfo as TouchInfo;

            if (cursorInfo != null)
                id = -1;
            else if (mouseButtonInfo != null)
                id = -mouseButtonInfo.mouseButtonId - 1;
            else if (touchInfo != null)
                id = touchInfo.touchId;
            else
                throw new ArgumentException("Passed pointerInfo is not a TouchInfo or MouseCursorInfo", "pointerInfo");

            return current.IsPointerOverGameObject(id);
        }

        /// <summary>
        /// Rebuilds the pointer with selTowerOffset added and resets m_GridPosition to (-1, -1). It
        /// then snaps the ghost to the placement-grid hit or moves it onto the world. Because of
        /// the reset, a pointer off the grid leaves (-1, -1), which the check methods treat as no
        /// cell.
        /// </summary>
        protected void MoveGhost(UIPointer pointer, bool hideWhenInvalid = true )
        {
            PointerInfo opt = new PointerActionInfo();
            opt.currentPosition = pointer.pointer.currentPosition;
            opt.previousPosition = pointer.pointer.previousPosition;
            opt.delta = pointer.pointer.delta;
            opt.startedOverUI = pointer.pointer.startedOverUI;

            opt.currentPosition.x += selTowerOffset.x;
            opt.currentPosition.y += selTowerOffset.y;
            UIPointer point = new UIPointer
            {
                overUI = false, //随便，没用到
                pointer = opt,
                overWaveLine = false,
                ray = m_Camera.ScreenPointToRay(opt.currentPosition)
            };

            m_GridPosition.x = -1;
            m_GridPosition.y = -1;

            //计算出 Mouse射线碰撞点的gridNode相关信息
            PlacementAreaRaycast(ref point);

            //是否移动到Node上面 
            if (point.raycast.HasValue)
            {
                MoveGhostWithRaycastHit(point.raycast.Value);
            }
            else
            {
                MoveGhostOntoWorld(point.ray, hideWhenInvalid);
            }
        }

        /// <summary>
        /// The hit collider's IPlacementArea becomes m_CurrentArea, and the cell is computed for
        /// the ghost's dimensions. The ghost is then shown and tinted by whether it fits. A
        /// collider on the mask without that component logs an error, leaves m_CurrentArea null and
        /// does not move the ghost.
        /// </summary>
        protected virtual void MoveGhostWithRaycastHit(RaycastHit raycast)
        {
            m_CurrentArea = raycast.collider.GetComponent<IPlacementArea>();

            if (m_CurrentArea == null)
            {
                Debug.LogError("There is not an IPlacementArea attached to the collider found on the m_PlacementAreaMask");
                return;
            }

            m_GridPosition = m_CurrentArea.WorldToGrid(raycast.point, m_CurrentTower.controller.dimensions);

            TowerFitStatus gridStatus = m_CurrentArea.Fits(m_GridPosition, m_CurrentTower.controller.dimensions);

            m_CurrentTower.Show();

            m_GhostPlacementPossible = gridStatus == TowerFitStatus.Fits && IsValidPurchase();

            m_CurrentTower.Move(raycast.point, m_CurrentArea.transform.rotation, m_GhostPlacementPossible);
        }

        /// <summary>
        /// Clears m_CurrentArea, so fit checks fail until the grid is hit again. When not hiding,
        /// the ghost follows any collider hit, flattened to y = 0 and shown as invalid; with no hit
        /// it stays where it was.
        /// </summary>
        protected virtual void MoveGhostOntoWorld(Ray ray, bool hideWhenInvalid)
        {
            m_CurrentArea = null;
            if (!hideWhenInvalid)
            {
                RaycastHit hit;
                Physics.Raycast(ray, out hit, float.MaxValue);
                if (hit.collider == null)
                    return;

                m_CurrentTower.Show();
                var posPOint = hit.point;
                posPOint.y = 0.0f;

                hit.point = posPOint;
                m_CurrentTower.Move(hit.point, hit.collider.transform.rotation, false);
            }
            else
            {
                m_CurrentTower.Hide();
            }
        }
        
        /// <summary>
        /// Used by BuyTower(UIPointer). If the last cell fits, it places at the drag level, plays
        /// the elf entry effect, resets the drag level and removes the ghost. A non-fitting cell
        /// leaves everything unchanged.
        /// </summary>
        protected void PlaceGhost(UIPointer pointer)
        {
            if (m_CurrentArea == null)
                return;
            
            if (m_CurrentArea.Fits(m_GridPosition, m_CurrentTower.controller.dimensions) == TowerFitStatus.Fits)
            {
                Tower newTower = Instantiate(m_CurrentTower.controller);
                newTower.Initialize(m_CurrentArea, m_GridPosition, dragTowerLevel);
                addTower(newTower);

                PlayToAttackEffect(newTower.ElfId, newTower.transform.position);
                dragTowerLevel = 0;
                CancelGhostPlacement();
            }
        }

        /// <summary>
        /// Loads the prefab from Resources on every call, using a path built from ElfId; ElfId 101
        /// gives "UI/DengChang_101". It then uses the common spawn, play and timed-destroy pattern.
        /// </summary>
        public void PlayToAttackEffect(int ElfId, Vector3 worldPos)
        {
            string ssEffectName = string.Format("UI/DengChang_{0}", ElfId);

            var effect = Instantiate(Resources.Load<GameObject>(ssEffectName));
            effect.transform.position = worldPos;

            var newPos = effect.transform.position;
            newPos.y += 5;
            effect.transform.position = newPos;
            var ps = effect.GetComponent<ParticleSystem>();
            if (ps == null)
            {
                ps = effect.transform.GetChild(0).GetComponent<ParticleSystem>();
            }

            ps.Play();
            Destroy(effect, ps.main.duration);
        }

        /// <summary>
        /// Clears any earlier hit first so callers can rely on raycast.HasValue. Over UI it stays
        /// empty unless force is set.
        /// </summary>
        protected void PlacementAreaRaycast(ref UIPointer pointer, bool force = false)
        {
            pointer.raycast = null;

            if (pointer.overUI && !force)
                return;

            RaycastHit ghostHit;
            if (Physics.Raycast(pointer.ray, out ghostHit, float.MaxValue, placementAreaMask))
            {
                pointer.raycast = ghostHit;
            }
        }

        /// <summary>
        /// Unlike PlacementAreaRaycast this does not reset, so a miss leaves wavelineHit and
        /// overWaveLine as the caller set them; SkillPlayEndDrag starts with false.
        /// </summary>
        protected void WavelineAreaRaycast(ref UIPointer pointer)
        {
            RaycastHit ghostHit;
            if (Physics.Raycast(pointer.ray, out ghostHit, float.MaxValue, waveLineMask))
            {
                pointer.wavelineHit = ghostHit;
                pointer.overWaveLine = true;
            }
        }

        /// <summary>
        /// Writes into the same wavelineHit and overWaveLine fields as the wave-line cast, so
        /// callers test them the same way.
        /// </summary>
        protected void BattleAreaRaycast(ref UIPointer pointer)
        {
            RaycastHit ghostHit;
            if (Physics.Raycast(pointer.ray, out ghostHit, float.MaxValue, battleAreaMask))
            {
                pointer.wavelineHit = ghostHit;
                pointer.overWaveLine = true;
            }
        }

        protected void updateSceneTowerUpgradeStatus()
        {
        }

        /// <summary>
        /// Re-evaluates the buy button: it tries enabling when disabled, then disables it if the
        /// price exceeds currency. With price 30, currency 25 disables it and a rise to 35 enables
        /// it. In build mode it also recomputes the ghost's fit, snaps the ghost to its cell, and
        /// raises ghostBecameValid on a false-to-true change.
        /// </summary>
        protected virtual void OnCurrencyChanged()
        {
            if(tdBuyDisable)
                enableRandomTowerBtn();
            if (TowerPrice.instance.currentTowerPrice > EndlessLevelManager.instance.Currency.currentCurrency)
                disableRandomTowerBtn();
            updateSceneTowerUpgradeStatus();
            if (!isBuilding || m_CurrentTower == null || m_CurrentArea == null)
                return;

            bool gridIsValid = m_CurrentArea.Fits(m_GridPosition, m_CurrentTower.controller.dimensions) == TowerFitStatus.Fits && IsValidPurchase();

            m_CurrentTower.Move(m_CurrentArea.GridToWorld(m_GridPosition, m_CurrentTower.controller.dimensions), m_CurrentArea.transform.rotation, gridIsValid);

            if (gridIsValid && !m_GhostPlacementPossible && ghostBecameValid != null)
            {
                m_GhostPlacementPossible = true;
                ghostBecameValid();
            }
        }
        
        /// <summary>
        /// Hooked by SelectTower, so a selected tower that is removed clears the selection.
        /// </summary>
        protected void OnTowerDied(DamageableBehaviour targetable)
        {
            DeselectTower();
        }
        
        /// <summary>
        /// Does not destroy a previous ghost. SetToDragMode and SetToBuildMode cancel any existing
        /// ghost before calling this.
        /// </summary>
        private void SetUpGhostTower([NotNull]Tower towerToBuild)
        {
            if (towerToBuild == null)
            {
                throw new ArgumentNullException("towerToBuild");
            }

            m_CurrentTower = Instantiate(towerToBuild.towerGhostPrefab);
            m_CurrentTower.Initialize(towerToBuild);
        }

        /// <summary>
        /// Each frame ticks the game-over timer and the GrowUp timers, then recomputes the
        /// light-tower bonuses.
        /// </summary>
        void Update()
        {
            // 游戏结束计时
            if (overTimer != null)
                overTimer.Tick(Time.deltaTime);
            // Iterates from the end because a timer callback can remove its own entry through
            // delTower (growUpTower to DisplaceTower). A forward loop would then skip the next
            // timer.
            for (int iLoop = listTowerTimer.Count -1; iLoop >= 0 ; --iLoop )
            {
                listTowerTimer[iLoop].Tick(Time.deltaTime);
            }

            updateLightTowerAttRise();
        }

        /// <summary>
        /// Recomputed from scratch every frame. First it zeroes attackRise for towers in grid row
        /// 2, columns 0 to 5 (MAX_TOWERNUM / 3 = 6). Then each LightTower there gives its left and
        /// right neighbours 0.1. A LightTower at column 3 sets columns 2 and 4; two LightTowers at
        /// 2 and 4 both set column 3, which stays 0.1 rather than adding up.
        /// </summary>
        protected void updateLightTowerAttRise()
        {
            int rowIdx = 2; //火塔所在行
            int maxFireTowerIdx = MAX_TOWERNUM / 3;//场上最多火塔数

            // 清空相邻火塔攻击力
            for (int i = 0; i < maxFireTowerIdx; ++i)
            {
                Tower fireTower = FindTowerWithGridIdx(i, rowIdx);
                if (fireTower)
                    fireTower.attackRise = 0;
            }

            // 重新设置相邻火塔攻击力相应效果
            for (int i = 0; i < maxFireTowerIdx; ++i)
            {
                Tower fireTower = FindTowerWithGridIdx(i, rowIdx);
                if (fireTower &&
                    fireTower.towerFeature == EFeatureTower.LightTower)
                {
                    int nextFireTowerIdx = i - 1;
                    if (nextFireTowerIdx >= 0)
                    {
                        fireTower = FindTowerWithGridIdx(nextFireTowerIdx, rowIdx);
                        if (fireTower)
                            fireTower.attackRise = 0.1f;
                    }

                    nextFireTowerIdx = i + 1;
                    if (nextFireTowerIdx < maxFireTowerIdx)
                    {
                        fireTower = FindTowerWithGridIdx(nextFireTowerIdx, rowIdx);
                        if (fireTower)
                            fireTower.attackRise = 0.1f;
                    }
                }
            }
        }
    }
}
