/*
 * Loads the elf_upgrade table and finds rows by id with a linear scan. Init also sets
 * MaxTowerLevel to the id of the last row, and keeps the default 5 when the table is empty.
 */
using System.Collections.Generic;

namespace TeldeVio
{
    public class ElfUpgradeData
    {
        public static int MaxTowerLevel { get; private set; } = 5;
        private static List<elf_upgrade> elfUpgradeList;
        
        public static void Init()
        {
            elfUpgradeList = JsonDataCenter.GetList<elf_upgrade>(); 
            if (elfUpgradeList.Count-1 >=0)
                MaxTowerLevel = elfUpgradeList[elfUpgradeList.Count-1].id;
        }

        public static elf_upgrade GetDataById(int id)
        {
            for (int i = 0; i < elfUpgradeList.Count; i++)
            {
                if (elfUpgradeList[i].id == id)
                {
                    return elfUpgradeList[i];
                }
            }

            return null;
        }
    }
}
