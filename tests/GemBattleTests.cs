using System;
using System.Collections.Generic;
using System.Linq;
using Core.Economy;
using Core.Utilities;
using StandIn;
using TeldeVio;
using Tests;
using TowerDefense.Agents;
using TowerDefense.Level;
using TowerDefense.Towers;
using TowerDefense.Towers.Placement;
using TowerDefense.UI.HUD;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Tests.Play;

/// <summary>The GemBattle mode in "GemBattle": the countdown and both sides' waves, the player's towers (buy, open, merge,
/// shoot), the AI board, and hearts to the end of the game.</summary>
public class GemBattleTests
{
    const string Ui = "BattleMainUI/";

    static int Gold => LevelManager.instance.currency.currentCurrency;

    static float Clock => UIStart.instance.gameStartTime;

    static List<Agent> Enemies(bool opponent, int lane) => (opponent ? AgentInsManager.instance.getOppoWaveLineList() : AgentInsManager.instance.GetWaveLineList())[lane].listAgent;

    static List<Agent> AllEnemies(bool opponent) => opponent ? AgentInsManager.instance.oppoAgentList : AgentInsManager.instance.agentList;

    static List<Tower> Towers(bool opponent) => UnityEngine.Object.FindObjectsOfType<Tower>().Where(t => t.placementArea != null && t.opponentSide == opponent).ToList();

    const int Hearts = Host.GemBattleScene.Hearts;

    static int HeartsLeft(string side)
    {
        Transform hearts = Play.Find(Ui + "Hearts/" + side).transform;
        return Enumerable.Range(0, hearts.childCount).Count(i => hearts.GetChild(i).gameObject.activeSelf);
    }

    /// <summary>The screen point "x,y" of the player's cell (or the AI's), for drag.</summary>
    static string Cell(int x, int y, string board = "PlayerBoard")
    {
        IPlacementArea area = Play.Find(board).GetComponent<IPlacementArea>();
        Vector3 p = Play.Find("SceneCamera3D").GetComponent<Camera>().WorldToScreenPoint(area.GridToWorld(new IntVector2(x, y), new IntVector2(1, 1)));
        return $"{p.x:0},{p.y:0}";
    }

    /// <summary>Buys towers, and merges two equal ones when the board is full, until one of the player's matches; returns it.</summary>
    static Tower BuyUntil(Func<Tower, bool> match, float limit)
    {
        Tower found = null;
        Until(() => (found = Towers(false).FirstOrDefault(match)) != null, limit, () =>
        {
            Defend();
            List<Tower> mine = Towers(false);
            Tower[] pair = mine.GroupBy(t => (t.towerName, t.currentLevel)).Select(g => g.Take(2).ToArray()).FirstOrDefault(g => g.Length == 2);
            Play.Do(mine.Count < 10 ? "tap " + Ui + "TowerBuyBtn" : $"drag {Cell(pair[0].gridPosition.x, pair[0].gridPosition.y)} {Cell(pair[1].gridPosition.x, pair[1].gridPosition.y)}");
        });
        return found;
    }

    /// <summary>Shoots down the enemies on the player's lanes but the bosses and those of lane spare, for a test that
    /// waits longer than the board it left undefended lasts.</summary>
    static void Defend(int spare = -1) => AllEnemies(false).Where(a => a.name != "Boss(Clone)" && a.waveLineID != spare).ToList()
        .ForEach(a => a.TakeDamage(a.healthVal, a.position, null));

    /// <summary>Asserts that the enemy is the monster that the other side's gem on its column summons (geminfo.summon),
    /// at that tower's level + 1 in the monster table.</summary>
    static void AssertGemMonster(Agent a, bool opponent)
    {
        int gem = opponent ? LevelManager.instance.GetTowerAttID(a.waveLineID) : OpponentMgr.instance.GetTowerAttID(a.waveLineID);
        int level = opponent ? LevelManager.instance.GetTowerLevel(a.waveLineID) : OpponentMgr.instance.GetTowerLevel(a.waveLineID);
        monster data = JsonDataCenter.GetMonsterData(JsonDataCenter.gemInfoDic[gem].summon[0], level + 1);
        Assert.Equal(new[] { "Fire", "Water", "Wood" }[Wave.GetFidFromAttribute(gem) - 1] + "Monster(Clone)", a.name);
        Assert.Equal(JsonDataCenter.GetList<resource>()[0].hp * data.hp, a.configuration.maxHealth, 3);
    }

