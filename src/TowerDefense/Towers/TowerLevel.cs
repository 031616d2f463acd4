/*
 * One level of a tower: its body visuals, level label, border, placement mesh, buff particles and
 * attack animator. Initialize hands every child affector the enemy mask and alignment and stores
 * ParentTower and ElfInfo. GetFireRate and attackRise depend on those, so Initialize must run
 * before Start when an animator is set. Start measures the Attack clip and speeds the animator up
 * so one clip fits in an attack interval. ChangeState drives the animator's state and speed, and
 * LateUpdate returns to Standing once the Attack clip has played through.
 */
using System.Collections.Generic;
using UnityEngine;
using MoreMountains.NiceVibrations;
using TeldeVio;
using TMPro;
using DG.Tweening;
using DarkTonic.MasterAudio;
using Core.Health;
using UnityEngine.UI;
using ActionGameFramework;
using TowerDefense.Affectors;
using TowerDefense.UI.HUD;

namespace TowerDefense.Towers
{
    /// <summary>
    /// A Tower is build of multiple levels.
    /// This class represents a specific level of a tower.
    /// Tower prefabs will have nearly the same structure as this one.
    /// </summary>
    [DisallowMultipleComponent]
    public class TowerLevel : MonoBehaviour, ISerializationCallbackReceiver
    {
        public TowerPlacementGhost    towerGhostPrefab;
        public GameObject             UpgradeEffectPrefab;
        /// <summary>
        /// Filled on first use by Affectors and cleared after deserialization so it is rebuilt.
        /// </summary>
        Affector[]                    m_Affectors = null;

        /// <summary>
        /// Reads ParentTower, so it is valid only after Initialize.
        /// </summary>
        public float                  attackRise { get { return ParentTower.attackRise; }}

        public GameObject             Body;
        public GameObject             AttackBody;
        public MeshRenderer           canPlaceMesh;

        public Animator               ActionAnimator;
        public TextMeshPro            LevelText;
        protected float               fireRate;
        /// <summary>
        /// Name of the animator integer parameter that ChangeState sets from the state value.
        /// </summary>
        protected string              paramName            = "ActionState";
        /// <summary>
        /// Stays 1 unless Start finds the Attack clip longer than one attack interval.
        /// </summary>
        protected float               attackSpeed          = 1f;
        protected float               fireSpeed            = 1f;

        [SerializeField] SpriteRenderer levelBorder;
        [SerializeField] ParticleSystem buffPS;

        public Tower          ParentTower       { get; protected set; }
        public TowerActionState ActionState       { get; protected set; }

        /// <summary>
        /// Slot 0 holds the Standing clip length and slot 1 the Attack clip length; other slots
        /// stay 0.
        /// </summary>
        protected float[]             actionTimeArr;
        public    float               FireSpeed
        {
            get
            {
                return fireSpeed;
            }
            set
            {
                // Negative values clamp to 0. The animator picks up the new speed at once only
                // while attacking; otherwise it applies on the next switch to Attack.
                if (value < 0)
                {
                    value = 0;
                }

                fireSpeed = value;

                if (ActionState == TowerActionState.Attack)
                {
                    ActionAnimator.speed = attackSpeed * fireSpeed;
                }
            }
        }

        [SerializeField] Sprite[] sprites;

        /// <summary>
        /// These are affectors that this tower will have when it is built
        /// </summary>
        protected Affector[] Affectors
        {
            get
            {
                // GetComponentsInChildren also includes affectors on this object itself.
                if (m_Affectors == null)
                    m_Affectors = GetComponentsInChildren<Affector>();
                return m_Affectors;
            }
        }

        public LayerMask mask         { get; protected set; }

        /// <summary>
        /// Generic Initialization required by each Affector
        /// </summary>
        public virtual void Initialize(Tower tower, LayerMask enemyMask, IAlignmentProvider alignment)
        {
            mask = enemyMask;
            foreach (Affector a in Affectors)
            {
                a.Initialize(alignment, mask);
                a.towerPtr = tower;
                a.GetComponent<AttackAffector>();
            }

            ParentTower = tower;
            ElfInfo     = ElfInfoData.GetDataById(tower.ElfId);
        }

        public void SetShowLevel(int level)
        {
            // Levels below 4 show no number. Borders use sprites[level - 1] for levels up to 4 and
            // sprites[4] for 5 and above.
            LevelText.text = level < 4 ? "" : level.ToString();
            this.levelBorder.sprite = (level < 5) ? sprites[level - 1] : sprites[4];
        }

        public void ShowBuffPS()
        {
            if (this.buffPS != null)
                this.buffPS.Play();
        }

        public void SetScale(int level)
        {
            elf_upgrade eData                      = ElfUpgradeData.GetDataById(level);
            // Scale comes from the upgrade table's zoom for that level, applied uniformly on all
            // axes.
            this.transform.localScale              = Vector3.one * eData.zoom;
        }

        void Awake()
        {
            // The placement mesh stays hidden until SetCanPlace turns it on.
            canPlaceMesh.enabled                   = false;
        }

