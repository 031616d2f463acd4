using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Host;
using StandIn;
using TeldeVio;
using Tests;
using TMPro;
using TowerDefense.Level;
using TowerDefense.Towers;
using TowerDefense.UI.HUD;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Tests.Play;

/// <summary>The tutorial (GuideCtrl and GuidePanelNew) in "Endless2D", played by a new player.</summary>
public class TutorialTests
{
    const string G = "UICamera/GuideCanvas/Panel/GuideCtrl";
    const string Buy = "UICamera/BottomCanvas/Panel/TowerBuyBtn";
    const string Skill = "UICamera/BottomCanvas/Panel/Energy/FireSkillBg/SkillBtn";

    /// <summary>Reads the dialogue to its end: a tap while a line types shows it whole, the next tap goes on.</summary>
    static List<string> Talk()
    {
        Until(() => Shown(G + "/Tips"), 60);
        var lines = new List<string>();
        while (Shown(G + "/Tips"))
        {
            Engine.Step();
            Play.Do("tap " + G + "/Tips/BGPanel");
            lines.Add(Play.Find(G + "/Tips/Text").GetComponent<Text>().text);
            Play.Do("tap " + G + "/Tips/BGPanel");
        }
        return lines;
    }

    /// <summary>Opens the reward box once it can be tapped; returns its text.</summary>
    static string OpenBox()
    {
        Until(() => Shown(G + "/BoxPanel/InfoTxt"), 2);
        string info = Play.Find(G + "/BoxPanel/InfoTxt/Text").GetComponent<Text>().text;
        Play.Do("tap " + G + "/BoxPanel/BackGround");
        Until(() => !Shown(G + "/BoxPanel"), 2);
        return info;
    }

    static string Cell(int i)
    {
        Vector2 p = Endless2DScene.CellScreenPoint(Endless2DScene.GuideTowerCells[i].x, Endless2DScene.GuideTowerCells[i].y);
        return $"{p.x:0.#},{p.y:0.#}";
    }

    static string TowerAt(int i)
    {
        Tower t = EndlessGameUI.instance.FindTowerWithGridIdx(Endless2DScene.GuideTowerCells[i].x, Endless2DScene.GuideTowerCells[i].y);
        return t == null ? null : t.towerName + " lv" + (t.currentLevel + 1);
    }

    static int Agents => AgentInsManager.instance.GetWaveLineList().Sum(l => l.listAgent.Count);

