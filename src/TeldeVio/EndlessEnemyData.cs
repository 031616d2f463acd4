/*
 * Loads endless_enemy rows and groups them by type, so a lookup can return either a fixed enemy or
 * a random one. GetDataById treats a positive id as an exact match and a zero or negative id as a
 * random draw.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace TeldeVio
{
    public class EndlessEnemyData
    {
        private static List<endless_enemy> endlessEnemyList;
        private static Dictionary<int, List<endless_enemy>> typeDic;

        private static System.Random random;

        public static void Init()
        {
            endlessEnemyList = JsonDataCenter.GetList<endless_enemy>();
            typeDic = new Dictionary<int, List<endless_enemy>>();
            random = new System.Random();

            foreach (endless_enemy e in endlessEnemyList)
            {
                if (!typeDic.ContainsKey(e.type))
                {
                    typeDic.Add(e.type, new List<endless_enemy>());
                }

                typeDic[e.type].Add(e);
            }
        }

        /// <summary>
        /// 根据id找到对应敌人的数据
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public static endless_enemy GetDataById(int id)
        {

            if (id > 0)
            {
                foreach (endless_enemy e in endlessEnemyList)
                {
                    if (e.id == id)
                    {
                        return e;
                    }
                }

                return null;
            }
            else
            {
                List<endless_enemy> targetList = endlessEnemyList;
                // Id -1 draws from type 1 and id -2 from type 2; any other non-positive id draws
                // from the whole table. A type with no rows has no key, so the dictionary throws
                // KeyNotFoundException.
                if (id == -1 || id == -2)
                {
                    targetList = typeDic[-id];
                }

                // An empty pool throws rather than returning null, unlike the positive-id path.
                if (targetList.Count == 0)
                {
                    throw new ArgumentException("id 不规范 or 没有对应的怪物数据");
                }
                int index = random.Next(targetList.Count);
                return targetList[index];
            }
        }
    }
}
