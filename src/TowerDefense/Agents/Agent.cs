using ActionGameFramework.Health;
using Core.Health;
using Core.Utilities;
using TeldeVio;
using TowerDefense.Level;
using TowerDefense.Nodes;
using TowerDefense.Towers.Placement;
using TowerDefense.UI.HUD;
using UnityEngine;
using UnityEngine.AI;

namespace TowerDefense.Agents
{
    /// <summary>
    /// An enemy that walks its lane from node to node at its nav speed until the lane's last node,
    /// the home base, which it hurts. Frost, a stun (MoveStopTime) or CanMove false hold it still;
    /// the nav speed, the strongest slow and the speed scale set its pace.
    /// </summary>
    public abstract class Agent : Targetable
    {
        public enum State
        {
            Playing,
            Stopped
        }

        /// <summary>
        /// Buff table ids. DEL is the stun that the bomb skill puts on what it hits.
        /// </summary>
        public enum BUFFTYPE
        {
            DEL = 3
        }

        /// <summary>
        /// Health a home base loses to one agent that reaches it.
        /// </summary>
        protected const float HOMEBASE_DAMAGE = 1f;

        /// <summary>
        /// How far an enhanced bullet knocks the agent back along its lane.
        /// </summary>
        protected const float REPEL_DISTANCE = 2f;

        public SpawnAgentType AgentType;
        public int Id { get; set; }
        public int waveLineID;
        public endless_enemy EnemyData;
        public bool bRespawn;
        public bool CanMove = true;
        public bool IsFrost;
        public float FrostRemainTime;
        public bool HasSlowDownText;
        public AgentHealthBar healthBar;
        /// <summary>
        /// The screen-space bar made under MainUI/BloodUI on Initialize; agents without one show none.
        /// </summary>
        public AgentBlood bloodBarPrefab;
        public ParticleSystem hitEffect;
        public ParticleSystem fireSkillHitEffect;
        public GameObject woodAimEffect;

        protected AgentBlood BloodBar;
        protected NavMeshAgent m_NavMeshAgent;
        protected Node m_CurrentNode;
        protected Node m_NextNode;
        protected State state;
        protected bool isPathBlocked;
        protected Vector3 mDefaultScale;
        /// <summary>
        /// While set, Update walks the agent along its nodes.
        /// </summary>
        protected bool nodeMoveUpdate;
        /// <summary>
        /// The pace of the current frame, after frost, stun and slow.
        /// </summary>
        protected float fMoveSpeed;
        protected bool bInDeathAct;
        protected bool bInDeathState;
        protected float MoveStopTime;
        protected int m_Coin;
        protected float m_SlowRate;
        protected Vector3 m_StartPosition;
        protected Vector3 m_LastPosition;

        public float originalMovementSpeed { get; protected set; }

        public NavMeshAgent navMeshNavMeshAgent
        {
            get { return m_NavMeshAgent; }
        }

        public NavMeshAgent navMeshAgent
        {
            get { return m_NavMeshAgent; }
        }

        public float healthVal
        {
            get { return configuration.currentHealth; }
        }

        /// <summary>
        /// Path length left over the remaining nodes; 0 once detached from the path.
        /// </summary>
        public float distanceToDest
        {
            get
            {
                float distance = 0f;
                Vector3 from = transform.position;
                for (Node node = m_NextNode; node != null; node = node.GetNextNode())
                {
                    distance += Vector3.Distance(from, node.transform.position);
                    from = node.transform.position;
                }
                return distance;
            }
        }

        protected override void Awake()
        {
            base.Awake();
            m_NavMeshAgent = GetComponent<NavMeshAgent>();
        }

        public virtual void Initialize()
        {
            configuration.SetHealth(configuration.maxHealth);
            state = isPathBlocked ? State.Stopped : State.Playing;
            configuration.bInvincible = false;
            bInDeathState = false;
            nodeMoveUpdate = true;
            IsFrost = false;
            MoveStopTime = 0f;
            m_SlowRate = 0f;
            HasSlowDownText = false;
            m_NavMeshAgent.enabled = true;
            m_LastPosition = transform.position;
            if (EndlessLevelManager.instanceExists)
            {
                EndlessLevelManager.instance.IncrementNumberOfEnemies();
            }
            if (bloodBarPrefab != null && BloodBar == null)
            {
                BloodBar = Instantiate(bloodBarPrefab);
                BloodBar.transform.SetParent(GameObject.Find("MainUI/BloodUI").transform, false);
                BloodBar.Target = this;
                configuration.healthChanged += BloodBar.OnHealthChanged;
            }
        }

