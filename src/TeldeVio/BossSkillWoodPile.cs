/*
 * Boss skill that spawns a wood pile agent in each chosen tunnel, with health scaled from the
 * current level's wave data, and keeps the piles in agentList. A pile leaves the list when an
 * EndlessWoodPileBeKilled event names its Id. Reset or Clear removes any piles still standing.
 * Init must run before release because it creates agentList.
 */
using System.Collections.Generic;
using Core.Utilities;
using TowerDefense.Agents;
using UnityEngine;

namespace TeldeVio
{
    public class BossSkillWoodPile : EndlessBossSkill
	{
        protected string prefabPath = "Prefabs/Endless/WoodPile";
        protected List<WoodPileAgent> agentList;

        public BossSkillWoodPile(boss_skill param) : base(param)
        {

        }

        public override void ReleaseSkill()
        {
            base.ReleaseSkill();
            SpawnOnTunel();
        }

        protected void SpawnOnTunel()
        {
            // 0-5 代表战线间的五条隧道
            List<int> tunelList = GetTunelList();
            // The prefab is loaded once per release and instantiated fresh for each tunnel; piles
            // are not pooled.
            GameObject prefab = Resources.Load<GameObject>(prefabPath);
            float baseHp = 0;
            // 技能释放时的道具效果 需要保存该技能影响的木桩数量
            List<List<EndlessPortConfig>> data = EndlessPortData.GetLevelWaveData(TowerDefense.Level.EndlessLevelManager.instance.CurrentLevel);
            if (data.Count > 0)
            {
                // Base health comes from the first entry of the first wave of the current level.
                // It stays 0 if the level has no waves, which gives piles 0 health.
                baseHp = data[0][0].Config.b_hp;
            }
            for (int i = 0; i < tunelList.Count; i++)
            {
                GameObject obj = GameObject.Instantiate(prefab);
                WoodPileAgent agent = obj.GetComponent<WoodPileAgent>();
                agent.Id = GameUtils.GetId();
                agent.waveLineID = tunelList[i] - 1;
                agent.AgentType = SpawnAgentType.WoodPile;
                agent.opponentAgent = false;
                // effect[1] goes to FireHurtRate, while effect[0] scales health below.
                agent.FireHurtRate = this.SkillData.effect[1];
                Vector3 position = TowerDefense.Level.EndlessLevelManager.instance.GetTunelWorldPosition(tunelList[i], (EndlessBossSkillTunelType)this.SkillData.target[1]);
                obj.transform.position = position;
                agent.Initialize();

                // Example: a base health of 400 and effect[0] of 1.5 give 600, which SetAgentData
                // sets after Initialize.
                float dataHp =  baseHp * SkillData.effect[0];
                agent.SetAgentData(dataHp, 0, 0);
                Singleton<AgentInsManager>.instance.addAgent(agent);

                agentList.Add(agent);
            }
        }

        public override void Init()
        {
            base.Init();
            Debug.Log("--------------------- 召唤木桩技能初始化 ---------------------");
            agentList = new List<WoodPileAgent>();
        }

        #region 统一事件
        protected override void AddEvent()
        {
            EventCenter.Ins.Add<int>((int)EventType.EndlessWoodPileBeKilled, OnWoodPileAgentRemoved);
        }

        protected override void RemoveEvent()
        {
            EventCenter.Ins.Remove<int>((int)EventType.EndlessWoodPileBeKilled, OnWoodPileAgentRemoved);
        }

        /// <summary>
        /// Stops at the first match, so only one pile leaves the list per event.
        /// </summary>
        private void OnWoodPileAgentRemoved(int id)
        {
            for (int i = 0; i < agentList.Count; i++)
            {
                if (agentList[i].Id == id)
                {
                    agentList.Remove(agentList[i]);
                    break;
                }
            }
        }
        #endregion

        public override void Reset()
        {
            base.Reset();
            ClearWoodPileAgents();
        }

        public override void Clear()
        {
            base.Clear();
            ClearWoodPileAgents();
        }

        /// <summary>
        /// Calls Remove on each pile still tracked, starting from the front, until the list is
        /// empty.
        /// </summary>
        private void ClearWoodPileAgents()
        {
            while (agentList.Count > 0)
            {
                agentList[0].Remove();
                agentList.Remove(agentList[0]);
            }
        }
    }
}
