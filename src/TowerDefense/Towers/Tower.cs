/*
 * Runs one placed tower. Initialize puts it on a placement area's cells, builds its level instance
 * and hooks level state events, and Remove and OnDestroy undo that work. The level is a child
 * TowerLevel that SetLevel replaces outright, so upgrades, downgrades and attack mode all pass
 * through SetLevel or the bInAttackMode setter. Per-cell gauges for bullets, energy and freeze
 * breath are fetched from the placement area by grid position and held only while this tower's
 * function uses them. Update runs a bondage bubble sequence: a warning countdown, then a bubble
 * that lifts the tower and blocks attacks while taps shorten it, then a burst.
 */
using System.Collections.Generic;
using UnityEngine;
using ActionGameFramework.Health;
using Core.Utilities;
using TowerDefense.Targetting;
using TowerDefense.Towers.Placement;
using TowerDefense.Level;
using System;
using Core;
using DG.Tweening;
using TeldeVio;
using UnityEngine.Events;
using LitJson;
using TowerDefense.UI.HUD;
using TowerDefense.UI;
using Random = UnityEngine.Random;
using TowerDefense.Agents;

namespace TowerDefense.Towers {
   public class Tower : Targetable {
        public string towerName;
        /// <summary>
        /// Number of grid cells the tower covers; Initialize occupies these cells and Remove clears
        /// them.
        /// </summary>
        public IntVector2 dimensions;
        public EFeatureTower towerFeature;
        public ETowerFuntion eTowerFuntion;
        [HideInInspector]
        public BulletUICtl bulletCtl;
        [HideInInspector]
        public EnergyUICtl energyCtl;
        [HideInInspector]
        public FreezeBreath FreezeBreathCtrl;

        /// <summary>
        /// Prefab that SetLevel instantiates under this tower; the live copy is CurrentTowerLevel.
        /// </summary>
        [SerializeField]
        private TowerLevel towerLevel;

        // 精灵unlockElf的ID
        public int ElfId;

        public TowerLevel CurrentTowerLevel { get; private set; }

        /// <summary>
        /// Zero-based level; SetLevel keeps it in 0 to ElfUpgradeData.MaxTowerLevel - 1 and shows
        /// it to the player as level + 1.
        /// </summary>
        public int currentLevel { get; set; }
        public float attackRise { get; set; }

        /// <summary>
        /// Freeze breath gauge progress stored by SetTowerUICtlProcess; a value of 10 is stored as
        /// 0.
        /// </summary>
        public int FreezeBreathProgressOffset { get; set; }

        /// <summary>
        /// Passed to each new TowerLevel in SetLevel.
        /// </summary>
        public LayerMask enemyLayerMask;

        protected bool m_bInAttackMode = false;

        /// <summary>
        /// Setting true pushes attack state into the level, reports this column's elf id and level
        /// to whichever manager owns this side, and shows the right gauge. Setting false only
        /// updates the level, so managers keep the last reported values.
        /// </summary>
        public bool bInAttackMode {
            get { return m_bInAttackMode; }
            set
            {
                m_bInAttackMode = value;
                // Runs before the side check, so attack state is applied even when no level
                // manager exists.
                CurrentTowerLevel.SetAffectorState(m_bInAttackMode, gridPosition.x);
                CurrentTowerLevel.SetAttackState(value);
                if (value)
                {
                    if (opponentSide)
                    {
                        OpponentMgr.instance.SetTowerAttID(gridPosition.x, ElfId, currentLevel);
                    }
                    else
                    {
                        if (LevelManager.instanceExists)
                        {
                            LevelManager.instance.SetTowerAttID(gridPosition.x, ElfId, currentLevel);
                            WaveLineSelMgr.instance.attackTowerFixed(gridPosition.x);
                        }
                        else if (EndlessLevelManager.instanceExists)
                        {
                            EndlessLevelManager.instance.SetTowerAttID(gridPosition.x, ElfId, currentLevel);
                            EndlessWaveLineManager.instance.AttackTowerFixed(gridPosition.x, PlayWaveLineFlash);
                        }
                    }
                    // Gauge lookup needs placementArea, so this setter must not run before
                    // Initialize.
                    OnTowerUICtrl();
                }
            }
        }

