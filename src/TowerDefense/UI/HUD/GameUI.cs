/*
 * Runs the player's side of a tower-defense board from a camera-attached singleton. It keeps the
 * player's towers in a list capped at MAX_TOWERNUM and hands opponent towers to OpponentMgr. A
 * state machine (Normal, Building, BuildingWithDrag, Paused, GameOver) also sets Time.timeScale.
 * While building, a ghost tower follows the pointer through raycasts onto the placement area.
 * Selecting a tower starts a drag: the original is hidden and a ghost of the same type follows the
 * pointer. Dropping it merges it into a same-level twin, moves it to a free attack cell, fires a
 * skill, or restores it. Currency events keep the buy button in step, Update ticks GrowUp timers,
 * and LightTowers boost their neighbours.
 */
using System;
using System.Collections.Generic;
using Core.Health;
using Core.Input;
using Core.Utilities;
using DG.Tweening;
using JetBrains.Annotations;
using TowerDefense.Level;
using TowerDefense.Towers;
using TowerDefense.Towers.Placement;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using TMPro;
namespace TowerDefense.UI.HUD
{
    /// <summary>
    /// Awake reads the Camera from this same object, and every screen-to-world ray here (pointer
    /// wrapping, ghost moves, blood text) goes through it.
    /// </summary>
    [RequireComponent(typeof(Camera))]
    public class GameUI : Singleton<GameUI>
    {
        /// <summary>
        /// Building and BuildingWithDrag both count as isBuilding. SetState freezes time for Paused
        /// and GameOver and unfreezes it when leaving either.
        /// </summary>
        public enum State
        {
            Normal,
            Building,
            Paused,
            GameOver,
            BuildingWithDrag,
        }

		/// <summary>
		/// Tower cap for the player's side. addTower disables the buy button once the list reaches
		/// it, and delTower re-enables only when the count was exactly this before removal.
		/// updateLightTowerAttRise treats MAX_TOWERNUM / 3 = 5 as the number of columns.
		/// </summary>
		public readonly int MAX_TOWERNUM=15;
		public LayerMask placementAreaMask;
		public LayerMask waveLineMask;
		public LayerMask battleAreaMask;
        public LayerMask towerSelectionLayer;
        /// <summary>
        /// Not fixed to the player's board: MoveGhostWithRaycastHit overwrites it with whatever
        /// area the ray hit, and MoveGhostOntoWorld sets it to null. selfTowerPlaceArea and
        /// RandomPlaceTower look it up again by the "PlaceTower" tag when it is null.
        /// </summary>
        private IPlacementArea m_CurrentArea;
		/// <summary>
		/// Cached in Start from the "PlaceTowerOpponent" tag, or found lazily by
		/// RandomOpponentTower. Opponent placement paths return early while it is null.
		/// </summary>
		private IPlacementArea m_OpponentArea;
        public float sphereCastRadius = 1f;
        public LayerMask ghostWorldPlacementMask;

		public RadiusVisualizerController radiusVisualizerController;
        public BuildInfoUI buildInfoUI;
        public Button randomTowerBtn;

        public TextMoveDoTween bloodText;
		public TextMoveDoTween bloodPoison;
		public TextMoveDoTween bloodCrit;
		protected TextMeshProUGUI towerPriceText;
        protected bool tdBuyDisable = false;

        public State state { get; private set; }

        /// <summary>
        /// Grid cell shared by ghost movement, placement and drag end. MoveGhost resets it to
        /// (-1,-1) before raycasting, so negative values mean no cell was hit. RandomPlaceTower
        /// writes it directly just before PlaceTower reads it.
        /// </summary>
        private IntVector2 m_GridPosition;

        private Camera m_Camera;

        /// <summary>
        /// The ghost that follows the pointer; towerToMove is the real tower hidden during a drag.
        /// It is either kept, restored or sold when the drag ends.
        /// </summary>
        private TowerPlacementGhost m_CurrentTower;
        protected TowerDefense.Towers.Tower towerToMove;

		/// <summary>
		/// Last known validity of the ghost's cell. OnCurrencyChanged uses it to raise
		/// ghostBecameValid only on a false-to-true change.
		/// </summary>
		private bool m_GhostPlacementPossible;

        public event Action<State, State> stateChanged;
        public event Action ghostBecameValid;
        public event Action<TowerDefense.Towers.Tower> selectionChanged;
        public TowerDefense.Towers.Tower currentSelectedTower { get; private set; }
        public IntVector2 currentGrid
        {
            get { return m_GridPosition; }
        }
        public bool isTowerSelected { get { return currentSelectedTower != null; } }

		/// <summary>
		/// Level of the tower being dragged, captured in startDragTower. BuyTower and
		/// isValidateCombineTarget compare merge targets against it, and PlaceGhost builds the
		/// moved tower at this level before resetting it to 0.
		/// </summary>
		protected int dragTowerLevel=0;
        /// <summary>
        /// GrowUp timers ticked in Update. towerTimeDic maps each timer's timerID to its tower, so
        /// delTower can drop the timer of a removed tower.
        /// </summary>
        protected List<Timer> listTowerTimer = new List<Timer>();
        protected Dictionary<int, TowerDefense.Towers.Tower> towerTimeDic = new Dictionary<int, Towers.Tower>();
        /// <summary>
        /// Attack-UI progress carried across a drag. It is read from the old tower and written onto
        /// the tower found at the target cell, then cleared.
        /// </summary>
        protected int uiCtlProgresss = 0;
        /// <summary>
        /// Screen offset from the touch point to the selected tower's screen position. MoveGhost
        /// and SkillPlayEndDrag add it to the pointer, so the ghost keeps the tower's position
        /// relative to the finger.
        /// </summary>
        protected Vector2 selTowerOffset = new Vector2(0,0);
        protected bool bLoaded;

		public GameObject TowerUpgradeEffect;
		public GameObject TowerAppearEffect;

		/// <summary>
		/// Lazily fills m_CurrentArea by tag when it is null. After this returns non-null,
		/// m_CurrentArea holds the same area, which DisplaceTower relies on.
		/// </summary>
		public IPlacementArea selfTowerPlaceArea
		{
			get
			{
				if (m_CurrentArea == null) {
					GameObject towerArea = GameObject.FindGameObjectWithTag ("PlaceTower");
					if (towerArea != null) {
						m_CurrentArea = towerArea.GetComponent<IPlacementArea> ();
					}
				}
				return m_CurrentArea;
			}
		}

		protected List<TowerDefense.Towers.Tower> m_listTower = new List<Towers.Tower>();

        /// <summary>
        /// Opponent towers always attack and are registered with OpponentMgr. Player towers attack
        /// only in row y == 2. When the 15th player tower is added, the count reaches MAX_TOWERNUM
        /// and the buy button is disabled.
        /// </summary>
        public void addTower(TowerDefense.Towers.Tower t)
        {
            if (t.opponentSide)
            {
				t.bInAttackMode = true;
                OpponentMgr.instance.addTower(t);
            }
            else
            {
                m_listTower.Add(t);
				if (t.gridPosition.y == 2) {
					t.bInAttackMode = true;
				}
				else {
					t.bInAttackMode = false;
				}

				if(m_listTower.Count >= MAX_TOWERNUM)
				{
					disableRandomTowerBtn ();
				}
            }
        }
		/// <summary>
		/// Searches only the player's list, in insertion order. Opponent towers are found through
		/// OpponentMgr.getTower.
		/// </summary>
		public TowerDefense.Towers.Tower FindTowerWithGridIdx(int x,int y){
			foreach(TowerDefense.Towers.Tower e in m_listTower){
				if (e.gridPosition.x == x && e.gridPosition.y == y) {
					return e;
				}
			}
			return null;
		}
        public bool towerInList(TowerDefense.Towers.Tower t) {
            return m_listTower.Contains(t);
        }
        /// <summary>
        /// Removes a tower's bookkeeping but does not destroy it; callers call Sell themselves. An
        /// attacking tower's UI control is disabled first. At most one timer entry is removed, and
        /// the break after each Remove stops enumeration before the changed collections are read
        /// again.
        /// </summary>
        public void delTower(TowerDefense.Towers.Tower t)
        {
			if (t.bInAttackMode) {
				t.DisableTowerUICtrl ();
			}
            foreach(var item in towerTimeDic)
            {
                if(item.Value == t)
                {
                    foreach(var timer in listTowerTimer)
                    {
                        if(item.Key == timer.timerID)
                        {
                            listTowerTimer.Remove(timer);
                            break;
                        }
                    }
                    towerTimeDic.Remove(item.Key);
                    break;
                }
            }

            if (t.opponentSide)
            {
                OpponentMgr.instance.removeTower(t);
            }
            else {
				// Example: removing a tower when org is 15 leaves 14 and tries to re-enable the
				// button. enableRandomTowerBtn still requires the price to be affordable.
				var org = m_listTower.Count;
                m_listTower.Remove(t);
				if (org == MAX_TOWERNUM) {
					enableRandomTowerBtn();
				}
            }
        }
        /// <summary>
        /// Clears only this object's bookkeeping collections; tower objects and the buy button
        /// state are not touched here.
        /// </summary>
        public void restartLevel() {
            m_listTower.Clear();
            listTowerTimer.Clear();
            towerTimeDic.Clear();
        }
        /// <summary>
        /// Returns the first other tower in list order with the same name and level, or null.
        /// deleteSameLvlTower uses it.
        /// </summary>
        public TowerDefense.Towers.Tower findSameLvlTower(TowerDefense.Towers.Tower t) {
            foreach (var e in m_listTower) {
                if (e != t && e.currentLevel == t.currentLevel && e.towerName == t.towerName) {
                    return e;
                }
            }
            return null;
        }

