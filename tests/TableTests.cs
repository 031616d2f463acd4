/*
 * Boots the front scene until the data tables are read and checks the values derived from them.
 * Tables load into the static JsonDataCenter and related classes, and GameConfig.JsonReadDone
 * tells whether loading finished. Data built by later Init calls depends on GameConfig.IsNewbie,
 * so each test sets that flag just around the calls that need it. One test also swaps a table in
 * by hand and reruns the processing step.
 */
using System;
using System.Globalization;
using System.IO;
using LitJson;
using StandIn;
using TeldeVio;
using Xunit;

namespace Tests
{
    public class TableTests
    {
        /// <summary>The front scene, as the game starts, and frames until the tables are read.</summary>
        private static void Boot()
        {
            Play.Start("Front");
            Play.Do("wait 2");
        }

        [Fact]
        public void TablesLoadAtBoot()
        {
            Boot();
            // The message lists the engine errors, so a failed load shows why.
            Assert.True(GameConfig.JsonReadDone, string.Join("\n", Engine.Errors));
            Assert.Equal(36, JsonDataCenter.allData.Count);
            Assert.Equal(10, JsonDataCenter.GOLD_ADD);
            Assert.Equal(2000f, JsonDataCenter.GOLD_TIME);
            Assert.Equal(3f, JsonDataCenter.GRIDOPEN_CDTIME);
            Assert.Equal(2, JsonDataCenter.monSpeedUp.Count);
            Assert.Equal(60f, JsonDataCenter.monSpeedUp[0].speedTime);
            Assert.Equal(0.8f, JsonDataCenter.monSpeedUp[0].spawnTimeScale);
            Assert.Equal(1.5f, JsonDataCenter.monSpeedUp[1].moveSpeedScale);
            Assert.Equal(8, ElfUpgradeData.MaxTowerLevel);
            Assert.Equal(5, JsonDataCenter.GetById<battle>(23).value);

            EndlessPortData.Init();
            Assert.Equal(3, EndlessPortData.MaxLevel);
            // Level 1 starts at evolution level 0 and level 2 at 2.
            Assert.Equal(0, EndlessPortData.GetLevelWaveData(1)[0][0].Config.evolution_lv);
            Assert.Equal(2, EndlessPortData.GetLevelWaveData(2)[0][0].Config.evolution_lv);
            // IsNewbie is set only around each Init and then cleared, so later tests see normal
            // data.
            GameConfig.IsNewbie = true;
            EndlessPortData.Init();
            GameConfig.IsNewbie = false;
            // The four newbie levels come on top of the three normal ones, and the first of them
            // has level -4.
            Assert.Equal(7, EndlessPortData.MaxLevel);
            Assert.Equal(-4, EndlessPortData.GetLevelWaveData(1)[0][0].Config.level);
            // Another newbie Init, as a second tutorial run makes, counts the four newbie levels once.
            GameConfig.IsNewbie = true;
            EndlessPortData.Init();
            GameConfig.IsNewbie = false;
            Assert.Equal(4, EndlessPortData.NewbieTotalLevel);
        }

        [Fact]
        public void TablesLoadUnderACommaDecimalCulture()
        {
            CultureInfo culture = CultureInfo.CurrentCulture;
            // de-DE writes decimals with a comma, so any value parsed by the current culture would
            // come out wrong.
            CultureInfo.CurrentCulture = new CultureInfo("de-DE");
            try
            {
                Boot();
            }
            finally
            {
                // The culture is restored before the asserts run, so they compare plain float
                // values.
                CultureInfo.CurrentCulture = culture;
            }
            Assert.True(GameConfig.JsonReadDone, string.Join("\n", Engine.Errors));
            Assert.Equal(0.8f, JsonDataCenter.monSpeedUp[0].spawnTimeScale);
            Assert.Equal(1.2f, JsonDataCenter.monSpeedUp[0].moveSpeedScale);
            Assert.Equal(1.5f, JsonDataCenter.monSpeedUp[1].moveSpeedScale);
            Assert.Equal(2.5f, JsonDataCenter.GetById<boss>(3).speed);
        }

        [Fact]
        public void MalformedSpeedUpFristIsLoggedAndSkipped()
        {
            Boot();
            // The old battle entry is removed first so that load can register the new table.
            JsonDataCenter.allData.Remove("battle");
            tableLoader.load("battle.json", JsonMapper.ToObject(
                "[[4, \"buildtime\", 7, []], [7, \"SpeedUpFrist\", 0, [\"60:0.8\"]], [8, \"SpeedUpSecond\", 0, [\"120:0.6:1.5\"]]]"));
            // The flag is cleared so the assert below can only pass if ProcessInitDataLoad sets it
            // again.
            GameConfig.JsonReadDone = false;
            StringWriter log = new StringWriter();
            TextWriter console = Console.Out;
            Console.SetOut(log);
            try
            {
                JsonDataCenter.ProcessInitDataLoad();
            }
            finally
            {
                Console.SetOut(console);
            }

            Assert.Contains("SpeedUpFrist 数据格式出错了.", log.ToString());
            // SpeedUpFrist has only two fields where SpeedUpSecond has three, so it is logged and
            // dropped, leaving only the 120 s entry.
            Assert.Single(JsonDataCenter.monSpeedUp);
            Assert.Equal(120f, JsonDataCenter.monSpeedUp[0].speedTime);
            // The buildtime row holds 7, and the assert expects GRIDOPEN_CDTIME to take that
            // value.
            Assert.Equal(7f, JsonDataCenter.GRIDOPEN_CDTIME);
            Assert.True(GameConfig.JsonReadDone);
        }
    }
}
