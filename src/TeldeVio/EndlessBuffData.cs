/*
 * Turns endless_buff rows into EndlessBuffConfig entries and draws random buff choices from a pool
 * filtered by level. Init builds every config once. InitEndlessBuffPool then rebuilds the pool for
 * a level, leaving out ids passed to RemoveFromBuffPool. GetRandomBuffList draws distinct entries
 * and keeps that draw for GetBuffByIndex. A removal only takes effect at the next
 * InitEndlessBuffPool call; the pool, the removed ids and the last draw are shared static state.
 */
using System.Collections.Generic;
using UnityEngine;

namespace TeldeVio
{
    /// <summary>
    /// Wraps one buff row with its first target code and first effect code cast to enums, and a
    /// lifetime derived from scope.
    /// </summary>
    public class EndlessBuffConfig
    {
        public endless_buff Config;
        public EndlessBuffUseTarget UseTarget;
        public EndlessBuffEffectType EffectType;
        public EndlessBuffLifeCycleType LifeCycleType;

        public int TackEffectWaves;
        /// <summary>
        /// TotalEffectWaves is filled in only for LimitedWave buffs, where it holds the positive
        /// scope value. TackEffectWaves and SelectCount are not set in this class.
        /// </summary>
        public int TotalEffectWaves;

        public int SelectCount;
    }

    public class EndlessBuffData
    {
        private static List<endless_buff> endlessBuffList;
        /// <summary>
        /// 所有经过处理后的buff配置数据
        /// </summary>
        private static List<EndlessBuffConfig> allEndlessConfig;
        /// <summary>
        /// 从中抽取buff的奖池
        /// 该奖池中的数据 包含了buff的类型信息(比如说是永久有效 还是 单次有效)
        /// </summary>
        private static List<EndlessBuffConfig> endlessBuffPool;

        private static System.Random random;

        private static List<EndlessBuffConfig> randomBuffList;

        /// <summary>
        /// Buff ids left out of every later pool rebuild. Init replaces it with a new empty list.
        /// </summary>
        private static List<int> removedIdList;

        /// <summary>
        /// Indexed by rarity minus one, so rarities 1 to 4 map to these four colors in order.
        /// </summary>
        private static List<Color> rareColorList = new List<Color>()
        {
            new Color(68 / 255f, 148 / 255f, 57 / 255f),
            new Color(74 / 255f, 124 / 255f, 207 / 255f),
            new Color(149 / 255f, 79 / 255f, 214 / 255f),
            new Color(220 / 255f, 96 / 255f, 63 / 255f)
        };

        public static void Init()
        {
            endlessBuffList = JsonDataCenter.GetList<endless_buff>();
            //对buff进行分层处理
            allEndlessConfig = new List<EndlessBuffConfig>();
            randomBuffList = new List<EndlessBuffConfig>();
            removedIdList = new List<int>();
            random = new System.Random();
            foreach (endless_buff buff in endlessBuffList)
            {
                EndlessBuffConfig config = new EndlessBuffConfig();
                config.Config = buff;
                // Only the first element of target_type and of buff_effect is used; an empty array
                // throws here.
                config.UseTarget = (EndlessBuffUseTarget) buff.target_type[0];
                config.EffectType = (EndlessBuffEffectType) buff.buff_effect[0];
                // scope -1 means the buff always lasts, 0 means once, and a positive value means
                // that many waves: scope 3 gives LimitedWave with TotalEffectWaves 3. Any other
                // negative value leaves LifeCycleType at its default value.
                if (buff.scope == -1)
                {
                    config.LifeCycleType = EndlessBuffLifeCycleType.Always;
                }
                else if (buff.scope == 0)
                {
                    config.LifeCycleType = EndlessBuffLifeCycleType.Once;
                }
                else if (buff.scope > 0)
                {
                    config.LifeCycleType = EndlessBuffLifeCycleType.LimitedWave;
                    config.TotalEffectWaves = buff.scope;
                }
                allEndlessConfig.Add(config);
            }
        }

        public static void InitEndlessBuffPool(int level)
        {
            if (level <= 0)
            {
                Debug.LogError($"--------------------- 错误的关卡等级 ---------------------");
                return;
            }
            endlessBuffPool = new List<EndlessBuffConfig>();
            for (int i = 0; i < allEndlessConfig.Count; i++)
            {
                // A buff enters the pool when its id was not removed and down_level <= level <=
                // upper_level, with both ends inclusive.
                if (!removedIdList.Contains(allEndlessConfig[i].Config.id) && level >= allEndlessConfig[i].Config.down_level &&
                    level <= allEndlessConfig[i].Config.upper_level)
                {
                    endlessBuffPool.Add(allEndlessConfig[i]);
                }
            }
        }

        /// <summary>
        /// 从buff池中移除某个buff
        /// </summary>
        /// <param name="id"></param>
        public static void RemoveFromBuffPool(int id)
        {
            removedIdList.Add(id);
        }

        /// <summary>
        /// 从buff池中抽取指定数量的随机buff
        /// </summary>
        /// <param name="num"></param>
        /// <returns></returns>
        public static List<EndlessBuffConfig> GetRandomBuffList(int num = 3)
        {
            List<EndlessBuffConfig> tempList = new List<EndlessBuffConfig>();
            // Asking for more than the pool holds logs an error and returns an empty list, and
            // randomBuffList is left unchanged.
            if (num > endlessBuffPool.Count)
            {
                Debug.LogError("--------------------- 数量超出了buff池中的数量 ---------------------");
                return tempList;
            }

            // Each pick is taken out of the pool, so one draw has no duplicates: a pool of 5 with
            // num 3 yields 3 distinct entries.
            while (num > 0)
            {
                int idx = random.Next(endlessBuffPool.Count);
                tempList.Add(endlessBuffPool[idx]);
                endlessBuffPool.Remove(endlessBuffPool[idx]);
                num--;
            }

            // The drawn entries are appended back, so the pool keeps its size but its order
            // changes.
            for (int i = 0; i < tempList.Count; i++)
            {
                endlessBuffPool.Add(tempList[i]);
            }

            randomBuffList = tempList;
            return tempList;
        }

        /// <summary>
        /// 通过索引获取上次抽取到的buff
        /// </summary>
        /// <returns></returns>
        public static EndlessBuffConfig GetBuffByIndex(int index)
        {
            return randomBuffList[index];
        }

        /// <summary>
        /// 通过ID从所有buff配置中获取buff
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public static EndlessBuffConfig GetBuffById(int id)
        {
            for (int i = 0; i < allEndlessConfig.Count; i++)
            {
                if (allEndlessConfig[i].Config.id == id)
                {
                    return allEndlessConfig[i];
                }
            }

            return null;
        }

        /// <summary>
        /// 根据品质获取颜色
        /// </summary>
        /// <param name="rare"></param>
        /// <returns></returns>
        public static Color GetColorByRare(int rare)
        {
            return rareColorList[rare - 1];
        }
    }
}
