/*
 * Boss skill that sends bubble bombs down chosen tunnels toward the home base and follows each
 * bomb until it explodes. ReleaseSkill picks tunnels through GetTunelList and takes bombs from a
 * pool of deactivated objects. Each bomb is registered with AgentInsManager and gets a
 * BubbleBombConfig in bubbleBombList. Update, called every frame by the skill manager, moves bombs
 * along negative z, counts down stun, explode and attack timers, and returns finished bombs to the
 * pool. Hit, fire-kill and stun events find a bomb by agent Id and change its config. Init must
 * run first, because it creates both lists.
 */
using System.Collections.Generic;
using Core.Utilities;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using TowerDefense.Agents;

namespace TeldeVio
{
    /// <summary>
    /// Reads target[0] for where to spawn and target[1] as the tunnel position type. effect[0] is
    /// the number of hits needed to pop a bomb and effect[1] is its move speed.
    /// </summary>
    public class BossSkillBubbleBomb : EndlessBossSkill
	{
        /// <summary>
        /// Resources path of the bomb prefab, loaded only when the pool is empty.
        /// </summary>
        protected string prefabPath = "Prefabs/Endless/BubbleBomb";
        protected int beAttackedCount;
        /// <summary>
        /// Bombs currently in play, either alive or waiting out their explosion. An entry leaves
        /// only in Update, after its DestroyTime runs out, or in ClearBubbleBomb.
        /// </summary>
        protected List<BubbleBombConfig> bubbleBombList;
        /// <summary>
        /// Deactivated bombs kept for reuse. Each one keeps its BubbleBombBlood, which lives under
        /// the UI canvas rather than under the bomb.
        /// </summary>
        protected List<GameObject> bubbleBombPool;

        public BossSkillBubbleBomb(boss_skill param) : base(param)
        {

        }

        public override void ReleaseSkill()
        {
            base.ReleaseSkill();
            Debug.Log("--------------------- 泡泡炸弹释放 ---------------------");
            SpawnBubbleBomb();
        }

        protected void SpawnBubbleBomb()
        {
            // Only the Tunel target spawns bombs. Tower and Agent just log, so a skill row aimed
            // at them does nothing on release.
            EndlessBossSkillUseTarget target = (EndlessBossSkillUseTarget)this.SkillData.target[0];
            switch (target)
            {
                case EndlessBossSkillUseTarget.Tower:
                    Debug.Log("--------------------- WTF 不支持哦~ ---------------------");
                    break;
                case EndlessBossSkillUseTarget.Agent:
                    Debug.Log("--------------------- WTF 不支持哦~ ---------------------");
                    break;
                case EndlessBossSkillUseTarget.Tunel:
                    SpawnOnTunel();
                    break;
                default:
                    break;
            }
        }

        protected void SpawnOnTunel()
        {
            // 0-5 代表战线间的五条隧道
            List<int> tunelList = GetTunelList();
            for (int i = 0; i < tunelList.Count; i++)
            {
                GameObject obj = GetBubbleBomb();
                BubbleBombAgent agent = obj.GetComponent<BubbleBombAgent>();
                agent.Id = GameUtils.GetId();
                agent.waveLineID = tunelList[i] - 1;
                agent.AgentType = SpawnAgentType.BubbleBomb;
                agent.opponentAgent = false;
                // Reset runs before Initialize so that a bomb taken from the pool drops any state
                // left from its last use before it is placed.
                agent.Reset();
                agent.Initialize();
                // target[1] is passed as the tunnel position type, which picks where along the
                // tunnel the bomb appears.
                Vector3 position = Singleton<TowerDefense.Level.EndlessLevelManager>.instance.GetTunelWorldPosition(tunelList[i], (EndlessBossSkillTunelType)this.SkillData.target[1]);
                obj.transform.position = position;
                agent.PlayNormalEffect();
                // The bomb stays registered with AgentInsManager until it dies, arrives or is
                // cleared.
                Singleton<AgentInsManager>.instance.addAgent(agent);

                // 保存AgentConfig用于更新逻辑
                BubbleBombConfig config = new BubbleBombConfig();
                config.Agent = agent;
                config.obj = obj;
                config.NeedAttackCount = (int)this.SkillData.effect[0];
                config.StartPosition = position;
                // Only TargetPosition.z is used: Update stops the bomb once its z reaches this
                // value.
                config.TargetPosition = Singleton<TowerDefense.Level.EndlessLevelManager>.instance.GetHomeBasePosition(tunelList[i]);
                // Update counts this down with deltaTime once the bomb dies or arrives, so the
                // explode effect can play before the bomb is recycled.
                config.DestroyTime = agent.GetExplodeTime();
                config.MoveSpeed = this.SkillData.effect[1];
                bubbleBombList.Add(config);

                // The blood bar shows hits left rather than health, starting at NeedAttackCount.
                agent.Blood.SetPos();
                agent.Blood.SetRemainHitCount(config.NeedAttackCount);
                agent.Blood.ShowBlood();
            }
        }

