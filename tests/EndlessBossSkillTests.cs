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
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Tests.Play;
using static Tests.EndlessPlay;

/// <summary>The bosses' skills in "Endless2D" (boss 2 of level 2: wood pile; boss 3 of level 3: bubble bomb, bondage bubble,
/// wood pile, shield wall), played by a player who has done the tutorial.</summary>
public class EndlessBossSkillTests
{
    const string Title = "UICamera/MainUI/BossSkillTitle";
    const string Grid = "TowerPlacementGrid/GridContainer";

    static float waveAt;

    /// <summary>The game with the first buff chosen; waveAt follows the waves' start.</summary>
    static void Start()
    {
        Play.Start("Endless2D", ("GemBattleGuide", 1));
        EventCenter.Ins.Add((int)TeldeVio.EventType.EndlessBeginWave, () => waveAt = Time.time);
        Play.Do("wait 4.2", "tap " + Cards + "Buff0");
    }

    static List<Agent> Agents(SpawnAgentType type) => AgentInsManager.instance.GetWaveLineList().SelectMany(l => l.listAgent).Where(a => a.AgentType == type).ToList();

    static int Count(string parent, string name) => Play.Find(parent).GetComponentsInChildren<Transform>().Count(t => t.name == name);

    static Sprite TitleSprite => Play.Find("UICamera/MainUI").transform.Find("BossSkillTitle").GetComponent<Image>().sprite;

    static void Kill(Func<Agent, bool> which)
    {
        foreach (Agent a in Agents(SpawnAgentType.Normal).Where(which))
        {
            a.TakeDamage(a.healthVal, a.position, null);
        }
    }

    /// <summary>Enemies killed before they reach the cells, and on lane 3 (the bubble bomb's) at once.</summary>
    static void Guard() => Kill(a => a.waveLineID == 2 || a.transform.position.z < 20f);

    /// <summary>Plays the levels before (their enemies killed) until the level's first wave begins.</summary>
    static void ToLevel(int level)
    {
        Playing(() => EndlessLevelManager.instance.CurrentLevel == level, 200, () => Kill(a => true));
        waveAt = -1;
        Playing(() => waveAt >= 0, 20);
    }

    /// <summary>Until the title glints skill type, then through the boss's summon to the release.</summary>
    static void UntilReleased(int type, float limit, Action every = null)
    {
        Playing(() => Shown(Title) && TitleSprite == Resources.Load<Sprite>("UI/Endless/SkillTitle/" + type), limit, every);
        Playing(() => EndlessBossCtrl.instance.ActionState == EndlessBossActionState.Summon, 1.5f, every);
        Playing(() => EndlessBossCtrl.instance.ActionState == EndlessBossActionState.Standing, 1.6f, every);
        Engine.Step();
        Engine.Step();
    }

    /// <summary>A tower the GM panel puts in a wait cell, dragged by the player to the attack cell (lane, 3).</summary>
    static Tower Deploy(string gmButton, int lane)
    {
        var before = UnityEngine.Object.FindObjectsOfType<Tower>().ToList();
        Play.Do("tap " + Gm + "GMBtn", "tap " + Gm + "GMPanel/" + gmButton, "tap " + Gm + "GMPanel/Close");
        return ToAttackRow(UnityEngine.Object.FindObjectsOfType<Tower>().Single(t => !before.Contains(t)), lane);
    }

