using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using System.Text.RegularExpressions;
using System.Threading;
using StandIn;
using TeldeVio;
using Tests;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class FinalPanelTests
{
    // The game's URL stays; a setting points HttpClient (under UnityWebRequest) at the stand-in as its proxy.
    static readonly int ProxyPort = FreePort();

    /// <summary>
    /// Runs before the class is first used, so every HttpClient created afterward, Seed's included,
    /// goes through the proxy.
    /// </summary>
    static FinalPanelTests()
    {
        HttpClient.DefaultProxy = new WebProxy("http://127.0.0.1:" + ProxyPort);
    }

    static int FreePort()
    {
        // Port 0 lets the OS pick a free port. The listener is closed at once so RankServer can
        // bind that port.
        var l = new TcpListener(IPAddress.Loopback, 0);
        l.Start();
        int port = ((IPEndPoint)l.LocalEndpoint).Port;
        l.Stop();
        return port;
    }

    // Other players' scores, posted as the game posts them.
    static void Seed(params (string user, string nick, int score)[] players)
    {
        using var http = new HttpClient();
        foreach (var p in players)
        {
            var form = new Dictionary<string, string> { ["username"] = p.user, ["nickname"] = p.nick, ["score"] = p.score.ToString(), ["level"] = "1", ["extra"] = "9关 1波" };
            // Blocks on each post; EnsureSuccessStatusCode throws on an error status, so a bad
            // seed fails the test before the game runs.
            http.PostAsync("http://rank-server.example:8600/users/addrank", new FormUrlEncodedContent(form)).Result.EnsureSuccessStatusCode();
        }
    }

    // A run as a player plays it: the front scene, whose SDK sign-in (SDK_PC) gives the player id the score is posted
    // under, then the battle with no towers until game over opens the final panel.
    static Transform Show(params (string, object)[] prefs)
    {
        Play.Start("Front", prefs);
        Play.Do("wait 0.5", "tap Canvas/MainStartUI/GoToBattleBtn");
        EndlessPlay.Playing(() => Play.Shown("UICamera/TopCanvas/FinalPanel(Clone)"), 900);
        return Play.Find("UICamera/TopCanvas/FinalPanel(Clone)").transform;
    }

    // Frames until done, giving the loopback requests real time.
    static void Until(Func<bool> done)
    {
        var clock = Stopwatch.StartNew();
        // Gives up after 10 s, and the final assert then fails if the condition never held.
        while (!done() && clock.ElapsedMilliseconds < 10000)
        {
            Engine.Step();
            Thread.Sleep(1);
        }
        Assert.True(done());
    }

    /// <summary>
    /// Joins names from the root, such as "UICamera/TopCanvas/FinalPanel(Clone)/BackGround", the
    /// path form that tap and type take.
    /// </summary>
    static string Path(Transform t) => t.parent == null ? t.name : Path(t.parent) + "/" + t.name;
    static string Tap(Transform t, string child) => Play.Do("tap \"" + Path(t.Find(child)) + "\"");
    /// <summary>
    /// Reads a UI Text, or a TextMeshProUGUI when the child has no Text.
    /// </summary>
    static string Txt(Transform t, string path) => t.Find(path).GetComponent<Text>()?.text ?? t.Find(path).GetComponent<TextMeshProUGUI>().text;

    [Fact]
    public void ScoreCountsUpIsRankedAndReplayOpensLoading()
    {
        var server = new RankServer(ProxyPort);
        try
        {
            // Three scores sit above any score from 11 to 2999 and two below it, so the player
            // ranks 4th.
            Seed(("p1", "Ann", 9000), ("p2", "Bob", 5000), ("p3", "Cid", 3000), ("p4", "Dan", 10), ("p5", "Eve", 5));
            Transform panel = Show(("GemBattleGuide", 1));
            int score = EndlessScoreData.CurrentSocre;
            Assert.InRange(score, 11, 2999); // the levels passed before the lanes fell
            Play.Do("wait 0.1");
            // OK with an empty name keeps the input panel open.
            Tap(panel, "InputNamePanel(Clone)/OKBtn");
            Assert.NotNull(panel.Find("InputNamePanel(Clone)"));
            Play.Do("type \"" + Path(panel.Find("InputNamePanel(Clone)/InputFieldName")) + "\" Alice");
            Tap(panel, "InputNamePanel(Clone)/OKBtn");
            Until(() => Txt(panel, "Image_HScore/Text_Index") != "");

            Assert.Equal("4", Txt(panel, "Image_HScore/Text_Index"));
            Assert.Equal(new[] { "Ann", "Bob", "Cid" }, new[] { "First", "Second", "Third" }.Select(n => Txt(panel, "ItemPanel/ItemMask/FinalPanelItem" + n + "/BackGround/Text_Name")));
            // The list shows the player's row and the two below it; only the player's row gets the
            // highlight sprite and colour.
            FinalPanelItem[] cells = panel.Find("Scroller/Container").GetComponentsInChildren<FinalPanelItem>();
            string wave = cells[0].playerWaveTxt.text;
            Assert.Matches("^[1-3]关 [1-3]波$", wave);
            Assert.Equal(new[] { $"4 Alice {score} {wave}", "5 Dan 10 9关 1波", "6 Eve 5 9关 1波" },
                cells.Select(c => c.indexTxt.text + " " + c.playerNameTxt.text + " " + c.playerScoreTxt.text + " " + c.playerWaveTxt.text));
            Assert.Equal(new[] { true, false, false }, cells.Select(c => c.backGround.sprite == c.tmpBackGround && c.playerNameTxt.color == c.tmpColor));
            Assert.Equal((score, 4, "Alice"), (PlayerPrefs.GetInt("GemBattleHScore"), PlayerPrefs.GetInt("GemBattleHRank"), PlayerPrefs.GetString("GemBattlePlayerNickName")));

            Play.Do("wait 1.9");
            // About 2 s in, the shown score is still counting up, so it is below the final score.
            int counting = int.Parse(Txt(panel, "Text_Score"));
            Assert.InRange(counting, 1, score - 1);
            // The first tap during counting stays in Endless2D and, per the checks after the wait,
            // leaves the panel showing its full values. A second tap loads LoadingScene with
            // Endless2D next.
            Tap(panel, "BackGround");
            Assert.Equal("Endless2D", SceneManager.GetActiveScene().name);
            Play.Do("wait 1.5");
            Assert.Equal((score.ToString(), wave), (Txt(panel, "Text_Score"), Txt(panel, "Text_Wave")));
            Assert.Equal(("Alice", score.ToString()), (Txt(panel, "Image_HScore/Text_Name"), Txt(panel, "Image_HScore/Text_HScore")));
            Assert.True(panel.Find("Image_HScore").gameObject.activeInHierarchy && panel.Find("Image_NewRecord").gameObject.activeSelf);
            Assert.Empty(Engine.Errors);
            Tap(panel, "BackGround");
            Assert.Equal(("LoadingScene", "Endless2D"), (SceneManager.GetActiveScene().name, GameConfig.NextSceneName));

            // GiveUp instead of a name: a guest name is stored and posted.
            panel = Show(("GemBattleGuide", 1));
            Play.Do("wait 0.1");
            Tap(panel, "InputNamePanel(Clone)/GiveUpBtn");
            Until(() => Txt(panel, "Image_HScore/Text_Index") != "");
            string guest = PlayerPrefs.GetString("GemBattlePlayerNickName");
            Assert.Matches(new Regex("^游客[0-9]{5}$"), guest);
            Assert.Null(panel.Find("InputNamePanel(Clone)"));
            Assert.Equal(guest, panel.Find("Scroller/Container").GetComponentInChildren<FinalPanelItem>().playerNameTxt.text);
        }
        finally
        {
            server.Stop();
        }
    }

    [Fact]
    public void RefusedRequestShowsTheCountdownPanel()
    {
        // The nickname is preset so no input panel opens. With no server on the proxy port, the
        // countdown panel shows, the score stays, the rank stays empty and Image_HScore stays
        // hidden.
        Transform panel = Show(("GemBattleGuide", 1), ("GemBattlePlayerNickName", "Alice"));
        Until(() => panel.Find("HttpCountDownPanel").gameObject.activeSelf);
        Assert.Equal((EndlessScoreData.CurrentSocre.ToString(), "", false), (Txt(panel, "Text_Score"), Txt(panel, "Image_HScore/Text_Index"), panel.Find("Image_HScore").gameObject.activeSelf));
        Assert.Empty(Engine.Errors);
    }
}