        /// <summary>
        /// Exposes the bullet or energy progress value kept by SetTowerUICtlProcess.
        /// </summary>
        public int uiProOffset
        {
            get{ return progressOffset; }
            set{ progressOffset = value; }
        }

        protected int progressOffset;

        /// <summary>
        /// With ElfUpgradeData.MaxTowerLevel at 5, for example, levels run 0 to 4 and only level 4
        /// counts as max.
        /// </summary>
        public bool IsMaxLevel { get { return currentLevel == ElfUpgradeData.MaxTowerLevel - 1; } }

        private bool isBondage;

        /// <summary>
        /// A bound tower cannot attack; clearing the flag gives attacks back.
        /// </summary>
        public bool IsBondage
        {
            get { return isBondage; }
            set
            {
                isBondage = value;
                CanAttack = !value;
            }
        }

        /// <summary>
        /// Seconds the bubble lasts once it appears; each accepted tap in OnPressed takes
        /// BondageClickDecreaseTime off it.
        /// </summary>
        public float BondageTime { get; set; }
        /// <summary>
        /// Seconds before the bubble appears. Update counts down only when this is above zero on
        /// entry, so a value of zero or less skips the bubble and tap prompt.
        /// </summary>
        public float BondageWarningTime { get; set; }

        public bool IsWoodCharge { get; set; }

        public bool opponentSide { get; set; }

        public bool PlayWaveLineFlash { get; set; } = true;
        
        public Agent WoodAimAgent;

        protected GameObject bondageWarningObj;

        protected GameObject bondageObj;

        private GameObject tapObj;

        /// <summary>
        /// Counted from the reset in StartBondage; the third tap hides the tap prompt.
        /// </summary>
        public int BondageTapCount { get; private set; }

        /// <summary>
        /// Gates the lift and drop motion and tap input; shown code only clears it, after the tower
        /// has sunk back.
        /// </summary>
        public bool IsStartBondage { get; set; }

        public float BondageClickDecreaseTime { get; set; } = 1f;

        public bool CanAttack = true;

        /// <summary>
        /// Resting height captured in Start; the tower lifts above it and sinks back to it.
        /// </summary>
        private float originY;

        /// <summary>
        /// The bubble lifts the tower until it is this far above originY.
        /// </summary>
        private float yAdd = 10f;

        private float bombTime;

        /// <summary>
        /// Seconds the tower waits after the bubble bursts before it starts sinking.
        /// </summary>
        private float bombDuration = 0.7f;

        private bool isBombCompleted;

        /// <summary>
        /// Shared by every tower, keyed by grid column, so one column shows at most one tap prompt
        /// at a time; HideTapPrompt frees the key.
        /// </summary>
        private static Dictionary<string, bool> promptDic;

        public TowerPlacementGhost towerGhostPrefab{get { return towerLevel.towerGhostPrefab; }}

        public IntVector2 gridPosition { get; private set; }

        public IPlacementArea placementArea { get; private set; }

        private void Start()
        {
            originY = transform.position.y;
            // Filled by whichever tower starts first; later towers reuse the same table.
            if (promptDic == null)
            {
                promptDic = new Dictionary<string, bool>();
            }
        }

        private void Update()
        {
            HandleBondageBubble();
        }

