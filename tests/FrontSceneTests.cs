/*
 * Drives the game through its front, main menu and loading scenes and checks what a player would
 * see. The Play and Engine helpers start scenes, run script commands and step frames. Some checks
 * read text the game prints, captured by Logged. A few tests set GameConfig.NextSceneName
 * directly, and the loading scene reads that static to choose the scene it opens next.
 */
using System;
using System.IO;
using System.Text.RegularExpressions;
using StandIn;
using TeldeVio;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;

namespace Tests
{
    public class FrontSceneTests
    {
        /// <summary>What the game logs (Debug.Log goes to standard output) while run runs.</summary>
        internal static string Logged(Action run)
        {
            // Debug.Log reaches this writer only while Console.Out points at it, so the writer
            // collects just the output of run.
            StringWriter log = new StringWriter();
            TextWriter console = Console.Out;
            Console.SetOut(log);
            try
            {
                run();
            }
            finally
            {
                // Restored in finally so that an assertion failing inside run does not leave later
                // tests writing into a dead buffer.
                Console.SetOut(console);
            }
            return log.ToString();
        }

        [Fact]
        public void BootCreatesOnePersistentManagerRootOnce()
        {
            Play.Start("Front");
            GameObject root = Play.Find("ManagerRoot");
            Assert.NotNull(root.GetComponent<DoNotDestory>());
            Assert.NotNull(root.GetComponent<MasterSocket>());
            Assert.NotNull(root.GetComponent<TDAA_SDKManager>());
            Assert.NotNull(root.GetComponent<AudioSourceManager>());
            Assert.NotNull(root.GetComponent<JsonDataReader>());
            Assert.NotNull(root.GetComponent<JsonDataInit>());
            Assert.NotNull(root.GetComponent<LanguageManager>());
            Assert.Equal(60, Application.targetFrameRate);

            // One frame's wait before and after the scene change lets the managers finish starting
            // and then lets the new scene settle before the duplicate checks.
            Play.Do("wait 1");
            Engine.LoadScene("MainMenu");
            Play.Do("wait 1");
            // ManagerRoot is the very same object after the scene change, and each manager still
            // has exactly one instance, so a second copy would show up here.
            Assert.Same(root, Play.Find("ManagerRoot"));
            Assert.Single(Object.FindObjectsOfType<AudioSourceManager>());
            Assert.Single(Object.FindObjectsOfType<JsonDataInit>());
            Assert.Empty(Engine.Errors);
        }

        [Fact]
        public void MainMenuShowsTheVersionPressesTheButtonAndStartsBothModes()
        {
            Play.Start("MainMenu");
            Play.Do("wait 0.2");
            // The label must show the text file's contents exactly, including any trailing
            // whitespace or newline.
            string version = File.ReadAllText(Application.streamingAssetsPath + "/Table/JsonVersion.txt");
            Assert.Equal(version, Play.Find("Canvas/MainMenuScene/versionInfo").GetComponent<Text>().text);

            GameObject combat = Play.Find("Canvas/MainMenuScene/combatBtn");
            Engine.PointerDown(combat);
            Play.Do("wait 0.3");
            // After 0.3 s of holding, the button has shrunk to 0.92 of its size, compared to three
            // decimals; releasing it resets the scale to exactly one at once.
            Assert.Equal(0.92f, combat.transform.localScale.x, 3);
            Engine.PointerUp(combat);
            Assert.Equal(Vector3.one, combat.transform.localScale);

            // Both modes go through LoadingScene first, and only the NextSceneName they store
            // tells them apart.
            Assert.Contains("scene: LoadingScene", Play.Do("tap Canvas/MainMenuScene/combatBtn", "scene"));
            Assert.Equal("Endless2D", GameConfig.NextSceneName);

            Play.Start("MainMenu");
            Assert.Contains("scene: LoadingScene", Play.Do("tap Canvas/MainMenuScene/GemBattleBtn", "scene"));
            Assert.Equal("GemBattle", GameConfig.NextSceneName);
            // Two seconds is enough for the loading scene to open GemBattle.
            Assert.Contains("scene: GemBattle", Play.Do("wait 2", "scene"));
            Assert.Empty(Engine.Errors);
        }

