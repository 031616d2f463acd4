/*
 * Builds per-level wave data for endless mode from endless_port rows. Init numbers each
 * consecutive run of rows with the same level as levels 1..MaxLevel, resolves each row's enemies
 * through EndlessEnemyData, and precomputes each wave's total HP. The query methods rebuild the
 * wave grouping with GetLevelWaveData on every call and index into it by wave.
 * EndlessEnemyData.Init must run first, and the level numbering reflects GameConfig.IsNewbie as it
 * was at the last InitPortList call.
 */
using System;
using System.Collections.Generic;
using LitJson;
using UnityEngine;

namespace TeldeVio
{
    /// <summary>
    /// One endless_port row together with its resolved enemies, the first drop weight's share of
    /// all weights, and its sequential level number.
    /// </summary>
    public class EndlessPortConfig
    {
        public endless_port Config;//关卡的配置
        public List<endless_enemy> EnemyDataList;
        public float DropRate;
        public int PortLevel;//该关卡的等级
    }

    public class EndlessPortData
    {
        /// <summary>
        /// The count of level groups kept by the last InitPortList; levels are numbered from 1 up
        /// to this value.
        /// </summary>
        public static int MaxLevel => maxLevel;

        private static List<endless_port> endlessPortList;

        private static int maxLevel { get; set; } = 0;

        /// <summary>
        /// The number of those groups that come from negative-level rows, which is nonzero only
        /// when newbie rows are kept.
        /// </summary>
        public static int NewbieTotalLevel { get; private set; } = 0;

        private static List<EndlessPortConfig> portConfigList;

        /// <summary>
        /// Maps a sequential level number to its rows, in table order.
        /// </summary>
        private static Dictionary<int, List<EndlessPortConfig>> portDic;


        /// <summary>
        /// 存储每一个波次的总怪物总血量
        /// [关卡， List<波次> ]
        /// [关卡， [link1, link2 ,....] ]
        /// </summary>
        private static Dictionary<int, List<float>> portEnemiesTotalHPDic;

        private static System.Random random;

        public static void Init()
        {
            random = new System.Random();
            endlessPortList = JsonDataCenter.GetList<endless_port>();
            portConfigList = new List<EndlessPortConfig>();
            portDic = new Dictionary<int, List<EndlessPortConfig>>();
            InitPortList();
            InitPortEnemiesTotalHP();
        }

        public static void InitPortList()
        {
            // The counters and collections are reset so the method can run again without
            // duplicating entries.
            maxLevel = 0;
            NewbieTotalLevel = 0;
            int? previousLevel = null;
            portConfigList.Clear();
            portDic.Clear();

            foreach (endless_port port in endlessPortList)
            {
                // Rows with a negative level are skipped unless GameConfig.IsNewbie is set.
                if (!GameConfig.IsNewbie && port.level < 0)
                {
                    continue;
                }

                // A new level number starts whenever level differs from the previous kept row, so
                // rows must be grouped by level in the table. For example, levels -2,-2,-1,1,1
                // become 1,1,2,3,3, and a value that repeats after a gap gets a new number.
                if (previousLevel == null || previousLevel != port.level)
                {
                    maxLevel++;
                    if (port.level < 0)
                    {
                        NewbieTotalLevel++;
                    }
                }
                EndlessPortConfig config = new EndlessPortConfig();
                config.Config = port;
                config.EnemyDataList = new List<endless_enemy>();
                // A row with a positive enemy_id stores a single enemy entry. Otherwise amount
                // lookups are made, each drawing separately.
                if (config.Config.enemy_id > 0)
                {
                    config.EnemyDataList.Add(EndlessEnemyData.GetDataById(port.enemy_id));
                }
                else
                {
                    // With amount 0 the list stays empty; GetLevelWaveData skips such rows anyway.
                    for (int i = 0; i < port.amount; i++)
                    {
                        config.EnemyDataList.Add(EndlessEnemyData.GetDataById(port.enemy_id));
                    }
                }

                config.PortLevel = maxLevel;
                int totalWeight = 0;

                for (int i = 0; i < port.drop_rate.Count; i++)
                {
                    totalWeight += port.drop_rate[i];
                }

                // DropRate is the first weight over the sum of all weights: drop_rate [20, 80]
                // gives 20 / 100 = 0.2. The list needs at least one element, and a zero sum gives
                // NaN or infinity from float division.
                config.DropRate = port.drop_rate[0] / (float) totalWeight;

                portConfigList.Add(config);
                previousLevel = port.level;

                if (!portDic.ContainsKey(config.PortLevel))
                {
                    portDic.Add(config.PortLevel, new List<EndlessPortConfig>());
                }

                portDic[config.PortLevel].Add(config);
            }
        }