        /// <summary>
        /// Two parts run each frame. The first moves the tower: while bound it rises with the
        /// bubble, and after release it waits bombDuration and then sinks. The second runs only
        /// while bound and drives the two countdowns that spawn and burst the bubble.
        /// </summary>
        private void HandleBondageBubble()
        {
            if (IsStartBondage)
            {
                if (isBondage)
                {
                    // At 28 units per second, a 10-unit lift with yAdd at 10 takes about 0.36
                    // seconds. Nothing moves until StartBondage has created bondageObj.
                    if (transform.position.y < yAdd + originY && bondageObj != null)
                    {
                        var pos = transform.position;
                        pos.y += 28 * Time.deltaTime;
                        transform.position = pos;

                        pos = bondageObj.transform.position;
                        pos.y += 28 * Time.deltaTime;
                        bondageObj.transform.position = pos;
                    }
                }
                else
                {
                    // Holds the tower in the air while the burst effect plays; with bombDuration
                    // at 0.7 the drop starts after about 0.7 seconds.
                    if (!isBombCompleted)
                    {
                        bombTime += Time.deltaTime;
                        if (bombTime > bombDuration)
                        {
                            isBombCompleted = true;
                        }

                        return;
                    }

                    if (transform.position.y > originY)
                    {
                        var pos = transform.position;
                        // Sinks at 55 units per second and may end slightly below originY, which
                        // also ends the check.
                        pos.y -= 55 * Time.deltaTime;
                        transform.position = pos;
                    }
                    else
                    {
                        IsStartBondage = false;
                    }
                }
            }

            if (!IsBondage)
            {
                return;
            }

            // Warning phase: when it runs out, the warning effect is swapped for the bubble and
            // the tap prompt.
            if (BondageWarningTime > 0)
            {
                BondageWarningTime -= Time.deltaTime;
                if (BondageWarningTime <= 0)
                {
                    DestroyBondageWarningObj();
                    StartBondage();
                    ShowTapPrompt();
                }
            }
            else
            {
                // Bubble phase: taps shorten this countdown, and when it ends the tower is freed
                // and the burst plays.
                BondageTime -= Time.deltaTime;
                if (BondageTime <= 0)
                {
                    DestroyBondageWarningObj();
                    HideTapPrompt();
                    // The setter also restores CanAttack, and the lift branch above switches to
                    // the wait-then-drop path on the next frame.
                    IsBondage = false;
                    Destroy(bondageObj);
                    bondageObj = null;
                    BondageBubbleBomb();
                }
            }
        }

        /// <summary>
        /// Guards against null, so OnDestroy and the countdown can both call it without tracking
        /// state. The particles are stopped and cleared before the object is destroyed.
        /// </summary>
        private void DestroyBondageWarningObj()
        {
            if (bondageWarningObj == null)
            {
                return;
            }

            var ps = bondageWarningObj.transform.GetChild(0).GetComponent<ParticleSystem>();
            ps.Stop();
            ps.Clear();
            Destroy(bondageWarningObj);
            bondageWarningObj = null;
        }

        /// <summary>
        /// Only the first bound tower in a column creates the prompt; other towers in that column
        /// keep tapObj null.
        /// </summary>
        private void ShowTapPrompt()
        {
            string key = $"{gridPosition.x}";
            if (promptDic.ContainsKey(key))
            {
                return;
            }

            promptDic.Add(key, true);

            var prefab = Resources.Load<GameObject>("Prefabs/Endless/BondageBubbleTap");
            tapObj = Instantiate(prefab);
            tapObj.transform.SetParent(Singleton<TowerPlacementGridEndless>.instance.GridContainer.transform, false);
            // Anchored to row 3 of the tower's column, then shifted in world space and raised to
            // height 20.
            Vector3 pos = Singleton<TowerPlacementGridEndless>.instance.GetGridWorldPos(gridPosition.x, 3);
            var ps = tapObj.transform.GetChild(0).GetComponent<ParticleSystem>();
            tapObj.transform.position = pos;
            var tempPos = tapObj.transform.position;
            tempPos.x += 5.8f;
            tempPos.z += 3f;
            tempPos.y = 20f;
            tapObj.transform.position = tempPos;
            // The prompt stays placed even without particles; only the play call is skipped.
            if (ps == null)
            {
                return;
            }

            ps.Play();
        }

        /// <summary>
        /// Does nothing if this tower never created the prompt, so another tower's key in promptDic
        /// is left alone.
        /// </summary>
        private void HideTapPrompt()
        {
            if (tapObj != null)
            {
                tapObj.transform.GetChild(0).GetComponent<ParticleSystem>()?.Stop();
                Destroy(tapObj);
                tapObj = null;

                string key = $"{gridPosition.x}";
                if (promptDic.ContainsKey(key))
                {
                    promptDic.Remove(key);
                }
            }
        }

        /// <summary>
        /// Taps count only after the warning is over and while IsStartBondage is set. Each tap
        /// takes BondageClickDecreaseTime (1 second by default) off BondageTime; with 3 seconds
        /// left, three taps end the bubble on the next Update.
        /// </summary>
        public void OnPressed()
        {
            if (!IsStartBondage || BondageWarningTime > 0)
            {
                return;
            }

            BondageTapCount++;
            if (BondageTapCount >= 3)
            {
                HideTapPrompt();
            }

            BondageTime -= BondageClickDecreaseTime;
        }

