/*
 * A plain holder carrying the single reward of one endless-mode drop.
 */
namespace TeldeVio
{
    public class EndlessDrop
    {
        public reward Reward;
    }
}