        /// <summary>
        /// 初始化每一个波次的怪物总血量
        /// </summary>
        private static void InitPortEnemiesTotalHP()
        {
            portEnemiesTotalHPDic = new Dictionary<int, List<float>>();
            // Must run after InitPortList, since it walks levels 1..MaxLevel through portDic.
            for (int i = 1; i <= MaxLevel; i++)
            {
                List<List<EndlessPortConfig>> datas = GetLevelWaveData(i);
                if (datas.Count == 0)
                {
                    continue;
                }

                portEnemiesTotalHPDic.Add(i, new List<float>());
                for (int j = 0; j < datas.Count; j++)
                {
                    float totalHP = 0;
                    for (int k = 0; k < datas[j].Count; k++)
                    {
                        // A fixed-enemy row counts amount copies of one enemy: amount 4, b_hp 100
                        // and hp_rate 1.5 give 600. An enemy whose resource is 103 counts twice,
                        // giving 1200.
                        if (datas[j][k].Config.enemy_id > 0)
                        {
                            float enemyHP = datas[j][k].Config.amount * datas[j][k].Config.b_hp *
                                            datas[j][k].EnemyDataList[0].hp_rate;
                            if (datas[j][k].EnemyDataList[0].resource == 103)
                            {
                                totalHP += 2 * enemyHP;
                            }
                            else
                            {
                                totalHP += enemyHP;
                            }
                        }
                        else
                        {
                            // A random row sums each drawn enemy once with the row's b_hp, since
                            // amount already set the length of the list.
                            for (int m = 0; m < datas[j][k].EnemyDataList.Count; m++)
                            {
                                float enemyHP = datas[j][k].Config.b_hp * datas[j][k].EnemyDataList[m].hp_rate;
                                if (datas[j][k].EnemyDataList[m].resource == 103)
                                {
                                    totalHP += 2 * enemyHP;
                                }
                                else
                                {
                                    totalHP += enemyHP;
                                }
                            }
                        }
                    } 
                    // The position in this list matches the wave position from GetLevelWaveData,
                    // so GetWaveEnemiesTotalHP takes a zero-based wave.
                    portEnemiesTotalHPDic[i].Add(totalHP);
                }
            }
        }

        /// <summary>
        /// 获取当前波次的总怪物血量
        /// </summary>
        /// <param name="level"></param>
        /// <param name="wave"></param>
        /// <returns></returns>
        public static float GetWaveEnemiesTotalHP(int level, int wave)
        {
            // A level with no waves has no key here, so it throws KeyNotFoundException.
            return portEnemiesTotalHPDic[level][wave];
        }

        /// <summary>
        /// 获取当前波次的怪物数量
        /// </summary>
        /// <returns></returns>
        public static int GetWaveEnemiesCount(int level, int wave)
        {
            List<List<EndlessPortConfig>> datas = GetLevelWaveData(level);
            if (datas.Count == 0)
            {
                return 0;
            }

            List<EndlessPortConfig> waveDatas = datas[wave];
            int count = 0;
            for (int i = 0; i < waveDatas.Count; i++)
            {
                int amount = waveDatas[i].Config.amount;
                // The enemy is looked up again here rather than read from EnemyDataList. With a
                // non-positive enemy_id, that lookup is a new random draw.
                if (EndlessEnemyData.GetDataById(waveDatas[i].Config.enemy_id).resource == 103)
                {
                    amount *= 2;
                }

                count += amount;
            }

            return count;
        }

        /// <summary>
        /// 获取当前波次的怪物基础血量
        /// </summary>
        /// <param name="level"></param>
        /// <param name="wave"></param>
        /// <param name="tunel"></param>
        /// <returns></returns>
        public static float GetWaveEnemiesHP(int level, int wave, int tunel)
        {
            // Returns the b_hp of the first row in the wave whose tunel matches, or 0 when no row
            // matches.
            List<EndlessPortConfig> tempList = GetLevelWaveData(level)[wave];
            float ret = 0;
            for (int i = 0; i < tempList.Count; i++)
            {
                if (tempList[i].Config.tunel == tunel)
                {
                    ret = tempList[i].Config.b_hp;
                    break;
                }
            }

            return ret;
        }