        /// <summary>
        /// Sets max and current health, the nav speed and the gold the kill gives.
        /// </summary>
        public void SetAgentData(float health, float speed, int coin)
        {
            configuration.maxHealth = health;
            configuration.SetHealth(health);
            originalMovementSpeed = speed;
            m_NavMeshAgent.speed = speed;
            m_Coin = coin;
        }

        /// <summary>
        /// Starts the walk from node toward the lane's end. (null, -1) detaches the agent from its
        /// path and keeps its lane, which AgentInsManager still needs to remove it.
        /// </summary>
        public void SetNode(Node node, int waveLineId)
        {
            m_CurrentNode = node;
            m_NextNode = node == null ? null : node.GetNextNode();
            if (node != null)
            {
                waveLineID = waveLineId;
                m_StartPosition = transform.position;
            }
        }

        public void ChangeNextNode(Node node)
        {
            m_NextNode = node;
        }

        public void ResetAgentToInitialPos()
        {
            transform.position = m_StartPosition;
        }

        public void SetMoveSpeedScale(float scale)
        {
            originalMovementSpeed *= scale;
            m_NavMeshAgent.speed *= scale;
        }

        /// <summary>
        /// Slows do not stack: the strongest one holds until the agent is removed.
        /// </summary>
        public void addSpeedSlowRate(float rate)
        {
            m_SlowRate = Mathf.Max(m_SlowRate, rate);
        }

        /// <summary>
        /// Applies a buff by its table id; only the stun (buff_func 3) acts on agents.
        /// </summary>
        public void SetAgentBuffEffect(int buffEffect)
        {
            buffinfo binfo = JsonDataCenter.GetBuffFromId(buffEffect);
            if (binfo != null && binfo.buff_func[0] == 3)
            {
                SetAgentStopBuff(binfo);
            }
        }

        /// <summary>
        /// buffinfo.last is in milliseconds.
        /// </summary>
        protected virtual void SetAgentStopBuff(buffinfo binfo)
        {
            MoveStopTime = binfo.last / 1000f;
        }

        /// <summary>
        /// Knocks the agent back along its lane, away from the node it walks to.
        /// </summary>
        public void AgentBeRepelled()
        {
            if (m_NextNode == null)
            {
                return;
            }
            Vector3 back = transform.position - m_NextNode.transform.position;
            back.y = 0f;
            float distance = back.magnitude;
            if (distance > 0f)
            {
                transform.position += back * (REPEL_DISTANCE / distance);
            }
        }

        /// <summary>
        /// Plays the hit effect unless it still shows the last hit.
        /// </summary>
        public void PlayOnHit()
        {
            if (hitEffect != null && !hitEffect.isPlaying)
            {
                hitEffect.Play();
            }
        }

        /// <summary>
        /// Restarts the hit effect even while it plays.
        /// </summary>
        public void PlayOnHitImmediately()
        {
            if (hitEffect != null)
            {
                hitEffect.Stop();
                hitEffect.Play();
            }
        }

        public void PlayFireSkillHit()
        {
            if (fireSkillHitEffect != null)
            {
                fireSkillHitEffect.Play();
            }
        }

        public void StopWoodAimEffect()
        {
            if (woodAimEffect != null)
            {
                woodAimEffect.SetActive(false);
            }
        }

        /// <summary>
        /// A killing hit gives the gold, then plays the death. The damage taken by a
        /// wave enemy of the own side is reported for the boss health bar.
        /// </summary>
        public override void TakeDamage(float damageValue, Vector3 damagePoint, IAlignmentProvider alignment)
        {
            float oldHealth = configuration.currentHealth;
            base.TakeDamage(damageValue, damagePoint, alignment);
            if (AgentType == SpawnAgentType.Normal && !opponentAgent)
            {
                EventCenter.Ins.BroadCast((int)EventType.EndlessAgentTaskDamage, oldHealth - configuration.currentHealth);
            }
            if (isDead && !bInDeathState)
            {
                bInDeathState = true;
                GiveReward();
                PlayDeath();
            }
        }

        /// <summary>
        /// Gold goes to the side whose towers made the kill; a wave enemy of the endless level
        /// also lets the drop manager roll its drop.
        /// </summary>
        protected void GiveReward()
        {
            if (EndlessLevelManager.instanceExists)
            {
                EndlessLevelManager.instance.Currency.AddCurrency(m_Coin);
                if (AgentType == SpawnAgentType.Normal)
                {
                    Singleton<EndlessDropManager>.instance.Drop(transform.position);
                }
            }
            else if (opponentAgent && OpponentMgr.instanceExists)
            {
                OpponentMgr.instance.currency.AddCurrency(m_Coin);
            }
            else if (!opponentAgent && LevelManager.instanceExists)
            {
                LevelManager.instance.currency.AddCurrency(m_Coin);
            }
        }

