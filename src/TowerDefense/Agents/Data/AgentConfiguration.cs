/*
 * ScriptableObject asset, made from the editor Create menu, that holds an agent's name,
 * description, prefab and health multiplier, which defaults to 1.
 */
using UnityEngine;

namespace TowerDefense.Agents.Data
{
    [CreateAssetMenu(fileName = "AgentConfiguration.asset", menuName = "TowerDefense/Agent Configuration", order = 1)]
    public class AgentConfiguration : ScriptableObject
    {
        public string agentName;
        [Multiline] public string agentDescription;
        public Agent agentPrefab;
        public float healthScale = 1f;
    }
}
