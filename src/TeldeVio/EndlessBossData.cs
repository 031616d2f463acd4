/*
 * Loads the endless_boss table in Init and returns the first row whose id matches. When no row
 * matches it logs an error and returns null.
 */
using System.Collections.Generic;
using UnityEngine;

namespace TeldeVio
{
    public class EndlessBossData
    {
        private static List<endless_boss> endlessBossList;
        
        public static void Init()
        {
            endlessBossList = JsonDataCenter.GetList<endless_boss>(); 
        }

        /// <summary>
        /// 通过id获取数据
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public static endless_boss GetDataById(int id)
        {
            for (int i = 0; i < endlessBossList.Count; i++)
            {
                if (endlessBossList[i].id == id)
                {
                    return endlessBossList[i];
                }
            }

            // The log makes a missing boss id visible in the console, but the method still returns
            // null.
            Debug.LogError($"--------------------- bossId: {id}，找不到对应的boss数据 ---------------------");
            return null;
        }
    }
}