        /// <summary>
        /// The burst effect removes itself after 1.2 seconds and stops the sound that StartBondage
        /// began.
        /// </summary>
        private void BondageBubbleBomb()
        {
            var prefab = Resources.Load<GameObject>("Prefabs/Endless/BondageBubbleBomb");
            var bomb = Instantiate(prefab);
            bomb.transform.SetParent(Singleton<TowerPlacementGridEndless>.instance.GridContainer.transform, false);
            bomb.transform.position = transform.position;
            bomb.transform.GetChild(0).GetComponent<ParticleSystem>().Play();
            Destroy(bomb, 1.2f);
            AudioSourceManager.Ins.StopBossWaterSkill();
        }

        /// <summary>
        /// Resets the tap count and burst timer so each binding starts fresh, then spawns the
        /// bubble over the tower and starts its sound.
        /// </summary>
        private void StartBondage()
        {
            bombTime = 0;
            BondageTapCount = 0;
            isBombCompleted = false;
            var prefab = Resources.Load<GameObject>("Prefabs/Endless/BondageBubble");
            bondageObj = Instantiate(prefab);
            bondageObj.transform.SetParent(Singleton<TowerPlacementGridEndless>.instance.GridContainer.transform, false);
            bondageObj.transform.position = transform.position;
            var pos = bondageObj.transform.position;
            // Cells in row 3 raise the bubble by 2 units; every other row raises it by 1.
            pos.y += gridPosition.y == 3 ? 2f : 1f;
            bondageObj.transform.position = pos;
            bondageObj.transform.GetChild(0).GetComponent<ParticleSystem>().Play();
            AudioSourceManager.Ins.Play(AudioEnum.BossWaterSkill);
        }

        /// <summary>
        /// Places the warning at the tower's cell; Update destroys it when BondageWarningTime runs
        /// out.
        /// </summary>
        public void BondageWarning()
        {
            var prefab = Resources.Load<GameObject>("Prefabs/Endless/BondageBubbleWarning");
            bondageWarningObj = Instantiate(prefab);
            bondageWarningObj.transform.SetParent(Singleton<TowerPlacementGridEndless>.instance.GridContainer.transform, false);
            bondageWarningObj.transform.position = Singleton<TowerPlacementGridEndless>.instance.GetGridWorldPos(gridPosition.x, gridPosition.y);
            bondageWarningObj.transform.GetChild(0).GetComponent<ParticleSystem>().Play();
        }

        /// <summary>
        /// With isClose set, the energy gauge is hidden while the effect plays and shown again when
        /// it stops. The effect goes to the own side's area for either UI mode, or to the
        /// opponent's current area.
        /// </summary>
        public void PlayEnergyEffect(bool play,bool isClose = true)
        {
            if (energyCtl != null && isClose)
            {
                energyCtl.gameObject.SetActive(!play);
            }

            if(!opponentSide)
            {
                if(GameUI.instanceExists)
                {
                    GameUI.instance.selfTowerPlaceArea.PlayEnergyEffect(gridPosition.x, play);
                }
                else if(EndlessGameUI.instanceExists)
                {
                    EndlessGameUI.instance.selfTowerPlaceArea.PlayEnergyEffect(gridPosition.x, gridPosition.y, play);
                }
            }
            else
            {
                OpponentMgr.instance.m_CurrentArea.PlayEnergyEffect(gridPosition.x, play);
            }
        }

        /// <summary>
        /// The area effect is sent only for the own side in endless mode; the opponent side changes
        /// only the gauge visibility.
        /// </summary>
        public void PlayFreezeBreathEffect(bool play, bool isClose = true)
        {

            if (FreezeBreathCtrl != null && isClose)
            {
                FreezeBreathCtrl.gameObject.SetActive(!play);
            }
            if (!opponentSide)
            {
               if (EndlessGameUI.instanceExists)
                {
                    EndlessGameUI.instance.selfTowerPlaceArea.PlayFreezeBreathEffect(gridPosition.x, gridPosition.y, play);
                }
            }
        }