        public override void Reset()
        {
            base.Reset();
            beAttackedCount = 0;
            // Returns active bombs to the pool but keeps the pool itself, unlike Clear.
            ClearBubbleBomb();
        }

        public override void Clear()
        {
            base.Clear();
            ClearBubbleBomb();
            // Pooled bombs and their blood bars are destroyed only here, after ClearBubbleBomb has
            // returned the active bombs to the pool.
            ClearBubbleBombPool();
        }
       
        public override void Init()
        {
            base.Init();
            Debug.Log("---- 泡泡炸弹技能初始化 ----");
            // The lists are created here, not in the constructor, so spawning, Reset, Clear and
            // every event handler need Init to have run.
            bubbleBombList = new List<BubbleBombConfig>();
            bubbleBombPool = new List<GameObject>();
        }

        protected GameObject GetBubbleBomb()
        {
            GameObject obj = null;
            if (bubbleBombPool.Count > 0)
            {
                // Takes the first pooled bomb; its Blood link was set when it was first
                // instantiated.
                obj = bubbleBombPool[0];
                bubbleBombPool.Remove(bubbleBombPool[0]);
            }
            else
            {
                GameObject prefab = Resources.Load<GameObject>(prefabPath);
                obj = GameObject.Instantiate(prefab);
                BubbleBombAgent agent = obj.GetComponent<BubbleBombAgent>();
                // The blood bar is a separate UI object, parented to the MainUI/BloodUI canvas
                // with worldPositionStays false. It therefore keeps its prefab layout and has to
                // be destroyed on its own.
                GameObject bloodObj = GameObject.Instantiate(Resources.Load<GameObject>("Prefabs/BubbleBombBlood"));
                GameObject bloodCanvas = GameObject.Find("MainUI/BloodUI");
                bloodObj.transform.SetParent(bloodCanvas.transform, false);
                agent.Blood = bloodObj.GetComponent<BubbleBombBlood>();
                // Two-way link: the bomb reaches its bar through Blood, and the bar holds the bomb
                // as Target.
                agent.Blood.Target = agent;
            }
            // Pooled bombs were deactivated on recycle, so both reused and new bombs are activated
            // here.
            obj.SetActive(true);
            return obj;
        }

        protected void RecycleBubbleBomb(GameObject obj)
        {
            // Null objects are ignored and never enter the pool.
            if (obj != null)
            {
                obj.GetComponent<BubbleBombAgent>().Blood.HideBlood();
                obj.SetActive(false);
                bubbleBombPool.Add(obj);
            }
        }

        protected void ClearBubbleBombPool()
        {
            while (bubbleBombPool.Count > 0)
            {
                GameObject obj = bubbleBombPool[0];
                bubbleBombPool.Remove(obj);
                // The blood bar is not a child of the bomb, so destroying the bomb alone would
                // leave the bar on the canvas.
                GameObject.Destroy(obj.GetComponent<BubbleBombAgent>().Blood.gameObject);
                GameObject.Destroy(obj);
            }
        }

