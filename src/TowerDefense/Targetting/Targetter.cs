using TowerDefense.Agents;
using UnityEngine;

namespace TowerDefense.Targetting
{
    /// <summary>
    /// Picks the agent a tower attacks through AgentInsManager: the one nearest its goal on the
    /// tower's lane, or on the tower's side the healthiest or a random one. bOpponent names the
    /// side; a pick farther than effectRadius on the ground plane is no target.
    /// </summary>
    public class Targetter : MonoBehaviour
    {
        /// <summary>
        /// Off while a boss gathers the agents; then no tower finds a target.
        /// </summary>
        public static bool bSearchTarget = true;

        public EEnemySelFunc searchFunc = EEnemySelFunc.Nearest;
        public float radius;
        public bool bOpponent;

        public float effectRadius
        {
            get { return radius; }
        }

        /// <summary>
        /// waveLine is the zero-based lane of the tower.
        /// </summary>
        public Agent GetTarget(int waveLine)
        {
            if (!bSearchTarget)
            {
                return null;
            }
            AgentInsManager manager = AgentInsManager.instance;
            Agent target = null;
            switch (searchFunc)
            {
                case EEnemySelFunc.Nearest:
                    target = manager.GetMinDisAgent(waveLine, bOpponent);
                    break;
                case EEnemySelFunc.Random:
                    target = manager.getRandomAgent(bOpponent);
                    break;
                case EEnemySelFunc.MaxHp:
                    target = manager.getMaxHpAgent(bOpponent);
                    break;
            }
            if (target == null || target.isDead)
            {
                return null;
            }
            Vector3 offset = target.position - transform.position;
            offset.y = 0f;
            return offset.magnitude <= radius ? target : null;
        }
    }
}
