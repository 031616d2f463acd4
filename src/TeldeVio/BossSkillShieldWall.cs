/*
 * Boss skill that, on release, gives every agent currently in each chosen tunnel a shield sized
 * from that agent's current health.
 */
using System.Collections.Generic;
using UnityEngine;
using TowerDefense.Agents;
using Core.Utilities;

namespace TeldeVio
{
    public class BossSkillShieldWall : EndlessBossSkill
	{
        public BossSkillShieldWall(boss_skill param) : base(param)
        {

        }

        public override void ReleaseSkill()
        {
            base.ReleaseSkill();
            List<int> tunelList = GetTunelList();
            if (tunelList.Count > 0)
            {
                for (int i = 0; i < tunelList.Count; i++)
                {
                    List<Agent> agentList = Singleton<AgentInsManager>.instance.GetAgentsByTunel(tunelList[i], false);
                    // Tunnels that return no agent list are skipped.
                    if (agentList != null)
                    {
                        for (int j = 0; j < agentList.Count; j++)
                        {
                            // The shield is effect[0] times current health, so 0.5 on an agent
                            // with 200 health gives 100. effect[1] is passed through as the second
                            // argument of AddShieldWall.
                            float value = agentList[j].configuration.currentHealth * SkillData.effect[0];
                            agentList[j].configuration.AddShieldWall(value, SkillData.effect[1]);
                        }
                    }
                }
            }
        }

        public override void Init()
        {
            base.Init();
            Debug.Log("--------------------- 魔法护盾技能初始化 ---------------------");
        }
    }
}
