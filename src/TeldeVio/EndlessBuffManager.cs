/*
 * Applies the buffs picked in endless mode and tracks how long they last. AddBuff either acts at
 * once or files the config under a per-type EndlessBuffBase built by CreateBuff, and it records
 * every config whose lifecycle is not Once in BuffList. UpdateBuffList, called with a number of
 * waves, ages the LimitedWave entries and removes expired ones from both BuffList and their buff;
 * a buff with no configs left is dropped. Effects are read through GetBuffInstanceByType, which
 * returns null once a type's last config has expired.
 */
using System.Collections.Generic;
using Core.Utilities;
using TowerDefense.Level;
using TowerDefense.Towers;
using TowerDefense.UI.HUD;

namespace TeldeVio
{
    /// <summary>
    /// Holds the buffs picked in endless mode. GoldAdd, ObtainTower, SkillLevelUp and CritBulletAdd
    /// act once when picked; every other effect type is kept as one EndlessBuffBase per type.
    /// </summary>
    public class EndlessBuffManager : Singleton<EndlessBuffManager>
    {
        public List<EndlessBuffConfig> BuffList { get; private set; } = new List<EndlessBuffConfig>();

        private Dictionary<EndlessBuffEffectType, EndlessBuffBase> buffDic = new Dictionary<EndlessBuffEffectType, EndlessBuffBase>();

        private int critBulletNum;

        public void AddBuff(EndlessBuffConfig config)
        {
            // buff_effect[1] is the amount for every type: gold added, towers placed, skill levels
            // gained or crit bullets added.
            int value = config.Config.buff_effect[1];
            switch (config.EffectType)
            {
                case EndlessBuffEffectType.GoldAdd:
                    EndlessLevelManager.instance.Currency.AddCurrency(value);
                    break;
                case EndlessBuffEffectType.ObtainTower:
                    for (int i = 0; i < value; i++)
                    {
                        // Each attempt looks for a free 1x1 cell; a negative x means there is
                        // none, that tower is skipped, and fewer towers than value may appear.
                        IntVector2 pos = EndlessGameUI.instance.selfTowerPlaceArea.getFreePos(1, 1);
                        if (pos.x >= 0)
                        {
                            EndlessRandomTower.instance.RandomPlaceTower(EndlessRandomTower.instance.GetRandomTower(EFeatureTower.NULL), -1, -1, pos.x, pos.y, true);
                        }
                    }
                    break;
                case EndlessBuffEffectType.SkillLevelUp:
                    GameConfig.SkillLevel += value;
                    break;
                case EndlessBuffEffectType.CritBulletAdd:
                    // A running total is kept and broadcast whole, so listeners receive the new
                    // count rather than an increment.
                    critBulletNum += value;
                    EventCenter.Ins.BroadCast((int)EventType.EndlessCritBulletNumChange, critBulletNum);
                    break;
                default:
                    // One buff object is created per effect type when first needed, and the same
                    // config is never filed twice.
                    if (!buffDic.ContainsKey(config.EffectType))
                    {
                        buffDic.Add(config.EffectType, CreateBuff(config.EffectType));
                    }
                    if (!buffDic[config.EffectType].ConfigList.Contains(config))
                    {
                        buffDic[config.EffectType].ConfigList.Add(config);
                    }
                    break;
            }

            // Picking a buff again restarts its waves.
            config.TackEffectWaves = 0;
            // Once buffs never enter BuffList, so they never expire. One-shot types with another
            // lifecycle do enter it, but UpdateBuffList finds no buffDic entry for them and only
            // drops the list entry.
            if (config.LifeCycleType != EndlessBuffLifeCycleType.Once && !BuffList.Contains(config))
            {
                BuffList.Add(config);
            }
        }

        /// <summary>
        /// Ages the LimitedWave buffs and drops those whose waves are used up.
        /// </summary>
        public void UpdateBuffList(int waves)
        {
            bool changed = false;
            // The loop runs backwards so RemoveAt does not skip the next entry. With
            // TotalEffectWaves 3 and one wave per call, the buff survives two calls and is removed
            // on the third.
            for (int i = BuffList.Count - 1; i >= 0; i--)
            {
                EndlessBuffConfig config = BuffList[i];
                if (config.LifeCycleType != EndlessBuffLifeCycleType.LimitedWave)
                {
                    continue;
                }
                config.TackEffectWaves += waves;
                if (config.TackEffectWaves < config.TotalEffectWaves)
                {
                    continue;
                }

                BuffList.RemoveAt(i);
                EndlessBuffBase buff;
                if (buffDic.TryGetValue(config.EffectType, out buff))
                {
                    buff.ConfigList.Remove(config);
                    if (buff.ConfigList.Count == 0)
                    {
                        buffDic.Remove(config.EffectType);
                    }
                }
                changed = true;
            }

            // At most one refresh is broadcast per call, however many buffs expired.
            if (changed)
            {
                EventCenter.Ins.BroadCast((int)EventType.EndlessBuffRefresh);
            }
        }

        /// <summary>
        /// null while no buff of that type is active.
        /// </summary>
        public EndlessBuffBase GetBuffInstanceByType(EndlessBuffEffectType type)
        {
            EndlessBuffBase buff;
            return buffDic.TryGetValue(type, out buff) ? buff : null;
        }

        /// <summary>
        /// The damage to add for AttackAdd, e.g. 100 with a 200 buff gives 20.
        /// </summary>
        public float ProcessEndlessBuffAttack(float damage, int elfId)
        {
            EndlessBuffBase attackAdd = GetBuffInstanceByType(EndlessBuffEffectType.AttackAdd);
            // Returns 0 when no AttackAdd buff is active, so callers can always add the result.
            return attackAdd == null ? 0f : damage * attackAdd.GetValue(elfId);
        }

        private EndlessBuffBase CreateBuff(EndlessBuffEffectType type)
        {
            switch (type)
            {
                case EndlessBuffEffectType.CritProbabilityAdd:
                    return new CritProbabilityAdd();
                case EndlessBuffEffectType.CritDamageAdd:
                    return new CritDamageAdd();
                case EndlessBuffEffectType.FrostProbabilityAdd:
                    return new FrostProbabilityAdd();
                case EndlessBuffEffectType.FrostDamageAdd:
                    return new FrostDamageAdd();
                case EndlessBuffEffectType.FrostTimeAdd:
                    return new FrostTimeAdd();
                case EndlessBuffEffectType.SlowDown:
                    return new SlowDown();
                case EndlessBuffEffectType.DecreaseTowerAttackCD:
                    return new DecreaseTowerAttackCD();
                // Types without their own class, such as AttackAdd, use the base class and are
                // read through GetValue.
                default:
                    return new EndlessBuffBase();
            }
        }
    }
}