    [Fact]
    public void CountdownStartsBothSidesWavesBossesSpeedUpsAndTheClock()
    {
        Play.Start("GemBattle");
        Assert.Equal("3", Txt(Ui + "CountDownText"));
        Assert.True(Shown(Ui + "StartMask"));
        Assert.False(Shown(Ui + "TimeText"));
        Assert.Equal(LevelState.Building, LevelManager.instance.levelState);
        Play.Do("wait 1");
        Assert.Equal("2", Txt(Ui + "CountDownText"));
        Play.Do("wait 1");
        Assert.Equal("1", Txt(Ui + "CountDownText"));
        Play.Do("wait 1");
        Assert.Equal("GO!", Txt(Ui + "CountDownText"));
        Assert.False(Shown(Ui + "StartMask"));

        Play.Do("wait 1.2");
        Assert.Equal("", Txt(Ui + "CountDownText"));
        Assert.Equal("00:01", Txt(Ui + "TimeText"));
        Assert.False(Shown(Ui + "BuildSidebar"));
        Assert.Equal(LevelState.SpawningEnemies, LevelManager.instance.levelState);

        // The AI's towers start the player's lanes, which bring their gems' monsters; the AI's lanes stay empty.
        Until(() => AllEnemies(false).Count > 0, 8);
        AssertGemMonster(AllEnemies(false)[0], false);
        Assert.Empty(AllEnemies(true));

        // 30 s before boss 1 (boss.json: 60 s, lane 3) the player's skull counts down; then the boss comes on both sides,
        // with the first speed-up (battle SpeedUpFrist "60:0.8:1.2").
        Until(() => Clock >= 35.5f, 35, () => Defend());
        Assert.Equal("25", Txt(Ui + "BossWarning(Clone)/CountDownText"));
        Assert.Equal("00:36", Txt(Ui + "TimeText"));
        Assert.False(Shown(Ui + "FirstSpeedUp"));
        Until(() => Clock >= 61f, 27, () => Defend());
        Assert.True(Shown(Ui + "FirstSpeedUp"));
        Assert.Equal(0.8f, WaveManager.SPAWNMONSTER_TIMESCALE);
        Assert.Equal(1.2f, WaveManager.MONSTERMOVE_TIMESCALE);
        Assert.False(Shown(Ui + "BossWarning(Clone)"));
        foreach (bool opponent in new[] { false, true })
        {
            Agent boss = Enemies(opponent, 2).Single(a => a.name == "Boss(Clone)");
            Assert.Equal(2000f, boss.configuration.maxHealth);
        }
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void PlayerBuysOpensMergesAndDeploysTowersThatShootTheirLaneAndSummonTheirGemsMonsters()
    {
        Play.Start("GemBattle");
        Play.Do("wait 4.2");
        for (int i = 0; i < 4; i++)
        {
            Play.Do("tap " + Ui + "TowerBuyBtn");
        }
        // 10 + 20 + 30 + 40 (gemcost); the towers wait on rows 0-1, the attack row is still for sale.
        Assert.Equal(200, Gold);
        Assert.Equal("50", Txt(Ui + "TowerBuyBtn/cashText"));
        List<Tower> mine = Towers(false);
        Assert.Equal(4, mine.Count);
        Assert.All(mine, t => Assert.True(t.gridPosition.y < 2 && !t.bInAttackMode && t.currentLevel == 0));
        // One dropped on the AI's board goes back, and the buy after it lands on the player's board.
        IPlacementArea board = Play.Find("PlayerBoard").GetComponent<IPlacementArea>();
        Play.Do($"drag {Cell(mine[0].gridPosition.x, mine[0].gridPosition.y)} {Cell(0, 1, "OpponentBoard")}", "tap " + Ui + "TowerBuyBtn");
        Assert.All(Towers(false), t => Assert.Same(board, t.placementArea));

        Tower from = mine.First(t => mine.Any(o => o != t && o.towerName == t.towerName));
        (string kind, IntVector2 source) = (from.towerName, from.gridPosition);
        IntVector2 target = mine.First(o => o != from && o.towerName == kind).gridPosition;

        // An attack cell opens for gold after the build time; pick a lane an AI tower has started against the player.
        Play.Do("wait 6");
        int lane = Enumerable.Range(0, 5).First(x => LevelManager.instance.waveManager.waveInitStart[x]);
        int gold = Gold;
        GameObject button = Play.Find("PlayerBoard").transform.GetChild(lane).gameObject;
        Host.Commands.Tap(button);
        Assert.Equal(gold - 200, Gold);
        Assert.Equal("3s", button.GetComponent<TowerGridOpen>().cashText.text);
        Assert.All(Play.Find("PlayerBoard").GetComponentsInChildren<TowerGridOpen>().Where(b => b.gameObject != button), b => Assert.Equal("250", b.cashText.text));
        Until(() => button == null, 3.1f, () => Defend());
        Assert.True(Play.Find("PlayerBoard").GetComponent<IPlacementArea>().isFreeAtackPos(lane, 2));

        // Held 25 px above its centre and let go over the attack cell with the finger just past the board's edge, it is not
        // placed there, and it stays where it was.
        int[] s = Array.ConvertAll(Cell(source.x, source.y).Split(','), int.Parse), d = Array.ConvertAll(Cell(lane, 2).Split(','), int.Parse);
        Play.Do($"drag {s[0]},{s[1] + 25} {d[0]},{d[1] + 85}");
        Assert.Same(from, GameUI.instance.FindTowerWithGridIdx(source.x, source.y));
        Assert.True(from != null && from.gameObject.activeSelf);
        Assert.Null(GameUI.instance.FindTowerWithGridIdx(lane, 2));

        // Deployed on the attack cell, the tower shoots the enemies of its lane, the monsters of the AI's gem on that
        // column, and starts the AI's lane there, which brings its own gem's monsters. The AI's towers shoot those, some in
        // the frame they come: each kill pays the AI.
        Play.Do($"drag {Cell(source.x, source.y)} {Cell(lane, 2)}");
        Tower deployed = GameUI.instance.FindTowerWithGridIdx(lane, 2);
        Assert.Equal(kind, deployed.towerName);
        Assert.True(deployed.bInAttackMode);
        Assert.Equal(deployed.ElfId, LevelManager.instance.GetTowerAttID(lane));
        List<Agent> before = new List<Agent>();
        int killed = 0, sent = 0, spare = lane;
        var subscribed = new HashSet<Agent>();
        Currency aiGold = OpponentMgr.instance.currency;
        aiGold.currencyChanged += () => sent += aiGold.currentCurrency > aiGold.lastCurrency ? 1 : 0;
        Action watch = () =>
        {
            Defend(spare);
            List<Agent> now = Enemies(false, lane).Concat(Enemies(true, lane)).ToList();
            foreach (Agent a in now.Except(before))
            {
                if (subscribed.Add(a))
                {
                    a.configuration.died += _ => killed += a.opponentAgent ? 0 : 1;
                }
                sent += a.opponentAgent ? 1 : 0;
                AssertGemMonster(a, a.opponentAgent);
            }
            before = now;
        };
        Until(() => killed > 0 && sent > 0, 12, watch);
        Assert.Equal(Hearts, HeartsLeft("Self"));

        // Dragged onto the empty storage cell it came from, it stays deployed and starts no other lane of the AI's.
        bool[] started = OpponentMgr.instance.waveManager.waveInitStart.ToArray();
        Play.Do($"drag {Cell(lane, 2)} {Cell(source.x, source.y)}");
        Assert.Same(deployed, GameUI.instance.FindTowerWithGridIdx(lane, 2));
        Assert.True(deployed.bInAttackMode);
        Assert.Null(GameUI.instance.FindTowerWithGridIdx(source.x, source.y));
        Assert.Equal(started, OpponentMgr.instance.waveManager.waveInitStart);

        // Dragged onto one of its kind and level, it merges with it into one tower (of any kind) a level up on the board
        // and leaves the attack cell, which stops that lane: once the monsters on it are gone, none comes.
        Play.Do($"drag {Cell(lane, 2)} {Cell(target.x, target.y)}");
        Tower merged = GameUI.instance.FindTowerWithGridIdx(target.x, target.y);
        Assert.Equal(1, merged.currentLevel);
        Assert.Null(GameUI.instance.FindTowerWithGridIdx(lane, 2));
        Assert.Equal(4, Towers(false).Count);
        spare = -1;
        float stopped = Clock;
        Until(() => Clock >= stopped + 12f, 13, watch);
        sent = 0;
        Until(() => Clock >= stopped + 22f, 11, watch);
        Assert.Equal(0, sent);
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void AiBoardBuysAtItsRisingPriceAndMergesItsTowers()
    {
        Play.Start("GemBattle");
        Play.Do("wait 4.2");
        var sent = new int[5];
        var before = new HashSet<Agent>();
        Until(() => Clock >= 30f, 30, () =>
        {
            foreach (Agent a in AllEnemies(false).Except(before)) sent[a.waveLineID]++;
            Defend();
            before = AllEnemies(false).ToHashSet();
        });
        // A lane an AI tower started sends one monster every 3 s (resource.json), also once a second AI tower stands on its
        // column and starts it again.
        Assert.All(sent, n => Assert.InRange(n, 0, 10));
        Assert.Contains(sent, n => n > 0);
        List<Tower> ai = Towers(true);
        Assert.All(ai, t => Assert.True(t.bInAttackMode && t.gridPosition.y > 0));
        Assert.Contains(ai, t => t.currentLevel >= 1);
        Assert.True(TowerPrice.instance.opponentTowerPrice > 10);
        Assert.Equal(10, TowerPrice.instance.currentTowerPrice); // the player's price is the player's own
        Assert.Contains(LevelManager.instance.waveManager.waveInitStart, started => started);
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void EnemiesThatPassTakeHeartsAndTheSideWithoutHeartsLosesTheGame()
    {
        Play.Start("GemBattle");
        Play.Do("wait 4.2");
        bool playerSideHit = false;
        Until(() => GameUI.instance.state == GameUI.State.GameOver, 300,
            () => playerSideHit |= AllEnemies(false).Any(a => a.healthVal < a.configuration.maxHealth));
        // The player built nothing: the AI's gems' monsters walk the player's lanes, no tower shoots them, and the AI's
        // lanes stay empty.
        Assert.False(playerSideHit);
        Assert.Equal((0, Hearts), (HeartsLeft("Self"), HeartsLeft("Opponent")));

        // Every lane an enemy got through took one heart of its side; a side without hearts has lost.
        PlayerHomeBase[] playerBases = LevelManager.instance.playerHomeBases;
        PlayerHomeBase[] aiBases = Play.Find("OpponentLanes").GetComponentsInChildren<PlayerHomeBase>();
        Assert.Equal(Hearts - HeartsLeft("Self"), playerBases.Count(b => b.isDead));
        Assert.Equal(Hearts - HeartsLeft("Opponent"), aiBases.Count(b => b.isDead));

        // GameUI's game over stops the game: the clock, the enemies and the AI.
        Assert.Equal(0f, Time.timeScale);
        string clock = Txt(Ui + "TimeText");
        int aiTowers = Towers(true).Count;
        Vector3[] at = AllEnemies(true).Concat(AllEnemies(false)).Select(a => a.transform.position).ToArray();
        Play.Do("wait 5");
        Assert.Equal(clock, Txt(Ui + "TimeText"));
        Assert.Equal(at, AllEnemies(true).Concat(AllEnemies(false)).Select(a => a.transform.position).ToArray());
        Assert.Equal(aiTowers, Towers(true).Count);
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void AfterTheSkillTimeABoughtSkillTowerCastsOnALaneOrTheBattleAreaAndOneDroppedWhereItCastsNothingGoesBack()
    {
        Play.Start("GemBattle");
        Play.Do("wait 4.2");
        Until(() => Clock >= 61f, 65, () => Defend());
        Agent boss = Enemies(false, 2).Single(a => a.name == "Boss(Clone)");
        // After SKILL_TOWER_TIME the buy button draws any tower of the library; two equal towers merge when the board is full.
        Tower skill = BuyUntil(t => t.towerFeature != EFeatureTower.NULL, 30);
        IntVector2 at = skill.gridPosition;

        // Dropped on a closed attack cell it casts nothing and goes back.
        Play.Do($"drag {Cell(at.x, at.y)} {Cell(2, 2)}");
        Assert.True(skill != null && skill.gameObject.activeSelf);
        Assert.Equal(skill, GameUI.instance.FindTowerWithGridIdx(at.x, at.y));
        Assert.Equal(boss.configuration.maxHealth, boss.healthVal);

        // Dropped on the boss, on its lane (the fire) or in the battle area (the bomb), it hurts the boss and is used up.
        Vector3 p = Play.Find("SceneCamera3D").GetComponent<Camera>().WorldToScreenPoint(boss.transform.position);
        Play.Do($"drag {Cell(at.x, at.y)} {p.x:0},{p.y:0}");
        Assert.True(boss.healthVal < boss.configuration.maxHealth);
        Assert.True(skill == null);
        Assert.Null(GameUI.instance.FindTowerWithGridIdx(at.x, at.y));
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void ABombDroppedBetweenTwoEnemiesOfALaneKillsBoth()
    {
        Play.Start("GemBattle");
        Play.Do("wait 4.2");
        Until(() => Clock >= 31f, 35, () => Defend());
        Tower bomb = BuyUntil(t => t.towerFeature == EFeatureTower.Skill_Bomb, 60);
        // Two enemies walking one after the other at most 10 apart, weak enough for the bomb (50 + 10 % of their health): dropped
        // between them, where they are when the finger lifts, its reach (atcmod[1], 6) takes in both and it kills both.
        Agent[] two = null;
        Until(() => (two = Enumerable.Range(0, 5).Select(l => Enemies(false, l)).SelectMany(e => e.Zip(e.Skip(1), (a, b) => new[] { a, b }))
            .FirstOrDefault(p => p[0].transform.position.z > -4f && p[1].transform.position.z < 10f && p[1].transform.position.z - p[0].transform.position.z < 10f
                && p.All(a => a.healthVal <= 50 + a.configuration.maxHealth / 10))) != null, 10);
        int died = 0;
        Array.ForEach(two, a => a.configuration.died += _ => died++);
        Camera camera = Play.Find("SceneCamera3D").GetComponent<Camera>();
        Func<Vector3> middle = () => (two[0].transform.position + two[1].transform.position) / 2;
        Vector3 was = middle();
        Engine.Step();
        int frames = Mathf.CeilToInt(Vector3.Distance(camera.WorldToScreenPoint(bomb.transform.position), camera.WorldToScreenPoint(was)) / 12f) + 2;
        Vector3 at = camera.WorldToScreenPoint(middle() + (middle() - was) * frames);
        Play.Do($"drag {Cell(bomb.gridPosition.x, bomb.gridPosition.y)} {at.x:0},{at.y:0}");
        Assert.True(bomb == null);
        Assert.Equal(2, died);
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void AfterTheGameEndedDuringADragDragsRaiseNoErrorAndABuyNeitherBuysNorRestartsTheClock()
    {
        Play.Start("GemBattle");
        Play.Do("wait 4.2", "tap " + Ui + "TowerBuyBtn");
        IntVector2 held = Towers(false)[0].gridPosition;
        // A finger holds the tower, moving slowly off the screen, while the game ends; later drags start on a free cell.
        Play.Do($"drag {Cell(held.x, held.y)} 540,-300000");
        Assert.Equal(GameUI.State.GameOver, GameUI.instance.state);
        Play.Do($"drag {Cell(2, 2)} {Cell(1, 2)}");

        (int towers, int gold, string time) = (Towers(false).Count, Gold, Txt(Ui + "TimeText"));
        Play.Do("tap " + Ui + "TowerBuyBtn", "wait 5");
        Assert.Equal((towers, gold, time), (Towers(false).Count, Gold, Txt(Ui + "TimeText")));
        Assert.Equal(0f, Time.timeScale);
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void AiUnlocksACellOfItsAttackRowThroughItsButtonWhenItCanPay()
    {
        Play.Start("GemBattle");
        Play.Do("wait 4.2", "tap " + Ui + "TowerBuyBtn", "wait 6");
        IntVector2 bought = Towers(false)[0].gridPosition;
        GameObject button = Play.Find("PlayerBoard").transform.GetChild(0).gameObject;
        Host.Commands.Tap(button);
        Until(() => button == null, 3.1f, () => Defend());
        Play.Do($"drag {Cell(bought.x, bought.y)} {Cell(0, 2)}");
        string[] playerPrices = Play.Find("PlayerBoard").GetComponentsInChildren<TowerGridOpen>().Select(b => b.cashText.text).ToArray();
        IPlacementArea area = Play.Find("OpponentBoard").GetComponent<IPlacementArea>();
        // The player's tower sends monsters down the AI's lane 0, and the AI earns the gold of those shot down. With all
        // enemies shot down the match lasts till the AI pressed a row-0 button and the countdown ran; its price rises, the
        // player's stays.
        Until(() => Enumerable.Range(0, 5).Any(x => area.isFreeAtackPos(x, 0) || OpponentMgr.instance.getTower(x, 0) != null), 180,
            () => AllEnemies(false).Concat(AllEnemies(true)).ToList().ForEach(a => a.TakeDamage(a.healthVal, a.position, null)));
        Assert.All(Play.Find("OpponentBoard").GetComponentsInChildren<TowerGridOpen>(), b => Assert.Equal("250", b.cashText.text));
        Assert.Equal(playerPrices, Play.Find("PlayerBoard").GetComponentsInChildren<TowerGridOpen>().Select(b => b.cashText.text));
        Assert.Empty(Engine.Errors);
    }
}
