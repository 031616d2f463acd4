using System.Linq;
using StandIn;
using Tests;
using TowerDefense.Agents;
using TowerDefense.Level;
using TowerDefense.UI.HUD;
using UnityEngine;
using Xunit;
using static Tests.Play;
using static Tests.EndlessPlay;

/// <summary>Endless mode's rewards: the final panel after the last level survived and the wave's drop gold.</summary>
public class EndlessRewardTests
{
    const string Final = "UICamera/TopCanvas/FinalPanel(Clone)";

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
}