        /// <summary>
        /// Leaves the lane lists at once, so loops that kill a whole lane end.
        /// </summary>
        public virtual void PlayDeath()
        {
            Remove();
        }

        /// <summary>
        /// A wave enemy of the endless level leaves its count here.
        /// </summary>
        public override void Remove()
        {
            Singleton<AgentInsManager>.instance.removeAgent(this);
            if (AgentType == SpawnAgentType.Normal && EndlessLevelManager.instanceExists)
            {
                EndlessLevelManager.instance.DecrementNumberOfEnemies();
            }
            if (BloodBar != null)
            {
                configuration.healthChanged -= BloodBar.OnHealthChanged;
                BloodBar.Hide();
                Destroy(BloodBar.gameObject);
            }
            configuration.SetHealth(0f);
            base.Remove();
            m_NavMeshAgent.enabled = false;
            m_CurrentNode = null;
            m_NextNode = null;
            liveID++;
            bInDeathAct = false;
            MoveStopTime = 0f;
            Poolable.TryPool(gameObject);
        }

        /// <summary>
        /// Ends the grow-in of a spawned boss-skill agent: damage applies from here on.
        /// </summary>
        protected void beDamageStart()
        {
            configuration.bInvincible = false;
        }

        protected abstract void PathUpdate();

        protected abstract void OnPartialPathUpdate();

        protected virtual void Update()
        {
            if (state != State.Playing || !CanMove)
            {
                return;
            }
            float dt = Time.deltaTime;
            if (IsFrost)
            {
                FrostRemainTime -= dt;
                IsFrost = FrostRemainTime > 0f;
            }
            if (MoveStopTime > 0f)
            {
                MoveStopTime -= dt;
            }
            fMoveSpeed = IsFrost || MoveStopTime > 0f ? 0f : m_NavMeshAgent.speed * (1f - m_SlowRate);
            if (isPathBlocked)
            {
                OnPartialPathUpdate();
            }
            else
            {
                PathUpdate();
            }
            if (nodeMoveUpdate && m_NextNode != null)
            {
                MoveAlongPath(fMoveSpeed * dt);
            }
        }

        /// <summary>
        /// Measures the velocity after every move of the frame, tweens and knock-backs included.
        /// </summary>
        protected virtual void LateUpdate()
        {
            if (Time.deltaTime > 0f)
            {
                velocity = (transform.position - m_LastPosition) * (1f / Time.deltaTime);
            }
            m_LastPosition = transform.position;
        }

        /// <summary>
        /// Moves step units on the ground plane toward the next node; on arrival the node after it
        /// becomes the target, and the last node is the home base.
        /// </summary>
        protected void MoveAlongPath(float step)
        {
            Vector3 target = m_NextNode.transform.position;
            target.y = transform.position.y;
            Vector3 offset = target - transform.position;
            float distance = offset.magnitude;
            if (step < distance)
            {
                transform.position += offset * (step / distance);
                return;
            }
            transform.position = target;
            m_CurrentNode = m_NextNode;
            m_NextNode = m_CurrentNode.GetNextNode();
            if (m_NextNode == null)
            {
                HomeBaseReached();
            }
        }

        /// <summary>
        /// The agent leaves without gold, and the PlayerHomeBase on the lane's last node takes the
        /// hit. Its health shows on the lane's cell; when it is used up the cell row falls and the
        /// lane's next home base takes over.
        /// </summary>
        protected void HomeBaseReached()
        {
            PlayerHomeBase homeBase = m_CurrentNode.GetComponent<PlayerHomeBase>();
            int lane = waveLineID;
            Remove();
            if (homeBase == null || homeBase.isDead)
            {
                return;
            }
            homeBase.TakeDamage(HOMEBASE_DAMAGE, homeBase.position, null);
            if (EndlessGameUI.instanceExists)
            {
                EndlessGameUI.instance.selfTowerPlaceArea.setTowerPosHealth(lane, homeBase.configuration.normalisedHealth);
                if (homeBase.isDead)
                {
                    EndlessGameUI.instance.DestroyTowerGrid(lane);
                }
            }
            else if (GameUI.instanceExists)
            {
                IPlacementArea area = opponentAgent ? OpponentMgr.instance.m_CurrentArea : GameUI.instance.selfTowerPlaceArea;
                area.setTowerPosHealth(lane, homeBase.configuration.normalisedHealth);
                if (homeBase.isDead)
                {
                    GameUI.instance.DestroyTowerGrid(lane, opponentAgent);
                }
            }
        }
    }
}