        /// <summary>
        /// Hides and releases only the gauge that matches this tower's function; gauges of other
        /// kinds in the cell are left as they are.
        /// </summary>
        public void DisableTowerUICtrl()
        {
            BulletUICtl bUICtrl = placementArea.GetBulletUICtl(gridPosition.x, gridPosition.y);
            if (eTowerFuntion == ETowerFuntion.BULLET && bUICtrl != null)
            {
                bUICtrl.gameObject.SetActive(false);
                bulletCtl = null;
            }

            EnergyUICtl eUICtrl = placementArea.GetEnergyUICtl(gridPosition.x, gridPosition.y);
            if (eTowerFuntion == ETowerFuntion.ENERGY && eUICtrl != null)
            {
                eUICtrl.gameObject.SetActive(false);
                energyCtl = null;
            }

            FreezeBreath FreezeBreathUICtrl = placementArea.GetFreezeBreath(gridPosition.x, gridPosition.y);
            if (eTowerFuntion == ETowerFuntion.FREEZE && FreezeBreathUICtrl != null)
            {
                FreezeBreathUICtrl.gameObject.SetActive(false);
                FreezeBreathCtrl = null;
            }
        }

        /// <summary>
        /// Returns 0 when the cell has no gauge matching the tower's function.
        /// </summary>
        public int GetTowerUICtrlProgress()
        {
            BulletUICtl bUICtrl = placementArea.GetBulletUICtl(gridPosition.x, gridPosition.y);
            if (eTowerFuntion == ETowerFuntion.BULLET && bUICtrl != null)
            {
                return bUICtrl.GetCtlProgress();
            }

            EnergyUICtl eUICtrl = placementArea.GetEnergyUICtl(gridPosition.x, gridPosition.y);
            if (eTowerFuntion == ETowerFuntion.ENERGY && eUICtrl != null)
            {
                return eUICtrl.GetCtlProgress();
            }

            FreezeBreath FreezeBreathUICtrl = placementArea.GetFreezeBreath(gridPosition.x, gridPosition.y);
            if (eTowerFuntion == ETowerFuntion.FREEZE && FreezeBreathUICtrl != null)
            {
                return FreezeBreathUICtrl.CurrentProgress;
            }

            return 0;
        }

        /// <summary>
        /// Bullet progress is stored as given. Energy and freeze progress of 10 is stored as 0, so
        /// pro 10 sets the gauge to 10 but records an offset of 0.
        /// </summary>
        public void SetTowerUICtlProcess(int pro)
        {
            BulletUICtl bUICtrl = placementArea.GetBulletUICtl(gridPosition.x, gridPosition.y);
            if (eTowerFuntion == ETowerFuntion.BULLET && bUICtrl != null)
            {
                bUICtrl.SetCtlProcess(pro);
                progressOffset = pro;
                return;
            }

            EnergyUICtl eUICtrl = placementArea.GetEnergyUICtl(gridPosition.x, gridPosition.y);
            if (eTowerFuntion == ETowerFuntion.ENERGY && eUICtrl != null)
            {
                eUICtrl.SetCtlProcess(pro);
                progressOffset = pro;
                if (progressOffset == 10)
                {
                    progressOffset = 0;
                }
                return;
            }

            FreezeBreath FreezeBreathUICtrl = placementArea.GetFreezeBreath(gridPosition.x, gridPosition.y);
            if (eTowerFuntion == ETowerFuntion.FREEZE && FreezeBreathUICtrl != null)
            {
                FreezeBreathUICtrl.SetCtrlProgress(pro);
                FreezeBreathProgressOffset = pro;
                if (FreezeBreathProgressOffset == 10)
                {
                    FreezeBreathProgressOffset = 0;
                }
                return;
            }
        }

        /// <summary>
        /// Each handler looks up its gauge in this tower's cell, shows and resets the one matching
        /// eTowerFuntion, and hides the others.
        /// </summary>
        protected void OnTowerUICtrl()
        {
            HandleBulletUICtrl();
            HandleEnergyUICtrl();
            HandleFreezeBreathCtrl();
        }

        private void HandleBulletUICtrl()
        {
            BulletUICtl bUICtrl = placementArea.GetBulletUICtl(gridPosition.x, gridPosition.y);
            if (bUICtrl == null)
            {
                return;
            }

            if(eTowerFuntion == ETowerFuntion.BULLET && bUICtrl != null)
            {
                bUICtrl.gameObject.SetActive(true);
                bulletCtl = bUICtrl;
                // A bullet gauge is refilled to full, while energy and freeze gauges below start
                // from zero.
                bUICtrl.ResetToMaxBullet();
            }
            else
            {
                bUICtrl.gameObject.SetActive(false);
                bulletCtl = null;
            }
        }

