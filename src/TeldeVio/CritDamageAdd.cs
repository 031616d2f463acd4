/*
 * A buff that reports the crit damage rate for each elf, taken from GetValue.
 */
namespace TeldeVio
{
    public class CritDamageAdd : EndlessBuffBase
    {
        public float GetCritDamageRate(int elfId)
        {
            return GetValue(elfId);
        }
    }
}
