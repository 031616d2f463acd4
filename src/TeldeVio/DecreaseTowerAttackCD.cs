/*
 * Shortens a cooldown by the buff's fraction; a value of 0.2 turns 2 seconds into 1.6.
 */
namespace TeldeVio
{
    public class DecreaseTowerAttackCD : EndlessBuffBase
    {
        public float GetDecreaseCD(int elfId, float baseCd)
        {
            return baseCd * (1 - GetValue(elfId));
        }
    }
}
