/*
 * Builds a single agent walking a two-node path and hits it with a water tower shot. The test
 * checks the damage, the freeze and the slow that BallisticAttack and the agent work out together.
 * The tables must be loaded first, since elf data and buffs come from them. The test changes the
 * shared elf record's b_crit and then sets it back to its old value.
 */
using System.Collections.Generic;
using ActionGameFramework.Health;
using StandIn;
using TeldeVio;
using TowerDefense.Agents;
using TowerDefense.Nodes;
using TowerDefense.Towers;
using TowerDefense.Towers.Projectiles;
using UnityEngine;
using UnityEngine.AI;
using Xunit;

namespace Tests
{
    public class TowerDefenseTests
    {
        private static void StartAgentInsManager()
        {
            new GameObject("AgentInsManager").AddComponent<AgentInsManager>();
            // One frame runs before any agents are added through AgentInsManager.instance.
            Engine.Step();
        }

        private static Node MakeNode(Vector3 position, Node next = null)
        {
            Node node = new GameObject("Node").AddComponent<Node>();
            node.transform.position = position;
            if (next != null)
            {
                // A FixedNodeSelector holding next links this node to the next one, which gives
                // the agent a path to walk.
                node.gameObject.AddComponent<FixedNodeSelector>().linkedNodes.Add(next);
            }
            return node;
        }

        /// <summary>A lane agent as the waves make it.</summary>
        private static Agent SpawnAgent(Node start, int lane, float health, float speed)
        {
            GameObject go = new GameObject("Agent");
            // The NavMeshAgent is added before AttackingAgent, so it is already there when
            // AttackingAgent is added.
            go.AddComponent<NavMeshAgent>();
            Agent agent = go.AddComponent<AttackingAgent>();
            agent.transform.position = start.transform.position;
            agent.SetNode(start, lane);
            agent.Initialize();
            agent.SetAgentData(health, speed, 5);
            AgentInsManager.instance.addAgent(agent);
            return agent;
        }

        [Fact]
        public void WaterShotCritsFreezesAndSlowsAsBallisticAttackAndAgentCompute()
        {
            Play.Start("Front");
            Play.Do("wait 2");
            Assert.True(GameConfig.JsonReadDone, string.Join("\n", Engine.Errors));
            // Elf 201 at level 0 hits for 15; a crit always lands and adds b_critdmg 500, x1.5.
            elf_info water = ElfInfoData.GetDataById(ELFType.WaterTower);
            int crit = water.b_crit;
            // b_crit is set to 1000 so that every hit is a crit; the old value is kept in crit and
            // set back at the end.
            water.b_crit = 1000;
            EndlessBuffManager buffs = new GameObject("Buffs").AddComponent<EndlessBuffManager>();
            // A frost chance of 1000 makes every hit freeze, and 300 is the frost bonus added to
            // hits on a frozen target.
            buffs.AddBuff(Buff(EndlessBuffEffectType.FrostProbabilityAdd, 1000));
            buffs.AddBuff(Buff(EndlessBuffEffectType.FrostDamageAdd, 300));
            StartAgentInsManager();
            // The start node is at the origin and links to a node at z = -100, so walking lowers
            // z.
            Node start = MakeNode(Vector3.zero, MakeNode(new Vector3(0f, 0f, -100f)));
            Agent agent = SpawnAgent(start, 0, 1000f, 10f);

            Tower tower = new GameObject("Tower").AddComponent<Tower>();
            tower.ElfId = ELFType.WaterTower;
            GameObject shot = new GameObject("Shot");
            Damager damager = shot.AddComponent<Damager>();
            BallisticAttack attack = shot.AddComponent<BallisticAttack>();
            attack.TowerPtr = tower;

            attack.DealDamage(agent, damager);
            // 15 with a x1.5 crit is 22.5 damage.
            Assert.Equal(1000f - 22.5f, agent.healthVal, 3);
            Assert.True(agent.IsFrost);
            Assert.Equal(2f, agent.FrostRemainTime);

            // Frozen: the next hit gains FrostDamageAdd 0.3, and the agent stands still.
            attack.DealDamage(agent, damager);
            // 22.5 x 1.3 = 29.25.
            Assert.Equal(1000f - 22.5f - 29.25f, agent.healthVal, 3);
            Engine.Run(1.5f);
            // After 1.5 s the agent is still frozen, so it has not moved from z = 0.
            Assert.Equal(0f, agent.transform.position.z, 3);

            // Thawed after 2 s, it walks at 80% of 10 for the water slow of 0.2.
            Engine.Run(1f);
            float z = agent.transform.position.z;
            Engine.Run(1f);
            Assert.False(agent.IsFrost);
            // 80% of speed 10 is 8 units per second, toward -z, checked to one decimal.
            Assert.Equal(-8f, agent.transform.position.z - z, 1);
            water.b_crit = crit;
        }

        private static EndlessBuffConfig Buff(EndlessBuffEffectType type, int value)
        {
            return new EndlessBuffConfig
            {
                Config = new endless_buff { buff_effect = new List<int> { (int)type, value }, target_type = new List<int> { 1 } },
                UseTarget = EndlessBuffUseTarget.All,
                EffectType = type
            };
        }
    }
}
