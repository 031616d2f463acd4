/*
 * Holds the elf_info table loaded from JsonDataCenter and finds rows by id with a linear scan.
 * Init must run before any lookup. ElfUpgradeData.Init must also run before GetBasicDamage, which
 * scales an elf's base attack by the upgrade row for the given level.
 */
using System.Collections.Generic;
using UnityEngine;

namespace TeldeVio
{
    public class ElfInfoData
    {
        private static List<elf_info> elfInfoList;

        public static void Init()
        {
            elfInfoList = JsonDataCenter.GetList<elf_info>();
        }

        public static elf_info GetDataById(int id)
        {
            for (int i = 0; i < elfInfoList.Count; i++)
            {
                if (elfInfoList[i].id == id)
                {
                    return elfInfoList[i];
                }
            }

            return null;
        }

        /// <summary>
        /// 通过id和等级获取基础伤害
        /// </summary>
        /// <param name="id"></param>
        /// <param name="level"></param>
        public static float GetBasicDamage(int id, int level)
        {
            elf_info data = GetDataById(id);
            if (data == null)
            {
                return 0;
            }
            // Upgrade rows are read at level + 1, so level 0 uses row id 1. ratio is in
            // thousandths: ratio 1200 with b_attack 50 gives 1.2 * 50 = 60.
            elf_upgrade levelData = ElfUpgradeData.GetDataById(level + 1);
            if (levelData == null)
            {
                return 0;
            }

            return levelData.ratio / 1000f * data.b_attack;
        }
    }
}