        void Start()
        {
            if (ActionAnimator != null)
            {
                AnimationClip[] clips              = ActionAnimator.runtimeAnimatorController.animationClips;
                        
                actionTimeArr                      = new float[clips.Length];
        
                for (int i = 0; i < clips.Length; i++)
                {
                    if (clips[i].name            == "Standing")
                    {
                        actionTimeArr[0]           = clips[i].length;
                    }
                    else if (clips[i].name       == "Attack")
                    {
                        actionTimeArr[1]           = clips[i].length;
                    }
                }                                  
    
                fireRate                           = GetFireRate();
                // With an Attack clip of 1.5 and fireRate 2, 1.5 exceeds 0.5, so attackSpeed
                // becomes 3 and the clip plays in 0.5 seconds.
                if (actionTimeArr[1]               > 1f / fireRate)
                {
                    attackSpeed                    = actionTimeArr[1] * fireRate;
                }

                SetAttackState(false);
            }
        }

        public float GetFireRate()
        {
            DecreaseTowerAttackCD attackCdAdd      = (DecreaseTowerAttackCD)EndlessBuffManager.instance?.GetBuffInstanceByType(EndlessBuffEffectType.DecreaseTowerAttackCD);            

            // The base value is 1 / b_atkf, so b_atkf 2 gives 0.5. A DecreaseTowerAttackCD buff
            // may replace it, and the result never falls below 0.1.
            return Mathf.Max(attackCdAdd == null ? 1f / ElfInfo.b_atkf : attackCdAdd.GetDecreaseCD(ParentTower.ElfId,1f / ElfInfo.b_atkf), 0.1f);
        }

        public void LateUpdate()
        {
            if (ActionAnimator == null || ActionAnimator.isActiveAndEnabled            == false)
            {
                return;
            }

            AnimatorStateInfo    animatorStateInfo = ActionAnimator.GetCurrentAnimatorStateInfo(0);

            // normalizedTime reaching 1 means the current clip has played to its end once.
            if (ActionState == TowerActionState.Attack      && animatorStateInfo.normalizedTime >= 1)
            {
                ChangeState(TowerActionState.Standing);
            }
        }

        public void SetCanPlace(bool isOn)
        {
            if (canPlaceMesh.enabled != isOn)
            {
                canPlaceMesh.enabled = isOn;
            }
        }

        public void   ChangeState(TowerActionState state)
        {
            if (ActionAnimator == null || ActionAnimator.isActiveAndEnabled == false)
            {
                return;
            }

            ActionState = state;

            // The state is assigned first, so this tests only that the request is Attack; the clip
            // restarts from its start even when already attacking.
            if (ActionState == TowerActionState.Attack   && state == TowerActionState.Attack)
            {
                ActionAnimator.Update(0f);
                ActionAnimator.Play("Attack",0, 0f);
            }

            ActionAnimator.SetInteger(paramName, (int)state);
                                                         
            if (state == TowerActionState.Attack)        
            {                                            
                ActionAnimator.speed = attackSpeed * FireSpeed;
            } 
            else if (state == TowerActionState.Standing)
            {
                // Standing always plays at normal speed, whatever FireSpeed is.
                ActionAnimator.speed = 1f;
            }
        }

        /// <summary>
        /// Null entries are skipped; each remaining affector gets the same enabled flag and wave
        /// line id.
        /// </summary>
        public void SetAffectorState(bool state , int waveline)
        {
            foreach (Affector a in Affectors)
            {
                if (a != null)
                {
                    a.enabled    = state;
                    a.waveLineID = waveline;
                }
            }
        }

        public List<ITowerRadiusProvider> GetRadiusVisualizers()
        {
            var result             = new List<ITowerRadiusProvider>();
            foreach(var affector in Affectors)
            {
                // Only affectors implementing ITowerRadiusProvider are returned, in Affectors
                // order.
                var provider       = affector as ITowerRadiusProvider;
                if (provider != null)
                    result.Add(provider);
            }

            return result;
        }

        public void Kill()
        {
            ParentTower.KillTower();
        }


        public void OnBeforeSerialize() { }
        /// <summary>
        /// Clearing the cache makes the next Affectors access query the children again.
        /// </summary>
        public void OnAfterDeserialize() {   m_Affectors = null; }

        /// <summary>
        /// Entering attack shows AttackBody and hides Body; leaving it changes only the animation
        /// state and does not swap the bodies back.
        /// </summary>
        public void SetAttackState(bool isAttackMode)
        {
            if (isAttackMode)
            {   
                AttackBody.SetActive(isAttackMode);
                Body.SetActive(!isAttackMode);

                ChangeState(TowerActionState.Attack);
            }
            else
            {
                ChangeState(TowerActionState.Standing);
            }
        }

        public elf_info ElfInfo { get; protected set; }

        public void PlayUpGradeEffect()
        {
            if (UpgradeEffectPrefab != null)
            {
                // Create the ground effect
                GameObject groundEffect = Object.Instantiate(UpgradeEffectPrefab);
                groundEffect.transform.position = this.gameObject.transform.position;

                // Play the ground effect
                ParticleSystem psground = groundEffect.GetComponent<ParticleSystem>();
                if (psground == null)
                {	// Fall back to the first child's particle system
                    // Used when the spawned prefab's root has no particle system of its own.
                    psground = groundEffect.transform.GetChild(0).GetComponent<ParticleSystem>();
                }
                var position            = groundEffect.transform.position;
                // The effect height is fixed at 5, whatever the tower's own height.
                position.y              = 5f;
                groundEffect.transform.position = position;
                psground.Play();

                // Destroy the ground effect when finished
                Object.Destroy(groundEffect, psground.main.duration);
            }
        }
    }
}