        private void HandleEnergyUICtrl()
        {
            EnergyUICtl eUICtrl = placementArea.GetEnergyUICtl(gridPosition.x, gridPosition.y);
            if (eTowerFuntion == ETowerFuntion.ENERGY && eUICtrl != null)
            {
                eUICtrl.gameObject.SetActive(true);
                energyCtl = eUICtrl;
                eUICtrl.SetEnergyProgress(0,true);
            }
            else if (eUICtrl != null)
            {
                eUICtrl.gameObject.SetActive(false);
                energyCtl = null;
            }
        }

        private void HandleFreezeBreathCtrl()
        {
            FreezeBreath FreezeBreathUICtrl = placementArea.GetFreezeBreath(gridPosition.x, gridPosition.y);
            if (eTowerFuntion == ETowerFuntion.FREEZE && FreezeBreathUICtrl != null)
            {
                FreezeBreathUICtrl.gameObject.SetActive(true);
                FreezeBreathCtrl = FreezeBreathUICtrl;
                FreezeBreathUICtrl.SetProgress(0, true);
            }
            else if (FreezeBreathUICtrl != null)
            {
                FreezeBreathUICtrl.gameObject.SetActive(false);
                FreezeBreathCtrl = null;
            }
        }

        /// <summary>
        /// Re-shows the gauges this tower holds. Reactivating the tower through showTower does not
        /// do this, because OnDisable hid them.
        /// </summary>
        public void CheckCtrl()
        {
            if(bulletCtl != null)
            {
                bulletCtl.gameObject.SetActive(true);
            }
            if(energyCtl != null)
            {
                energyCtl.gameObject.SetActive(true);
            }
            if(FreezeBreathCtrl != null)
            {
                FreezeBreathCtrl.gameObject.SetActive(true);
            }
        }

        /// <summary>
        /// Hides the held gauges whenever the tower is deactivated, including through
        /// showTower(false) and Destroy.
        /// </summary>
        private void OnDisable()
        {
            if (bulletCtl != null)
            {
                bulletCtl.gameObject.SetActive(false);
            }
            if (energyCtl != null)
            {
                energyCtl.gameObject.SetActive(false);
            }
            if (FreezeBreathCtrl != null)
            {
                FreezeBreathCtrl.gameObject.SetActive(false);
            }
        }

        public void upGradeInSceneTL()
        {
            Debug.Log("Upgrade Tower name is:" + gameObject.name);
            CurrentTowerLevel.PlayUpGradeEffect();
        }

        /// <summary>
        /// opponentSide must be set before this call, because the child Targetter copies it here.
        /// The level state handler added here is removed in OnDestroy.
        /// </summary>
        public virtual void Initialize(IPlacementArea targetArea, IntVector2 destination, int lvl = 0)
        {
            placementArea = targetArea;
            gridPosition = destination;

            if(targetArea != null)
            {
                transform.position = placementArea.GridToWorld(destination, dimensions);
                transform.rotation = placementArea.transform.rotation;
                // 这个顺序不能变化，因为大部分塔的效果（如塔的能量消耗）是不能再塔还显示在GRID上的时候执行的.
                targetArea.Occupy(destination, dimensions);
            }

            // Runs after the position is set, so the new level instance starts at the tower's
            // place.
            SetLevel(lvl);
            if(LevelManager.instanceExists)
            {
                LevelManager.instance.levelStateChanged += OnLevelStateChanged;
            }
            else if(EndlessLevelManager.instanceExists)
            {
                EndlessLevelManager.instance.LevelStateChanged += OnLevelStateChanged;
            }

            Targetter targetter = GetComponentInChildren<Targetter>();
            if(targetter)
            {
                targetter.bOpponent = opponentSide;
            }
            else
            {
                Debug.Log("在当前的Tower中找不到Targetter.");
            }
        }

        public System.Action towerDeleted;

        public System.Action towerDestroyed;

        /// <summary>显示塔模型</summary>
        public void showTower(bool vis)
        {
            if(vis)
            {
                this.gameObject.SetActive(true);
            }
            else
            {
                this.gameObject.SetActive(false);
            }
        }

