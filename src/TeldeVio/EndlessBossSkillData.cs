/*
 * Loads the boss_skill table in Init and returns the first row with a matching id, or null without
 * logging. Init must run first, since the list is unset until then.
 */
using System.Collections.Generic;
using UnityEngine;

namespace TeldeVio
{
    public class EndlessBossSkillData
    {
        private static List<boss_skill> endlessBossSkillList;
        
        public static void Init()
        {
            endlessBossSkillList = JsonDataCenter.GetList<boss_skill>(); 
        }

        /// <summary>
        /// 通过id获取数据
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public static boss_skill GetDataById(int id)
        {
            for (int i = 0; i < endlessBossSkillList.Count; i++)
            {
                if (endlessBossSkillList[i].id == id)
                {
                    return endlessBossSkillList[i];
                }
            }

            return null;
        }
    }
}