        public bool isBuilding
        {
            get { return state == State.Building || state == State.BuildingWithDrag; }
        }

        // Call to have the system cancel placing a tower on the map
        // Can be because the user manually cancelled, or that they ran out of money
        public void CancelGhostPlacement()
        {
            if (buildInfoUI != null)
                buildInfoUI.Hide();

            if (m_CurrentTower)
                Destroy(m_CurrentTower.gameObject);

            m_CurrentTower = null;
            SetState(State.Normal);
            DeselectTower();
        }


        public void ChangeToDragMode()
        {
            if (!isBuilding)
                throw new InvalidOperationException("Trying to return to Build With Dragging Mode when not in Build Mode");

            SetState(State.BuildingWithDrag);
        }

        public void ReturnToBuildMode()
        {
            if (!isBuilding)
                throw new InvalidOperationException("Trying to return to Build Mode when not in Drag Mode");

            SetState(State.Building);
        }

        /// <summary>
        /// Setting the current state again returns at once, with no event and no time change.
        /// Leaving Paused or GameOver restores timeScale to 1 before the new state is handled.
        /// </summary>
        private void SetState(State newState)
        {
            if (state == newState)
                return;

            var oldState = state;
            if (oldState == State.Paused || oldState == State.GameOver)
                Time.timeScale = 1.0f;

            switch (newState)
            {
                case State.Building:
                case State.BuildingWithDrag:
                    state = newState;

                    if (stateChanged != null)
                        stateChanged(oldState, state);
                    break;
                case State.Normal:
                    state = newState;

                    if (stateChanged != null)
                        stateChanged(oldState, state);
                    break;
                // Trace from Building to Paused: CancelGhostPlacement first calls
                // SetState(Normal), firing (Building, Normal). Time then freezes, and the Normal
                // case stores Paused and fires (Building, Paused) with the oldState captured
                // above. A BuildingWithDrag ghost is not cancelled here.
                case State.Paused:
                case State.GameOver:
                    if (oldState == State.Building)
                        CancelGhostPlacement();
                    Time.timeScale = 0.0f;
                    goto case State.Normal;
                default:
                    throw new ArgumentOutOfRangeException("newState", newState, null);
            }
        }

