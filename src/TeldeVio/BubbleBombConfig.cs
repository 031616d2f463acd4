using Core.Utilities;
using TowerDefense.Agents;
using TowerDefense.Level;
using TowerDefense.Nodes;
using TowerDefense.Towers;
using TowerDefense.Towers.Placement;
using UnityEngine;

namespace TeldeVio
{
    /// <summary>
    /// Per-instance state for a bubble bomb: the agent, its object, hit counts, movement and
    /// timers.
    /// </summary>
    public class BubbleBombConfig
    {
        public BubbleBombAgent Agent { get; set; }
        public GameObject obj { get; set; }
        /// <summary>
        /// Number of hits needed; AttackCount counts the hits taken so far.
        /// </summary>
        public int NeedAttackCount { get; set; }
        public int AttackCount { get; set; }
        public bool IsArrived { get; set; }

        /// <summary>
        /// 子弹或者怪物的其实位置
        /// </summary>
        /// <value></value>
        public Vector3 StartPosition { get; set; }
        /// <summary>
        /// 子弹或者怪物的目标位置
        /// </summary>
        /// <value></value>
        public Vector3 TargetPosition { get; set; }

        /// <summary>
        /// 是否攻击死亡
        /// </summary>
        /// <value></value>
        public bool IsAttackDeath { get; set; }
        /// <summary>
        /// 销毁时间
        /// </summary>
        /// <value></value>
        public float DestroyTime { get; set; }
        /// <summary>
        /// 怪物和子弹的移动速度
        /// </summary>
        /// <value></value>
        public float MoveSpeed { get; set; }
        /// <summary>
        /// 是否被眩晕
        /// </summary>
        /// <value></value>
        public bool IsDizzinessed { get; set; }
        /// <summary>
        /// 眩晕时间
        /// </summary>
        /// <value></value>
        public float DizzinessTime { get; set; }
        /// <summary>
        /// 是否开始攻击
        /// </summary>
        /// <value></value>
        public bool IsAttack { get; set; }
        /// <summary>
        /// 攻击时间
        /// </summary>
        /// <value></value>
        public float AttackTime { get; set; }
    }
}
