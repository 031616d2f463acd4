/*
 * Base for boss skills: holds the skill table row, its AI and a cooldown timer. Through
 * IsCDCompleted and IsConditionOK it tells the manager when the skill may fire, and the cooldown
 * only runs once the AI reports IsActived. Init must be called before Update, since it subscribes
 * events and creates cdTimer. ReleaseSkill restarts the cooldown, and subclasses add their effects
 * after calling it.
 */
using System;
using System.Collections.Generic;
using Core.Utilities;
using TowerDefense.Agents;
using UnityEngine;

namespace TeldeVio
{
    public abstract class EndlessBossSkill
	{
        public EndlessBossSkillType SkillType { get; set; }
        public boss_skill SkillData { get; protected set; }
        public EndlessBossSkillAI SkillAI { get; protected set; }
        public bool IsCDCompleted { get; set; }
        public bool IsConditionOK { get; set; }

        protected Timer cdTimer;
        protected System.Random random;

        public EndlessBossSkill(boss_skill param)
        {
            this.SkillData = param;
            this.SkillType = (EndlessBossSkillType)param.skill_class;
            // Every skill gets a NormalBossSkillAI, whatever its type.
            SkillAI = GetSkillAI(param);
            random = new System.Random();
        }

        public virtual void Update(float deltaTime)
        {
            // The AI is updated first, so a skill that becomes active this frame starts its
            // cooldown in the same frame.
            SkillAI.Update(deltaTime);
            if (SkillAI.IsActived)
            {
                if (!IsCDCompleted)
                {
                    if (cdTimer.Tick(deltaTime))
                    {
                        IsCDCompleted = true;
                    } 
                }
                // Refreshed every frame while the AI is active, so it follows CanRelease rather
                // than latching.
                IsConditionOK = SkillAI.CanRelease();
            }
        }

        private EndlessBossSkillAI GetSkillAI(boss_skill param)
        {
            return new NormalBossSkillAI(param);
        }
       
        public virtual void ReleaseSkill()
        {
            IsCDCompleted = false;
            ResetCD();
        }

        public virtual void Init()
        {
            this.AddEvent();
            SkillAI.Init();
            // CD由技能表给
            cdTimer = new Timer(0, null);
        }

        protected void ResetCD()
        {
            // cool_down is in milliseconds, so 8000 becomes 8 seconds.
            cdTimer.SetTime(SkillData.cool_down / 1000.0f);
            cdTimer.Reset();
        }

        /// <summary>
        /// 重置技能为初始状态  比如修改了难度模式
        /// </summary>
        public virtual void Reset()
        {
            if (cdTimer != null)
            {
                // Reset sets the timer back to 0 and leaves IsCDCompleted as it is.
                cdTimer.SetTime(0);
                cdTimer.Reset();
            }
            SkillAI.Reset();
        }

        public virtual void Clear()
        {
            RemoveEvent();
            IsCDCompleted = false;
            cdTimer = null;
            SkillAI.Clear();
        }

        #region 统一事件
        protected virtual void AddEvent()
        {
        }

        protected virtual void RemoveEvent()
        {
        }
        #endregion

        /// <summary>
        /// 根据隧道数量 随机挑选隧道
        /// </summary>
        protected virtual List<int> GetTunelList()
        {
            List<int> list = new List<int>();
            int randomCount = 0;
            List<int> leftTunel = new List<int>() { 1, 2, 3, 4, 5 };
            // Each entry of 6 asks for a random tunnel. Other entries are used as given and
            // removed from the choices, so random picks never repeat them. Example: tunnel [2, 6]
            // gives 2 plus one of 1, 3, 4 or 5.
            for (int i = 0; i < SkillData.tunnel.Count; i++)
            {
                if (SkillData.tunnel[i] == 6)
                {
                    randomCount++;
                }
                else
                {
                    list.Add(SkillData.tunnel[i]);
                    leftTunel.Remove(SkillData.tunnel[i]);
                }
            }
            for (int i = 0; i < randomCount; i++)
            {
                int index = random.Next(leftTunel.Count);
                list.Add(leftTunel[index]);
                leftTunel.Remove(leftTunel[index]);
            }
            return list;
        }
    }
}