        public void GameOver()
        {
            // Entering GameOver sets timeScale to 0 through SetState.
            SetState(State.GameOver);
            // No buy after the end: the button stays disabled, whatever the gold does.
            LevelManager.instance.currency.currencyChanged -= OnCurrencyChanged;
            disableRandomTowerBtn();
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
        /// Needs Normal state. A leftover ghost is destroyed first, and that also clears the
        /// current selection. The new ghost exists before the state changes, so stateChanged
        /// listeners see it.
        /// </summary>
        public void SetToDragMode([NotNull] TowerDefense.Towers.Tower towerToBuild)
        {
            if (state != State.Normal)
                throw new InvalidOperationException("Trying to enter drag mode when not in Normal mode");

			if (m_CurrentTower != null)
                CancelGhostPlacement();

            SetUpGhostTower(towerToBuild);

            SetState(State.BuildingWithDrag);
        }

		/// <summary>
		/// Picks up a placed tower. The library prefab with the same towerName is instantiated
		/// under this transform and used for the ghost, and the original is hidden and remembered
		/// in towerToMove. If no library entry matches, ntower stays null and SetUpGhostTower
		/// throws ArgumentNullException.
		/// </summary>
		public void startDragTower(TowerDefense.Towers.Tower towerOld)
		{
			TowerDefense.Towers.Tower ntower = null;
			foreach (var ntow in LevelManager.instance.towerLibrary)
			{
				if (ntow.towerName == towerOld.towerName)
				{
					ntower = Instantiate(ntow, this.transform);
					break;
				}
			}

			uiCtlProgresss = 0;
			dragTowerLevel = towerOld.currentLevel;
			towerOld.showTower(false);
			towerToMove = towerOld;

			// Progress is carried only for towers in attack mode, that is, player towers in row 2.
			if (towerOld.bInAttackMode) {
				int oldprogress = towerOld.GetTowerUICtrlProgress ();
				uiCtlProgresss = oldprogress;
			}
			SetToDragMode(ntower);
			// Bomb-skill ghosts show their attack area, sized by the dragged tower's level and
			// ElfId.
			if (towerOld.towerFeature == EFeatureTower.Skill_Bomb) {
				m_CurrentTower.SetAttackArea (dragTowerLevel, towerOld.ElfId);
			}
		}

        public void SetToBuildMode([NotNull] TowerDefense.Towers.Tower towerToBuild)
        {
            if (state != State.Normal)
                throw new InvalidOperationException("Trying to enter Build mode when not in Normal mode");

			if (m_CurrentTower != null)
                CancelGhostPlacement();

            SetUpGhostTower(towerToBuild);

            SetState(State.Building);
        }

		/// <summary>
		/// Reads the cell from the last MoveGhost, not from this pointer. The pointer is only used
		/// to check that no tower lies under it. A non-negative cell means MoveGhostWithRaycastHit
		/// ran and set m_CurrentArea.
		/// </summary>
		protected bool isFreeAttackGrid(PointerInfo pinfo)
		{
			UIPointer uiPointer = WrapPointer (pinfo);

			TowerDefense.Towers.Tower selTower = PickTowerInGrid (uiPointer);
			if (selTower != null) {
				return false;
			}
			if (m_GridPosition.x >= 0 && m_GridPosition.y >= 0) {
				if (m_CurrentArea.isFreeAtackPos (m_GridPosition.x, m_GridPosition.y)) {
					return true;
				}
			}
			return false;
		}
		/// <summary>
		/// Same pattern as isFreeAttackGrid, but asks the area whether the cell is a wait-to-buy
		/// cell.
		/// </summary>
		protected bool isWaitBuyAttackGrid(PointerInfo pinfo)
		{
			UIPointer uiPointer = WrapPointer (pinfo);

			TowerDefense.Towers.Tower selTower = PickTowerInGrid (uiPointer);
			if (selTower != null) {
				return false;
			}

			if (m_GridPosition.x >= 0 && m_GridPosition.y >= 0) {
				if (m_CurrentArea.isWaitBuyGrid (m_GridPosition.x, m_GridPosition.y)) {
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// A merge is considered only when the ghost cannot be placed where it is. A max-level
		/// dragged tower never merges. The target must be a different tower with the same name and
		/// the level captured at drag start.
		/// </summary>
		protected bool isValidateCombineTarget(PointerInfo pinfo)
		{
			if (m_CurrentTower == null || !IsGhostAtValidPosition() ) {
				if (towerToMove.IsMaxLevel == true) {
					return false;
				}
				UIPointer uiPointer = WrapPointer (pinfo);
				TowerDefense.Towers.Tower selTower = PickTowerInGrid (uiPointer);
				if (selTower != null && selTower != towerToMove) {
					int level = dragTowerLevel;
					if (towerToMove != null && selTower.currentLevel == level 
						&& selTower.towerName == towerToMove.towerName) {
						
						return true;
					}
				}
			}
			return false;
		}

		/// <summary>
		/// Returns "" when no other tower lies under the pointer; CopyTargetTower checks Length for
		/// that case.
		/// </summary>
		protected string getTargetTowerName(PointerInfo pinfo)
		{
			if (m_CurrentTower == null || !IsGhostAtValidPosition() ) {
				UIPointer uiPointer = WrapPointer (pinfo);
				TowerDefense.Towers.Tower selTower = PickTowerInGrid (uiPointer);
				if (selTower != null && selTower != towerToMove) {
						
					return selTower.towerName;
				}
			}
			return "";
		}

		/// <summary>
		/// Draws random towers until one has no feature, up to 20 retries, then falls back to
		/// getRTower and logs an error. DisplaceTower then puts it one level above the old tower,
		/// capped at 4.
		/// </summary>
		protected void growUpTower(TowerDefense.Towers.Tower tower){
			TowerDefense.Towers.Tower ntower = RandomTower.instance.GetRandomTower (false, false);
			int tryTimes = 20;
			while (ntower.towerFeature != EFeatureTower.NULL) {
				ntower = RandomTower.instance.GetRandomTower (false, false);
				tryTimes--;
				if (tryTimes <= 0) {
					ntower = RandomTower.instance.getRTower ();
					Debug.LogError ("超级循环发生了.");
					break;
				}
			}
			DisplaceTower (ntower, tower, 1);
		}

		/// <summary>
		/// Stops the column's wave lines on both sides and removes a heart. It then sells the tower
		/// in that column's attack row (y = 0 for the opponent, y = 2 for the player) and marks the
		/// cell destroyed.
		/// </summary>
		public void DestroyTowerGrid(int xidx, bool opponent = false) {			
			LevelManager.instance.stopWaveLine (xidx, true);
			LevelManager.instance.stopWaveLine (xidx, false);
			HealthHeartState.instance.killHeart (opponent);
			if (opponent) {
				int yidx = 0;
				TowerDefense.Towers.Tower oppTower = OpponentMgr.instance.getTower (xidx, yidx);
				if (oppTower) {
					delTower (oppTower);
					oppTower.Sell ();
				}
				if (m_OpponentArea != null)
					m_OpponentArea.SetDestroyedGrid (xidx, yidx);
			} else {
				int yidx = 2;
				TowerDefense.Towers.Tower cTower = FindTowerWithGridIdx (xidx, yidx);
				if (cTower) {
					delTower (cTower);
					cTower.Sell ();
				}
				if (selfTowerPlaceArea!=null)
				    selfTowerPlaceArea.SetDestroyedGrid (xidx,yidx);
			}
		}

		/// <summary>
		/// Checks run in order: no ghost restores the tower; a same-level twin merges; a free
		/// attack cell takes a non-feature tower; a feature tower fires its skill; anything else
		/// restores the tower.
		/// </summary>
		public void onEndTowerDrag(PointerInfo pointerInfo)
		{
			bool isFeatureTower = false;
            if (m_CurrentTower == null || m_CurrentTower.controller == null)
            {
                CancelPlaceTower(pointerInfo);
				return;
            }
			if (m_CurrentTower.controller.towerFeature != EFeatureTower.NULL) {
				isFeatureTower = true;
			}
			// If the dragged tower was attacking, its wave line stops first. TryPlaceTower then
			// reaches BuyTower's merge branch, which randomly upgrades the target.
			if (isValidateCombineTarget (pointerInfo))
			{
				if (towerToMove.bInAttackMode) {
					LevelManager.instance.stopWaveLine (towerToMove.gridPosition.x, true);
				}
				TryPlaceTower (pointerInfo);
				return;
			}
			if (isFreeAttackGrid (pointerInfo) && !isFeatureTower) {
				TowerDefense.Towers.Tower towertoRemove = null;
				if (towerToMove != null) {
					towertoRemove = towerToMove;
				}
				// Zero cost, because the tower is being moved, not bought. When nothing is placed
				// (the pointer over UI or off the board), the dragged tower goes back.
				if (!TryPlaceTower (pointerInfo, false, true)) {
					CancelPlaceTower (pointerInfo);
					return;
				}
				
				// The old tower is shown again before Sell, so it is sold in a visible state, as
				// in the other sell paths. towerToMove is cleared so CancelPlaceTower cannot
				// restore it later.
				if (towertoRemove != null) {
					if (towertoRemove.bInAttackMode) {
						LevelManager.instance.stopWaveLine (towertoRemove.gridPosition.x, true);
					}
					delTower (towertoRemove);
					towertoRemove.showTower (true);
					towertoRemove.Sell ();
					towerToMove = null;
					towertoRemove = null;
				}

				{
					// After PlaceGhost, m_GridPosition is the drop cell. The new tower there
					// starts its wave line and gets the saved progress if there was any; for
					// example, 3 is written once and uiCtlProgresss goes back to 0.
					TowerDefense.Towers.Tower cTower = this.FindTowerWithGridIdx (this.m_GridPosition.x, this.m_GridPosition.y);
					if (cTower != null) {
						LevelManager.instance.startWaveLine (this.m_GridPosition.x, false, cTower.ElfId);
						if (uiCtlProgresss > 0) {
							cTower.SetTowerUICtlProcess (uiCtlProgresss);
							Debug.Log ("设置当前的进度:" + uiCtlProgresss);
							uiCtlProgresss = 0;
						}

					}
				}

				return;
			}

            // Feature towers act like spells. If the skill fires, the ghost is dropped and the
            // dragged tower is sold, otherwise it is restored.
            if (isFeatureTower)
            {
                if (SkillPlayEndDrag(pointerInfo) == true)
                {
                    CancelGhostPlacement();
                    if (towerToMove != null)
                    {
                        delTower(towerToMove);
                        towerToMove.showTower(true);
                        towerToMove.Sell();
                        towerToMove = null;
                    }
                }
                else {
                    CancelPlaceTower(pointerInfo);
                    return;
                }
            }
            else {
                CancelPlaceTower(pointerInfo);
                return;
            }

        }
        /// <summary>
        /// Rebuilds the pointer with selTowerOffset and overUI forced false, the same way MoveGhost
        /// does. Fire needs a wave line with a WaveLineSelEffect and attacks that line. Bomb needs
        /// a battle-area hit and bombs at the hit point. Returns true only when a skill fired.
        /// </summary>
        protected bool SkillPlayEndDrag(PointerInfo pointer) {
            PointerInfo newptr = new PointerActionInfo ();
            newptr.currentPosition = pointer.currentPosition;
            newptr.previousPosition = pointer.previousPosition;
            newptr.delta = pointer.delta;
            newptr.startedOverUI = pointer.startedOverUI;
            newptr.currentPosition.x += this.selTowerOffset.x;
            newptr.currentPosition.y += this.selTowerOffset.y;
            UIPointer uiPointer = new UIPointer ();
            uiPointer.overUI = false;
            uiPointer.pointer = newptr;            
            uiPointer.overWaveLine = false;
            uiPointer.ray = m_Camera.ScreenPointToRay (newptr.currentPosition);
            int TowerElfID = towerToMove.ElfId;
            int level = towerToMove.currentLevel;
            if (m_CurrentTower.controller.towerFeature == EFeatureTower.Skill_Fire) {
                WavelineAreaRaycast (ref uiPointer);
                if (uiPointer.overWaveLine) {
                    WaveLineSelEffect selMgr = uiPointer.wavelineHit.Value.collider.GetComponent<WaveLineSelEffect> ();
                    if (selMgr) {
                        WaveLineSelMgr.instance.PlayWaveLineEffect (selMgr.waveLineId);
                        AgentInsManager.instance.ExecWavelineAttack (selMgr.waveLineId, TowerElfID, level, false);
                        return true;
                    }
                }
            }else if (m_CurrentTower.controller.towerFeature == EFeatureTower.Skill_Bomb) {
                BattleAreaRaycast (ref uiPointer);
                if (uiPointer.overWaveLine) {
                    WaveLineSelMgr.instance.PlayBattleAreaBombEffect (uiPointer.wavelineHit.Value.point);
                    AgentInsManager.instance.ExecBombAttack (uiPointer.wavelineHit.Value.point, TowerElfID, level, false);
                    return true;
                }
            }
            return false;
        }

		/// <summary>
		/// Restores a hidden dragged tower. A CopyCat tries to copy the tower under the pointer
		/// instead, and any other tower becomes the selection again. The method always ends in
		/// Normal state.
		/// </summary>
		protected void CancelPlaceTower(PointerInfo pointerInfo){
			CancelGhostPlacement ();
			if(towerToMove){
				towerToMove.showTower (true);
                if (towerToMove.towerFeature == EFeatureTower.CopyCat)
                {
                    CopyTargetTower(pointerInfo);
                }
                else {
                    currentSelectedTower = towerToMove;
                }
				towerToMove = null;
			}
			SetState (State.Normal);            
		}

		/// <summary>
		/// Turns the name of the tower under the pointer into a library tower. The CopyCat is then
		/// sold and replaced at its own cell by a level-0 copy. The position is given, so
		/// RandomPlaceTower charges nothing, and towerToMove is cleared first so RandomPlaceTower
		/// does not sell it again.
		/// </summary>
		protected void CopyTargetTower(PointerInfo pointerInfo){
			string ntower = getTargetTowerName (pointerInfo);
            TowerDefense.Towers.Tower tow = null; 
            if (ntower.Length > 0) {
                tow = RandomTower.instance.getTowerByName(ntower);
            }
            
			currentSelectedTower = towerToMove;
			if (tow != null) {
				int posx = currentSelectedTower.gridPosition.x;
				int posy = currentSelectedTower.gridPosition.y;
				currentSelectedTower.Sell();
				delTower(currentSelectedTower);
				towerToMove = null;
				RandomPlaceTower (tow, posx, posy, 0,false);
			}
		}

		/// <summary>
		/// true when BuyTower placed or merged a tower.
		/// </summary>
		public bool TryPlaceTower(PointerInfo pointerInfo,bool force=false, bool zeroCost=false)
		{
			// force skips the over-UI check both here and in PlacementAreaRaycast, so a drop over
			// a UI element can still place a tower.
			UIPointer uiPointer = WrapPointer (pointerInfo);
			if (uiPointer.overUI && !force) {
				Debug.Log ("在UI上了，直接返回");
				return false;
			}
			return BuyTower (uiPointer, force, zeroCost);
		}

        /// <summary>
        /// Returns null when the pointer is over UI, even if the ray hit a tower, or when the hit
        /// collider has no Tower component.
        /// </summary>
        protected TowerDefense.Towers.Tower PickTowerInGrid(UIPointer pointer)
        {
            RaycastHit hit;
            if (!Physics.Raycast(pointer.ray, out hit, float.MaxValue, towerSelectionLayer) || pointer.overUI)
                return null;

            TowerDefense.Towers.Tower tower = hit.collider.GetComponent<TowerDefense.Towers.Tower>();

            if (tower != null)
                return tower;

            return null;
        }

        /// <summary>
        /// Over UI with hideWhenInvalid, the ghost is hidden and keeps its last cell. Otherwise
        /// MoveGhost applies the drag offset and raycasts.
        /// </summary>
        public void TryMoveGhost(PointerInfo pointerInfo, bool hideWhenInvalid = true)
        {
            if (m_CurrentTower == null)
                return;

            UIPointer uiPointer = WrapPointer(pointerInfo);

            if (uiPointer.overUI && hideWhenInvalid)
            {
                m_CurrentTower.Hide();
                return;
            }

            MoveGhost(uiPointer, hideWhenInvalid);
        }

        public void SetupRadiusVisualizer(TowerDefense.Towers.Tower tower, Transform ghost = null)
        {
        }

        public void HideRadiusVisualizer()
        {
        }

        /// <summary>
        /// Needs Normal state. The tower's removed event is hooked so its destruction deselects it.
        /// Selecting also starts a drag at once.
        /// </summary>
        public void SelectTower(TowerDefense.Towers.Tower tower)
        {
            if (state != State.Normal)
                throw new InvalidOperationException("Trying to select whilst not in a normal state");

            DeselectTower();

            currentSelectedTower = tower;

            if (currentSelectedTower != null)
                currentSelectedTower.removed += OnTowerDied;

			startDragTower(tower);
        }
		/// <summary>
		/// Swaps the selection to the match, sells it and puts the previous selection back.
		/// SellSelectedTower needs Normal state, and selectionChanged(null) still fires in between.
		/// </summary>
		public bool deleteSameLvlTower(TowerDefense.Towers.Tower tower)
		{
            TowerDefense.Towers.Tower sTower = findSameLvlTower(tower);
            if (sTower == null) return false;
            TowerDefense.Towers.Tower cTower = currentSelectedTower;
            currentSelectedTower = sTower;
            SellSelectedTower();
            currentSelectedTower = cTower;
            return true;
        }

        /// <summary>
        /// A max-level tower returns silently without deselecting. Any other tower is upgraded in
        /// place and then deselected.
        /// </summary>
        public void UpgradeSelectedTower()
        {
            if (state != State.Normal)
                throw new InvalidOperationException("Trying to upgrade whilst not in Normal state");

            if (currentSelectedTower == null)
                throw new InvalidOperationException("Selected Tower is null");

            if (currentSelectedTower.IsMaxLevel)
                return;

            currentSelectedTower.UpgradeTower();
            DeselectTower();
        }
        /// <summary>
        /// Replaces the selected tower with a random one level higher at the same cell. A plain
        /// tower may become any name (limit ""), while a feature tower stays its own kind. Example:
        /// a plain level-1 tower at (2,2) becomes randomTower(2,2,2,""). Returns false only at max
        /// level.
        /// </summary>
        protected bool randomUpgradeTower() {
            if (state != State.Normal)
                throw new InvalidOperationException("Trying to upgrade whilst not in Normal state");

            if (currentSelectedTower == null)
                throw new InvalidOperationException("Selected Tower is null");

            if (currentSelectedTower.IsMaxLevel)
                return false;
            string limitTowerName = currentSelectedTower.towerName;
            if (currentSelectedTower.towerFeature == EFeatureTower.NULL) {
                limitTowerName = "";
            }
            int oldLvl = currentSelectedTower.currentLevel + 1;
            int posx = currentSelectedTower.gridPosition.x;
            int posy = currentSelectedTower.gridPosition.y;
            currentSelectedTower.Sell();

            delTower(currentSelectedTower);
            RandomTower.instance.randomTower(posx,posy, oldLvl, limitTowerName);

            DeselectTower();

            return true;
        }

        /// <summary>
        /// Needs Normal state and a selection, and throws otherwise. The tower is sold, removed
        /// from the lists and deselected.
        /// </summary>
        public void SellSelectedTower()
        {
            if (state != State.Normal)
                throw new InvalidOperationException("Trying to sell tower whilst not in Normal state");

            if (currentSelectedTower == null)
                throw new InvalidOperationException("Selected Tower is null");

            currentSelectedTower.Sell();
            delTower(currentSelectedTower);
            DeselectTower();
        }

        /// <summary>
        /// Parameterless version for button-driven building. It silently does nothing unless a
        /// ghost sits on a fitting cell.
        /// </summary>
        public void BuyTower()
        {
            if (!isBuilding)
                throw new InvalidOperationException("Trying to buy towers when not in Build Mode");

            if (m_CurrentTower == null || !IsGhostAtValidPosition())
                return;
            
            PlaceTower();
        }
		/// <summary>
		/// When the ghost cannot sit where it is, a tower under the pointer with the same name and
		/// level turns this into a merge. A non-matching tower leaves the ghost untouched. An empty
		/// spot falls back to placing onto the placement area. Returns whether a tower was placed
		/// or merged.
		/// </summary>
		public bool BuyTower(UIPointer pointer, bool force=false, bool zeroCost=false)
		{
            // Returns false outside build mode instead of throwing, because drag ends may arrive
            // in any state.
            if (!isBuilding)
                return false;

            if (m_CurrentTower == null || !IsGhostAtValidPosition())
			{
				TowerDefense.Towers.Tower selTower = PickTowerInGrid(pointer);
				if (selTower != null)
				{
					TowerDefense.Towers.Tower ntower = m_CurrentTower.controller;
					int level = dragTowerLevel;
                    if (selTower.currentLevel == level && selTower.towerName == ntower.towerName)
                    {
                        this.CancelGhostPlacement();
                        this.currentSelectedTower = selTower;
                        this.SetState(State.Normal);
                        randomUpgradeTower();
                        return true;
                    }
				}
				else
				{
					PlacementAreaRaycast (ref pointer);
					if (!pointer.raycast.HasValue ||
						pointer.raycast.Value.collider == null) {
						// A drop that hits neither a tower nor the placement area cancels the
						// ghost and returns false. onEndTowerDrag then restores the dragged tower.
						CancelGhostPlacement ();
						return false;
					}

					return PlaceGhost (pointer);
				}
				return false;
			}

			// The ghost's cell fits, so the placement area is raycast again, honouring force, and
			// placement goes through PlaceGhost.
			PlacementAreaRaycast(ref pointer,force);

			if (!pointer.raycast.HasValue || 
				pointer.raycast.Value.collider == null)
            {
                CancelGhostPlacement();
                return false;
            }

			return PlaceGhost(pointer);
        }
        /// <summary>
        /// Plain towers use a per-ElfId resource ("UI/ToBattle_{ElfId}"), and feature towers use
        /// the TowerUpgradeEffect field. The effect spawns 5 units above the tower and is destroyed
        /// after its main duration. The particle system is taken from the root or from the first
        /// child.
        /// </summary>
        public void PlayUpgradeEffect(Towers.Tower newTower)
        {
            GameObject effObj = TowerUpgradeEffect;
            if (newTower.towerFeature == Towers.EFeatureTower.NULL) {
                effObj = Resources.Load<GameObject>(String.Format("UI/ToBattle_{0}", newTower.ElfId));
            }
            GameObject effInstance = Instantiate(effObj);
            effInstance.transform.position = newTower.transform.position;
            Vector3 newPos = effInstance.transform.position;
            newPos.y += 5;
            effInstance.transform.position = newPos;
            ParticleSystem effect = effInstance.GetComponent<ParticleSystem>();
            if (effect == null)
            {
                effect = effInstance.transform.GetChild(0).GetComponent<ParticleSystem>();
            }
            effect.Play();
            Destroy(effInstance, effect.main.duration);
        }

        /// <summary>
        /// Unhooks the died handler before clearing. selectionChanged(null) fires even when nothing
        /// was selected.
        /// </summary>
        public void DeselectTower()
        {
            if (currentSelectedTower != null)
                currentSelectedTower.removed -= OnTowerDied;

            currentSelectedTower = null;

            if (selectionChanged != null)
                selectionChanged(null);
        }

        /// <summary>
        /// Uses the cell from the last ghost move on the chosen side's area. The result must be
        /// exactly TowerFitStatus.Fits, and a missing ghost or area counts as invalid.
        /// </summary>
        public bool IsGhostAtValidPosition(bool opponent = false)
        {
            if (m_CurrentTower == null)
                return false;

            if (!opponent)
            {
                if (m_CurrentArea == null)
                    return false;
            }
            else
            {
                if (m_OpponentArea == null)
                    return false;
            }

            if (opponent)
                return m_OpponentArea.Fits(m_GridPosition, m_CurrentTower.controller.dimensions) == TowerFitStatus.Fits;
            else {
                return m_CurrentArea.Fits(m_GridPosition, m_CurrentTower.controller.dimensions) == TowerFitStatus.Fits;
            }
        }

        // This checks certain variables are in the correct state before purchasing anything
        public bool IsValidPurchase()
        {
            if (!isBuilding)
                throw new InvalidOperationException("Trying to check ghost position when not in a build mode");

            if (m_CurrentTower == null)
                return false;

            if (m_CurrentArea == null)
                return false;
            return true;
        }

		// if opponent then place at Opponent Grid
		public void PlaceTower(int lvl = 0, bool opponent=false, bool isUpgrade = false)
        {
            if (!isBuilding)
                throw new InvalidOperationException("Trying to place tower when not in a Build Mode");

			if ((lvl <= 0) && !IsGhostAtValidPosition(opponent))
                throw new InvalidOperationException("Trying to place tower on an invalid area");


			if (!opponent) {
				if (m_CurrentArea == null)
					return;
			} else {
				if (m_OpponentArea == null)
					return;
			}
            TowerDefense.Towers.Tower tower = Instantiate(m_CurrentTower.controller);
			tower.opponentSide = opponent;
			if (opponent)
				tower.Initialize(m_OpponentArea, m_GridPosition, lvl);
			else {
				tower.Initialize(m_CurrentArea, m_GridPosition, lvl);
			}
			addTower(tower);
            CancelGhostPlacement();
			if (!opponent) {
				if (!isUpgrade) {
					PlayAppearEffect (tower.transform.position);
				}
				else {
					PlayUpgradeEffect (tower);
				}
			}

			// Only level-0 placements go through feature processing, so a GrowUp tower placed at a
			// higher level gets no timer.
			if (lvl == 0) {
				ProcessFeatureTower (tower);
			}
        }

		/// <summary>
		/// Spawns TowerAppearEffect 5 units above the given point. It finds the particle system on
		/// the root or the first child and destroys the object after the system's main duration.
		/// </summary>
		public void PlayAppearEffect(Vector3 worldPos){
			GameObject effObj = Instantiate(TowerAppearEffect);
			effObj.transform.position = worldPos;
			Vector3 newPos = effObj.transform.position;
			newPos.y += 5;
			effObj.transform.position = newPos;
			ParticleSystem effect = effObj.GetComponent<ParticleSystem>();
			if (effect == null) {
				effect = effObj.transform.GetChild (0).GetComponent<ParticleSystem> ();
			}
			effect.Play();
			Destroy(effObj, effect.main.duration);
		}

		/// <summary>
		/// Builds an opponent tower directly at (x, y), without a ghost, marks that cell as a combo
		/// cell and registers the tower. The caller charges for it.
		/// </summary>
		protected void PutOpponentTowerWithLevel(TowerDefense.Towers.Tower nt, int x, int y,
			int lvl = 0)
		{
            if (m_OpponentArea == null)
                return;
			TowerDefense.Towers.Tower tower = Instantiate(nt);
			tower.opponentSide = true;
			IntVector2 pos;
			pos.x = x;
			pos.y = y;
			tower.Initialize(m_OpponentArea, pos,lvl);
			m_OpponentArea.SetComboGrid (x,y);

			addTower(tower);

			if (lvl == 0) {
				ProcessFeatureTower (tower);
			}
		}

		/// <summary>
		/// A GrowUp tower gets a 10-second timer whose callback replaces it with a higher-level
		/// tower. The timer is stored under its timerID so delTower can remove it.
		/// </summary>
		protected void ProcessFeatureTower(TowerDefense.Towers.Tower ctower)
		{
			if (ctower.towerFeature == EFeatureTower.GrowUp) {
				Timer growTimer = new Timer (10f, () => {
					growUpTower (ctower);
				});
				listTowerTimer.Add (growTimer);
				towerTimeDic.Add (growTimer.timerID,ctower);
			}
        }

		/// <summary>
		/// Tells TowerPrice a purchase happened. For the player, it refreshes the price text on the
		/// buy button, finding the "cashText" child the first time, and disables the button if the
		/// new price is above the current currency.
		/// </summary>
		protected void OnSuccessBuyTower(bool opponent=false)
		{
			TowerPrice towerPrice = TowerPrice.instance;
			if (towerPrice == null)
				return;
			towerPrice.onTowerBuySuccess (opponent);
			
			if (!opponent) {
				if (towerPriceText == null) {
					Transform tprice = randomTowerBtn.transform.Find ("cashText");
					if (tprice!=null) {
						towerPriceText = tprice.GetComponent<TextMeshProUGUI> ();
						if (towerPriceText) {
							towerPriceText.text = towerPrice.currentTowerPrice.ToString ();
						}
					}
				} else {
					towerPriceText.text = towerPrice.currentTowerPrice.ToString ();
				}
				if (towerPrice.currentTowerPrice > LevelManager.instance.currency.currentCurrency) {
					disableRandomTowerBtn ();
				}							
			}
		}

        /// <summary>
        /// Greys the price text and sets tdBuyDisable so the next currency change tries to
        /// re-enable the button.
        /// </summary>
        protected void disableRandomTowerBtn() {
			randomTowerBtn.interactable = false;
			if (towerPriceText != null) {
				towerPriceText.color = new Color (0.5f, 0.5f, 0.5f);
			}
			tdBuyDisable = true;
		}
		/// <summary>
		/// Does nothing unless the price is affordable and the list is below the cap. In that case
		/// tdBuyDisable stays true and later currency changes try again.
		/// </summary>
		protected void enableRandomTowerBtn(){
			if (TowerPrice.instance.currentTowerPrice <= LevelManager.instance.currency.currentCurrency) {
				if (m_listTower.Count < MAX_TOWERNUM) {
					if (towerPriceText != null) {
						towerPriceText.color = new Color (1f, 1f, 1f);
					}
					if (randomTowerBtn) {
						randomTowerBtn.interactable = true;
					}
					tdBuyDisable = false;
				}
			}
		}
		/// <summary>
		/// Without a position, a free cell comes from getFreePos(1, 1, true), and both coordinates
		/// negative means no free cell. With a position, the tower is free and TowerPrice is not
		/// told. A level-0 tower starts the opponent wave line in its column.
		/// </summary>
		public void RandomOpponentTower(TowerDefense.Towers.Tower tow, int posx=-1, int posy=-1, int lvl = 0)
		{
            if (m_OpponentArea == null)
            {
                GameObject opptBoardArea = GameObject.FindGameObjectWithTag("PlaceTowerOpponent");
                if (opptBoardArea == null)
                    return;
                m_OpponentArea = opptBoardArea.GetComponent<IPlacementArea>();
                if (m_OpponentArea == null)
                    return;
            }
            var postionDefine = false;
			int valPosX = 0;
			int valPosY = 0;
			if (posx < 0 && posy < 0) {
				IntVector2 npos = m_OpponentArea.getFreePos (1, 1,true);
				if (npos.x < 0 && npos.y < 0) {
					return;
				}
				valPosX = npos.x;
				valPosY = npos.y;
			} else {
				valPosX = posx;
				valPosY = posy;
				postionDefine = true;
			}

			var price = TowerPrice.instance.opponentTowerPrice;
			if (postionDefine) {
				price = 0;
			}
			if(OpponentMgr.instance.currency.TryPurchase(price))
			{
				PutOpponentTowerWithLevel(tow, valPosX, valPosY, lvl);
				if (!postionDefine) {
					OnSuccessBuyTower (true);
				}
				if (lvl == 0) {
					TowerDefense.Towers.Tower oppTow = OpponentMgr.instance.getTower (valPosX, valPosY);
					LevelManager.instance.startWaveLine (valPosX, true, oppTow.ElfId);
				}
			}
		}

		/// <summary>
		/// Skips values that floor to 0, such as 0.7; -0.5 floors to -1 and is shown. The pooled
		/// prefab is chosen by crit, then poison, then normal. For example, a crit of 12.5 shows
		/// "Crt!-12.5". The label is moved under "BattleMainUI", keeping its world position.
		/// </summary>
		public void generateBloodText(Vector3 wpos, float val, bool crit=false, bool poison=false){
			if(Mathf.FloorToInt(val) == 0) {
				return;
			}
			Vector3 screenXY = m_Camera.WorldToScreenPoint (wpos);
			TextMoveDoTween tman = null;
			if (crit) {
				tman = Poolable.TryGetPoolable<TextMoveDoTween> (bloodCrit.gameObject);
			} else if (poison) {
				tman = Poolable.TryGetPoolable<TextMoveDoTween> (bloodPoison.gameObject);
			} else {
				tman = Poolable.TryGetPoolable<TextMoveDoTween> (bloodText.gameObject);
			}
			if (tman) {
				tman.GetComponent<Transform> ().SetParent (GameObject.Find ("BattleMainUI").GetComponent<Transform> (), true);
				string txtVal = "";
				if (crit) {
					txtVal += "Crt!";
				}
				txtVal = txtVal + "-" + val.ToString ();
				tman.moveBloodText (screenXY.x, screenXY.y, txtVal, crit);
			}
		}

		/// <summary>
		/// Caches both boards by tag. Either may be missing, and the lazy lookups elsewhere cover
		/// that.
		/// </summary>
		void Start() {
			
			GameObject towerArea = GameObject.FindGameObjectWithTag("PlaceTower");
			if (towerArea != null) {
				m_CurrentArea = towerArea.GetComponent<IPlacementArea>();
			}
			towerArea = GameObject.FindGameObjectWithTag("PlaceTowerOpponent");
			if (towerArea != null) {
				m_OpponentArea = towerArea.GetComponent<IPlacementArea>();
			}
		}

		/// <summary>
		/// Level is one above the old tower, capped at 4; for example 2 becomes 3, and 4 stays 4.
		/// The old tower is removed and sold before the new one is made on the same side and cell.
		/// For the player's side, m_CurrentArea is filled by the selfTowerPlaceArea check just
		/// above.
		/// </summary>
		public void DisplaceTower(TowerDefense.Towers.Tower newTower, TowerDefense.Towers.Tower oldTower, int lvl = 0)
		{
			int posx = oldTower.gridPosition.x;
			int posy = oldTower.gridPosition.y;
			bool isOpponent = oldTower.opponentSide;
            int level = oldTower.currentLevel + 1;
            if (level > 4) level = 4;
            delTower(oldTower);
            oldTower.showTower (true);
            oldTower.Sell ();

			if (!isOpponent) {
				if (selfTowerPlaceArea == null)
					return;
			} else {
				if (m_OpponentArea == null)
					return;
			}
            IntVector2 gpos;
            gpos.x = posx;
            gpos.y = posy;
			TowerDefense.Towers.Tower tower = Instantiate(newTower);
			tower.opponentSide = isOpponent;
			if (isOpponent)
				tower.Initialize(m_OpponentArea, gpos, level);
			else {
				tower.Initialize(m_CurrentArea, gpos, level);
			}
            addTower(tower);
		}

        /// <summary>
        /// Buys and places a tower without a drag. A random free cell costs the current price and
        /// tells TowerPrice. An explicit cell is free and also sells a pending towerToMove. The
        /// ghost is built and shown, and the state is forced to Building without the Normal check
        /// of SetToBuildMode before PlaceTower.
        /// </summary>
        public void RandomPlaceTower(TowerDefense.Towers.Tower tow, int posx=-1, int posy=-1, int lvl = 0,bool isUpgrade=false)
		{
            if (m_CurrentArea == null)
            {
                GameObject towerArea = GameObject.FindGameObjectWithTag("PlaceTower");
                if (towerArea == null)
                    return;
                m_CurrentArea = towerArea.GetComponent<IPlacementArea>();
                if (m_CurrentArea == null)
                    return;
            }
            var postionDeine = false;
            if (posx < 0 && posy < 0)
            {
                // random position.
                IntVector2 npos = m_CurrentArea.getFreePos(1, 1, false);
                if (npos.x < 0 && npos.y < 0)
                {
                    return;
                }
                m_GridPosition.x = npos.x;
                m_GridPosition.y = npos.y;
            }
            else {
                m_GridPosition.x = posx;
                m_GridPosition.y = posy;
                postionDeine = true;
            }
            
			// A tower without a ghost prefab cannot be placed, because PlaceTower builds from the
			// ghost's controller. This check comes before any currency is spent.
			if (tow.towerGhostPrefab == null)
			{
				return;
			}
			int buyPrice = TowerPrice.instance.currentTowerPrice;
			if (postionDeine) {
				buyPrice = 0;
			}
			var buySucc = LevelManager.instance.currency.TryPurchase (buyPrice);
			if (!buySucc) {
				return;
			}

			SetUpGhostTower(tow);
			m_CurrentTower.Show ();
            if (buySucc)
            {
                if (postionDeine && towerToMove != null)
                {
                    delTower(towerToMove);
                    towerToMove.showTower(true);
                    towerToMove.Sell();
                    towerToMove = null;
                }
                if (!postionDeine)
                {
                    OnSuccessBuyTower(false);
                }
                SetState (State.Building);
                PlaceTower (lvl, false, isUpgrade);
            }
		}

		/// <summary>
		/// Only for Building, not BuildingWithDrag. It raycasts against the ghost's own collider,
		/// ignoring layers and other colliders.
		/// </summary>
		public bool IsPointerOverGhost(PointerInfo pointerInfo)
        {
            if (state != State.Building)
                throw new InvalidOperationException("Trying to tap on ghost tower when not in Build Mode");

            UIPointer uiPointer = WrapPointer(pointerInfo);
            RaycastHit hit;

            return m_CurrentTower.ghostCollider.Raycast(uiPointer.ray, out hit, float.MaxValue);
        }

        /// <summary>
        /// Ignored outside Normal state. A hit tower is selected, which already starts its drag,
        /// and the finger-to-tower offset is recorded for the ghost moves that follow.
        /// </summary>
        public void TrySelectTower(PointerInfo info)
        {
            if (state != State.Normal)
                return;

            var uiPointer = WrapPointer(info);
            RaycastHit hit;
            if (!Physics.Raycast(uiPointer.ray, out hit, float.MaxValue, towerSelectionLayer))
                return;

            TowerDefense.Towers.Tower tower = hit.collider.GetComponent<TowerDefense.Towers.Tower>();
            if (tower != null)
            {
                SelectTower(tower);
                CalSelTowerScreenOffset(info,tower);
            }
        }
        /// <summary>
        /// Example: the tower is at screen (400,300) and the touch at (420,280), so the offset is
        /// (-20,20). A later pointer at (500,500) is treated as (480,520).
        /// </summary>
        protected void CalSelTowerScreenOffset(PointerInfo info,TowerDefense.Towers.Tower tower) {
            Vector3 towerPos = m_Camera.WorldToScreenPoint(tower.transform.position);
            this.selTowerOffset.x = towerPos.x - info.currentPosition.x;
            this.selTowerOffset.y = towerPos.y - info.currentPosition.y;
        }

        public Vector3 GetGhostPosition()
        {
            if (!isBuilding)
                throw new InvalidOperationException("Trying to get ghost position when not in a Build Mode");

            if (m_CurrentTower == null)
                throw new InvalidOperationException("Trying to get ghost position for an object that does not exist");

            return m_CurrentTower.transform.position;
        }

        /// <summary>
        /// Needs Building state. A sphere cast from the screen centre snaps the ghost to the
        /// placement area. Otherwise the ghost is placed on the world without hiding, which also
        /// clears m_CurrentArea.
        /// </summary>
        public void MoveGhostToCenter()
        {
            if (state != State.Building)
                throw new InvalidOperationException("Trying to move ghost when not in Build Mode");

            Ray centerRay = m_Camera.ScreenPointToRay(new Vector2(Screen.width * 0.5f, Screen.height * 0.5f));

            RaycastHit hit;
            if (Physics.SphereCast(centerRay, sphereCastRadius, out hit, float.MaxValue, placementAreaMask))
            {
                MoveGhostWithRaycastHit(hit);
                return;
            }

            MoveGhostOntoWorld(centerRay, false);
        }

        /// <summary>
        /// Sets DOTween capacity to 200 tweens and 10 sequences, starts in Normal state and caches
        /// the camera used for all rays.
        /// </summary>
        protected override void Awake()
        {
            base.Awake();

            DOTween.Init(true, true, LogBehaviour.Verbose).SetCapacity(200, 10);

            state = State.Normal;

            m_Camera = GetComponent<Camera>();
        }

        protected override void OnDestroy()
        {
            // Resets timeScale so a HUD destroyed while paused or after game over does not leave
            // the game frozen.
            base.OnDestroy();

            Time.timeScale = 1.0f;
        }

        /// <summary>
        /// Subscribes only if the LevelManager singleton exists; OnDisable unsubscribes under the
        /// same check.
        /// </summary>
        protected virtual void OnEnable()
        {
			if (LevelManager.instanceExists) {
				LevelManager.instance.currency.currencyChanged += OnCurrencyChanged;
			}
        }

        protected virtual void OnDisable()
        {
			if (LevelManager.instanceExists) {
				LevelManager.instance.currency.currencyChanged -= OnCurrencyChanged;
			}
        }

        /// <summary>
        /// Builds the ray from the raw pointer, without selTowerOffset, so tower picking uses the
        /// real touch point.
        /// </summary>
        protected UIPointer WrapPointer(PointerInfo pointerInfo)
        {
            return new UIPointer()
            {
                overUI = IsOverUI(pointerInfo),
				pointer = pointerInfo,
				overWaveLine = false,                
				ray = m_Camera.ScreenPointToRay(pointerInfo.currentPosition),
            };
        }
        /// <summary>
        /// Maps each pointer to the EventSystem id: the cursor is -1 and mouse button n is -n-1, so
        /// button 0 is -1 and button 1 is -2; touches use their own id. Any other PointerInfo type
        /// throws.
        /// </summary>
        protected bool IsOverUI(PointerInfo pointerInfo)
        {
            var system = EventSystem.current;
            int id;

            if (pointerInfo is MouseCursorInfo)
                id = -1;
            else if (pointerInfo is MouseButtonInfo)
            {
                var mouseButtonInfo = (MouseButtonInfo)pointerInfo;
                id = -mouseButtonInfo.mouseButtonId - 1;
            }
            else if (pointerInfo is TouchInfo)
            {
                var touchInfo = (TouchInfo)pointerInfo;
                id = touchInfo.touchId;
            }
            else throw new ArgumentException("Passed pointerInfo is not a TouchInfo or MouseCursorInfo", "pointerInfo");

            return system.IsPointerOverGameObject(id);
        }

		/// <summary>
		/// Works on a copy of the pointer shifted by selTowerOffset, with overUI forced false. The
		/// cell is reset to (-1,-1) first. A hit on the placement area snaps the ghost. Otherwise,
		/// skill ghosts highlight a wave line or fade their area before the ghost moves onto the
		/// world, which also clears m_CurrentArea.
		/// </summary>
		protected void MoveGhost(UIPointer pointer, bool hideWhenInvalid = true)
        {
			PointerInfo newptr = new PointerActionInfo ();

			newptr.currentPosition = pointer.pointer.currentPosition;
			newptr.previousPosition = pointer.pointer.previousPosition;
			newptr.delta = pointer.pointer.delta;
			newptr.startedOverUI = pointer.pointer.startedOverUI;
			newptr.currentPosition.x += this.selTowerOffset.x;
            newptr.currentPosition.y += this.selTowerOffset.y;

			UIPointer uiPointer = new UIPointer ();
			uiPointer.overUI = false;
			uiPointer.pointer = newptr;
			uiPointer.overWaveLine = false;
			uiPointer.ray = m_Camera.ScreenPointToRay(newptr.currentPosition);

            m_GridPosition.x = -1;
            m_GridPosition.y = -1;
            PlacementAreaRaycast(ref uiPointer);
			if (uiPointer.raycast.HasValue)
            {
                MoveGhostWithRaycastHit(uiPointer.raycast.Value);
                return;
            }
			if (m_CurrentTower.controller.towerFeature == EFeatureTower.Skill_Fire) {
				WavelineAreaRaycast (ref uiPointer);
				if (uiPointer.overWaveLine) {					
					WaveLineSelEffect selMgr = uiPointer.wavelineHit.Value.collider.GetComponent<WaveLineSelEffect> ();
					if (selMgr) {
						selMgr.SetWaveLineSel (true);
					}
				}
			}
            else if (m_CurrentTower.controller.towerFeature == EFeatureTower.Skill_Bomb)
            {
                BattleAreaRaycast(ref uiPointer);
                if (uiPointer.overWaveLine)
                {
                    m_CurrentTower.fadeOutAttackArea();
                }
                
            }

			MoveGhostOntoWorld(uiPointer.ray, hideWhenInvalid);
        }

        /// <summary>
        /// The hit collider must carry an IPlacementArea; if not, an error is logged and the ghost
        /// stays put. The cell comes from WorldToGrid with the tower's dimensions, and the ghost is
        /// drawn as placeable only if it fits and IsValidPurchase passes.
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
            TowerFitStatus fitStatus = m_CurrentArea.Fits(m_GridPosition, m_CurrentTower.controller.dimensions);

            m_CurrentTower.Show();
			m_GhostPlacementPossible = (fitStatus == TowerFitStatus.Fits) && IsValidPurchase();
            m_CurrentTower.Move(raycast.point, m_CurrentArea.transform.rotation, m_GhostPlacementPossible);
        }

        /// <summary>
        /// Clearing m_CurrentArea makes IsGhostAtValidPosition false. With hideWhenInvalid the
        /// ghost is hidden. Otherwise a sphere cast against ghostWorldPlacementMask puts it at
        /// height 0, always shown as not placeable. A miss leaves it where it was.
        /// </summary>
        protected virtual void MoveGhostOntoWorld(Ray ray, bool hideWhenInvalid)
        {
            m_CurrentArea = null;

            if (hideWhenInvalid)
            {
                m_CurrentTower.Hide();
                return;
            }

            RaycastHit hit;
            Physics.SphereCast(ray, sphereCastRadius, out hit, float.MaxValue, ghostWorldPlacementMask);
            if (hit.collider == null)
                return;

            m_CurrentTower.Show();
            Vector3 hitPoint = hit.point;
            hitPoint.y = 0;
            hit.point = hitPoint;
            m_CurrentTower.Move(hit.point, hit.collider.transform.rotation, false);
        }
        /// <summary>
        /// Moves the ghost with hiding on, then checks the fit again. A fitting cell gets a tower
        /// at dragTowerLevel without any charge, and the level resets to 0. The ghost is then
        /// cancelled and the to-battle effect plays. Returns false when nothing was placed.
        /// </summary>
        protected bool PlaceGhost(UIPointer pointer)
        {
			MoveGhost(pointer, true);

			if (m_CurrentArea != null)
			{
				TowerFitStatus fitStatus = m_CurrentArea.Fits(m_GridPosition, m_CurrentTower.controller.dimensions);
				if (fitStatus == TowerFitStatus.Fits)
				{
					TowerDefense.Towers.Tower tower = Instantiate(m_CurrentTower.controller);
					tower.Initialize(m_CurrentArea, m_GridPosition,dragTowerLevel);
					addTower(tower);
					dragTowerLevel = 0;
					this.CancelGhostPlacement();
					this.PlayToAttackEffect(tower.ElfId, tower.transform.position);
					return true;
				}
			}
			return false;
        }
        /// <summary>
        /// Loads the per-ElfId "UI/ToBattle_{ElfId}" resource and plays it 5 units above the point.
        /// The object is destroyed after the particle system's main duration.
        /// </summary>
        public void PlayToAttackEffect(int ElfId, Vector3 worldPos){
            GameObject effObj = Instantiate(Resources.Load<GameObject>(String.Format("UI/ToBattle_{0}", ElfId)));
            effObj.transform.position = worldPos;
            Vector3 newPos = effObj.transform.position;
            newPos.y += 5;
            effObj.transform.position = newPos;
            ParticleSystem effect = effObj.GetComponent<ParticleSystem>();
            if (effect == null)
            {
                effect = effObj.transform.GetChild(0).GetComponent<ParticleSystem>();
            }
            effect.Play();
            Destroy(effObj, effect.main.duration);
        }

        protected void PlacementAreaRaycast(ref UIPointer pointer,bool force=false)
        {
            // Clears any earlier hit first, so callers never see a stale raycast when the pointer
            // is over UI or the ray misses.
            pointer.raycast = null;
			if (pointer.overUI && !force)
            {
                return;
            }
            RaycastHit hit;
            if (Physics.Raycast(pointer.ray, out hit, float.MaxValue, placementAreaMask))
				pointer.raycast = hit;
        }
		/// <summary>
		/// Wave-line and battle-area hits share wavelineHit and overWaveLine. A miss leaves them
		/// unchanged, so callers start from a freshly built pointer with overWaveLine false.
		/// </summary>
		protected void WavelineAreaRaycast(ref UIPointer pointer)
		{
			RaycastHit hit;
			if (Physics.Raycast(pointer.ray, out hit, float.MaxValue, waveLineMask))
            {
                pointer.wavelineHit = hit;
				pointer.overWaveLine = true;
            }
		}
        protected void BattleAreaRaycast(ref UIPointer pointer)
        {
            RaycastHit hit;
            if (Physics.Raycast(pointer.ray, out hit, float.MaxValue, battleAreaMask))
            {
                pointer.wavelineHit = hit;
                pointer.overWaveLine = true;
            }
        }
		/// <summary>
		/// First tries to re-enable a disabled button, then disables it if the price is now
		/// unaffordable. While building, it re-checks the ghost's cell and redraws the ghost there.
		/// ghostBecameValid fires once when the cell turns valid, and only when a listener exists.
		/// </summary>
		protected virtual void OnCurrencyChanged()
        {
			if (tdBuyDisable) {
				enableRandomTowerBtn ();
			}

			if (TowerPrice.instance.currentTowerPrice > LevelManager.instance.currency.currentCurrency) {
				disableRandomTowerBtn ();
			}
            
            if (!isBuilding || m_CurrentTower == null || m_CurrentArea == null)
                return;

            bool isPlaceable = m_CurrentArea.Fits(m_GridPosition, m_CurrentTower.controller.dimensions) == TowerFitStatus.Fits
                               && IsValidPurchase();

            m_CurrentTower.Move(m_CurrentArea.GridToWorld(m_GridPosition, m_CurrentTower.controller.dimensions), m_CurrentArea.transform.rotation, isPlaceable);

            if (isPlaceable && !m_GhostPlacementPossible && ghostBecameValid != null)
            {
                m_GhostPlacementPossible = true;
                ghostBecameValid();
            }
        }

        protected void OnTowerDied(DamageableBehaviour targetable)
        {
            DeselectTower();
        }

        /// <summary>
        /// The ghost is built from the tower's ghost prefab and linked to the tower through
        /// Initialize. Its controller is what PlaceTower and PlaceGhost later instantiate.
        /// </summary>
        private void SetUpGhostTower([NotNull]TowerDefense.Towers.Tower towerToBuild)
        {
            if (towerToBuild == null)
                throw new ArgumentNullException("towerToBuild");

            m_CurrentTower = Instantiate(towerToBuild.towerGhostPrefab);
            m_CurrentTower.Initialize(towerToBuild);
        }

        private void Update() {
            // Ticks backwards because a timer callback can shrink the list: growUpTower leads
            // through DisplaceTower to delTower, which removes that timer.
            for (int i = listTowerTimer.Count - 1; i >= 0; i--) {
                listTowerTimer[i].Tick(Time.deltaTime);
            }
            updateLightTowerAttRise();
        }
        /// <summary>
        /// Runs each frame over row 2, columns 0 to 4. All boosts are reset to 0 first. Then each
        /// LightTower sets 0.1 on its left and right neighbours. Example: LightTowers in columns 1
        /// and 3 both set column 2 to 0.1. The value is assigned, not added, so it does not become
        /// 0.2.
        /// </summary>
        protected void updateLightTowerAttRise() {
            int row = 2;
            int maxcols = MAX_TOWERNUM / 3;
            for (int i = 0; i < maxcols; i++) {
                TowerDefense.Towers.Tower cTower = this.FindTowerWithGridIdx(i, row);
                if (cTower) {
                    cTower.attackRise = 0;
                }
            }
            for (int i = 0; i < maxcols; i++) {
                TowerDefense.Towers.Tower cTower = this.FindTowerWithGridIdx(i, row);
                if (cTower != null && cTower.towerFeature == EFeatureTower.LightTower) {
                    int tgIndex = i - 1;
                    if (tgIndex >= 0) {
                        cTower = this.FindTowerWithGridIdx(tgIndex, row);
                        if (cTower) {
                            cTower.attackRise = 0.1f;
                        }
                    }
                    tgIndex = i + 1;
                    if (tgIndex < maxcols) {
                        cTower = this.FindTowerWithGridIdx(tgIndex, row);
                        if (cTower) {
                            cTower.attackRise = 0.1f;
                        }
                    }
                }
            }
        }

    }
}