        private void ClearBubbleBomb()
        {
            for (int i = 0; i < bubbleBombList.Count; i++)
            {
                // Both effects are stopped as well as the agent being reset, since a bomb can be
                // cleared while its explosion is still playing.
                bubbleBombList[i].Agent.Reset();
                bubbleBombList[i].Agent.StopNormalEffect();
                bubbleBombList[i].Agent.StopExplodeEffect();
                Singleton<AgentInsManager>.instance.removeAgent(bubbleBombList[i].Agent);
                RecycleBubbleBomb(bubbleBombList[i].obj);
            }
            bubbleBombList.Clear();
        }

        #region 统一事件
        /// <summary>
        /// Each handler added here is paired with a Remove in RemoveEvent, which the base Clear
        /// calls.
        /// </summary>
        protected override void AddEvent()
        {
            // 技能的对象 被攻击 回调
            EventCenter.Ins.Add<int>((int)EventType.EndlessBossSkillBubbleBombGetHit, OnGetHit);
            EventCenter.Ins.Add<int>((int)EventType.EndlessFireSkillKillBubbleBomb, OnFireSkillKillBubbleBomb);
            EventCenter.Ins.Add<int, int>((int)EventType.EndlessBubbleBombBeDizzinessed, OnBubbleBombBeDizzinessed);

        }

        protected override void RemoveEvent()
        {
            EventCenter.Ins.Remove<int>((int)EventType.EndlessBossSkillBubbleBombGetHit, OnGetHit);
            EventCenter.Ins.Remove<int>((int)EventType.EndlessFireSkillKillBubbleBomb, OnFireSkillKillBubbleBomb);
            EventCenter.Ins.Remove<int, int>((int)EventType.EndlessBubbleBombBeDizzinessed, OnBubbleBombBeDizzinessed);
        }

        private void OnGetHit(int id)
        {
            // 不考虑一个单位同时命中两个泡泡炸弹的情况
            for (int i = 0; i < bubbleBombList.Count; i++)
            {
                // Matches on the agent Id assigned at spawn.
                if (bubbleBombList[i].Agent.Id == id)
                {
                    var config = bubbleBombList[i];
                    // Hits on a bomb that is already dead or has arrived are ignored, so it cannot
                    // die twice.
                    if (config.IsAttackDeath || config.IsArrived)
                    {
                        break;
                    }

                    // Example with effect[0] = 3: the first and second hits leave 2 and 1 on the
                    // bar, and the third reaches NeedAttackCount, so the bomb dies.
                    config.AttackCount++;
                    config.Agent.Blood.SetRemainHitCount(config.NeedAttackCount - config.AttackCount);
                    if (config.AttackCount >= config.NeedAttackCount)
                    {
                        AgentDead(config);
                    }
                    break;
                }
            }
        }


        private void OnFireSkillKillBubbleBomb(int id)
        {
            // 不考虑一个单位同时命中两个泡泡炸弹的情况
            for (int i = 0; i < bubbleBombList.Count; i++)
            {
                if (bubbleBombList[i].Agent.Id == id)
                {
                    var config = bubbleBombList[i];
                    if (config.IsAttackDeath || config.IsArrived)
                    {
                        break;
                    }

                    // Kills the bomb outright, regardless of how many hits remain.
                    config.Agent.Blood.HideBlood();
                    AgentDead(config);
                    break;
                }
            }
        }

        /// <summary>
        /// 被眩晕
        /// </summary>
        /// <param name="id"></param>
        /// <param name="duration"></param>
        private void OnBubbleBombBeDizzinessed(int id, int duration)
        {
            for (int i = 0; i < bubbleBombList.Count; i++)
            {
                if (bubbleBombList[i].Agent.Id == id)
                {
                    var config = bubbleBombList[i];
                    if (config.IsAttackDeath || config.IsArrived)
                    {
                        break;
                    }

                    // Stunning clears CanMove; Update counts DizzinessTime down and then restores
                    // it.
                    config.IsDizzinessed = true;
                    config.Agent.CanMove = false;
                    // duration arrives in milliseconds and is divided as a float, so 1500 gives
                    // 1.5 seconds rather than an integer 1.
                    config.DizzinessTime = duration / 1000.0f;
                    break;
                }
            }
        }

