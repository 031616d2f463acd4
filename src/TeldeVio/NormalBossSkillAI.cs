/*
 * AI that makes a boss skill usable SetupTime seconds after a wave begins, and keeps it usable
 * until Reset or Clear.
 */
using Core.Utilities;
using TowerDefense.Agents;
using UnityEngine;

namespace TeldeVio
{
    public class NormalBossSkillAI : EndlessBossSkillAI
    {
        /// <summary>
        /// Defaults to 15 seconds, counted from each EndlessBeginWave event.
        /// </summary>
        public float SetupTime { get; set; } = 15;
        
        public NormalBossSkillAI(boss_skill param) : base(param)
        {

        }

        public override void Update(float deltaTime)
        {
            base.Update(deltaTime);
            if (timer != null)
            {
                if (timer.Tick(deltaTime))
                {
                    // Once active, the timer is dropped. Later waves then start a fresh timer,
                    // which has no effect on a skill that is already active.
                    IsActived = true;
                    timer = null;
                    switch ((EndlessBossSkillType)SkillData.skill_class)
                    {
                        case EndlessBossSkillType.BubbleBomb:
                            Debug.Log("--------------------- 泡泡炸弹 技能准备完成 ---------------------");
                            break;
                        case EndlessBossSkillType.WoodPile:
                            Debug.Log("--------------------- 木桩墙壁 技能准备完成 ---------------------");
                            break;
                    }
                }
            }
        }

        public override bool CanRelease()
        {
            return IsActived;
        }

        protected override void OnEndlessBeginWave()
        {
            base.OnEndlessBeginWave();
            if (timer == null)
            {
                timer = new Timer(SetupTime, null);
            } 
            else
            {
                // A wave that starts while the countdown is running passes SetupTime to the
                // running timer.
                timer.SetTime(SetupTime);
            }
        }

        public override void Reset()
        {
            // Reset deactivates the skill. A pending countdown starts over at SetupTime; with no
            // timer, the skill waits for the next wave.
            this.IsActived = false;
            if (timer != null)
            {
                timer.SetTime(SetupTime);
                timer.Reset();
            }
        }

        public override void Clear()
        {
            base.Clear();
            IsActived = false;
            timer = null;
        }
    }
}
