/*
 * Applies a boss "bondage bubble" skill to towers. ReleaseSkill reads SkillData.target to pick one
 * of four selectors, and each selector scans the grid through the EndlessGameUI and
 * TowerPlacementGridEndless singletons. Every selector walks the tunnels from GetTunelList and
 * checks only the attack rows, which are the last AttackRowNumbers rows of the grid. It skips
 * towers that are missing, inactive, or already have IsBondage set. Each chosen tower gets the
 * same five bondage fields, and BondageWarning is called last.
 */
using System.Collections.Generic;
using Core.Utilities;
using TowerDefense.Towers;
using TowerDefense.Towers.Placement;
using TowerDefense.UI.HUD;
using UnityEngine;
using UnityEngine.UI;

namespace TeldeVio
{
    public class BossSkillBondageBubble : EndlessBossSkill
    {
        /// <summary>
        /// Copied into each tower's BondageWarningTime. The bondage duration itself comes from
        /// SkillData.effect[0].
        /// </summary>
        private float BondageTime = 1;

        public BossSkillBondageBubble(boss_skill param) : base(param)
        {
        }

        public override void Init()
        {
            base.Init();
            Debug.Log("--------------------- 禁锢泡泡技能初始化 ---------------------");
        }

        public override void ReleaseSkill()
        {
            base.ReleaseSkill();
            // target[0] must be the Tower target and target[1] the selector, so target needs at
            // least two entries here.
            EndlessBossSkillUseTarget target = (EndlessBossSkillUseTarget)SkillData.target[0];
            if (target == EndlessBossSkillUseTarget.Tower)
            {
                switch ((EndlessBossSkillTowerType)SkillData.target[1])
                {
                    case EndlessBossSkillTowerType.All:
                        ReleaseAll();
                        break;
                    case EndlessBossSkillTowerType.Single:
                        ReleaseSingle();
                        break;
                    case EndlessBossSkillTowerType.Random:
                        ReleaseRandom();
                        break;
                    case EndlessBossSkillTowerType.MaxAttack:
                        ReleaseMaxAttack();
                        break;
                    default:
                        // An unknown selector only logs a warning and affects nothing.
                        Debug.LogWarning(string.Format("---- 禁锢泡泡技能，目标参数不正确 Target[{0}, {1}] ----", SkillData.target[0], SkillData.target[1]));
                        break;
                }
            }
            else
            {
                // Other target kinds are rejected with a warning and no effect.
                Debug.LogWarning("---- 禁锢泡泡技能只支持作用在精灵塔上 ----");
            }
        }

        /// <summary>
        /// 技能释放到所有精灵上
        /// </summary>
        private void ReleaseAll()
        {
            List<int> tunelList = GetTunelList();
            // With 5 rows and 2 attack rows, the scanned rows are 3 and 4.
            int totalRow = Singleton<TowerPlacementGridEndless>.instance.dimensions.y;
            int attackRow = Singleton<TowerPlacementGridEndless>.instance.AttackRowNumbers;
            for (int i = 0; i < tunelList.Count; i++)
            {
                for (int j = totalRow - attackRow; j < totalRow; j++)
                {
                    // Tunnel numbers from GetTunelList are shifted down by one to form the grid
                    // column index.
                    Tower tower = Singleton<EndlessGameUI>.instance.FindTowerWithGridIdx(tunelList[i] - 1, j);
                    // The !IsBondage check means towers that are already trapped are not reset or
                    // retimed.
                    if (tower != null && tower.gameObject.activeInHierarchy && !tower.IsBondage)
                    {
                        tower.IsBondage = true;
                        tower.IsStartBondage = true;
                        // effect[0] is the bondage time and effect[1] is the time each click
                        // removes.
                        tower.BondageTime = SkillData.effect[0];
                        tower.BondageClickDecreaseTime = SkillData.effect[1];
                        tower.BondageWarningTime = BondageTime;
                        // The fields are set before BondageWarning is called, so the warning runs
                        // with the new values.
                        tower.BondageWarning();
                    }
                }
            }
        }

