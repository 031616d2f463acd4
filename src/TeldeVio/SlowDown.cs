/*
 * Reports this buff's slow-down bonus for the elf, taken straight from GetValue.
 */
namespace TeldeVio
{
    public class SlowDown : EndlessBuffBase
    {
        public float GetSlowDownAdd(int elfId)
        {
            return GetValue(elfId);
        }
    }
}
