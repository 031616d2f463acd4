/*
 * Reports this buff's frost chance bonus for the elf, taken straight from GetValue.
 */
namespace TeldeVio
{
    public class FrostProbabilityAdd : EndlessBuffBase
    {
        public float GetFrostProbaility(int elfId)
        {
            return GetValue(elfId);
        }
    }
}