        [Fact]
        public void LoadingSceneAddsADotEveryHalfSecondAndOpensTheNextScene()
        {
            Play.Start("LoadingScene");
            TMP_Text text = Play.Find("Canvas/LoadingScene/loadingTxt").GetComponent<TMP_Text>();
            Play.Do("wait 0.4");
            // A dot is added every half second, so at 0.4 s there are none and at 0.6 s there is
            // one, by which time Endless2D is already loading.
            Assert.Equal("LOADING", text.text);
            Assert.Contains("scene: Endless2D", Play.Do("wait 0.2", "scene"));
            Assert.Equal("LOADING.", text.text);

            // While the next scene does not come, the dots keep cycling from none to six.
            Play.Start("LoadingScene");
            // A scene that is not in the build never arrives, so the loading text keeps animating.
            GameConfig.NextSceneName = "NotBuilt";
            text = Play.Find("Canvas/LoadingScene/loadingTxt").GetComponent<TMP_Text>();
            Play.Do("wait 0.25");
            for (int i = 0; i < 9; i++)
            {
                // Samples at 0.25 s, 0.75 s and so on, each halfway between ticks; i runs to 8, so
                // the count wraps 0..6 and then shows 0 and 1 again.
                Assert.Equal("LOADING" + new string('.', i % 7), text.text);
                Play.Do("wait 0.5");
            }
        }

        [Fact]
        public void GoToBattleFillsTheBarOpensEndless2DAndASecondStartCountsARestart()
        {
            string log = Logged(() =>
            {
                Play.Start("Front");
                Slider bar = Play.Find("Canvas/Loading/BGPanel").GetComponentInChildren<Slider>(true);
                Play.Do("wait 0.5", "tap Canvas/MainStartUI/GoToBattleBtn", "wait 1");
                Assert.DoesNotContain("MainStartUI", Play.Do("show Canvas"));
                // Midway through loading the bar is partly full, between 0.2 and 0.9, and it reads
                // exactly 1 once Endless2D is open.
                Assert.InRange(bar.value, 0.2f, 0.9f);
                Assert.Empty(Engine.Errors);
                Assert.Contains("scene: Endless2D", Play.Do("wait 1", "scene"));
                Assert.Equal(1f, bar.value);

                // The second start: Front is reloaded and its button is tapped again, and that
                // second press is the one that writes the counted marker.
                Engine.LoadScene("Front");
                Play.Do("wait 0.5", "tap Canvas/MainStartUI/GoToBattleBtn");
            });
            // The marker must appear exactly once and after the other marker, so the first start
            // cannot have produced it.
            Assert.Single(Regex.Matches(log, "重新开始按钮次数"));
            Assert.True(log.IndexOf("重新开始按钮次数") > log.IndexOf("开始清理GC"), "the first start makes no restart call");
        }

        [Fact]
        public void ShowPvpButtonShowsThePanelAndATapHidesIt()
        {
            Play.Start("Front");
            Assert.DoesNotContain("PVPPanel", Play.Do("show Canvas/MainStartUI"));
            // The panel only appears in the Canvas/MainStartUI listing after ShowPVPBtn is tapped,
            // and tapping the panel itself takes it out of the listing again.
            Assert.Contains("PVPPanel", Play.Do("tap Canvas/MainStartUI/ShowPVPBtn", "show Canvas/MainStartUI"));
            Assert.DoesNotContain("PVPPanel", Play.Do("tap Canvas/MainStartUI/PVPPanel", "show Canvas/MainStartUI"));
            Assert.Empty(Engine.Errors);
        }
    }
}
