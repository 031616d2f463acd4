/*
 * Drives the boss's skill cycle every frame. All skills are updated, and skills whose cooldown is
 * done move from waitList to cdList. A state machine then walks one chosen skill through a title
 * flash, a boss summon animation and the release itself, each step waiting on a one-shot event
 * whose handler unsubscribes itself and sets a completion flag. After release the skill returns to
 * waitList with its cooldown restarted. Init starts the cycle, Reset pauses it until Restart
 * resumes it, and ClearSkillList tears it down.
 */
using System.Collections.Generic;
using Core.Utilities;
using DG.Tweening;
using UnityEngine;

namespace TeldeVio
{
    /// <summary>
    /// 怪物技能管理器
    /// 负责怪物技能的释放 控制怪物的移动
    /// </summary>
    public class EndlessBossSkillManager : Singleton<EndlessBossSkillManager>
    {
        /// <summary>
        /// While true, Update does nothing. Reset and ClearSkillList set it; Init and Restart clear
        /// it.
        /// </summary>
        private bool isPaused { get; set; }

        /// <summary>
        /// 技能表Id
        /// </summary>
        private List<int> skillIdList;

        /// <summary>
        /// 技能表实例
        /// </summary>
        private List<EndlessBossSkill> skillList;

        /// <summary>
        /// cd列表中的技能会计算CD
        /// </summary>
        private List<EndlessBossSkill> cdList;

        /// <summary>
        /// 等待列表的技能不会计算CD
        /// </summary>
        private List<EndlessBossSkill> waitList;

        /// <summary>
        /// Also marks whether the OnGlintTitleCompleted listener is still registered, which
        /// ClearEvent relies on.
        /// </summary>
        private bool isFloatWordCompleted { get; set; } = true;

        /// <summary>
        /// Likewise marks a pending OnEndlessBossActionEnd listener.
        /// </summary>
        private bool isSkillActionCompleted { get; set; } = true;

        private EndlessBossSkillState skillState;

        private EndlessBossSkill currentSkill;

        private void Start()
        {
            // The lists are built in Start, so Init must not be called before this MonoBehaviour
            // has started.
            skillList = new List<EndlessBossSkill>();
            cdList = new List<EndlessBossSkill>();
            waitList = new List<EndlessBossSkill>();
        }

        private void Update()
        {
            if (isPaused)
            {
                return;
            }
            // 暂时没有制造回合制游戏，局内单位不动 则Boss也不动
            if (TowerDefense.UI.HUD.EndlessGameUI.instance.state == TowerDefense.UI.HUD.EndlessGameUI.State.GameOver || !Singleton<EndlessUIStart>.instance.IsGameRunning)
            {
                return;
            }

            for (int i = 0; i < skillList.Count; i++)
            {
                // Every skill in skillList is updated, whichever list it is currently in.
                skillList[i].Update(Time.deltaTime);
            }

            for (int i = 0; i < waitList.Count; i++)
            {
                // A skill moves to cdList once its cooldown is done and stays there until it is
                // released.
                if (waitList[i].IsCDCompleted)
                {
                    // 进入CD队列中
                    AddSkill(waitList[i]);
                }
            }

            switch (skillState)
            {
                case EndlessBossSkillState.Init:
                    break;
                case EndlessBossSkillState.Wait:
                    HandleWait(Time.deltaTime);
                    break;
                case EndlessBossSkillState.FloatWord:
                    if (isFloatWordCompleted)
                    {
                        // The listener is added before ChangeState(Summon), so an end event raised
                        // during that call is still received.
                        EventCenter.Ins.Add((int)EventType.EndlessBossSummonEnd, OnEndlessBossActionEnd);
                        Singleton<EndlessBossCtrl>.instance.ChangeState(EndlessBossActionState.Summon);
                        isSkillActionCompleted = false;
                        ChangeState(EndlessBossSkillState.PerformAction);
                    }
                    break;
                case EndlessBossSkillState.PerformAction:
                    if (isSkillActionCompleted)
                    {
                        ChangeState(EndlessBossSkillState.ReleaseSkill);
                    }
                    break;
                case EndlessBossSkillState.ReleaseSkill:
                    if (currentSkill != null)
                    {
                        // RemoveSkill puts the skill back in waitList. ReleaseSkill clears
                        // IsCDCompleted and restarts the cooldown, so the skill cannot be chosen
                        // again until that cooldown runs out.
                        RemoveSkill(currentSkill);
                        currentSkill.ReleaseSkill();
                        currentSkill = null;
                    }
                    ChangeState(EndlessBossSkillState.Wait);
                    break;
                default:
                    break;
            }
        }

        private void OnEndlessBossActionEnd()
        {
            EventCenter.Ins.Remove((int)EventType.EndlessBossSummonEnd, OnEndlessBossActionEnd);
            isSkillActionCompleted = true;
        }

