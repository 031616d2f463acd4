/*
 * Gives static access to game tables that allData holds as rows keyed by class name, plus tunables
 * derived from them. GetList and GetById look a table up by typeof(T).Name, and the other getters
 * scan those lists linearly. ProcessInitDataLoad must run after allData is filled. It turns battle
 * key/value rows into static settings and currency resets, indexes gems and monsters by id and
 * reads gold values. It then calls Init on the Endless* and Elf* data classes and sets
 * GameConfig.JsonReadDone last.
 */
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;
using System.Linq;
using TowerDefense.Level;
using Core.Utilities;
using Protobuf;

namespace TeldeVio
{
    /// <summary>
    /// Timing and scale factors parsed from one SpeedUp battle row.
    /// </summary>
    public class MonsterSpeedUp
    {
        public float speedTime;
        public float spawnTimeScale;
        public float moveSpeedScale;
    }

    public class JsonDataCenter
    {
        /// <summary>
        /// Left null here, and the getters throw until it is assigned.
        /// </summary>
        public static Dictionary<string, List<tabledata>> allData;
        public static Dictionary<int, geminfo> gemInfoDic = new Dictionary<int, geminfo>();
        public static Dictionary<int, monster> monsterDic = new Dictionary<int, monster>();

        public static float GOLD_TIME = 0;
        public static int GOLD_ADD = 0;
        public static float GRIDOPEN_CDTIME = 10f;
        public static float TOWERLVLUP_CDTIME = 10f;
        public static double SKILLTOWER_RATE = 0.2f;

        public static string SVNVERSION_INFO = "";
        public static List<MonsterSpeedUp> monSpeedUp;

        public static float DOUBLE_GEM_TIME = 10;

        /// <summary>
        /// Linear scan over a freshly built list that returns the first row matching both skill id
        /// and level, or null.
        /// </summary>
        public static skilllevelinfo GetSkillLevelInfo(int sid,int slevel)
        {
            List<skilllevelinfo> skill_list = JsonDataCenter.GetList<skilllevelinfo>();
            for(int i = 0;i < skill_list.Count;++i)
            {
                skilllevelinfo sli = skill_list[i];
                if (sli.skill == sid && sli.level == slevel)
                {
                    return sli;
                }
            }
            return null;
        }

        /// <summary>
        /// The indexer throws KeyNotFoundException when no table carries the class name, and the
        /// null check only covers a key mapped to null. Rows are matched on getid(), and the first
        /// hit is returned.
        /// </summary>
        public static T GetById<T>(int id) where T : class
        {
            string className = typeof(T).Name;
            var listTable = allData[className];
            if (listTable == null)
                return default(T);
            for (int i = 0; i < listTable.Count; i++)
            {
                if (listTable[i].getid() == id)
                    return listTable[i] as T;
            }
            return default(T);
        }

        /// <summary>
        /// Builds a new list on each call; Cast throws InvalidCastException if any row in the table
        /// is not a T.
        /// </summary>
        public static List<T> GetList<T>() where T : class
        {
            string className = typeof(T).Name;
            return allData[className].Cast<T>().ToList<T>();
        }

        public static buffinfo GetBuffFromId(int id)
        {
            List<buffinfo> list = JsonDataCenter.GetList<buffinfo>();
            for (int i = 0; i < list.Count; i++)
            {
                buffinfo b = list[i];
                if (b.id == id)
                {
                    return list[i];
                }
            }
            return null;
        }

        /// <summary>
        /// Both id and level must match, and the first matching row wins.
        /// </summary>
        public static monster GetMonsterData(int id, int lvl)
        {
            List<monster> monsterList = JsonDataCenter.GetList<monster>();
            for (int i = 0; i < monsterList.Count; i++)
            {
                monster m = monsterList[i];
                if (m.id == id && lvl == m.level)
                {
                    return monsterList[i];
                }
            }
            return null;
        }

        /// <summary>
        /// Indices past the end are clamped to the last entry, so idx 7 on a 5-entry list reads
        /// entry 4. Negative indices and an empty table throw.
        /// </summary>
        public static int GetGemCostFromIdx(int idx)
        {
            List<gemcost> list = JsonDataCenter.GetList<gemcost>();

            if(idx >= list.Count)
                idx = list.Count - 1;

            return list[idx].cost;
        }

