/*
 * Turns keyboard and pointer input into commands on the EndlessGameUI component on the same
 * object. OnEnable hooks pointer events from the InputController singleton, and OnDisable removes
 * the same handlers. Update handles Escape and the number keys each frame. A drag runs in three
 * steps: OnStartDrag picks up a tower and may slow game time, OnDrag moves the ghost, and the
 * release handler places the tower, restores the time scale and schedules ResetDraging. The
 * isDraging flag is shared by these steps and blocks a second drag until that reset has run.
 */
using Core.Input;
using Core.Utilities;
using TeldeVio;
using UnityEngine;
using TowerDefense.Level;
using UnityEngine.EventSystems;

namespace TowerDefense.Input
{
    //挂接在了 LevelManager.instance.GameUI 节点下面 TowerDefense.UI.HUD.EndlessGameUI.cs 
    [RequireComponent(typeof(TowerDefense.UI.HUD.EndlessGameUI))]
    public class EndlessTowerDefenseKeyboardMouseInput : KeyboardMouseInput
    {
        TowerDefense.UI.HUD.EndlessGameUI m_GameUI;
        /// <summary>
        /// Holds the Time.timeScale in force when a drag starts outside newbie mode, so the end of
        /// the drag can put that value back rather than forcing 1.
        /// </summary>
        private float currentTimeScale = 1.0f;

        //记录当前是不是处于拖拽塔的状态中
        protected bool isInDragState;

        float dragTime;

        /// <summary>
        /// Set by OnStartDrag and cleared only by ResetDraging, 0.2 s after release; while it is
        /// set, further startedDrag events are ignored.
        /// </summary>
        bool isDraging;

        protected override void OnEnable()
        {
            base.OnEnable();
            m_GameUI = GetComponent<TowerDefense.UI.HUD.EndlessGameUI>();

            if (InputController.instanceExists)
            {
                InputController input = InputController.instance;
                input.tapped += OnTap;
                input.mouseMoved += OnMouseMoved;

                input.startedDrag += OnStartDrag;
                input.dragged += OnDrag;
                input.pressed += OnPressed;
                // The release event ends a drag, so OnEndDrag runs on every release; its own
                // isDraging check drops releases that had no drag.
                input.released += OnEndDrag;
            }
        }

        protected override void OnDisable()
        {
            // If no InputController instance exists, there is nothing to unsubscribe from.
            if (!InputController.instanceExists)
            {
                return;
            }
            InputController input = InputController.instance;

            input.tapped -= OnTap;
            input.mouseMoved -= OnMouseMoved;

            input.startedDrag -= OnStartDrag;
            input.dragged -= OnDrag;
            input.pressed -= OnPressed;
            input.released -= OnEndDrag;
        }


        protected override void Update()
        {
            //如果有任何要点击
            base.Update();

            if (UnityEngine.Input.GetKeyDown(KeyCode.Escape))
            {
                // In the normal state, Escape first clears a tower selection and pauses only when
                // nothing is selected; in either building state it drops the ghost.
                switch (m_GameUI.state)
                {
                    case TowerDefense.UI.HUD.EndlessGameUI.State.Normal:
                        if (m_GameUI.isTowerSelected)
                        {
                            m_GameUI.DeselectTower();
                        }
                        else
                        {
                            m_GameUI.Pause();
                        }
                        break;
                    case TowerDefense.UI.HUD.EndlessGameUI.State.Building:
                    case TowerDefense.UI.HUD.EndlessGameUI.State.BuildingWithDrag:
                        m_GameUI.CancelGhostPlacement();
                        break;
                    default:
                        break;
                }
            }

            if (EndlessLevelManager.instanceExists)
            {
                var towerLib = EndlessLevelManager.instance.TowerLibrary;
                int size = towerLib.Count;
                // Keys 1 to 9 map to tower library slots 0 to 8, capped by the library size. With
                // 4 towers, kcode is Alpha1 + 4 = Alpha5, so the loop checks keys 1 to 4 and key 3
                // selects towerLib[2]. This arithmetic works because KeyCode.Alpha0 to Alpha9 are
                // consecutive values.
                int deltaIndex = Mathf.Min(9, size);
                KeyCode kcode = KeyCode.Alpha1 + deltaIndex;
                for (KeyCode k = KeyCode.Alpha1; k < kcode; ++k)
                {
                    if (UnityEngine.Input.GetKeyDown(k))
                    {
                        TowerDefense.Towers.Tower selectTower = towerLib[(int)k - (int)KeyCode.Alpha1];
                        // A ghost already being placed is cancelled before the new tower enters
                        // build mode, and the break lets only one key act per frame.
                        if (m_GameUI.isBuilding)
                        {
                            m_GameUI.CancelGhostPlacement();
                        }
                        TowerDefense.UI.HUD.EndlessGameUI.instance.SetToBuildMode(selectTower);
                        TowerDefense.UI.HUD.EndlessGameUI.instance.TryMoveGhost(InputController.instance.basicMouseInfo, true);
                        break;
                    }
                }
                //是否开启了第十个塔的功能
                if (size >= 10)
                {
                    // Key 0 comes after key 9 and selects the tenth tower, in slot 9.
                    if (UnityEngine.Input.GetKeyDown(KeyCode.Alpha0))
                    {
                        TowerDefense.Towers.Tower selectTower = towerLib[9];
                        TowerDefense.UI.HUD.EndlessGameUI.instance.SetToBuildMode(selectTower);
                        TowerDefense.UI.HUD.EndlessGameUI.instance.TryMoveGhost(InputController.instance.basicMouseInfo, true);
                    }
                }
            }
        }