        /// <summary>
        /// Marks the bomb as killed by attacks and starts its explode effect. The object stays in
        /// bubbleBombList until Update sees DestroyTime run out.
        /// </summary>
        private void AgentDead(BubbleBombConfig config)
        {
            config.Agent.Blood.HideBlood();
            config.IsAttackDeath = true;
            Singleton<AgentInsManager>.instance.removeAgent(config.Agent);
            config.Agent.StopNormalEffect();
            config.Agent.PlayExplodeEffect();
        }

        /// <summary>
        /// Same teardown as AgentDead but sets IsArrived instead. The heart loss is started by
        /// Update, which sets IsAttack right after calling this.
        /// </summary>
        private void AgentArrived(BubbleBombConfig config)
        {
            config.Agent.Blood.HideBlood();
            config.IsArrived = true;
            Singleton<AgentInsManager>.instance.removeAgent(config.Agent);
            config.Agent.StopNormalEffect();
            config.Agent.PlayExplodeEffect();
        }
        #endregion

        public override void Update(float deltaTime)
        {
            base.Update(deltaTime);
            for (int i = 0; i < bubbleBombList.Count; i++)
            {
                BubbleBombConfig config = bubbleBombList[i];
                // Entries whose agent or object is gone are skipped here, not removed.
                if (config.Agent == null || config.obj == null)
                {
                    continue;
                }

                // 判断是否伤害 塔
                if (config.IsAttack)
                {
                    // Checked before the death branch because an arrived bomb is both IsArrived
                    // and IsAttack, and this countdown must keep running while it waits to be
                    // recycled.
                    config.AttackTime -= deltaTime;
                    if (config.AttackTime <= 0)
                    {
                        // Broadcasts the heart loss once, with 2 and the bomb's line as arguments;
                        // clearing IsAttack stops it repeating.
                        EventCenter.Ins.BroadCast<int, int>((int)EventType.EndlessLoseHeart, 2, config.Agent.waveLineID);
                        config.IsAttack = false;
                    }
                }

                // 判断死亡情况
                if (config.IsAttackDeath || config.IsArrived)
                {
                    config.DestroyTime -= deltaTime;
                    if (config.DestroyTime <= 0)
                    {
                        // Resets, recycles and unregisters the bomb, then drops its entry. The i--
                        // keeps the loop from skipping the entry that shifts into this slot.
                        bubbleBombList[i].Agent.Reset();
                        RecycleBubbleBomb(bubbleBombList[i].obj);
                        Singleton<AgentInsManager>.instance.removeAgent(bubbleBombList[i].Agent);
                        bubbleBombList.Remove(bubbleBombList[i]);
                        i--;
                    }
                    // Dead or arrived bombs never move.
                    continue;
                }

                // 判断移动
                if (config.IsDizzinessed)
                {
                    // A stunned bomb skips movement until DizzinessTime reaches 0, then moves
                    // again in that same frame.
                    config.DizzinessTime -= deltaTime;
                    if (config.DizzinessTime <= 0)
                    {
                        config.IsDizzinessed = false;
                        config.Agent.CanMove = true;
                    }
                    else
                    {
                        continue;
                    }
                }

                if (config.Agent != null)
                {
                    if (config.Agent.CanMove)
                    {
                        Vector3 newPos = config.obj.transform.position;
                        // Bombs move toward negative z at MoveSpeed per second; with MoveSpeed 2
                        // and a 0.5 s frame, a bomb advances 1 unit.
                        newPos.z -= deltaTime * config.MoveSpeed;
                        config.obj.transform.position = newPos;
                        // Arrival is judged on z alone. The bomb then explodes, and 0.65 s later
                        // its line loses hearts.
                        if (newPos.z <= config.TargetPosition.z)
                        {
                            this.AgentArrived(config);
                            config.IsAttack = true;
                            config.AttackTime = 0.65f;
                        }
                    }
                }
            }
        }
    }
}
