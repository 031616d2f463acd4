using System.Linq;
using StandIn;
using Tests;
using TowerDefense.Agents;
using TowerDefense.Level;
using TowerDefense.UI.HUD;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Tests.Play;
using static Tests.EndlessPlay;

/// <summary>Endless mode's rewards: the final panel after the last level survived, the wave's drop gold and the multi-kill
/// popup.</summary>
public class EndlessRewardTests
{
    const string Final = "UICamera/TopCanvas/FinalPanel(Clone)";
    const string Gm = "UICamera/TopCanvas/GM/";
    const string SkillBtn = "UICamera/BottomCanvas/Panel/Energy/FireSkillBg/SkillBtn";

    [Fact]
    public void SurvivingTheLastLevelOpensTheFinalPanel()
    {
        Play.Start("Endless2D", ("GemBattleGuide", 1));
        string log = FrontSceneTests.Logged(() => Playing(() => Shown(Final), 500, KillAll));
        Assert.Equal(LevelState.Win, EndlessLevelManager.instance.EndlessLeveltate);
        Assert.NotEqual(EndlessGameUI.State.GameOver, EndlessGameUI.instance.state);
        Assert.True(Shown(Final + "/InputNamePanel(Clone)"));
        Assert.Contains("_myScore:600  _waveInfo:3关 1波", log); // the last level's one wave, not one past it
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void AKilledEnemysDropGoldFliesToTheCounterAndAddsTheWavesDropCoin()
    {
        Play.Start("Endless2D", ("GemBattleGuide", 1));
        Play.Do("wait 4.2", "tap " + Cards + "Buff0");
        const string Drop = "UICamera/MainUI/TextPanel/DropGold(Clone)";
        Playing(() => Shown(Drop), 30, () => Agents().Take(1).ToList().ForEach(a => a.TakeDamage(a.healthVal, a.position, null)));
        GameObject drop = Find(Drop);
        int coin = EndlessLevelManager.instance.DropCoin; // the count of the wave's drop reward
        Assert.Equal("+" + coin, Txt(Drop + "/GoldText"));
        Transform counter = Find("UICamera/BottomCanvas/Panel/Bottom/CurrencyContainer/CurrencyImage").transform;
        float far = Vector3.Distance(drop.transform.position, counter.position);
        int before = 0;
        Until(() => !drop.activeSelf, 2, () => before = Currency);
        Assert.Equal(before + coin, Currency);
        Assert.InRange(Vector3.Distance(drop.transform.position, counter.position), 0f, far / 5);
        Assert.Equal(Currency.ToString(), Txt("UICamera/BottomCanvas/Panel/Bottom/CurrencyContainer/CurrencyText"));
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void ASkillKillingTheWholeWaveShowsTheMultiKillPopup()
    {
        Play.Start("Endless2D", ("GemBattleGuide", 1));
        Play.Do("wait 4.2", "tap " + Cards + "Buff0");
        Until(() => Agents().Count == 10, 8);
        Image popup = Find("UICamera/MainUI/DoubleHitImg").GetComponent<Image>();
        Play.Do("tap " + Gm + "GMBtn", "tap " + Gm + "GMPanel/Energy", "tap " + Gm + "GMPanel/Close", "tap " + SkillBtn, "wait 0.5");
        Assert.Equal(0f, popup.color.a); // the first cast kills none
        Play.Do("tap " + SkillBtn, "wait 0.75");
        Assert.Empty(Agents());
        Assert.InRange(popup.color.a, 0.3f, 1f);
        Assert.Empty(Engine.Errors);
    }
}
