using System.Collections.Generic;
using System.Linq;
using ActionGameFramework.Projectiles;
using StandIn;
using TeldeVio;
using Tests;
using TowerDefense.Agents;
using TowerDefense.Towers;
using UnityEngine;
using Xunit;
using static Tests.Play;
using static Tests.EndlessPlay;

/// <summary>The gauges of endless mode's attack-row towers and what they release (energy for the skill button, the freeze
/// breath, crit bullets, the fire tower's charge), in "Endless2D" by a player who has done the tutorial.</summary>
public class EndlessGaugeTests
{
    const string Skill = "UICamera/BottomCanvas/Panel/Energy/FireSkillBg/";

    /// <summary>The level runs, its buff choice answered with a card that gives no chance to freeze either (the level-1
    /// cards hold one).</summary>
    static void Start() => StartRunning(EndlessBuffEffectType.FrostProbabilityAdd);

    /// <summary>Buys until a tower of that name waits, then drags it onto the lane's row-3 cell.</summary>
    static Tower Deploy(string name, int lane)
    {
        Tower t;
        while ((t = Object.FindObjectsOfType<Tower>().FirstOrDefault(w => w.towerName == name && w.gridPosition.y < 2)) == null)
        {
            Play.Do("tap UICamera/BottomCanvas/Panel/TowerBuyBtn");
        }
        return ToAttackRow(t, lane);
    }

    static List<Agent> Lane(int lane) => AgentInsManager.instance.GetWaveLineList()[lane].listAgent;

    [Fact]
    public void AnEnergyTowersShotsFillItsGaugeAndEachFullGaugeIsASkillForTheButton()
    {
        Start();
        Tower fire = Deploy("GrowUpTower", 2);
        Assert.Equal("0", Txt(Skill + "SkillCount1"));
        // A step a shot; the tenth fills the gauge, which shows empty again, and gives the 100 energy of one skill.
        Playing(() => Txt(Skill + "SkillCount1") == "1", 120);
        Assert.Equal(0, fire.energyCtl.GetCtlProgress());
        Playing(() => Agents().Count > 1, 30);
        var hp = Agents().ToDictionary(a => a, a => a.healthVal);
        Play.Do("tap " + Skill + "SkillBtn");
        Assert.Equal("0", Txt(Skill + "SkillCount1"));
        Assert.All(hp, p => Assert.True(p.Key.healthVal < p.Value));
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void AFreezeTowersBreathChargesWithTimeThenHurtsAndSlowsItsLaneFreezingByTheFrostRule()
    {
        Start();
        Tower water = Deploy("CopyCatTower", 2);
        FreezeBreath breath = water.FreezeBreathCtrl;
        Play.Do("wait 5");
        Assert.Equal(5, breath.CurrentProgress); // of ChargeTime 10 s

        // The frame of the breath's first hit on a lane with enemies: all of them hurt and slowed; none frozen without the
        // freeze-chance buff; the other lanes untouched.
        var hp = new Dictionary<Agent, float>();
        int was = 0;
        Playing(() => was == 0 && breath.ReleaseCount == 1 && hp.Count > 0, 60, () =>
        {
            was = breath.ReleaseCount;
            hp = Lane(2).ToDictionary(a => a, a => a.healthVal);
        });
        Assert.All(hp, p => Assert.True(p.Key.healthVal < p.Value && p.Key.HasSlowDownText && !p.Key.IsFrost));
        Assert.True(Shown("UICamera/MainUI/TextPanel/SlowDownWord(Clone)"));
        Assert.DoesNotContain(new[] { 0, 1, 3, 4 }.SelectMany(Lane), a => a.HasSlowDownText);
        // DamageCount hits over EffectTime, then it charges again.
        Playing(() => breath.ReleaseCount == 0, breath.EffectTime);
        Assert.Equal(0, breath.CurrentProgress);
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void TheCritBulletBuffsBulletsLandAsCritsAndEachShotTakesABullet()
    {
        Start();
        EndlessBuffManager.instance.AddBuff(EndlessBuffData.GetBuffById(7)); // 暴击子弹: 3 bullets that always crit
        Tower wood = Deploy("BlinkTower", 2);
        var crits = new HashSet<GameObject>();
        void Seen() => crits.UnionWith(Play.Find("UICamera/MainUI/TextPanel").GetComponentsInChildren<Transform>()
            .Where(c => c.name.StartsWith("CritWord")).Select(c => c.gameObject));
        Playing(() => wood.bulletCtl.GetCtlProgress() == BulletUICtl.MaxBullet - 3, 30, Seen);
        Seen();
        Assert.Equal(3, crits.Count);
        Assert.Equal(0, wood.bulletCtl.CritBulletNum);
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void TheFireTowerChargesEachShotAimingAtItsTargetAndQuickChargeShortensTheCharge()
    {
        Start();
        Tower fire = Deploy("GrowUpTower", 2);
        Playing(() => fire.IsWoodCharge, 30);
        // The aim shows on its target on its lane, and on no other enemy.
        Assert.Contains(fire.WoodAimAgent, Lane(2));
        Assert.Equal(new[] { fire.WoodAimAgent }, Agents().Where(a => a.woodAimEffect.activeSelf));

        // 快速充能: the charge between two shots (its attack interval) takes 20 % less.
        EndlessBuffManager.instance.AddBuff(EndlessBuffData.GetBuffById(11));
        var seen = new HashSet<BallisticProjectile>();
        var shots = new List<float>();
        Playing(() => shots.Count == 5, 30, () => shots.AddRange(Object.FindObjectsOfType<BallisticProjectile>().Where(seen.Add).Select(_ => Time.time)));
        float charge = fire.CurrentTowerLevel.GetFireRate() * 0.8f;
        var gaps = shots.Zip(shots.Skip(1), (a, b) => b - a).ToList();
        Assert.All(gaps, g => Assert.True(g > charge - 0.02f));
        Assert.Contains(gaps, g => g < charge + 0.02f);
        Assert.Empty(Engine.Errors);
    }
}
