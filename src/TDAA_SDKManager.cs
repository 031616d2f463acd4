/*
 * Sends gameplay and funnel analytics. Each public event method builds a small dictionary, logs it
 * and passes it to OnEvent with an event name. Awake exposes the instance through Ins and loads
 * progress markers from PlayerPrefs. ArriveBattle, Statistics, GuideStep and MaxWave compare
 * against those markers and report only forward progress, saving the new value so repeats in later
 * sessions stay silent. The other event methods report on every call.
 */
using System.Collections.Generic;
using UnityEngine;

public class TDAA_SDKManager : MonoBehaviour
{
    /// <summary>
    /// Set in Awake, so Ins is null until this component has woken; an instance that wakes later
    /// overwrites it.
    /// </summary>
    private static TDAA_SDKManager _Ins;
    public static TDAA_SDKManager Ins
    {
        get { return _Ins; }
    }
    /// <summary>
    /// PlayerPrefs keys for the saved markers; renaming one leaves the values saved under the old
    /// key unread.
    /// </summary>
    string firstStart = "GemBattleFirstStart";
    string statisticsStr = "GemBattleStatistics";
    string guideStepStr = "GemBattleGuideStep";
    string maxLevelStr = "GemBattleMaxLevelStr";
    string maxWaveStr = "GemBattleMaxWaveStr";
    private bool isFirstStart;
    private int statisticsStep;
    private int guideStep;
    private int maxLevel;
    private int maxWave;
    private void Awake()
    {
        _Ins = this;
        // GetInt returns 0 for a missing key, so this reads as a first start until ArriveBattle
        // stores 1.
        isFirstStart = PlayerPrefs.GetInt(firstStart) == 0;
        statisticsStep = PlayerPrefs.GetInt(statisticsStr);
        guideStep = PlayerPrefs.GetInt(guideStepStr);
        maxLevel = PlayerPrefs.GetInt(maxLevelStr);
        maxWave = PlayerPrefs.GetInt(maxWaveStr);
    }

    public void Reset()
    {
        Debug.LogError("清除了数据");
        // Wipes every PlayerPrefs key, not only these five, then reloads the markers so they read
        // as a fresh install.
        PlayerPrefs.DeleteAll();
        isFirstStart = PlayerPrefs.GetInt(firstStart) == 0;
        statisticsStep = PlayerPrefs.GetInt(statisticsStr);
        guideStep = PlayerPrefs.GetInt(guideStepStr);
        maxLevel = PlayerPrefs.GetInt(maxLevelStr);
        maxWave = PlayerPrefs.GetInt(maxWaveStr);
    }
    /// <summary>
    /// 获取设备号
    /// </summary>
    /// <returns></returns>
    public string GetDeviceId()
    {
        string deviceId = "";
        return deviceId;
    }

    /// <summary>
    /// 初始化
    /// </summary>
    /// <param name="channelId"></param>
    public void SDKInit(string channelId)
    {
        Debug.Log("Unity SDK  init begin channelId:" + channelId);
        Debug.Log("Unity SDK  init completed ");
    }

    /// <summary>
    /// 登录
    /// </summary>
    /// <param name="deviceID"></param>
    public void Login(string deviceID)
    {
    }

    /// <summary>
    /// 进入战斗界面后调用
    /// </summary>
    public void ArriveBattle()
    {
        if (isFirstStart)
        {
            Debug.LogError("注册人数统计");
            var dic = new Dictionary<string, object>();
            dic.Add("ArriveBattle", "Done");

            OnEvent("注册人数统计", dic);
            // Clearing the field and saving the key together make this report happen once per
            // install.
            isFirstStart = false;
            PlayerPrefs.SetInt(firstStart, 1);
        }
    }

    /// <summary>
    /// 统计
    /// </summary>
    /// <param name="step">统计步数，只感兴趣的步数</param>
    public void Statistics(int step)
    {
        // Only steps beyond the saved one count: with 4 saved, step 3 or 4 does nothing, while
        // step 6 reports and saves 6, skipping 5.
        if (step > statisticsStep)
        {
            string content = "";
            switch (step)
            {
                case 1:
                    content = "成功加载登陆界面的人数";
                    break;
                case 2:
                    content = "点击登陆按钮的人数";
                    break;
                case 3:
                    content = "成功生成注册信息的人数";
                    break;
                case 4:
                    content = "成功加载游戏战斗界面的人数";
                    break;
                case 5:
                    content = "成功进入到新手引导step_1的人数";
                    break;
                case 6:
                    content = "成功完成step_1的人数";
                    break;
                default:
                    break;
            }
            var dic = new Dictionary<string, object>();
            // The step's label is the key and 1 is the value.
            dic.Add(content, 1);

            Debug.LogError("漏斗流统计:" + content);
            OnEvent("漏斗流统计", dic);
            statisticsStep = step;
            PlayerPrefs.SetInt(statisticsStr, step);
        }
    }

