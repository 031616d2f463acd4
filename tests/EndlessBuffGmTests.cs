using System;
using System.Collections.Generic;
using System.Linq;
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
using static Tests.EndlessPlay;

/// <summary>Endless mode's buff choice and preview, elf upgrade panel, energy skill, GM panel and drops
/// viewer, played in "Endless2D" by a player who has done the tutorial.</summary>
public class EndlessBuffGmTests
{
    const string Bottom = "UICamera/BottomCanvas/Panel/";
    const string Preview = Bottom + "BuffPreviewBtn/BuffPreviewPanel/";
    const string Skill = Bottom + "Energy/FireSkillBg/";
    const string Gm = "UICamera/TopCanvas/GM/GMPanel/";
    const string Props = Bottom + "ObtainedPropsBtn/RewardInfoUI/";

    static List<Tower> Towers() => UnityEngine.Object.FindObjectsOfType<Tower>().ToList();

    /// <summary>Level 1 begins with its buff choice.</summary>
    static void StartAtBuffChoice()
    {
        Play.Start("Endless2D", ("GemBattleGuide", 1));
        Play.Do("wait 4.2");
        Assert.True(Shown(Cards + "Buff2"));
    }

    /// <summary>The screen point of an object, as SceneCamera3D sees it.</summary>
    static Vector3 At(Component c) => Host.Commands.ScreenPoint(c.gameObject);

    /// <summary>A library tower put on a cell at level 1 by the game's own free placement.</summary>
    static Tower PlaceTower(int library, int x, int y)
    {
        Assert.True(EndlessRandomTower.instance.RandomPlaceTower(EndlessLevelManager.instance.TowerLibrary[library], 0, -1, x, y));
        Engine.Step();
        return EndlessGameUI.instance.FindTowerWithGridIdx(x, y);
    }