        public static List<List<EndlessPortConfig>> GetLevelWaveData(int level)
        {
            List<List<EndlessPortConfig>> ret = new List<List<EndlessPortConfig>>();
            // A level number outside 1..MaxLevel throws KeyNotFoundException.
            List<EndlessPortConfig> curLevelDatas = portDic[level];
            int curWave = 0;
            foreach (EndlessPortConfig config in curLevelDatas)
            {
                // Rows with amount 0 are left out of every wave.
                if (config.Config.amount == 0)
                {
                    continue;
                }

                // A new list opens each time wave changes from the previous row, but each row goes
                // into index wave - 1, so waves must be numbered 1, 2, 3 in order. For example,
                // rows with waves 1,1,2 give two lists of sizes 2 and 1.
                if (config.Config.wave != curWave)
                {
                    ret.Add(new List<EndlessPortConfig>());
                    curWave = config.Config.wave;
                }

                ret[config.Config.wave - 1].Add(config);
            }

            // Empty lists are dropped, and i steps back so that the next list, now shifted into
            // slot i, is still checked.
            for (int i = 0; i < ret.Count; i++)
            {
                if (ret[i].Count == 0)
                {
                    ret.Remove(ret[i]);
                    i--;
                }
            }

            return ret;
        }



        public static float GetDropRate(int level, int wave)
        {
            List<List<EndlessPortConfig>> data = GetLevelWaveData(level);
            if (data.Count == 0)
            {
                return 0;
            }
            else
            {
                Debug.Log($"level:{level}  wave:{wave}");
                // wave is a zero-based position, and the first row of that wave supplies the rate.
                EndlessPortConfig portConfig = data[wave][0];

                if (portConfig != null)
                {
                    return portConfig.DropRate;
                }

                return 0;
            }
        }

        /// <summary>
        /// Uses the same lookup as GetDropRate, but returns the first row's drop reward.
        /// </summary>
        public static reward GetDropReward(int level, int wave)
        {
            List<List<EndlessPortConfig>> data = GetLevelWaveData(level);
            if (data.Count == 0)
            {
                return null;
            }
            else
            {
                EndlessPortConfig portConfig = data[wave][0];

                if (portConfig != null)
                {
                    return portConfig.Config.drop;
                }

                return null;
            }
        }

        public static List<reward> GetDropRewardList(int level, int wave, int tunel)
        {
            List<reward> dropList = new List<reward>();
            List<List<EndlessPortConfig>> data = GetLevelWaveData(level);
            if (data.Count == 0)
            {
                throw new Exception($"当前关卡：{level}, 没有关卡数据");
            }

            // Unlike the other queries, wave here is one-based.
            List<EndlessPortConfig> tempList = data[wave - 1];
            if (tempList.Count == 0)
            {
                throw new Exception($"当前关卡：{level}，当前波次：{wave}，没有波次数据");
            }
            for (int i = 0; i < tempList.Count; i++)
            {
                int temptunel = tempList[i].Config.tunel;
            }

            return dropList;
        }

        public static int GetLevelScore(int level)
        {
            if (GetLevelWaveData(level).Count == 0)
            {
                return 0;
            }
            // The score comes from the first row of the first wave; GetLevelWaveData is built
            // twice in this method.
            return GetLevelWaveData(level)[0][0].Config.bonus;
        }
        
        public static List<int> GetAllTunelByLevelWave(int level,int wave)
        {
            List<int> resultList = new List<int>();
            
            List<List<EndlessPortConfig>> gameLevelEnemyData = GetLevelWaveData(level);

            if (gameLevelEnemyData.Count == 0)
            {
                return resultList;
            }
            // wave is a zero-based position. One tunel value is added per row, so the same tunel
            // can appear more than once.
            List<EndlessPortConfig> levelEnemyData = gameLevelEnemyData[wave];

            if (levelEnemyData == null)
            {
                Debug.LogError($"---- 找不到该波次信息，关卡：{level} 波次索引：{wave} ----");

                return resultList;
            }

            for (int i = 0; i < levelEnemyData.Count; i++)
            {
                resultList.Add(levelEnemyData[i].Config.tunel);
            }

            return resultList;
        }
    }
}
