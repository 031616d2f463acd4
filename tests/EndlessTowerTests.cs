using System;
using System.Collections.Generic;
using System.Linq;
using StandIn;
using TeldeVio;
using Tests;
using TMPro;
using TowerDefense.Agents;
using TowerDefense.Level;
using TowerDefense.Towers;
using TowerDefense.Towers.Placement;
using TowerDefense.UI.HUD;
using UnityEngine;
using Xunit;
using static Tests.Play;
using static Tests.EndlessPlay;

/// <summary>Endless mode's towers: bought, dragged (merge, swap, move, deploy), shooting, and attack cells unlocked, in
/// "Endless2D" by a player who has done the tutorial.</summary>
public class EndlessTowerTests
{
    const string Buy = "UICamera/BottomCanvas/Panel/TowerBuyBtn";
    const string Gold = "UICamera/BottomCanvas/Panel/Bottom/CurrencyContainer/CurrencyText";

    static void Start() => StartRunning();

    static TMP_Text Price => Play.Find(Buy + "/cashText").GetComponent<TMP_Text>();

    static List<Tower> Towers()
    {
        var list = new List<Tower>();
        for (int y = 0; y < 4; y++)
            for (int x = 0; x < 5; x++)
                if (EndlessGameUI.instance.FindTowerWithGridIdx(x, y) is Tower t) list.Add(t);
        return list;
    }

    static Tower At(int x, int y) => EndlessGameUI.instance.FindTowerWithGridIdx(x, y);

    /// <summary>A cell's screen point; the dragged ghost sits 55 px below the pointer, so a drop aims 55 px higher.</summary>
    static Vector3 Cell(int x, int y, int up = 0) => new Vector3(540 + 138.6f * (x - 2), 474.9f + 138.6f * y + up, 0f);

    /// <summary>Drags the tower at (x, y) onto cell (tx, ty) as a finger does: it leaves the tower by a few pixels
    /// (the drag starts where it crosses the 10 px threshold; host's drag may jump off the tower in its first frame),
    /// then goes on in ten frames. A new drag needs the last one 0.2 s gone.</summary>
    static void Drag(int x, int y, int tx, int ty)
    {
        Play.Do("wait 0.3");
        Vector3 from = Cell(x, y), to = Cell(tx, ty, 55);
        Engine.MousePosition = from;
        Engine.SetMouseButton(0, true);
        Engine.Step();
        Engine.MousePosition = from + (to - from).normalized * 12f;
        Engine.Step();
        Play.Do($"drag {Engine.MousePosition.x:0},{Engine.MousePosition.y:0} {to.x:0},{to.y:0}");
    }

    /// <summary>Two waiting towers of the same name and level, bought until there are.</summary>
    static (Tower, Tower) Pair()
    {
        while (true)
        {
            var pair = Towers().Where(t => t.gridPosition.y < 2).GroupBy(t => (t.towerName, t.currentLevel)).FirstOrDefault(g => g.Count() > 1);
            if (pair != null) return (pair.First(), pair.Last());
            Play.Do("tap " + Buy);
        }
    }