    [Fact]
    public void ABuffCardTappedBeforeLevelOneIsHeldShownInThePreviewAndPlayGoesOn()
    {
        Play.Start("Endless2D", ("GemBattleGuide", 1));
        // The preview with no buff: its no-buff text, and time stands still (the countdown too) until its back button.
        Play.Do("wait 0.5", "tap " + Bottom + "BuffPreviewBtn", "wait 2");
        Assert.Equal(0f, Time.timeScale);
        Assert.Equal("3", Txt("UICamera/TopCanvas/CountDownText"));
        Assert.True(Shown(Preview + "NoBuffText"));
        Assert.Equal(0, Play.Find(Preview + "Content").transform.childCount);
        Play.Do("tap " + Preview + "BackBtn");
        Assert.Equal(1f, Time.timeScale);
        Assert.False(Shown(Preview + "Content"));

        // Level 1's first wave has evolution_lv 0: three different cards of the level-1 pool, the game held.
        Play.Do("wait 3.8");
        Assert.False(EndlessUIStart.instance.IsGameRunning);
        var drawn = Enumerable.Range(0, 3).Select(EndlessBuffData.GetBuffByIndex).ToList();
        Assert.Equal(3, drawn.Select(c => c.Config.id).Distinct().Count());
        Assert.All(drawn, c => Assert.InRange(1, c.Config.down_level, c.Config.upper_level));
        for (int i = 0; i < 3; i++)
        {
            Assert.Equal(drawn[i].Config.name, Txt(Cards + "Buff" + i + "/Name"));
            Assert.Equal(drawn[i].Config.brief, Txt(Cards + "Buff" + i + "/Effect"));
        }

        // A lasting card (the level-1 pool has one one-off card, the gold gift): it flies to the preview button and is held.
        int k = drawn.FindIndex(c => c.LifeCycleType != EndlessBuffLifeCycleType.Once);
        EndlessBuffConfig chosen = drawn[k];
        Play.Do("tap " + Cards + "Buff" + k);
        Assert.False(Shown(Cards + "Buff0"));
        Assert.Equal(chosen.Config.name, Txt("UICamera/TopCanvas/BuffSelect/BuffFly/Name"));
        Assert.Equal(new[] { chosen }, EndlessBuffManager.instance.BuffList);
        Assert.Contains(chosen, EndlessBuffManager.instance.GetBuffInstanceByType(chosen.EffectType).ConfigList);
        Play.Do("wait 0.6");
        Assert.False(Shown("UICamera/TopCanvas/BuffSelect/BuffFly"));
        Assert.True(EndlessUIStart.instance.IsGameRunning);
        Play.Do("wait 5");
        Assert.NotEmpty(Agents());

        // The preview lists it.
        Play.Do("tap " + Bottom + "BuffPreviewBtn");
        Assert.False(Shown(Preview + "NoBuffText"));
        Assert.Equal(chosen.Config.name, Txt(Preview + "Content/BuffItem(Clone)/Name"));
        Assert.Equal(1, Play.Find(Preview + "Content").transform.childCount);
        Play.Do("tap " + Preview + "BackBtn");
        Assert.Equal(1f, Time.timeScale);
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void BuffsChangeTheTowersAttackAndEnemiesAndWaveLimitedOnesRunOut()
    {
        StartAtBuffChoice();
        Play.Do("tap " + Bottom + "TowerBuyBtn");
        EndlessBuffManager buffs = EndlessBuffManager.instance;
        Tower tower = Towers().Single();
        float rate = tower.CurrentTowerLevel.GetFireRate();
        int gold = Currency;

        buffs.AddBuff(EndlessBuffData.GetBuffById(4)); // 急速射击: attack interval -20%
        buffs.AddBuff(EndlessBuffData.GetBuffById(6)); // 暴击伤害: crit damage +50%
        buffs.AddBuff(EndlessBuffData.GetBuffById(2)); // 金币大礼: 200 gold at once, not held
        buffs.AddBuff(EndlessBuffData.GetBuffById(8)); // 寒冰减速: water towers slow +10%, for 3 waves
        Assert.Equal(rate * 0.8f, tower.CurrentTowerLevel.GetFireRate(), 4);
        Assert.Equal(0.5f, TowerDefense.Towers.Projectiles.BallisticAttack.GetCritDamageRate(tower.ElfId), 4);
        Assert.Equal(gold + 200, Currency);
        Assert.Equal(new[] { 4, 6, 8 }, buffs.BuffList.Select(c => c.Config.id));

        // A water tower's hit slows an enemy by 0.2 plus the buff's 0.1: a slime walks 3 x 0.7 a second (a card that may
        // freeze it instead is not taken).
        int k = Enumerable.Range(0, 3).First(i => EndlessBuffData.GetBuffByIndex(i).EffectType != EndlessBuffEffectType.FrostProbabilityAdd);
        Play.Do("tap " + Cards + "Buff" + k);
        Until(() => Agents().Count == 5, 6);
        PlaceTower(1, 0, 3);
        Agent slime = null;
        Until(() => (slime = Agents().FirstOrDefault(a => a.waveLineID == 0 && a.healthVal < a.configuration.maxHealth)) != null, 10);
        float z = slime.transform.position.z;
        Play.Do("wait 0.3");
        Assert.Equal(0.3f * 3f * 0.7f, z - slime.transform.position.z, 2);

        // The slow-down buff ends with its third wave.
        buffs.UpdateBuffList(2);
        Assert.NotNull(buffs.GetBuffInstanceByType(EndlessBuffEffectType.SlowDown));
        buffs.UpdateBuffList(1);
        Assert.Null(buffs.GetBuffInstanceByType(EndlessBuffEffectType.SlowDown));
        Assert.Subset(buffs.BuffList.Select(c => c.Config.id).ToHashSet(), new HashSet<int> { 4, 6 }); // and the card's
        Assert.DoesNotContain(buffs.BuffList, c => c.Config.id == 8);
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void TheUpgradePanelBeforeLevelTwoRaisesEveryTowerAndLaterBuysStartAtLevelTwo()
    {
        StartAtBuffChoice();
        Play.Do("tap " + Cards + "Buff0");
        for (int i = 0; i < 3; i++) Play.Do("tap " + Bottom + "TowerBuyBtn");
        Assert.All(Towers(), t => Assert.Equal(0, t.currentLevel));
        Assert.Equal("购买1级精灵", Txt(Bottom + "TowerBuyBtn/NormalDesc"));

        // Level 2's first wave has evolution_lv 2: the panel holds the game, with the mask and its particle.
        Until(() => Shown(ElfPanel), 60, KillAll);
        Play.Do("wait 0.1");
        Assert.Equal(2, EndlessLevelManager.instance.CurrentLevel);
        Assert.False(EndlessUIStart.instance.IsGameRunning);
        Assert.True(Shown("UICamera/TopCanvas/UIMask"));
        Assert.Equal(1, Play.Find("ParticleSystemObject").transform.childCount);
        Play.Do("wait 2");
        Assert.Empty(Agents());

        Play.Do($"tap \"{ElfPanel}\"");
        Assert.False(Shown(ElfPanel));
        Assert.False(Shown("UICamera/TopCanvas/UIMask"));
        Assert.Equal(0, Play.Find("ParticleSystemObject").transform.childCount);
        Assert.Equal(3, Towers().Count);
        Assert.All(Towers(), t => Assert.Equal(1, t.currentLevel));
        Assert.Equal("购买2级精灵", Txt(Bottom + "TowerBuyBtn/NormalDesc"));
        Play.Do("tap " + Bottom + "TowerBuyBtn");
        Assert.All(Towers(), t => Assert.Equal(1, t.currentLevel));
        Assert.Equal(4, Towers().Count);
        Play.Do("wait 5");
        Assert.True(EndlessUIStart.instance.IsGameRunning);
        Assert.NotEmpty(Agents());
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void ANewRunAfterAnUpgradedOneBuysLevelOneTowersAgain()
    {
        StartAtBuffChoice();
        Play.Do("tap " + Cards + "Buff0");
        Until(() => Shown(ElfPanel), 60, KillAll);
        Play.Do($"tap \"{ElfPanel}\"");
        Assert.True(GameConfig.IsUpgradeTowerLevel);

        // The final panel's replay loads the scene again (through the loading scene).
        Engine.LoadScene("Endless2D");
        Play.Do("wait 4.2", "tap " + Cards + "Buff0", "tap " + Bottom + "TowerBuyBtn");
        Assert.Equal("购买1级精灵", Txt(Bottom + "TowerBuyBtn/NormalDesc"));
        Assert.Equal(0, Towers().Single().currentLevel);
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void AfterAReplayFromLevelOneTheUpgradePanelClosesIntoLevelTwo()
    {
        StartAtBuffChoice();
        Play.Do("tap " + Cards + "Buff0");
        // The replay loads the scene again before the first run's manager ever showed the panel.
        Engine.LoadScene("Endless2D");
        Play.Do("wait 4.2", "tap " + Cards + "Buff0", "tap " + Bottom + "TowerBuyBtn");
        Until(() => Shown(ElfPanel), 60, KillAll);
        Play.Do($"tap \"{ElfPanel}\"", "wait 5");
        Assert.Equal(1, Towers().Single().currentLevel);
        Assert.True(EndlessUIStart.instance.IsGameRunning);
        Assert.NotEmpty(Agents());
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void TheEnergySkillBurnsEveryLaneAndSpendsItsEnergyAndAMultiKillShowsThePopup()
    {
        StartAtBuffChoice();
        Play.Do("tap " + Cards + "Buff0");
        Until(() => Agents().Count == 10, 8); // the wave's two enemies a lane
        Assert.Equal("0", Txt(Skill + "SkillCount1"));
        var hp = Agents().ToDictionary(a => a, a => a.healthVal);
        Play.Do("tap " + Skill + "SkillBtn");
        Assert.All(Agents(), a => Assert.Equal(hp[a], a.healthVal)); // no energy, no skill

        // 200 energy (the GM's button) is two casts; each hits every lane's enemies for skilleffect 50 + 10% of their health.
        Play.Do("tap UICamera/TopCanvas/GM/GMBtn", "tap " + Gm + "Energy", "tap " + Gm + "Close");
        Assert.Equal("2", Txt(Skill + "SkillCount1"));
        Play.Do("tap " + Skill + "SkillBtn");
        Assert.Equal("1", Txt(Skill + "SkillCount1"));
        Assert.Equal(100, GameConfig.EnergyCount);
        Assert.All(Agents(), a => Assert.Equal(hp[a] - 50 - (float)Math.Floor(a.configuration.maxHealth / 10), a.healthVal));
        Image popup = Play.Find("UICamera/MainUI/DoubleHitImg").GetComponent<Image>();
        Play.Do("wait 0.5");
        Assert.Equal(0f, popup.color.a); // the multi-kill popup: the first cast killed none
        Play.Do("tap " + Skill + "SkillBtn", "tap " + Skill + "SkillBtn");
        Assert.Equal("0", Txt(Skill + "SkillCount1"));
        Assert.Empty(Agents()); // the second cast killed the slimes (60 hp) and trees (90 hp)
        Play.Do("wait 0.75");
        Assert.InRange(popup.color.a, 0.3f, 1f); // ten killed by one cast
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void TheGmPanelAddsGoldPlacesTowersSwitchesMergingAddsEnergyOpensCellsAndSetsInfiniteSkill()
    {
        StartAtBuffChoice();
        Play.Do("tap " + Cards + "Buff0", "tap UICamera/TopCanvas/GM/GMBtn");
        Assert.Equal("合成模式（随机）", Txt(Gm + "RandomText"));

        int gold = Currency;
        Play.Do("tap " + Gm + "AddGold");
        Assert.Equal(gold + 1000, Currency);

        // Towers bought at the typed level (1-based, clamped); with the toggle on, level 1 before DOUBLE_GEM_TIME.
        Play.Do("type " + Gm + "WoodInput 3", "tap " + Gm + "Wood", "type " + Gm + "FireInput 99", "tap " + Gm + "Fire",
            "tap " + Gm + "WaterToggle", "type " + Gm + "WaterInput 5", "tap " + Gm + "Water");
        var placed = Towers().ToDictionary(t => t.towerName, t => t.currentLevel);
        Assert.Equal(new Dictionary<string, int> { ["BlinkTower"] = 2, ["GrowUpTower"] = ElfUpgradeData.MaxTowerLevel - 1, ["CopyCatTower"] = 0 }, placed);

        // Directed merging: two equal towers make one of the same kind a level up.
        Play.Do("tap " + Gm + "MergeMode");
        Assert.Equal("合成模式（定向）", Txt(Gm + "RandomText"));
        Assert.False(GameConfig.CreateRandomTower);
        Play.Do("type " + Gm + "WoodInput 1", "tap " + Gm + "Wood", "tap " + Gm + "Wood");
        Tower[] woods = Towers().Where(t => t.towerName == "BlinkTower" && t.currentLevel == 0).ToArray();
        Assert.Equal(2, woods.Length);
        Play.Do($"tap {Gm}Close", $"drag {At(woods[0]).x},{At(woods[0]).y} {At(woods[1]).x},{At(woods[1]).y + 55}", "wait 0.3");
        Assert.Single(Towers(), t => t.towerName == "BlinkTower" && t.currentLevel == 1);

        // Energy for two skills; every attack cell opened for free; infinite skill (which adds 200 more).
        Play.Do("tap UICamera/TopCanvas/GM/GMBtn", "tap " + Gm + "Energy");
        Assert.Equal("2", Txt(Skill + "SkillCount1"));
        gold = Currency;
        int opened = GameConfig.EndlessOpenAttackTowerCount;
        Assert.Equal(5, Play.Find("BuyButtonContainer").GetComponentsInChildren<EndlessTowerGridOpen>().Length); // row 2
        Play.Do("tap " + Gm + "OpenAllGrid", "wait 0.1");
        Assert.All(Enumerable.Range(0, 5), x => Assert.True(TowerPlacementGridEndless.instance.IsGridOpen(x, 2)));
        Assert.Empty(Play.Find("BuyButtonContainer").GetComponentsInChildren<EndlessTowerGridOpen>());
        Assert.Equal(opened + 5, GameConfig.EndlessOpenAttackTowerCount);
        Assert.Equal(gold, Currency);
        Play.Do("tap " + Gm + "InfiniteSkillToggle");
        Assert.True(GameConfig.InfiniteSkill);
        Assert.Equal("4", Txt(Skill + "SkillCount1"));
        Play.Do("tap " + Skill + "SkillBtn", "tap " + Skill + "SkillBtn");
        Assert.Equal("4", Txt(Skill + "SkillCount1"));
        Play.Do("tap " + Gm + "Close");
        Assert.False(Shown(Gm + "AddGold"));
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void TheDropsViewerCountsTheBoxesAndDiamondsPickedUpFromKilledEnemies()
    {
        StartAtBuffChoice();
        Play.Do("tap " + Cards + "Buff0", "tap " + Bottom + "ObtainedPropsBtn");
        Assert.Equal(new[] { "初级宝箱×0", "中级宝箱×0", "高级宝箱×0", "钻石×0" }, new[] { "PrimaryTreasure", "MiddleTreasure", "AdvancedTreasure", "Gold" }.Select(n => Txt(Props + n)));

        // The drops of a level's killed enemies (each at the wave's drop rate) are picked up when its waves are done, the
        // open viewer following: level 1 drops diamonds (gold:20), level 2 boxes 1 and 2, level 3 box 3.
        List<EndlessDrop> obtained = EndlessDropManager.instance.GetAllObtainedDrop();
        Func<Protobuf.CURRENCY, int, int> count = (type, id) => obtained.Where(d => d.Reward.type == type && (id == 0 || d.Reward.id == id)).Sum(d => d.Reward.count);
        Until(() => count(Protobuf.CURRENCY.Box, 0) > 0, 300, () =>
        {
            KillAll();
            if (Shown(Cards + "Buff0")) Play.Do("tap " + Cards + "Buff0");
            if (Shown(ElfPanel)) Play.Do($"tap \"{ElfPanel}\"");
        });
        Assert.Equal("钻石×" + count(Protobuf.CURRENCY.Gold, 0), Txt(Props + "Gold"));
        Assert.Equal("初级宝箱×" + count(Protobuf.CURRENCY.Box, 1), Txt(Props + "PrimaryTreasure"));
        Assert.Equal("中级宝箱×" + count(Protobuf.CURRENCY.Box, 2), Txt(Props + "MiddleTreasure"));
        Assert.Equal("高级宝箱×" + count(Protobuf.CURRENCY.Box, 3), Txt(Props + "AdvancedTreasure"));
        Assert.Equal(obtained.Count, count(Protobuf.CURRENCY.Box, 0) + count(Protobuf.CURRENCY.Gold, 0) / 20);
        Play.Do("tap " + Bottom + "ObtainedPropsBtn");
        Assert.False(Shown(Props + "Gold"));
        Assert.Empty(Engine.Errors);
    }
}