        public void KillTower()
        {
            Kill();
        }

        /// <summary>
        /// Goes up one level at a time and refuses at the top level.
        /// </summary>
        public virtual bool UpgradeTower() {
            if(IsMaxLevel) {
                return false;
            }
            SetLevel(currentLevel + 1);
            return true;
        }

        /// <summary>
        /// Refuses at level 0; otherwise rebuilds the level instance one step lower.
        /// </summary>
        public virtual bool DowngradeTower() {
            if(currentLevel == 0) {
                return false;
            }
            SetLevel(currentLevel - 1);
            return true;
        }

        /// <summary>
        /// Refuses when the tower is already at max level, even for a lower target. Otherwise it
        /// jumps straight to the level, including a downgrade or the current level.
        /// </summary>
        public virtual bool UpgradeTowerToLevel(int level) {
            if(level < 0 || IsMaxLevel || level >= ElfUpgradeData.MaxTowerLevel) {
                return false;
            }
            SetLevel(level);
            return true;
        }

        public void Sell() {
            Remove();
        }

        /// <summary>
        /// Clears the grid cells before destroying, so the cells are free in the same frame.
        /// </summary>
        public override void Remove() {
            base.Remove();
            attackRise = 0;
            placementArea.Clear(gridPosition, dimensions);
            // The cell's gauges are let go now: a tower put in this cell in the same frame takes them
            // before Destroy would reach OnDisable.
            OnDisable();
            // Cleared so the OnDisable that Destroy triggers later finds no gauges and cannot hide
            // one a new tower in this cell has taken.
            bulletCtl = null;
            energyCtl = null;
            FreezeBreathCtrl = null;
            Destroy(gameObject);
        }

        /// <summary>
        /// Unsubscribes from the same manager Initialize used and removes any bondage objects, the
        /// tap prompt and its column key, and the bubble sound.
        /// </summary>
        protected virtual void OnDestroy()
        {
            if(LevelManager.instanceExists)
            {
                LevelManager.instance.levelStateChanged -= OnLevelStateChanged;
            }
            else if(EndlessLevelManager.instanceExists)
            {
                EndlessLevelManager.instance.LevelStateChanged -= OnLevelStateChanged;
            }
            DestroyBondageWarningObj();
            HideTapPrompt();
            if (bondageObj != null)
            {
                Destroy(bondageObj);
                AudioSourceManager.Ins.StopBossWaterSkill();
            }
        }

        /// <summary>
        /// Out-of-range levels are ignored and leave the tower unchanged. Otherwise the old level
        /// instance is destroyed and a fresh one is built, so anything set on the old instance must
        /// be set again.
        /// </summary>
        protected void SetLevel(int level) {
            if(level < 0 || level >= ElfUpgradeData.MaxTowerLevel) {
                return;
            }

            currentLevel = level;

            if(CurrentTowerLevel != null) {
                Destroy(CurrentTowerLevel.gameObject);
            }

            CurrentTowerLevel = Instantiate(towerLevel, transform);
            CurrentTowerLevel.Initialize(this, enemyLayerMask, configuration.alignmentProvider);
            // The shown level and scale are one-based, so level 0 displays and scales as 1.
            CurrentTowerLevel.SetShowLevel(level + 1);
            CurrentTowerLevel.SetScale(level + 1);
            
            LevelState state = LevelState.Intro;
            if(LevelManager.instanceExists)
            {
                state = LevelManager.instance.levelState;
            }
            else if(EndlessLevelManager.instanceExists)
            {
                state = EndlessLevelManager.instance.EndlessLeveltate;
            }
            bool si = (state == LevelState.AllEnemiesSpawned) || (state == LevelState.SpawningEnemies) ;
            si = false;
            // The new level always starts with its affector off; setting bInAttackMode or a later
            // level state change turns it on again.
            CurrentTowerLevel.SetAffectorState(si, gridPosition.x);
        }

        /// <summary>
        /// Whatever the new level state is, the affector follows the tower's attack mode.
        /// </summary>
        protected virtual void OnLevelStateChanged(LevelState previous, LevelState current)
        {
            bool si = current == LevelState.AllEnemiesSpawned || current == LevelState.SpawningEnemies;
            CurrentTowerLevel.SetAffectorState(this.bInAttackMode, gridPosition.x);
        }
    }
}