    [Fact]
    public void BuyingPlacesALevelOneTowerOnAWaitingRowForThePriceShown()
    {
        Start();
        Assert.Equal("10", Price.text);
        int gold = Currency;
        Play.Do("tap " + Buy);

        Tower tower = Assert.Single(Towers());
        Assert.InRange(tower.gridPosition.y, 0, 1);
        Assert.Equal(0, tower.currentLevel);
        Assert.Contains(tower.ElfId, new[] { 101, 201, 301 });
        Assert.Equal(tower.towerName + "(Clone)", tower.name);
        Assert.Equal(gold - 10, Currency);
        Assert.Equal(Currency.ToString(), Play.Find(Gold).GetComponent<TMP_Text>().text);
        Assert.Equal("20", Price.text); // gemcost row 2
        Assert.Equal(1, GameConfig.EndlessBuyTowerCount);
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void TheBuyButtonGreysOutWhenGoldIsShortOrTwentyTowersStandAndThenBuysNothing()
    {
        Start();
        // 10+20+30+40+50+60+80 = 290 of the 300 (and the income meanwhile): the next price is more than the gold left.
        while (!EndlessGameUI.instance.tdBuyDisable) Play.Do("tap " + Buy);
        int count = Towers().Count;
        Assert.Equal(TowerPrice.instance.currentTowerPrice.ToString(), Price.text);
        Assert.True(TowerPrice.instance.currentTowerPrice > Currency);
        Assert.Equal(new Color(0.5f, 0.5f, 0.5f), Price.color);
        int gold = Currency;
        Play.Do("tap " + Buy);
        Assert.Equal(count, Towers().Count);
        Assert.Equal(gold, Currency);

        // Gold back: the button is bought from again. Every cell open, twenty towers stand: grey again.
        EndlessLevelManager.instance.Currency.AddCurrency(20000);
        Assert.False(EndlessGameUI.instance.tdBuyDisable);
        Assert.Equal(Color.white, Price.color);
        foreach (EndlessTowerGridOpen open in Play.Find("BuyButtonContainer").GetComponentsInChildren<EndlessTowerGridOpen>())
        {
            Host.Commands.Tap(open.gameObject);
        }
        Play.Do("wait 3.1");
        while (Towers().Count < 10) Play.Do("tap " + Buy);
        for (int x = 0; x < 5; x++)
        {
            for (int y = 2; y < 4; y++)
            {
                Tower t = Towers().First(w => w.gridPosition.y < 2);
                Drag(t.gridPosition.x, t.gridPosition.y, x, y);
                Assert.NotNull(At(x, y));
            }
        }
        while (Towers().Count < 20) Play.Do("tap " + Buy);
        Assert.True(EndlessGameUI.instance.tdBuyDisable);
        Assert.Equal(new Color(0.5f, 0.5f, 0.5f), Price.color);
        Until(() => !Shown("UICamera/MainUI/TextPanel/DropGold(Clone)"), 2); // no drop gold still flying to the counter
        gold = Currency;
        Play.Do("tap " + Buy);
        Assert.Equal(gold, Currency);
        Assert.Equal(20, Towers().Count);
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void DraggingMergesEqualTowersSwapsOthersMovesToFreeCellsAndDeploysToAttackRows()
    {
        Start();
        // Same name and level: one tower of the next level on the target cell, of a random type.
        (Tower a, Tower b) = Pair();
        int count = Towers().Count;
        (int x, int y) from = (a.gridPosition.x, a.gridPosition.y), to = (b.gridPosition.x, b.gridPosition.y);
        Drag(from.x, from.y, to.x, to.y);
        Assert.Equal(count - 1, Towers().Count);
        Assert.Equal(1, At(to.x, to.y).currentLevel);
        Assert.Null(At(from.x, from.y));
        Assert.Equal(1f, Time.timeScale);

        // With CreateRandomTower off the merged tower keeps its type.
        GameConfig.CreateRandomTower = false;
        (a, b) = Pair();
        string name = b.towerName;
        to = (b.gridPosition.x, b.gridPosition.y);
        Drag(a.gridPosition.x, a.gridPosition.y, to.x, to.y);
        Assert.Equal(name, At(to.x, to.y).towerName);

        // Onto another tower: the two change places, each at its own level.
        Tower low = Towers().First(t => t.currentLevel == 0 && t.gridPosition.y < 2);
        Tower high = Towers().First(t => t.currentLevel == 1);
        (int lx, int ly, int hx, int hy, string ln, string hn) = (low.gridPosition.x, low.gridPosition.y, high.gridPosition.x, high.gridPosition.y, low.towerName, high.towerName);
        Drag(lx, ly, hx, hy);
        Assert.Equal((hn, 1), (At(lx, ly).towerName, At(lx, ly).currentLevel));
        Assert.Equal((ln, 0), (At(hx, hy).towerName, At(hx, hy).currentLevel));

        // Onto a free waiting cell: moved. Onto an attack cell: deployed there, in attack mode. Onto a locked cell: back.
        count = Towers().Count;
        (int fx, int fy) = Enumerable.Range(0, 10).Select(i => (i % 5, i / 5)).First(c => At(c.Item1, c.Item2) == null);
        Drag(hx, hy, fx, fy);
        Assert.Null(At(hx, hy));
        Assert.Equal((ln, 0, false), (At(fx, fy).towerName, At(fx, fy).currentLevel, At(fx, fy).bInAttackMode));
        Drag(fx, fy, 2, 3);
        Assert.Null(At(fx, fy));
        Assert.Equal((ln, true), (At(2, 3).towerName, At(2, 3).bInAttackMode));
        Assert.Equal(count, Towers().Count);
        Drag(lx, ly, 1, 2);
        Assert.Null(At(1, 2));
        Assert.NotNull(At(lx, ly));

        // While a tower is held, time runs at half speed.
        Play.Do("wait 0.3");
        Engine.MousePosition = Host.Commands.ScreenPoint(At(lx, ly).gameObject);
        Engine.SetMouseButton(0, true);
        Engine.Step();
        Engine.MousePosition += new Vector3(0f, 12f, 0f);
        Engine.Step();
        Engine.MousePosition += new Vector3(0f, 60f, 0f);
        Engine.Step();
        Assert.Equal(0.5f, Time.timeScale);
        Engine.SetMouseButton(0, false);
        Engine.Step();
        Assert.Equal(1f, Time.timeScale);
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void AnAttackCellsGaugeStaysWithTheTowerThatNowStandsThereAndGoesOutWhenTheCellIsLeftEmpty()
    {
        Start();
        // The GM panel gives three fire towers (an energy gauge each) and makes merges keep the type.
        Play.Do("tap " + Gm + "GMBtn", "tap " + Gm + "GMPanel/Fire", "tap " + Gm + "GMPanel/Fire", "tap " + Gm + "GMPanel/Fire",
            "tap " + Gm + "GMPanel/MergeMode", "tap " + Gm + "GMPanel/Close");
        var cells = Towers().Select(t => (t.gridPosition.x, t.gridPosition.y)).ToArray();
        GameObject gauge = TowerPlacementGridEndless.instance.GetEnergyUICtl(2, 3).gameObject;
        Drag(cells[0].x, cells[0].y, 2, 3);
        Assert.True(gauge.activeSelf);
        // Merged onto the deployed tower, then swapped with one of its kind a level lower: the gauge stays lit.
        Drag(cells[1].x, cells[1].y, 2, 3);
        Play.Do("wait 0.1");
        Assert.Equal(("GrowUpTower", 1), (At(2, 3).towerName, At(2, 3).currentLevel));
        Assert.True(gauge.activeSelf);
        Drag(cells[2].x, cells[2].y, 2, 3);
        Play.Do("wait 0.1");
        Assert.Equal(0, At(2, 3).currentLevel);
        Assert.True(gauge.activeSelf);

        // Moved back to the board, or lost with its lane: the cell's gauge goes out.
        Drag(2, 3, cells[0].x, cells[0].y);
        Assert.False(gauge.activeSelf);
        Drag(cells[0].x, cells[0].y, 2, 3);
        Assert.True(gauge.activeSelf);
        EndlessGameUI.instance.DestroyTowerGrid(2);
        Play.Do("wait 0.1");
        Assert.Null(At(2, 3));
        Assert.False(gauge.activeSelf);
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void TowersInAnAttackRowShootTheirLanesEnemiesOnTheirRateUntilTheyDieAndPay()
    {
        Start();
        string[] kinds = { "CopyCatTower", "BlinkTower", "GrowUpTower" }; // homing, hitscan, ballistic
        while (!kinds.All(k => Towers().Any(t => t.towerName == k))) Play.Do("tap " + Buy);
        for (int lane = 0; lane < 3; lane++)
        {
            Tower t = Towers().First(w => w.towerName == kinds[lane] && w.gridPosition.y < 2);
            Drag(t.gridPosition.x, t.gridPosition.y, lane, 3);
            Assert.True(At(lane, 3).bInAttackMode);
        }

        // Frame by frame: when each lane's enemies lose health, what a kill pays, how fast a slowed enemy walks, the damage texts.
        var health = new Dictionary<Agent, float>();
        var hits = new List<float>[5].Select(_ => new List<float>()).ToArray();
        var kills = new int[5];
        var slowedSpeed = new List<float>();
        var hit = new HashSet<Agent>();
        TextMoveDoTween text = null;
        float textY = 0f, textAt = 0f, rise = 0f;
        string shown = null;
        for (int frame = 0; frame < 60 * 60 && !(kills[0] > 1 && kills[1] > 1 && kills[2] > 1 && rise > 0f); frame++)
        {
            int gold = Currency;
            Dictionary<Agent, (int lane, float z)> before = Agents().ToDictionary(a => a, a => (a.waveLineID, a.transform.position.z));
            Engine.Step();
            foreach (var (a, (lane, z)) in before)
            {
                if (!Agents().Contains(a))
                {
                    Assert.True(a.isDead);
                    Assert.True(Currency >= gold + 10); // b_coin x coin_rate
                    kills[lane]++;
                    continue;
                }
                if (lane == 0 && hit.Contains(a))
                {
                    slowedSpeed.Add((z - a.transform.position.z) / Time.deltaTime / a.navMeshAgent.speed);
                }
                if (health.TryGetValue(a, out float hp) && a.healthVal < hp)
                {
                    hits[lane].Add(Time.time);
                    hit.Add(a);
                }
                health[a] = a.healthVal;
            }
            if (shown == null)
            {
                text = Play.Find("UICamera/MainUI/TextPanel").GetComponentsInChildren<TextMoveDoTween>().FirstOrDefault(t => t.bloodText != null && t.bloodText.text.StartsWith("-", StringComparison.Ordinal));
                if (text != null) (textY, textAt, shown) = (text.transform.position.y, Time.time, text.bloodText.text);
            }
            else if (rise == 0f && Time.time > textAt + 0.25f)
            {
                rise = text.transform.position.y - textY;
            }
        }
        Assert.All(kills.Take(3), k => Assert.True(k > 1));
        Assert.Empty(hits[3]);
        Assert.Empty(hits[4]);
        // The hitscan tower hits at once: one hit every GetFireRate() seconds (1 / b_atkf, 0.5 s for elf 101) while it has a target.
        float rate = At(1, 3).CurrentTowerLevel.GetFireRate();
        var gaps = hits[1].Zip(hits[1].Skip(1), (a, b) => b - a).ToList();
        Assert.All(gaps, d => Assert.True(d > rate - 0.02f));
        Assert.Contains(gaps, d => d < rate + 0.02f);
        // Its shot effect goes with the stop of its effect timer: only the last shot's may stand.
        string effect = At(1, 3).GetComponentInChildren<TowerDefense.Towers.TowerLaunchers.HitscanLauncher>().fireParticleObj.name + "(Clone)";
        Assert.InRange(UnityEngine.Object.FindObjectsOfType<Transform>().Count(t => t.parent == null && t.name == effect), 0, 1);
        // Elf 201's hits slow its targets to 80 % of their speed.
        Assert.NotEmpty(slowedSpeed);
        Assert.All(slowedSpeed, f => Assert.InRange(f, 0f, 0.81f));
        // A crit (b_crit 100 of 1000) shows its "-N" text, which rises.
        Assert.Matches(@"^-\d+$", shown);
        Assert.InRange(rise, 50f, 80f); // 80 px in 0.2 s from where it was made
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void AnAttackCellsWaitBuyButtonTakesItsPriceCountsDownAndOpensTheCellRaisingTheOthers()
    {
        Start();
        TowerPlacementGridEndless grid = TowerPlacementGridEndless.instance;
        EndlessTowerGridOpen[] buttons = Play.Find("BuyButtonContainer").GetComponentsInChildren<EndlessTowerGridOpen>();
        Assert.Equal(5, buttons.Length);
        Assert.All(buttons, b => Assert.Equal("200", b.cashText.text));
        Assert.All(Enumerable.Range(0, 5), x => Assert.False(grid.IsGridOpen(x, 2)));

        int gold = Currency, opened = GameConfig.EndlessOpenAttackTowerCount;
        Play.Do("tap BuyButtonContainer/WaitBuyBtn(Clone)");
        Assert.Equal(gold - 200, Currency);
        Assert.Equal(3f, JsonDataCenter.GRIDOPEN_CDTIME); // battle "buildtime"
        Assert.Equal("3s", buttons[0].cashText.text);
        Assert.All(buttons.Skip(1), b => Assert.Equal("250", b.cashText.text)); // 200 x 1.25
        Assert.Equal(200f * 1.25f, TowerPlacementGridEndless.GRID_OPENCASH);

        // Too little gold for the next: greyed, and a tap spends nothing.
        Assert.True(Currency < 250);
        Assert.Equal(Color.gray, buttons[1].mImage.color);
        gold = Currency;
        Host.Commands.Tap(buttons[1].gameObject);
        Assert.Equal(gold, Currency);
        Assert.Equal("250", buttons[1].cashText.text);

        Play.Do("wait 1.5");
        Assert.Equal("2s", buttons[0].cashText.text);
        Assert.All(Enumerable.Range(0, 5), x => Assert.False(grid.IsGridOpen(x, 2)));
        Play.Do("wait 1.6");
        int open = Assert.Single(Enumerable.Range(0, 5), x => grid.IsGridOpen(x, 2));
        Assert.Equal(4, Play.Find("BuyButtonContainer").GetComponentsInChildren<EndlessTowerGridOpen>().Length);
        Assert.Equal(opened + 1, GameConfig.EndlessOpenAttackTowerCount);

        // The open cell takes a tower.
        Play.Do("tap " + Buy);
        Tower tower = Towers().Single(t => t.gridPosition.y < 2);
        Drag(tower.gridPosition.x, tower.gridPosition.y, open, 2);
        Assert.True(At(open, 2).bInAttackMode);
        Assert.Empty(Engine.Errors);
    }
}