        /// <summary>
        /// Picks the first skill in cdList whose AI allows release, so list order sets priority. It
        /// broadcasts that skill's SkillType for the title flash and then waits in FloatWord.
        /// </summary>
        private void HandleWait(float deltaTime)
        {
            for (int i = 0; i < cdList.Count; i++)
            {
                if (cdList[i].IsConditionOK)
                {
                    currentSkill = cdList[i];
                    EventCenter.Ins.Add((int)EventType.EndlessBossSkillGlintTitleCompleted, OnGlintTitleCompleted);
                    EventCenter.Ins.BroadCast<int>((int)EventType.EndlessBossSkillGlintTitle, (int)cdList[i].SkillType);
                    isFloatWordCompleted = false;
                    ChangeState(EndlessBossSkillState.FloatWord);
                    break;
                }
            }
        }

        private void OnGlintTitleCompleted()
        {
            EventCenter.Ins.Remove((int)EventType.EndlessBossSkillGlintTitleCompleted, OnGlintTitleCompleted);
            isFloatWordCompleted = true;
        }

        private void ChangeState(EndlessBossSkillState newState)
        {
            // Setting the current state again does nothing.
            if (newState == skillState)
            {
                return;
            }
            skillState = newState;
        }

        /// <summary>
        /// 游戏开始后立即响应 所以未调用 OnEnable()
        /// </summary>
        public void Init(List<int> idList)
        {
            // Ids without table data, or with an unknown skill_class, are skipped. Each skill
            // starts in waitList, and the state moves to Wait.
            this.skillIdList = idList;
            for (int i = 0; i < idList.Count; i++)
            {
                EndlessBossSkill skill = GetSkillInstanceByType(idList[i]);
                if (skill != null)
                {
                    skillList.Add(skill);
                    skill.Init();
                    waitList.Add(skill);
                }
            }
            isPaused = false;
            ChangeState(EndlessBossSkillState.Wait);
        }

        public void ClearSkillList()
        {
            for (int i = 0; i < skillList.Count; i++)
            {
                // Clear unsubscribes each skill's events; after this, Init is needed before the
                // cycle can run again.
                skillList[i].Clear();
            }
            skillList.Clear();
            cdList.Clear();
            waitList.Clear();
            isPaused = true;
            ChangeState(EndlessBossSkillState.Init);
            ClearEvent();
        }

        public void Reset()
        {
            // 难度改变时需要更新技能数据 需要要暂停技能管理器
            if (isPaused)
            {
                // A Reset while already paused is ignored, so skills are reset only once per
                // pause.
                return;
            }
            cdList.Clear();
            waitList.Clear();
            // Every skill is reset and queued in waitList; the manager stays paused until Restart.
            for (int i = 0; i < skillList.Count; i++)
            {
                skillList[i].Reset();
                waitList.Add(skillList[i]);
            }
            isPaused = true;
            ChangeState(EndlessBossSkillState.Init);
            ClearEvent();
        }

        private void ClearEvent()
        {
            // Only removes listeners whose step was still pending. If the summon was pending, the
            // boss is also put back to Standing.
            if (!isFloatWordCompleted)
            {
                EventCenter.Ins.Remove((int)EventType.EndlessBossSkillGlintTitleCompleted, OnGlintTitleCompleted);
                isFloatWordCompleted = true;
            }
            if (!isSkillActionCompleted)
            {
                EventCenter.Ins.Remove((int)EventType.EndlessBossSummonEnd, OnEndlessBossActionEnd);
                isSkillActionCompleted = true;
                Singleton<EndlessBossCtrl>.instance.ChangeState(EndlessBossActionState.Standing);
            }
        }

        public void Restart()
        {
            // Resumes after Reset without rebuilding the skills.
            this.isPaused = false;
            ChangeState(EndlessBossSkillState.Wait);
        }

        /// <summary>
        /// 根据技能表获取对应的技能类型实例
        /// </summary>
        private EndlessBossSkill GetSkillInstanceByType(int skillId)
        {
            boss_skill skill = EndlessBossSkillData.GetDataById(skillId);
            if (skill == null)
            {
                Debug.LogError("--------------------- skillId: " + skillId + "，没有对应的技能数据 ---------------------");
                return null;
            }
            // skill_class picks the subclass; an unlisted value gives null, which Init skips.
            switch ((EndlessBossSkillType)skill.skill_class)
            {
                case EndlessBossSkillType.ShieldWall:
                    return new BossSkillShieldWall(skill);
                case EndlessBossSkillType.BubbleBomb:
                    return new BossSkillBubbleBomb(skill);
                case EndlessBossSkillType.WoodPile:
                    return new BossSkillWoodPile(skill);
                case EndlessBossSkillType.BondageBubble:
                    return new BossSkillBondageBubble(skill);
                default:
                    return null;
            }
        }

        private void AddSkill(EndlessBossSkill skill)
        {
            // AddSkill and RemoveSkill move a skill between the two lists, so it is in only one of
            // them at a time.
            waitList.Remove(skill);
            cdList.Add(skill);
        }

        private void RemoveSkill(EndlessBossSkill skill)
        {
            cdList.Remove(skill);
            waitList.Add(skill);
        }
    }
}