    [Fact]
    public void ASkillWaitsFifteenSecondsAfterTheWaveBeginsThenTheTitleGlintsAndTheBossSummonsBeforeItComes()
    {
        Start();
        ToLevel(2); // boss 2: the wood pile
        float begun = waveAt;
        Playing(() => Time.time - begun >= 14.9f, 15);
        Assert.False(Shown(Title));
        Assert.Equal(EndlessBossActionState.Standing, EndlessBossCtrl.instance.ActionState);

        Playing(() => Shown(Title), 0.2f);
        Assert.Equal(15f, Time.time - begun, 1);
        Assert.Same(Resources.Load<Sprite>("UI/Endless/SkillTitle/2"), TitleSprite);
        // Three blinks in 1.35 s, the boss standing meanwhile.
        Image title = Play.Find(Title).GetComponent<Image>();
        int blinks = 0;
        float last = title.color.a;
        bool rising = true;
        float glint = Time.time;
        Playing(() => EndlessBossCtrl.instance.ActionState == EndlessBossActionState.Summon, 1.5f, () =>
        {
            float alpha = title.color.a;
            blinks += rising && alpha < last ? 1 : 0; // a peak
            rising = alpha > last || (rising && alpha == last);
            last = alpha;
        });
        Assert.Equal(3, blinks);
        Assert.Equal(1.35f, Time.time - glint, 1);
        Assert.False(Shown(Title));
        Assert.True(Play.Find("Boss/Boss_2(Clone)").GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("Boss_Summon"));
        Assert.Empty(Agents(SpawnAgentType.WoodPile));

        // The summon's end releases the skill: piles on lanes 2 and 4 at the tunnels' middle.
        Playing(() => Agents(SpawnAgentType.WoodPile).Count > 0, 1.6f);
        Assert.Equal(1.5f, Time.time - glint - 1.35f, 1);
        Assert.Equal(new[] { 1, 3 }, Agents(SpawnAgentType.WoodPile).Select(p => p.waveLineID).OrderBy(x => x));
        Assert.All(Agents(SpawnAgentType.WoodPile), p => Assert.Equal(42.5f, p.transform.position.z, 1));
        Assert.Equal(EndlessBossActionState.Standing, EndlessBossCtrl.instance.ActionState);
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void WoodPilesStandOnTheirLanesAndFireTowersHurtThemTwiceAsMuch()
    {
        Start();
        Tower fire = Deploy("Fire", 1);
        Tower wood = Deploy("Wood", 3);
        Assert.Equal(301, fire.ElfId);
        Assert.Equal(101, wood.ElfId);
        ToLevel(2);
        // The wave's spawning held, so it does not end (taking the piles with it) and the piles are the towers' only targets.
        EndlessLevelManager.instance.WaveManager.PauseAllWave();
        Playing(() => Agents(SpawnAgentType.WoodPile).Count == 2, 20);
        Agent onFire = Agents(SpawnAgentType.WoodPile).Single(p => p.waveLineID == 1);
        Agent onWood = Agents(SpawnAgentType.WoodPile).Single(p => p.waveLineID == 3);
        Assert.Equal(120f, onFire.healthVal); // b_hp 80 of the level's first row x effect[0] 1.5
        Assert.Equal(120f, onWood.healthVal);

        // The towers shoot their lane's pile: fire x effect[1] 2 with a "restrain" word, wood its basic damage.
        float fireHit = 0, woodHit = 0;
        Playing(() => fireHit > 0 && woodHit > 0, 3, () =>
        {
            fireHit = fireHit > 0 ? fireHit : 120f - onFire.healthVal;
            woodHit = woodHit > 0 ? woodHit : 120f - onWood.healthVal;
        });
        Assert.Equal(2 * ElfInfoData.GetBasicDamage(301, fire.currentLevel), fireHit);
        Assert.Equal(ElfInfoData.GetBasicDamage(101, wood.currentLevel), woodHit);
        Assert.True(Shown("UICamera/MainUI/TextPanel/RestrainWord(Clone)"));

        // Shot down, a pile leaves its lane and its body goes a second later.
        GameObject body = onFire.gameObject;
        Playing(() => !Agents(SpawnAgentType.WoodPile).Contains(onFire), 3);
        Assert.NotNull(body);
        Play.Do("wait 1.1");
        Assert.True(body == null);
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void TheShieldWallShieldsTheEnemiesOnItsLanesForItsTime()
    {
        Start();
        ToLevel(3);
        UntilReleased(4, 40);
        // A shield of effect[0] 0.5 x health for effect[1] 5 s on every enemy of lanes 1-5.
        List<Agent> enemies = Agents(SpawnAgentType.Normal).Where(a => a.transform.position.z > 35f).ToList();
        Assert.Equal(new[] { 0, 1, 2, 3, 4 }, enemies.Select(a => a.waveLineID).Distinct().OrderBy(x => x));
        Agent first = enemies[0];
        float full = first.healthVal;
        first.TakeDamage(full / 2, first.position, null);
        Assert.Equal(full, first.healthVal);
        first.TakeDamage(full / 4, first.position, null); // the shield is spent
        Assert.Equal(full * 3 / 4, first.healthVal);

        Play.Do("wait 5.1");
        Agent other = enemies.Last();
        float health = other.healthVal;
        other.TakeDamage(health / 2, other.position, null);
        Assert.Equal(health / 2, other.healthVal);
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void BubbleBombsComeWithTheirBloodBarsAndBurstAfterTheConfiguredHits()
    {
        Start();
        ToLevel(3);
        Playing(() => Agents(SpawnAgentType.BubbleBomb).Count > 0, 20, Guard);
        BubbleBombAgent bomb = (BubbleBombAgent)Agents(SpawnAgentType.BubbleBomb).Single();
        Assert.Equal(2, bomb.waveLineID); // boss_skill 1: tunnel 3, at its top
        Assert.Equal(Play.Find("Lanes/Lane3/StartNode").transform.position, bomb.transform.position);
        TMP_Text count = Play.Find("UICamera/MainUI/BloodUI/BubbleBombBlood(Clone)/Count").GetComponent<TMP_Text>();
        Camera camera = Play.Find("SceneCamera3D").GetComponent<Camera>();

        // A tower put on its lane hits it; its blood bar, over it, counts down the effect[0] 3 hits.
        var seen = new List<string> { count.text };
        Deploy("Wood", 2);
        Playing(() => !Agents(SpawnAgentType.BubbleBomb).Contains(bomb), 5, () =>
        {
            if (count.text != seen.Last()) seen.Add(count.text);
            Assert.True(Vector3.Distance(camera.WorldToScreenPoint(bomb.position), count.transform.parent.position) < 0.01f);
        });
        Assert.Equal(new[] { "3", "2", "1" }, seen);
        Assert.False(Shown("UICamera/MainUI/BloodUI/BubbleBombBlood(Clone)"));
        Assert.True(bomb.gameObject.activeSelf); // it bursts, then goes back to the pool
        Play.Do("wait 1.2");
        Assert.False(bomb.gameObject.activeSelf);
        Assert.Equal(3f, Play.Find("Lanes/Lane3/HomeBase3").GetComponent<PlayerHomeBase>().configuration.currentHealth);
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void ABubbleBombThatReachesTheEndOfItsLaneTakesTwoFromTheLanesCell()
    {
        Start();
        ToLevel(3);
        Playing(() => Agents(SpawnAgentType.BubbleBomb).Count > 0, 20, Guard);
        Agent bomb = Agents(SpawnAgentType.BubbleBomb).Single();
        PlayerHomeBase cell = Play.Find("Lanes/Lane3/HomeBase3").GetComponent<PlayerHomeBase>();

        // effect[1] 2 units a second down the 35-unit tunnel; it bursts at the end, and hurts the cell 0.65 s later.
        Playing(() => !Agents(SpawnAgentType.BubbleBomb).Contains(bomb), 18, Guard);
        Assert.Equal(Play.Find("Lanes/Lane3/EndNode").transform.position.z, bomb.transform.position.z, 0);
        Playing(() => cell.configuration.currentHealth < 3f, 0.7f, Guard);
        Assert.Equal(1f, cell.configuration.currentHealth);
        Assert.Contains(Play.Find("BuyButtonContainer").GetComponentsInChildren<TowerBloodVis>(), b => b.gameObject.activeInHierarchy);
        Assert.All(EndlessLevelManager.instance.HomeBases.Where(h => h != cell), h => Assert.Equal(3f, h.configuration.currentHealth));
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void TheBondageBubbleTrapsAttackRowTowersAfterAWarningAndTapsFreeThemSooner()
    {
        Start();
        Tower tapped = Deploy("Wood", 0);
        Tower left = Deploy("Wood", 4);
        Play.Do("tap UICamera/BottomCanvas/Panel/TowerBuyBtn");
        Tower waiting = UnityEngine.Object.FindObjectsOfType<Tower>().Single(t => t.gridPosition.y < 2);
        ToLevel(3);
        UntilReleased(3, 30, Guard);

        // A warning over each attack-row tower; they stop attacking at once.
        Assert.True(tapped.IsBondage && left.IsBondage);
        Assert.False(tapped.CanAttack || left.CanAttack);
        Assert.False(waiting.IsBondage);
        Assert.Equal(2, Count(Grid, "BondageBubbleWarning(Clone)"));
        Assert.Equal(0, Count(Grid, "BondageBubble(Clone)"));
        Host.Commands.Tap(tapped.gameObject); // taps during the warning do not count
        Assert.Equal(0, tapped.BondageTapCount);
        Playing(() => Agents(SpawnAgentType.Normal).Any(a => a.waveLineID == 0), 0.5f); // the lane's last enemy comes
        Agent target = Agents(SpawnAgentType.Normal).Single(a => a.waveLineID == 0);
        float health = target.healthVal;

        // After 1 s the bubbles close over them and a tap prompt shows on each column.
        Play.Do("wait 1.1");
        Assert.Equal(0, Count(Grid, "BondageBubbleWarning(Clone)"));
        Assert.Equal(2, Count(Grid, "BondageBubble(Clone)"));
        Assert.Equal(2, Count(Grid, "BondageBubbleTap(Clone)"));
        Assert.Equal(health, target.healthVal);
        Assert.True(tapped.transform.position.y > 0f);

        // Each tap takes effect[1] 1 s off effect[0] 5 s; after three the prompt goes.
        for (int i = 0; i < 3; i++)
        {
            Host.Commands.Tap(tapped.gameObject);
        }
        Assert.Equal(3, tapped.BondageTapCount);
        Assert.Equal(1, Count(Grid, "BondageBubbleTap(Clone)"));
        Playing(() => !tapped.IsBondage, 2.1f);
        Assert.True(tapped.CanAttack);
        Assert.Equal(1, Count(Grid, "BondageBubbleBomb(Clone)"));
        Assert.True(left.IsBondage);
        Playing(() => target.healthVal < health, 1.5f); // it attacks again
        Playing(() => tapped.transform.position.y <= 0f && !tapped.IsStartBondage, 2);

        Playing(() => !left.IsBondage, 3.1f);
        Assert.True(left.CanAttack);
        Assert.Equal(0, Count(Grid, "BondageBubble(Clone)"));
        Assert.Empty(Engine.Errors);
    }
}
