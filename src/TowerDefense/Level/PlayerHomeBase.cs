using Core.Health;

namespace TowerDefense.Level
{
    /// <summary>
    /// A home base on a lane's last node, hurt by the agents that reach it. When its health is used
    /// up it is removed, which tells the level manager through removed.
    /// </summary>
    public class PlayerHomeBase : DamageableBehaviour
    {
        protected override void Awake()
        {
            base.Awake();
            configuration.died += OnDied;
        }

        void OnDied(HealthChangeInfo info)
        {
            Remove();
        }
    }
}
