/*
 * Gathers global static settings and flags: the scene name, login endpoints, tutorial and
 * tower-state flags, per-element tower scale and offset vectors, and run counters. It has no
 * methods, so every value comes from a field initializer or from other code.
 * EndlessPortData.InitPortList reads IsNewbie to keep or drop negative-level rows.
 */
using UnityEngine;

namespace TeldeVio
{
    public class GameConfig
    {
        public static string NextSceneName = "Endless2D";

        public static bool useSDK = true;

        public static bool isFirstStart = true;

        public static bool IsDebug = false;

        public static string TestLoginUrl = "http://login-test.example:9000/user/login";
        public static string LoginUrl = "http://login.example:9000/user/login";
        public static bool OpenDebug = false;

        public static string PlayerName = "";

        /// <summary>
        /// 是否震屏
        /// </summary>
        public static bool IsShaking = false;
        
        /// <summary>
        /// 震屏之后 可以购买新塔
        /// </summary>
        public static bool CanBuyNewTower = false;
        
        /// <summary>
        /// 震屏之后 可以开启新塔
        /// </summary>
        public static bool CanOpenNewTower = true;

        /// <summary>
        /// 怪物碰撞到古树时 开始扣树血
        /// </summary>
        public static bool TowerCanTakeDamage = false;


        /// <summary>
        /// 塔到第一次接受伤害的标记
        /// </summary>
        public static bool TowerFirstTakeDamage = true;

        /// <summary>
        /// 是否是新手
        /// </summary>
        public static bool IsNewbie = false;
        
        /// <summary>
        /// 是否读取表格结束
        /// </summary>
        public static bool JsonReadDone = false;

        /// <summary>
        /// 是否可以拖动塔
        /// </summary>
        public static bool CanDragTower = false;

        /// <summary>
        /// 是否生成随机塔
        /// </summary>
        public static bool CreateRandomTower = true;


        public static int EndlessPortUseSkillTowerCount = 0;
        
        //调整塔的大小 偏移量
        public static Vector3 fireScale = new Vector3(1.92f, 1.92f, 2.208f);//火系tower的大小
        public static Vector3 woodScale = new Vector3(1.5f, 1.5f, 2.82f);//木系tower的大小
        public static Vector3 waterScale = new Vector3(1f, 1f, 1.88f);//水系tower的大小
        /// <summary>
        /// Offset vectors exist only for fire and wood; water has a scale but no offset field.
        /// </summary>
        public static Vector3 fireOffectp = new Vector3(0f, 0f, -0.15f);//火系tower的偏移量
        public static Vector3 woodOffectp = new Vector3(0.08f,0f,0.2f);//木系tower的偏移量

        public static string Imei;
        public static int EndlessOpenAttackTowerCount = 0;
        public static int EndlessBuyTowerCount = 0;
        public static int EnergyCount = 0;
        public static int SkillLevel = 0;
        
        public static bool IsNewbieStart = false;
        public static bool InfiniteSkill = false;

        public static int GameCompletedCount = 0;

        public static bool IsUpgradeTowerLevel = false;
    }
}