    [Fact]
    public void NewPlayerGoesThroughTheSevenStepsAndThenPlaysOn()
    {
        StringWriter log = new StringWriter();
        TextWriter console = Console.Out;
        Console.SetOut(log);
        try
        {
            Play.Start("Endless2D");
            Assert.True(GameConfig.IsNewbie);
            Assert.False(Shown("UICamera/TopCanvas/UIMask"));

            // 1: dialogue, then the wood box.
            Assert.Equal(new[] { "对面的怪物要发动攻击了，训练师大人，请做好防御准备", "我给您准备了一份宝箱大礼，打开试试" }, Talk());
            Assert.Equal("单体攻击，狙击秒杀", OpenBox());

            // 2: buy twice, merge the two gems, put the merged one on its slot: a level-2 wood tower.
            Assert.Equal("点击按钮购买精灵", Play.Find(G + "/Image_Tip/Text").GetComponent<Text>().text);
            Play.Do("tap " + Buy);
            Assert.True(Shown(G + "/Image_Wood1"));
            Assert.Equal("再购买一个", Play.Find(G + "/Image_Tip/Text").GetComponent<Text>().text);
            Play.Do("tap " + Buy, "drag " + G + "/Image_Wood2 " + G + "/Image_Wood1");
            Assert.False(Shown(G + "/Image_Wood2"));
            Assert.True(Shown(G + "/Image_Wood1/Image_2"));
            Play.Do("drag " + G + "/Image_Wood1 " + G + "/Image_TowerPos");
            Assert.Equal("BlinkTower lv2", TowerAt(0));

            // 3: dialogue (markers coloured), the first level, its closing line, then the fire box.
            Assert.Equal(new[] { "玉米枪手单体输出高，能有效克制<color=#12B0EA>慢速肉盾</color>单位", "看到走路慢吞吞的怪，就用玉米枪手对付它吧！" }, Talk());
            Assert.Equal("新手关 史莱姆", Play.Find("UICamera/MainUI/BossHP/BossInfo").GetComponent<Text>().text);
            Assert.Equal(new[] { "接下来该换我亲自上阵了" }, Talk());
            Assert.Equal("群体攻击，充能爆发", OpenBox());

            // 4: buy the fire gem and put it on its slot.
            Play.Do("tap " + Buy, "drag " + G + "/Image_Fire " + G + "/Image_TowerPos2");
            Assert.Equal("GrowUpTower lv1", TowerAt(1));

            // 5: the second level stops after five enemies; the player swaps the fire tower onto the wood tower's cell.
            Assert.Equal(new[] { "对付<color=#12B0EA>大量</color>敌人，我的<color=#12B0EA>群攻炸弹</color>是最合适的", "请交换我和玉米枪手的位置！以后也可以随时交换哦" }, Talk());
            Assert.Equal(5, EndlessLevelManager.instance.WaveManager.SpawnedTotalEnemies);
            Assert.Equal("交换", Play.Find(G + "/Image_Tip/Text").GetComponent<Text>().text);
            Play.Do("drag " + Cell(1) + " " + Cell(0));
            Assert.Equal("GrowUpTower lv1", TowerAt(0));
            Assert.Equal("BlinkTower lv2", TowerAt(1));
            Assert.False(GameConfig.CanDragTower);
            Assert.Equal(new[] { "最后的伙伴已经达到战场，看看它是谁吧" }, Talk());
            Assert.Equal("群体减速，减速增伤", OpenBox());

            // 6: the water gem; the third level starts.
            Play.Do("tap " + Buy, "drag " + G + "/Image_Water " + G + "/Image_TowerPos3");
            Assert.Equal("CopyCatTower lv1", TowerAt(2));

            // 7: after the third level the warning blinks, the last level comes; the skill clears it.
            Until(() => Shown(G + "/Image_Warning"), 60);
            Assert.Equal(new[] { "不好，敌人太多了", "试着用技能秒杀全部敌人吧！" }, Talk());
            Assert.Equal("释放技能", Play.Find(G + "/Image_Tip/Text").GetComponent<Text>().text);
            Assert.Equal("1", Play.Find("UICamera/BottomCanvas/Panel/Energy/FireSkillBg/SkillCount1").GetComponent<TMP_Text>().text);
            Assert.False(Shown("UICamera/MainUI/BloodUI"));
            Play.Do("tap " + Skill, "wait 0.5");
            Assert.Equal(0, Agents);
            Assert.True(Shown("UICamera/MainUI/BloodUI"));
            Assert.Equal(new[] { "对付不同敌人，用<color=#12B0EA>特定的精灵</color>效果更好，请继续战斗吧，训练师" }, Talk());
            Assert.False(GameConfig.CanBuyNewTower);
            Play.Do("tap " + G + "/FinishImageBtn", "wait 0.1");

            Assert.True(GameConfig.CanOpenNewTower);
            Assert.True(GameConfig.CanBuyNewTower);
            Assert.Equal(1, PlayerPrefs.GetInt("GemBattleGuide"));
            Assert.False(GameConfig.IsNewbie);
            Assert.False(Shown(G));
            Assert.True(Shown(Buy));

            // Normal play: the next level's buff choice, then level 1 of the endless levels.
            Until(() => Shown("UICamera/TopCanvas/BuffSelect/Panel/Buff0"), 10);
            Play.Do("tap UICamera/TopCanvas/BuffSelect/Panel/Buff0", "wait 1");
            Assert.Equal("第1关 史莱姆王", Play.Find("UICamera/MainUI/BossHP/BossInfo").GetComponent<Text>().text);
            Assert.Empty(Engine.Errors);
        }
        finally
        {
            Console.SetOut(console);
        }
        string text = log.ToString();
        Assert.Contains("漏斗流统计:成功进入到新手引导step_1的人数", text);
        Assert.Contains("漏斗流统计:成功完成step_1的人数", text);
        List<string> steps = text.Split('\n').Where(l => l.Contains("引导步数统计:")).Select(l => l.Trim()).ToList();
        Assert.Equal(Enumerable.Range(1, 7).Select(i => "Error: 引导步数统计:" + i), steps);
    }
    [Fact]
    public void TapsAndDropsTheStepDoesNotAskForChangeNothing()
    {
        Play.Start("Endless2D");
        Until(() => Shown(G + "/Tips"), 1);
        Assert.StartsWith("error: no active object", Play.Do("tap " + Buy));
        Talk();

        // The box takes no tap before its unit shows; the buy button does not buy for a newbie.
        Play.Do("tap " + G + "/BoxPanel/BackGround", "wait 2", "tap " + Buy);
        Assert.True(Shown(G + "/BoxPanel/InfoTxt"));
        Assert.False(Shown(G + "/Image_Wood1"));
        Assert.False(Shown(G + "/Image_Rim"));
        OpenBox();

        // Gems go only where the step points: the lone gem, a gem on a slot not yet asked for, a merged gem on another slot.
        Play.Do("tap " + Buy, "drag " + G + "/Image_Wood1 " + G + "/Image_TowerPos");
        Play.Do("tap " + Buy, "drag " + G + "/Image_Wood2 " + G + "/Image_TowerPos");
        Assert.True(Shown(G + "/Image_Wood2/Image"));
        Play.Do("drag " + G + "/Image_Wood2 " + G + "/Image_Wood1", "drag " + G + "/Image_Wood1 " + G + "/Image_TowerPos2");
        Assert.True(Shown(G + "/Image_Wood1/Image_2"));
        Assert.Null(TowerAt(0));
        Assert.Null(TowerAt(1));
        Play.Do("tap " + Skill);
        Assert.Equal(0, GameConfig.EnergyCount);
        Play.Do("drag " + G + "/Image_Wood1 " + G + "/Image_TowerPos");
        Assert.Equal("BlinkTower lv2", TowerAt(0));

        // No tower drag before the swap step; in it, a drop on an empty cell puts the tower back and the step still waits.
        Talk();
        Play.Do("drag " + Cell(0) + " " + Cell(2));
        Assert.Equal("BlinkTower lv2", TowerAt(0));
        Talk();
        OpenBox();
        Play.Do("tap " + Buy, "drag " + G + "/Image_Fire " + G + "/Image_TowerPos2");
        Talk();
        Play.Do("drag " + Cell(1) + " " + Cell(2), "wait 1");
        Assert.Equal("GrowUpTower lv1", TowerAt(1));
        Assert.Null(TowerAt(2));
        Assert.Equal("交换", Play.Find(G + "/Image_Tip/Text").GetComponent<Text>().text);
        Assert.Equal(5, EndlessLevelManager.instance.WaveManager.SpawnedTotalEnemies);
        Assert.Empty(Engine.Errors);
    }
}
