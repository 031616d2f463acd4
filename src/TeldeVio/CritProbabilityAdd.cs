/*
 * Adds this buff's value for the elf on top of a base crit chance.
 */
namespace TeldeVio
{
    public class CritProbabilityAdd : EndlessBuffBase
    {
        public float GetCrit(int elfId, float baseCrit)
        {
            return baseCrit + GetValue(elfId);
        }
    }
}
