/*
 * Reports this buff's frost damage bonus for the elf, taken straight from GetValue.
 */
namespace TeldeVio
{
    public class FrostDamageAdd : EndlessBuffBase
    {
        public float GetFrostDamageAdd(int elfId)
        {
            return GetValue(elfId);
        }
    }
}
