using System.Collections.Generic;

namespace TeldeVio
{
    /// <summary>
    /// The active buffs of one effect type. buff_effect[1] is the value in thousandths, and
    /// target_type lists the elf ids after the use target.
    /// </summary>
    public class EndlessBuffBase
    {
        public List<EndlessBuffConfig> ConfigList = new List<EndlessBuffConfig>();

        public float GetValue(int elfId)
        {
            float value = 0f;
            for (int i = 0; i < ConfigList.Count; i++)
            {
                if (IsTarget(ConfigList[i], elfId))
                {
                    value += ConfigList[i].Config.buff_effect[1] / 1000f;
                }
            }
            return value;
        }

        private bool IsTarget(EndlessBuffConfig config, int elfId)
        {
            switch (config.UseTarget)
            {
                case EndlessBuffUseTarget.All:
                    return true;
                case EndlessBuffUseTarget.Element:
                case EndlessBuffUseTarget.Designated:
                    return config.Config.target_type.IndexOf(elfId, 1) > 0;
            }
            return false;
        }
    }
}