        /// <summary>
        /// 释放到单个精灵上
        /// </summary>
        private void ReleaseSingle()
        {
            List<int> tunelList = GetTunelList();
            int totalRow = Singleton<TowerPlacementGridEndless>.instance.dimensions.y;
            int attackRow = Singleton<TowerPlacementGridEndless>.instance.AttackRowNumbers;
            for (int i = 0; i < tunelList.Count; i++)
            {
                // Only grid row 3 of each tunnel is checked, whatever the attack-row range is.
                Tower tower = Singleton<EndlessGameUI>.instance.FindTowerWithGridIdx(tunelList[i] - 1, 3);
                if (tower != null && tower.gameObject.activeInHierarchy && !tower.IsBondage)
                {
                    tower.IsBondage = true;
                    tower.IsStartBondage = true;
                    tower.BondageTime = SkillData.effect[0];
                    tower.BondageClickDecreaseTime = SkillData.effect[1];
                    tower.BondageWarningTime = BondageTime;
                    tower.BondageWarning();
                    // Returns after the first match, so at most one tower is trapped.
                    return;
                }
            }        
        }

        /// <summary>
        /// 循环释放到每个隧道的一个精灵上
        /// </summary>
        private void ReleaseRandom()
        {
            List<int> tunelList = GetTunelList();
            int totalRow = Singleton<TowerPlacementGridEndless>.instance.dimensions.y;
            int attackRow = Singleton<TowerPlacementGridEndless>.instance.AttackRowNumbers;
            for (int i = 0; i < tunelList.Count; i++)
            {
                List<Tower> towerList = new List<Tower>();
                // Rows are scanned from the last row downward, so the list holds the back rows
                // first.
                for (int j = totalRow - 1; j >= totalRow - attackRow; j--)
                {
                    Tower tower = Singleton<EndlessGameUI>.instance.FindTowerWithGridIdx(tunelList[i] - 1, j);
                    if (tower != null && tower.gameObject.activeInHierarchy && !tower.IsBondage)
                    {
                        towerList.Add(tower);
                    }
                }
                if (towerList.Count > 0)
                {
                    // Index 0 picks the first eligible tower collected, which is the one in the
                    // highest row index of that tunnel.
                    int randomInt = 0;
                    towerList[randomInt].IsBondage = true;
                    towerList[randomInt].IsStartBondage = true;
                    towerList[randomInt].BondageTime = SkillData.effect[0];
                    towerList[randomInt].BondageClickDecreaseTime = SkillData.effect[1];
                    towerList[randomInt].BondageWarningTime = BondageTime;
                    towerList[randomInt].BondageWarning();
                }
            }        
        }

        /// <summary>
        /// 循环释放到每个隧道的一个最大攻击力的精灵上
        /// </summary>
        private void ReleaseMaxAttack()
        {
            List<int> tunelList = GetTunelList();
            int totalRow = Singleton<TowerPlacementGridEndless>.instance.dimensions.y;
            int attackRow = Singleton<TowerPlacementGridEndless>.instance.AttackRowNumbers;
            for (int i = 0; i < tunelList.Count; i++)
            {
                Tower currentTower = null;
                // Scans in the same back-to-front order. Because the comparison below is strict, a
                // tie keeps the tower found first.
                for (int j = totalRow - 1; j >= totalRow - attackRow; j--)
                {
                    Tower tower = Singleton<EndlessGameUI>.instance.FindTowerWithGridIdx(tunelList[i] - 1, j);
                    if (tower != null && tower.gameObject.activeInHierarchy && !tower.IsBondage)
                    {
                        if (currentTower == null)
                        {
                            currentTower = tower;
                        }
                        else
                        {
                            float tDamage = GetTowerDamage(tower);
                            float cDamage = GetTowerDamage(currentTower);
                            // For example, damage of 120 against 120 keeps currentTower, while 130
                            // replaces it.
                            if (tDamage > cDamage)
                            {
                                currentTower = tower;
                            }
                        }
                    }
                }
                if (currentTower != null)
                {
                    currentTower.IsBondage = true;
                    currentTower.IsStartBondage = true;
                    currentTower.BondageTime = SkillData.effect[0];
                    currentTower.BondageClickDecreaseTime = SkillData.effect[1];
                    currentTower.BondageWarningTime = BondageTime;
                    currentTower.BondageWarning();
                }
            }
        }

        private float GetTowerDamage(Tower tower)
        {
            if (tower == null) return 0;
            // Base damage for this elf at its current level. A null tower counts as 0 damage.
            float damage = ElfInfoData.GetBasicDamage(tower.ElfId, tower.currentLevel);
            if (Singleton<EndlessBuffManager>.instanceExists)
            {
                // The buff manager's result is added on top of the base damage, and only when the
                // manager exists.
                damage += Singleton<EndlessBuffManager>.instance.ProcessEndlessBuffAttack(damage, tower.ElfId);
            }
            return damage;
        }
    }
}