    public void GuideStep(int step)
    {
        if (step > guideStep)
        {
            Debug.LogError("引导步数统计:" + step);
            var dic = new Dictionary<string, object>();
            // Unlike Statistics, this sends the step number itself, as a string.
            dic.Add("Guide", step.ToString());
            OnEvent("引导步数统计", dic);
            guideStep = step;
            PlayerPrefs.SetInt(guideStepStr, step);
        }
    }

    /// <summary>
    /// 点击重新开始按钮次数
    /// </summary>
    public void OnClickRestartBtn()
    {
        Debug.LogError("重新开始按钮次数");
        var dic = new Dictionary<string, object>();
        // Reported on every click, with no saved state.
        dic.Add("OnClickRestartBtn", 1);

        OnEvent("重新开始按钮次数", dic);
    }

    /// <summary>
    /// 成功使用技能宝石的次数
    /// </summary>
    /// <param name="count"></param>
    public void OnUseSkill(int count)
    {
        Debug.LogError("每一轮游戏中成功使用技能宝石的次数:" + count);

        var dic = new Dictionary<string, object>();
        // The count is sent as text with a suffix, not as a number.
        dic.Add("使用次数", count + "次");
        OnEvent("每一轮游戏中成功使用技能宝石的次数", dic);
    }
    /// <summary>
    /// 成功开启塔的位置数量
    /// </summary>
    /// <param name="towerCount"></param>
    public void OnOpenTower(int towerCount)
    {
        Debug.LogError("每一轮游戏中成功开启的塔位置数量:" + towerCount);

        var dic = new Dictionary<string, object>();
        dic.Add("购买次数", towerCount + "次");
        OnEvent("每一轮游戏中成功开启的塔位置数量", dic);
    }
    /// <summary>
    /// 成功购买塔的数量
    /// </summary>
    /// <param name="buyCount"></param>
    public void OnClickTowerBuyBtn(int buyCount)
    {
        Debug.LogError("每一轮游戏中成功购买塔的数量:" + buyCount);

        var dic = new Dictionary<string, object>();
        dic.Add("购买次数", buyCount + "次");
        OnEvent("每一轮游戏中成功购买塔的数量", dic);
    }

    /// <summary>
    /// 点击PVP按钮次数
    /// </summary>
    public void OnClickPVPBtn()
    {
        Debug.LogError("对pvp感兴趣");

        var dic = new Dictionary<string, object>();
        dic.Add("OnClickPVPBtn", 1);
        OnEvent("对pvp感兴趣", dic);
    }

    public void MaxWave(int level, int wave)
    {
        bool haveProgress = false;
        // Progress means a higher level, or the same level with a higher wave. With level 2 wave 5
        // saved, 3/1 and 2/6 report, while 2/5 and 1/9 do not.
        if (level >= maxLevel)
        {
            if (level > maxLevel)
            {
                haveProgress = true;
            }
            else
            {
                if (level == maxLevel && wave > maxWave)
                {
                    haveProgress = true;
                }
            }
        }

        if (haveProgress)
        {
            Debug.LogError(string.Format("玩家最高打到第{0}关{1}波", level, wave));
            var dic = new Dictionary<string, object>();
            dic.Add("MaxWave", string.Format("第{0}关{1}波", level, wave));

            OnEvent("玩家最高打到第x关y波", dic);
            // Both markers are replaced together, so the saved wave always belongs to the saved
            // level.
            maxLevel = level;
            maxWave = wave;
            PlayerPrefs.SetInt(maxLevelStr, level);
            PlayerPrefs.SetInt(maxWaveStr, wave);
        }
    }

    /// <summary>
    /// 玩家达到某一关第几波的次数
    /// </summary>
    /// <param name="level"></param>
    /// <param name="wave"></param>
    public void WaveDone(int level, int wave)
    {
        Debug.Log(string.Format("玩家达到第{0}关{1}波", level, wave));
        var dic = new Dictionary<string, object>();
        // The level and wave together form the key, giving one counter for each pair.
        dic.Add(string.Format("第{0}关{1}波", level, wave), 1);
        OnEvent("玩家完成第x关y波的次数", dic);
    }



    /// <summary>
    /// 事件统计
    /// </summary>
    /// <param name="actionId"></param>
    /// <param name="dic"></param>
    private void OnEvent(string actionId, Dictionary<string, object> dic)
    {
    }

    private void OnDestroy()
    {
        Debug.Log("onDestroy");
    }
}
