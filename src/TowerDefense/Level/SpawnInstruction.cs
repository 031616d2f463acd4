/*
 * Serializable data for one spawn: the agent configuration, the wait after the previous spawn, and
 * the agent's hp, speed and gold.
 */
using UnityEngine;
using TowerDefense.Agents.Data;

namespace TowerDefense.Level
{
    [System.Serializable]
    public class SpawnInstruction
    {
        public AgentConfiguration agentConfiguration;
        [Tooltip("The delay from the previous spawn until when this agent is spawned")]
        public float delayToSpawn;
        public float hp;
        public float speed;
        public float gold;
    }
}