        void OnMouseMoved(PointerInfo pointer)
        {
        }

        protected virtual void OnStartDrag(PointerActionInfo pointer)
        {
            // isDraging is set before the newbie check, so a blocked drag still counts as in
            // progress until release and the reset that follows.
            if (!isDraging)
            {
                Debug.Log("开始拖拽");
                isDraging = true;
                //前期的第一个兵线的第二个守卫塔的时候，这个时候强制不能采用拖拽的方式
                if (GameConfig.IsNewbie && !GameConfig.CanDragTower)
                {
                    Debug.Log("新手不可以拖拽");
                    return;
                }
                m_GameUI.TrySelectTower(pointer);
                m_GameUI.TryMoveGhost(pointer, false);
                // Only a drag that actually picked up a tower gets the darkened ground, the sound,
                // and either half game speed or the tutorial step.
                if (m_GameUI.HasTower)
                {
                    Core.Utilities.Singleton<EndlessUIStart>.instance.SetDarkGround(true);
                    isInDragState = true;
                    AudioSourceManager.Ins.Play(AudioEnum.DragTower);
                    if (!GameConfig.IsNewbie)
                    {
                        currentTimeScale = Time.timeScale;
                        Time.timeScale = 0.5f;
                    }
                    else
                    {
                        GuideCtrl.Ins.BeginDrag5_1();
                    }
                }
            }
        }

        protected override void OnDrag(PointerActionInfo pointer)
        {
            if (isDraging)
            {
                if (pointer == null)
                {
                    return;
                }

                // The ghost moves only while the UI is in a building state; this step checks
                // placement but does not place.
                if (m_GameUI.isBuilding)
                {
                    m_GameUI.TryMoveGhost(pointer, false);
                    m_GameUI.CheckTowerPlaceNew(pointer); //改为只检查是否可以放置
                }
            }            
        }


        protected void OnEndDrag(PointerActionInfo pointer)
        {
            if (isDraging)
            {
                // isInDragState is true only when OnStartDrag picked up a tower, so releases from
                // blocked drags skip placement and the time-scale restore.
                if (isInDragState)
                {
                    Core.Utilities.Singleton<EndlessUIStart>.instance.SetDarkGround(false);
                    m_GameUI.CloseCanPlace();
                    AudioSourceManager.Ins.Play(AudioEnum.PutTower);

                    m_GameUI.CloseCanPlaceRenderer();
                    m_GameUI.onEndTowerDrag(pointer);
                    isInDragState = false;
                    if (!GameConfig.IsNewbie)
                    {
                        Time.timeScale = currentTimeScale;
                    }
                }
                //一定时间以后会进行塔的恢复等操作的，只是放到放置塔的领域进行，但实际应该和上面性质相同
                Invoke("ResetDraging", 0.2f);                
            }
        }

        /// <summary>
        /// Runs through the delayed Invoke in OnEndDrag, which finds it by its name, so renaming it
        /// breaks that call. It reopens dragging and, if the UI still holds a tower, returns the
        /// tower through EndDragCancelPlaceTower.
        /// </summary>
        void ResetDraging()
        {
            isDraging = false;
            Debug.Log("isDraging = false");
            if (m_GameUI.HasTower)
            {
                Debug.LogError("推拽已经结束了，为什么m_GameUI.HasTower是true????,强行恢复塔位");
                m_GameUI.EndDragCancelPlaceTower();
            }
            if (m_GameUI.isBuilding)
            {
                Debug.LogError("推拽已经结束了，为什么 m_GameUI.isBuilding是true????");
            }
        }

        /// <summary>
        /// Passes every press to the UI, whatever the drag state.
        /// </summary>
        private void OnPressed(PointerActionInfo pointer)
        {
            m_GameUI.OnPressed(pointer);
        }

        void OnTap(PointerActionInfo pointer)
        {
        }
    }
}