        public static void ProcessInitDataLoad()
        {
            // Cleared first so that a repeated call rebuilds everything instead of hitting
            // duplicate keys.
            monSpeedUp = new List<MonsterSpeedUp>();
            gemInfoDic.Clear();
            monsterDic.Clear();

            List<battle> battle_list = GetList<battle>();
            for(int x = 0;x < battle_list.Count;++x)
            {
                battle bd = battle_list[x];
                string key = bd.key;
                switch(key)
                {
                    case "initialgold":
                    {
                        // Resets the currency on each of the three managers that currently exists,
                        // so several can be reset by one row.
                        var beginCoin = bd.value;
                        if (TowerDefense.Level.LevelManager.instanceExists)
                            TowerDefense.Level.LevelManager.instance.ResetCurrency(beginCoin);
                        if (OpponentMgr.instanceExists)
                            OpponentMgr.instance.ResetCurrency(beginCoin);
                        if(EndlessLevelManager.instanceExists)
                            EndlessLevelManager.instance.ResetCurrency(beginCoin);

                        break;
                    }
                    case "skilltime":
                    {
                        // Only one target is set: RandomTower when it exists, otherwise
                        // EndlessRandomTower, otherwise neither.
                        if (RandomTower.instanceExists)
                            RandomTower.SKILL_TOWER_TIME = bd.value;
                        else if(EndlessRandomTower.instanceExists)
                            EndlessRandomTower.SKILL_TOWER_TIME = bd.value;


                        break;
                    }
                    case "doublegem":
                    {
                        DOUBLE_GEM_TIME = bd.value;
                        break;
                    }

                    case "buildtime"://出现新地块cd
                        GRIDOPEN_CDTIME = bd.value;
                        break;
                    case "gemcountdown"://升级技能cd
                        TOWERLVLUP_CDTIME = bd.value;
                        break;

                    case "skillchance"://塔技能出现概率
                        // The table holds a percentage, so 20 becomes 0.2.
                        SKILLTOWER_RATE = bd.value/100.0f;
                        break;

                    // Expects strvarr[0] to hold three colon-separated numbers; for example,
                    // "30:0.5:1.5" gives speedTime 30, spawnTimeScale 0.5 and moveSpeedScale 1.5.
                    // A wrong field count logs and leaves the switch, skipping the entry, and a
                    // non-numeric field throws.
                    case "SpeedUpFrist":
                    {
                        MonsterSpeedUp msu = new MonsterSpeedUp();
                        var tempStr = bd.strvarr[0];
                        var broken = tempStr.Split(new char[]
                        {
                            ':',
                        });
                        if(broken.Length != 3)
                        {
                            Debug.Log("SpeedUpFrist 数据格式出错了.");
                            break;
                        }
                        msu.speedTime = int.Parse(broken[0]);
                        msu.spawnTimeScale = float.Parse(broken[1], CultureInfo.InvariantCulture);
                        msu.moveSpeedScale = float.Parse(broken[2], CultureInfo.InvariantCulture);
                        // monSpeedUp keeps the order of the battle rows rather than putting First
                        // before Second.
                        monSpeedUp.Add(msu);
                        break;
                    }
                    case "SpeedUpSecond":
                    {
                        MonsterSpeedUp msu = new MonsterSpeedUp();
                        var tempStr = bd.strvarr[0];
                        var broken = tempStr.Split(new char[]
                        {
                            ':',
                        });
                        if(broken.Length != 3)
                        {
                            Debug.Log("SpeedUpSecond 数据格式出错了.");
                            break;
                        }
                        msu.speedTime = int.Parse(broken[0]);
                        msu.spawnTimeScale = float.Parse(broken[1], CultureInfo.InvariantCulture);
                        msu.moveSpeedScale = float.Parse(broken[2], CultureInfo.InvariantCulture);
                        monSpeedUp.Add(msu);
                        break;
                    }
                }
            }
            List<geminfo> list = GetList<geminfo>();
            foreach (var item in list)
            {
                // The first row for each id wins, and later duplicates are ignored.
                if (!gemInfoDic.ContainsKey(item.id))
                {
                    gemInfoDic.Add(item.id, item);
                }
            }

            List<monster> mlist = GetList<monster>();
            foreach (var item in mlist)
            {
                // Only the first row per id is kept here, so other levels of the same id are
                // absent from monsterDic; GetMonsterData still scans every level.
                if (!monsterDic.ContainsKey(item.id))
                {
                    monsterDic.Add(item.id, item);
                }
            }

            List<goldInfo> goldInfos = GetList<goldInfo>();
            foreach (goldInfo info in goldInfos)
            {
                // The loop leaves the last row's values, and with no rows the previous values
                // remain.
                GOLD_ADD = info.gold;
                GOLD_TIME = info.time;
            }
            InitData();
        }

        private static void InitData()
        {
            EndlessEnemyData.Init();
            EndlessBuffData.Init();
            EndlessBossData.Init();
            EndlessBossSkillData.Init();
            ElfInfoData.Init();
            ElfUpgradeData.Init();
            // Set only after every Init above has returned, so an exception in any of them leaves
            // the flag unchanged.
            GameConfig.JsonReadDone = true;
        }
    }
}
