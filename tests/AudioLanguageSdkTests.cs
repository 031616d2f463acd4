/*
 * Checks the audio source manager, localized texts, the analytics counters and the PC sign-in
 * callback by driving real scenes through Play and reading engine state afterward. Play.Start
 * opens a scene, optionally with preset PlayerPrefs, and Play.Do runs script steps such as "wait
 * 2" or "tap path". Most tests then assert on AudioSources, PlayerPrefs, the text logged through
 * FrontSceneTests.Logged and Engine.Errors. These are shared singletons and statics, and the
 * assembly turns off test parallelization, so the tests run one at a time.
 */
using System.Linq;
using RENMERO;
using StandIn;
using TeldeVio;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;

namespace Tests
{
    public class AudioLanguageSdkTests
    {
        /// <summary>
        /// Every AudioSource on the manager's object; the tests treat index 0 as the background
        /// music source.
        /// </summary>
        private static AudioSource[] Sources() => AudioSourceManager.Ins.GetComponents<AudioSource>();

        /// <summary>
        /// Only sources that have a clip with exactly this name and are playing count; sources with
        /// no clip are skipped.
        /// </summary>
        private static AudioSource[] Playing(string clip) => Sources().Where(s => s.clip != null && s.clip.name == clip && s.isPlaying).ToArray();

        [Fact]
        public void BackgroundLoopsIsNotRestartedAndStopsAndRestarts()
        {
            Play.Start("Front");
            AudioSource bg = Sources()[0];
            Play.Do("wait 2");
            Assert.Equal("BGM1", bg.clip.name);
            Assert.True(bg.loop && bg.isPlaying);

            // While the music is stopped, asking for BGM1 again must not restart it; only
            // RestartBGAudio does.
            AudioSourceManager.Ins.StopBGAudio();
            AudioSourceManager.Ins.Play(AudioEnum.BGM1);
            Assert.False(bg.isPlaying);
            AudioSourceManager.Ins.RestartBGAudio();
            Assert.True(bg.isPlaying);
            // A different track reuses the same first source, swapping its clip and keeping it
            // playing.
            AudioSourceManager.Ins.Play(AudioEnum.BGM2);
            Assert.Equal("BGM2", bg.clip.name);
            Assert.True(bg.isPlaying);
        }

        [Fact]
        public void OneShotsUseFreeSourcesAndExtraSourcesGoWhenTheirClipEnds()
        {
            Play.Start("Front");
            // The scene starts with 5 sources: the music plus four free ones. Five coin one-shots
            // fill the four free sources and add one more, giving 6.
            for (int i = 0; i < 5; i++)
            {
                AudioSourceManager.Ins.Play(AudioEnum.Gold);
            }
            Assert.Equal(6, Sources().Length);
            Assert.Equal(5, Playing("金币").Length);
            Assert.True(Sources()[0].isPlaying);

            // Once the coin clips end, the added source is removed, bringing the count back to 5,
            // while the music source keeps its clip.
            Play.Do("wait 1.1");
            Assert.Equal(5, Sources().Length);
            Assert.Empty(Playing("金币"));
            Assert.Equal("BGM1", Sources()[0].clip.name);

            // Paused and resumed: the music goes on, the finished one-shots stay quiet.
            AudioSourceManager.Ins.StopAudio(true);
            Assert.False(Sources()[0].isPlaying);
            AudioSourceManager.Ins.StopAudio(false);
            Assert.True(Sources()[0].isPlaying);
            Assert.Empty(Playing("金币"));
            Assert.Empty(Engine.Errors);
        }

        [Fact]
        public void BossWaterSkillStopOneShotAndVolume()
        {
            Play.Start("Front");
            AudioSourceManager.Ins.Play(AudioEnum.BossWaterSkill);
            Assert.Single(Playing("气泡"));
            // Stopping the boss skill silences its clip without removing a source, so the count
            // stays at 5.
            AudioSourceManager.Ins.StopBossWaterSkill();
            Assert.Empty(Playing("气泡"));
            Assert.Equal(5, Sources().Length);

            // Two ChooseBuff plays leave that clip on only one source, while two UI plays run side
            // by side on two sources.
            AudioSourceManager.Ins.Play(AudioEnum.ChooseBuff);
            AudioSourceManager.Ins.Play(AudioEnum.ChooseBuff);
            Assert.Single(Sources(), s => s.clip != null && s.clip.name == "选择buff后");
            AudioSourceManager.Ins.Play(AudioEnum.UI);
            AudioSourceManager.Ins.Play(AudioEnum.UI);
            Assert.Equal(2, Playing("UI按键").Length);

            // No saved BgmVal reads as 0: every source goes silent.
            AudioSourceManager.Ins.UpdateAudioVal();
            Assert.All(Sources(), s => Assert.Equal(0f, s.volume));
        }

