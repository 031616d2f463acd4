using System;
using System.Linq;
using System.Threading.Tasks;
using StandIn;
using TeldeVio;
using Tests;
using TowerDefense.Agents;
using TowerDefense.Level;
using TowerDefense.Nodes;
using TowerDefense.Towers.Placement;
using TowerDefense.UI.HUD;
using UnityEngine;
using Xunit;
using static Tests.Play;
using static Tests.EndlessPlay;

/// <summary>Endless mode's level flow to the win and its final panel, gold (income, kills, drops), fallen lanes and game
/// over, and the wave pause, played in "Endless2D" by a player who has done the tutorial.</summary>
public class EndlessLevelTests
{
    const string Hud = "UICamera/MainUI/BossHP/";
    const string Gold = "UICamera/BottomCanvas/Panel/Bottom/CurrencyContainer";
    const string Final = "UICamera/TopCanvas/FinalPanel(Clone)";

    static void Start()
    {
        Play.Start("Endless2D", ("GemBattleGuide", 1));
    }

    [Fact]
    public void CountdownStartsLevelsWhoseWavesWalkTheLanesThroughTheLastLevel()
    {
        Start();
        Assert.False(GameConfig.IsNewbie); // a player who has done the tutorial gets the countdown, not the guide
        Assert.False(Shown("UICamera/GuideCanvas/Panel/GuideCtrl"));
        Assert.Equal("3", Txt("UICamera/TopCanvas/CountDownText"));
        Assert.True(Shown("UICamera/TopCanvas/UIMask"));
        Play.Do("wait 4.2");

        // StartLevel: level 1's boss and HUD, then the buff choice holds the game.
        Assert.Equal("", Txt("UICamera/TopCanvas/CountDownText"));
        Assert.False(Shown("UICamera/TopCanvas/UIMask"));
        Assert.Equal("第1关 史莱姆王", Txt(Hud + "BossInfo"));
        Assert.Equal("x1", Txt(Hud + "WaveNumText"));
        Assert.Equal("HP：720/720", Txt(Hud + "HPInfoText")); // 3 lanes of 2 x 60 hp (101), 2 lanes of 2 x 90 (102)
        Assert.True(Shown("Boss/Boss_1(Clone)"));
        Assert.True(Shown(Cards + "Buff2"));
        Assert.False(EndlessUIStart.instance.IsGameRunning);
        Assert.Empty(Agents());

        // The boss summons (1.5 s), the portals open, and 3 s later each lane spawns from its start node.
        Play.Do("tap " + Cards + "Buff0", "wait 1.6");
        for (int lane = 1; lane <= 5; lane++)
        {
            Assert.True(Shown($"Lanes/Lane{lane}/Tunnel/EndlessFaZhen11(Clone)"));
        }
        Assert.Empty(Agents());
        Play.Do("wait 3.1");
        WaveLineAgentInsMgr[] lanes = AgentInsManager.instance.GetWaveLineList();
        Assert.All(lanes, l => Assert.Single(l.listAgent));
        Agent slime = lanes[0].listAgent[0], tree = lanes[1].listAgent[0];
        Assert.Equal(60f, slime.healthVal);
        Assert.Equal(3f, slime.navMeshAgent.speed);
        Assert.Equal(90f, tree.healthVal);
        Assert.Equal(2.4f, tree.navMeshAgent.speed, 3);
        float z = slime.transform.position.z;
        Play.Do("wait 1");
        Assert.Equal(z - 3f, slime.transform.position.z, 1);
        Assert.Equal(Play.Find("Lanes/Lane1/StartNode").transform.position.x, slime.transform.position.x);
        Assert.All(lanes, l => Assert.Equal(2, l.listAgent.Count));
        Assert.Equal("x1", Txt(Hud + "WaveNumText"));

        // With its waves spent and its enemies gone, level 2 begins (after the upgrade panel), then 3, then the win.
        int completed = 0;
        EndlessLevelManager.instance.LevelCompleted += () => completed++;
        Playing(() => Shown(ElfPanel) || EndlessLevelManager.instance.CurrentLevel == 2, 60, KillAll);
        Assert.Equal("x0", Txt(Hud + "WaveNumText"));
        Playing(() => Txt(Hud + "BossInfo") == "第2关 树精长老", 5);
        Assert.Equal("x2", Txt(Hud + "WaveNumText"));
        Playing(() => Txt(Hud + "BossInfo") == "第3关 泡泡魔王", 120, KillAll);
        Playing(() => EndlessLevelManager.instance.EndlessLeveltate == LevelState.Win, 200, KillAll);
        Assert.Equal(1, completed);
        Assert.Equal(EndlessPortData.MaxLevel + 1, EndlessLevelManager.instance.CurrentLevel);

        // The win opens the final panel through LevelCompleted, as a loss does; its wave is the last level's one wave.
        string log = FrontSceneTests.Logged(() => Playing(() => Shown(Final), 5));
        Assert.NotEqual(EndlessGameUI.State.GameOver, EndlessGameUI.instance.state);
        Assert.True(Shown(Final + "/InputNamePanel(Clone)"));
        Assert.Contains("_myScore:600  _waveInfo:3关 1波", log);
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void OpenAttackCellsEarnGoldWhileRunningAndKillsPayTheirCoin()
    {
        Start();
        Play.Do("wait 7");
        Assert.Equal(300, Currency); // the buff choice holds the game: no income
        Assert.Equal("300", Txt(Gold + "/CurrencyText"));

        Play.Do("tap " + Cards + "Buff0", "wait 0.1");
        int before = Currency;
        Play.Do("wait 4.1");
        // The 5 open cells of row 3 each earn GOLD_ADD every GOLD_TIME ms (10 every 2 s).
        Assert.Equal(2000f, JsonDataCenter.GOLD_TIME);
        Assert.Equal(before + 2 * 5 * JsonDataCenter.GOLD_ADD, Currency);
        Assert.Equal(Currency.ToString(), Txt(Gold + "/CurrencyText"));
        Playing(() => Shown(Gold + "/AddCurrency(Clone)"), 1.1f);
        Assert.Matches(@"^\+\d+$", Txt(Gold + "/AddCurrency(Clone)"));

        // A kill gives b_coin x coin_rate: 10 for a 101 on lane 1, 20 for a 102 on lane 2.
        Playing(() => Agents().Count >= 5, 3);
        Agent slime = AgentInsManager.instance.GetWaveLineList()[0].listAgent[0];
        Agent tree = AgentInsManager.instance.GetWaveLineList()[1].listAgent[0];
        before = Currency;
        slime.TakeDamage(100f, slime.position, null);
        tree.TakeDamage(100f, tree.position, null);
        Assert.Equal(before + 30, Currency);
        Assert.Equal("HP：570/720", Txt(Hud + "HPInfoText")); // the boss HP falls by the damage taken
        Assert.DoesNotContain(slime, Agents());
        Assert.DoesNotContain(tree, Agents());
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
        Transform counter = Find(Gold + "/CurrencyImage").transform;
        float far = Vector3.Distance(drop.transform.position, counter.position);
        int before = 0;
        Until(() => !drop.activeSelf, 2, () => before = Currency);
        Assert.Equal(before + coin, Currency);
        Assert.InRange(Vector3.Distance(drop.transform.position, counter.position), 0f, far / 5);
        Assert.Equal(Currency.ToString(), Txt(Gold + "/CurrencyText"));
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void EnemiesAtTheEndHurtTheCellsAndALaneWithBothRowsDownEndsTheGameOnce()
    {
        Start();
        int overs = 0, ends = 0;
        EndlessGameUI.instance.GameOverEvent += () => overs++;
        EventCenter.Ins.Add((int)TeldeVio.EventType.GameOverEnd, () => ends++);
        TowerPlacementGridEndless grid = TowerPlacementGridEndless.instance;
        Play.Do("wait 5");

        // The first enemy home takes a third of the lane's row-3 cell; its health bar shows.
        Playing(() => Play.Find("BuyButtonContainer").GetComponentsInChildren<TowerBloodVis>().Length > 0, 40);
        PlayerHomeBase front = EndlessLevelManager.instance.HomeBases[0];
        Playing(() => front.isDead, 120);
        // Row 3 of lane 1 falls: its enemies now go to the row-2 cell, and the game goes on.
        Assert.False(grid.IsGridOpen(0, 3));
        Assert.Same(Play.Find("Lanes/Lane1/HomeBase2").GetComponent<Node>(), Play.Find("Lanes/Lane1/StartNode").GetComponent<FixedNodeSelector>().GetNextNode());
        Assert.NotEqual(EndlessGameUI.State.GameOver, EndlessGameUI.instance.state);

        Playing(() => EndlessGameUI.instance.state == EndlessGameUI.State.GameOver, 200);
        Assert.Contains(Enumerable.Range(0, 5), x => !grid.IsGridOpen(x, 3) && !grid.IsGridOpen(x, 2));
        Assert.Empty(Agents());
        Assert.Equal(0, EndlessLevelManager.instance.NumberOfEnemies);
        Assert.All(EndlessLevelManager.instance.WaveManager.waves, w => Assert.NotEqual(EndlessWaveLineState.Spawning, w.LineState));
        Assert.Equal(0, overs);

        Play.Do("wait 1.3"); // GameOverEvent 1.2 s later; EndlessUIStart stops and shows the game-over animation
        Assert.Equal(1, overs);
        Assert.False(EndlessUIStart.instance.IsGameRunning);
        Assert.True(Shown("UICamera/TopCanvas/GameOverPanel(Clone)"));
        Assert.Equal(1f, Time.timeScale);

        Play.Do("wait 1.2");
        Assert.Equal(1, ends);
        Assert.False(Shown("UICamera/TopCanvas/GameOverPanel(Clone)"));
        Assert.True(Shown("UICamera/TopCanvas/FinalPanel(Clone)"));
        int gold = Currency;
        Play.Do("wait 10");
        Assert.Equal(1, overs);
        Assert.Empty(Agents());
        Assert.Equal(gold, Currency);
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void PausingTheWavesHoldsSpawnsEnemiesAndGoldUntilTheyRestart()
    {
        Start();
        Play.Do("wait 5", "tap " + Cards + "Buff0");
        Playing(() => Agents().Count > 0, 6);
        Assert.Equal(5, Agents().Count); // each lane's first of 2; the next comes 0.8 s later

        EndlessLevelManager.instance.PauseWave();
        Assert.False(EndlessUIStart.instance.IsGameRunning);
        var at = Agents().ToDictionary(a => a, a => a.transform.position);
        int gold = Currency;
        Play.Do("wait 3");
        Assert.Equal(5, Agents().Count);
        Assert.All(Agents(), a => Assert.Equal(at[a], a.transform.position));
        Assert.Equal(gold, Currency);

        EndlessLevelManager.instance.RestartWave();
        Assert.True(EndlessUIStart.instance.IsGameRunning);
        Play.Do("wait 2.1");
        Assert.Equal(10, Agents().Count);
        Assert.All(at, p => Assert.True(p.Key.transform.position.z < p.Value.z));
        Assert.True(Currency > gold);
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void ALaneFallingWhileABossBubbleBombIsOnTheFieldStillEndsTheGame()
    {
        Start();
        Func<Agent> bomb = () => Agents().FirstOrDefault(a => a.AgentType == SpawnAgentType.BubbleBomb);
        Playing(() => bomb() != null, 200, KillAll); // boss 3 of level 3 releases bubble bombs
        int lane = bomb().waveLineID;
        // Both attack rows of the bomb's lane fall, as two dead home bases make them fall.
        Task over = Task.Run(() =>
        {
            EndlessGameUI.instance.DestroyTowerGrid(lane);
            EndlessGameUI.instance.DestroyTowerGrid(lane);
        });
        Assert.True(over.Wait(10000));
        Assert.Equal(EndlessGameUI.State.GameOver, EndlessGameUI.instance.state);
        Assert.Empty(Agents());
        Assert.Empty(Engine.Errors);
    }
}
