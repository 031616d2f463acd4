/*
 * Base for the AI that decides when a boss skill becomes usable. Init subscribes to
 * EndlessBeginWave and Clear unsubscribes; subclasses react in OnEndlessBeginWave and answer
 * CanRelease. EndlessBossSkill reads IsActived each frame to decide whether its cooldown may run.
 */
using System.Collections.Generic;
using Core.Utilities;
using TowerDefense.Agents;
using UnityEngine;

namespace TeldeVio
{
    public abstract class EndlessBossSkillAI
	{
        public EndlessBossSkillAIType AIType { get; protected set; }
        public boss_skill SkillData { get; protected set; }
        public bool IsActived { get; set; }

        /// <summary>
        /// Left null here; subclasses create it.
        /// </summary>
        protected Timer timer;

        public EndlessBossSkillAI(boss_skill param)
        {
            this.SkillData = param;
            AIType = EndlessBossSkillAIType.Normal;
        }

        public virtual void Update(float deltaTime)
        {
        }

        public abstract void Reset();

        public abstract bool CanRelease();

        #region 统一事件
        protected virtual void AddEvent()
        {
            EventCenter.Ins.Add((int)EventType.EndlessBeginWave, OnEndlessBeginWave);
        }

        protected virtual void RemoveEvent()
        {
            EventCenter.Ins.Remove((int)EventType.EndlessBeginWave, OnEndlessBeginWave);
        }

        protected virtual void OnEndlessBeginWave()
        {
        }
        #endregion

        public virtual void Init()
        {
            AddEvent();
        }

        public virtual void Clear()
        {
            RemoveEvent();
        }
    }
}