        [Fact]
        public void TextsShowTheCurrentLanguageSwitchAtOnceAndMissingKeysShowNA()
        {
            // ShowPVPBtn is tapped on Front first so that the PVP panel's texts are among those
            // checked.
            foreach (string scene in new[] { "Front", "MainMenu" })
            {
                Play.Start(scene);
                if (scene == "Front")
                {
                    Play.Do("tap Canvas/MainStartUI/ShowPVPBtn");
                }
                LocalizationText[] texts = Object.FindObjectsOfType<LocalizationText>();
                Assert.NotEmpty(texts);
                Assert.All(texts, t => Assert.NotEqual("N/A", t.GetComponent<Text>().text));
            }

            Play.Start("Front");
            Text start = Play.Find("Canvas/MainStartUI/GoToBattleBtn/Text").GetComponent<Text>();
            Text pvp = Play.Find("Canvas/MainStartUI/ShowPVPBtn/Text").GetComponent<Text>();
            Assert.Equal("开始战斗", start.text);
            Assert.Equal("PVP对战", pvp.text);
            // Switching language rewrites texts that are already shown, with no scene reload.
            LanguageManager.Ins.SetupLanguage(LanguageEnum.En);
            Assert.Equal("Start Battle", start.text);
            Assert.Equal("PVP", pvp.text);
            // A panel opened after the switch comes up in English as well.
            Play.Do("tap Canvas/MainStartUI/ShowPVPBtn");
            Assert.Equal("Yes", Play.Find("Canvas/MainStartUI/PVPPanel/FavoritePanel/YesBtn/Text").GetComponent<Text>().text);
            Assert.Equal("N/A", MultiLangConst.GetValue("no_such_key"));
            Assert.Empty(Engine.Errors);
        }

        [Fact]
        public void AnalyticsCountersReportEachStepOnce()
        {
            // GemBattleStatistics starts at 5. Statistics(4) reports nothing, Statistics(6)
            // reports and stores 6, and the second GuideStep(1) is not reported again.
            Play.Start("Front", ("GemBattleStatistics", 5));
            TDAA_SDKManager sdk = TDAA_SDKManager.Ins;
            string log = FrontSceneTests.Logged(() =>
            {
                sdk.Statistics(4);
                sdk.Statistics(6);
                sdk.GuideStep(1);
                sdk.GuideStep(1);
            });
            Assert.DoesNotContain("成功加载游戏战斗界面的人数", log);
            Assert.Contains("漏斗流统计:成功完成step_1的人数", log);
            Assert.Single(System.Text.RegularExpressions.Regex.Matches(log, "引导步数统计:1"));
            Assert.Equal(6, PlayerPrefs.GetInt("GemBattleStatistics"));
            Assert.Equal(1, PlayerPrefs.GetInt("GemBattleGuideStep"));
        }

        [Fact]
        public void PcSdkListensAndItsLoginAnswersThroughTheCallback()
        {
            // Starting Front is enough for the PC SDK to register its callback and sign in. The
            // uid it gets becomes GameConfig.Imei.
            string log = FrontSceneTests.Logged(() => Play.Start("Front"));
            Assert.Contains("设置回调调用方式===>SDKCallBack  ==>  AndroidCallBack", log);
            Assert.Contains("模拟PC登录游戏", log);
            Assert.Equal("1000484", TALTERIO_SDKManager.Ins.sdk.uid);
            Assert.Equal("1000484", GameConfig.Imei);

            // A login answer with code 500 logs its msg as a failure and leaves the earlier Imei
            // in place.
            log = FrontSceneTests.Logged(() => SDKCallBack.ins.AndroidCallBack("{\"action\":\"login\",\"data\":{\"code\":500,\"msg\":\"denied\",\"data\":{}}}"));
            Assert.Contains("SDK登录失败:denied", log);
            Assert.Equal("1000484", GameConfig.Imei);
        }

        [Fact]
        public void FavoritePanelButtonsSetTheFavoriteAndClose()
        {
            // Yes and No both store GemBattleFavorite as 1 and close the panel; only Yes logs the
            // interest message.
            foreach (string button in new[] { "YesBtn", "NoBtn" })
            {
                Play.Start("Front");
                string log = FrontSceneTests.Logged(() => Play.Do("tap Canvas/MainStartUI/ShowPVPBtn", "tap Canvas/MainStartUI/PVPPanel/FavoritePanel/" + button));
                Assert.Equal(1, PlayerPrefs.GetInt("GemBattleFavorite"));
                Assert.DoesNotContain("FavoritePanel", Play.Do("show Canvas/MainStartUI/PVPPanel"));
                Assert.Equal(button == "YesBtn", log.Contains("对pvp感兴趣"));
                Assert.Empty(Engine.Errors);
            }
        }
    }
}
