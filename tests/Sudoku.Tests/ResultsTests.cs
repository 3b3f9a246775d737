using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;
using static Sudoku.Tests.HostRun;

namespace Sudoku.Tests
{
    // Results of a level: VictoryWindow, GameOverWindow, AddErrorWindow, FailWindow and the rewarded videos they play.
    public class ResultsTests
    {
        // The empty cells of a level file: (cell index k = GridItem(Clone)[k], answer).
        static List<(int K, int Value)> Empties(string level) =>
            Regex.Matches(HostRun.Level(level),
                "\"value\":(\\d),\"isFill\":(true|false)").Select((m, k) => (k, int.Parse(m.Groups[1].Value), m.Groups[2].Value))
                .Where(c => c.Item3 == "false").Select(c => (c.k, c.Item2)).ToList();

        // Fills every empty cell with its answer (the last one opens VictoryWindow).
        static IEnumerable<string> Win(string level) => HostRun.FillAnswers(HostRun.Level(level));

        // Puts a wrong digit into the first empty cell, count times.
        static IEnumerable<string> Mistakes(string level, int count)
        {
            var (k, value) = Empties(level)[0];
            return Enumerable.Repeat(new[] { $"click Grid/GridItem(Clone)[{k}]", $"click NumberContainer/NumberItem(Clone)[{value % 9}]/Number", "wait 100" }, count).SelectMany(c => c);
        }

        static string Json(string json, string name) => Regex.Match(json, "\"" + name + "\":(\\[[^\\]]*\\]|\\{[^}]*\\}|[^,}]+)").Groups[1].Value;

        [Fact]
        public void WinningALevelPaysCoinsAndExperienceMarksItFinishedAndUnlocksTheAdLockedNext()
        {
            using var host = new HostRun();
            string screen = host.Run(Cmds(Agree, "click SelectLevel", "wait 500", "click SimpleSV/Content/1", "wait 1000",
                Win("Simple_1"), "wait 1500", "show VictoryWindow", "show GameDataWindow",
                "click HomeBtn", "wait 500", "show SimpleSV/Content/1", "show SimpleSV/Content/2", "show SimpleSV/Content/3"));
            Assert.Contains("[Umeng] ct_won_easy_times", screen);
            Assert.Contains("Difficulty \"简单\"", screen);
            Assert.Contains("Level \"1\"", screen);
            Assert.Matches("Time \"00:0\\d\"", screen);
            Assert.Contains("    Coin \"6\"", screen);
            Assert.Contains("Exeprience \"15\"", screen);
            // The top bar: coins 100 + 6 with the +6 effect, experience 15 of 100.
            Assert.Contains("Coin \"106\"", screen);
            Assert.Contains("TextEffect \"+6\"", screen);
            Assert.Contains("PreogressText \"15/100\"", screen);
            Assert.Contains("LevelText \"新手\"", screen);

            string gameData = host.Saved("gameData"), simple = host.Saved("Simple");
            Assert.Equal(("106", "15", "1"), (Json(gameData, "coin"), Json(gameData, "currentLevelProgress"), Json(gameData, "playerLevel")));
            int time = int.Parse(Json(Json(simple, "finishLevelToTimeDic"), "Finish1"));
            Assert.InRange(time, 1, 9);
            // Level 2 was the ad-locked one: now unlocked and selected, and level 3 is the ad-locked one.
            Assert.Equal(("[1]", "[2]", "[2]", "[3]"), (Json(simple, "Finished"), Json(simple, "UnlockButNotFinished"), Json(simple, "Selected"), Json(simple, "LockAD")));
            Assert.Equal("2", Json(host.Saved("SelectLevelData"), "simpleSelect"));
            // The list: level 1 finished with its time, level 2 selected, level 3 behind an ad.
            Assert.Contains("1 [img #7E9CCB] [btn]\n  Text \"1\" #FFFFFF\n  Time \"" + time + "\"", screen);
            Assert.Contains("2 [img #325AAF] [btn]\n  Text \"2\" #FFFFFF\n3", screen);
            Assert.Contains("3 [img #E6EAF0] [btn]\n  Text \"3\" #A0AAB8\n  AD", screen);
        }

        [Fact]
        public void NextLevelAlreadyOpenIsOnlySelectedRestartReplaysTheSameLevelAndNextOpensTheFollowingOne()
        {
            using var host = new HostRun();
            // Level 2 is unlocked by video from the list first, so winning level 1 finds it open, not ad-locked.
            string screen = host.Run(Cmds(Agree, "click SelectLevel", "wait 500", "click SimpleSV/Content/2", "wait 3000",
                "click BackBtn", "wait 500", "click SimpleSV/Content/1", "wait 1000", Win("Simple_1"), "wait 1500",
                "click HomeBtn", "wait 500", "show SimpleSV/Content/2", "show SimpleSV/Content/3",
                "click SimpleSV/Content/1", "wait 1000", Mistakes("Simple_1", 1), Win("Simple_1"), "wait 1500",
                "click RestartBtn", "wait 1000", "show ErrorText", Win("Simple_1"), "wait 1500", "show VictoryWindow/BG/LevelBG",
                "click NextBtn", "wait 1000", Win("Simple_2"), "wait 1500", "show VictoryWindow/BG/LevelBG"));
            Assert.Contains("2 [img #325AAF] [btn]\n  Text \"2\" #FFFFFF\n3 [img #E6EAF0] [btn]\n  Text \"3\" #A0AAB8\n  AD", screen);
            // The restart opens level 1 afresh (no mistake, no answer filled in) and wins it again; NextBtn opens level 2.
            Assert.Contains("ErrorText \"错误：<color=#FF0000>0</color>/3\"", screen);
            Assert.Equal(new[] { "1", "2" }, Regex.Matches(screen, "Level \"(\\d)\"").Select(m => m.Groups[1].Value));
            Assert.Equal(4, Regex.Matches(screen, "ct_won_easy_times").Count);
            Assert.Equal("124", Json(host.Saved("gameData"), "coin"));
            // Winning level 2 unlocked the ad-locked level 3 and moved the ad lock on to 4.
            string simple = host.Saved("Simple");
            Assert.Equal(("[3]", "[3]", "[4]"), (Json(simple, "UnlockButNotFinished"), Json(simple, "Selected"), Json(simple, "LockAD")));
            Assert.Contains("\"Finish2\":", simple);
        }

        [Fact]
        public void ExpertWinsPayMoreAndRaiseThePlayerLevelAndHomeBringsTheTopBarBack()
        {
            using var host = new HostRun();
            string screen = host.Run(Cmds(Agree, "click NewGameBtn", "wait 500", "click MasterBtn", "wait 1000",
                Win("Master_1"), "wait 1500", "click NextBtn", "wait 1000", Win("Master_2"), "wait 1500", "click NextBtn", "wait 1000",
                Win("Master_3"), "wait 1500", "show VictoryWindow", "click HomeBtn", "wait 500", "show GameDataWindow", "show IndexWindow"));
            Assert.Contains("Difficulty \"专家\"", screen);
            Assert.Contains("Level \"3\"", screen);
            Assert.Contains("    Coin \"15\"", screen);
            Assert.Contains("Exeprience \"45\"", screen);
            // 3 x 45 = 135: level 2 (入门) reached at 100, 35 of its 200 left over.
            Assert.Contains("LevelText \"入门\"", screen);
            Assert.Contains("PreogressText \"35/200\"", screen);
            Assert.Contains("Coin \"145\"", screen);
            Assert.Contains("ContinueInfo \"专家-4\"", screen);
            string gameData = host.Saved("gameData");
            Assert.Equal(("145", "35", "2"), (Json(gameData, "coin"), Json(gameData, "currentLevelProgress"), Json(gameData, "playerLevel")));
            Assert.Equal("[1,2,3]", Json(host.Saved("Master"), "Finished"));
        }

        [Fact]
        public void MistakesBoughtByVideoRaiseTheLimitInTheSameGameAndCountTheRewardedVideos()
        {
            using var host = new HostRun();
            string screen = host.Run(Cmds(Agree, "click SelectLevel", "wait 500", "click SimpleSV/Content/1", "wait 1000",
                Mistakes("Simple_1", 3), "wait 500", "show GameOverWindow", "click AdBtn", "wait 3000", "show GameOverWindow", "show ErrorText",
                "click AddErrorBtn", "wait 500", "click QuitBtn", "wait 500", "show AddErrorWindow", "show ErrorText",
                "click AddErrorBtn", "wait 500", "click AdBtn", "wait 3000", "show AddErrorWindow", "show ErrorText",
                Mistakes("Simple_1", 3), "show GameOverWindow", Mistakes("Simple_1", 1), "wait 500", "show GameOverWindow/BG"));
            Assert.Contains("GameOverWindow\n  BG\n    AdBtn [btn]\n    QuitBtn [btn]", screen);
            Assert.Contains("ErrorText \"错误：<color=#FF0000>3</color>/5\"", screen);
            Assert.Contains("not found: AddErrorWindow\nErrorText \"错误：<color=#FF0000>3</color>/5\"", screen);
            Assert.Contains("not found: AddErrorWindow\nErrorText \"错误：<color=#FF0000>3</color>/7\"", screen);
            // Six mistakes of seven leave the game going; the seventh ends it again.
            Assert.Contains("[Vibrate]\nnot found: GameOverWindow", screen);
            Assert.EndsWith("BG\n  AdBtn [btn]\n  QuitBtn [btn]\n", screen);
            Assert.Equal(2, Regex.Matches(screen, "ct_won_mistakes_times").Count);
            Assert.Contains("ct_rewarded_video_scenes {scene=获取错误机会, adid=YOUR_AD_PLACEMENT_ID, times=1}", screen);
            Assert.Contains("ct_rewarded_video_scenes {scene=获取错误机会, adid=YOUR_AD_ID, times=2}", screen);
            Assert.Equal("2", Json(host.Saved("RewardCoin"), "uploadRewardCount"));
            string save = host.Saved("Simple_1");
            Assert.Equal(("7", "7"), (Json(save, "errorCount"), Json(save, "canErrorCount")));
        }

        [Fact]
        public void FailDeletesTheSaveAndOffersRestartHomeAndTheNextLevelByVideo()
        {
            using var host = new HostRun();
            string[] mistakesAndQuit = Cmds(Mistakes("Simple_1", 3), "wait 500", "click QuitBtn", "wait 500");
            // Fail level 1 and go home; level 1 again (its save is gone), fail, restart it, fail again and skip to the
            // ad-locked level 2 by video; back home, level 1 again (level 2 is open now), fail, and NextBtn just opens level 2.
            string screen = host.Run(Cmds(Agree, "click SelectLevel", "wait 500", "click SimpleSV/Content/1", "wait 1000",
                mistakesAndQuit, "show FailWindow", "click HomeBtn", "wait 500", "show GameWindow", "show Simple",
                "click SimpleSV/Content/1", "wait 1000", "show ErrorText", mistakesAndQuit, "click RestartBtn", "wait 500", "show ErrorText",
                mistakesAndQuit, "click NextBtn", "wait 3000", "show ErrorText", "click PauseBtn", "show PauseWindow/BG/Level",
                "click ContinueGameBtn", "click BackBtn", "wait 500", "click SimpleSV/Content/1", "wait 1000", mistakesAndQuit,
                "click NextBtn", "wait 3000", "click PauseBtn", "show PauseWindow/BG/Level"));
            Assert.Contains("Difficulty \"简单\"", screen);
            Assert.Matches("Time \"00:0\\d\"", screen);
            Assert.Contains("NextBtn [btn]", screen);
            Assert.Contains("not found: GameWindow\nSimple [btn]", screen);
            Assert.Equal(new[] { "1", "2", "2" }, Regex.Matches(screen, "Level \"(\\d)\"").Select(m => m.Groups[1].Value));
            // Reopened after the fail, restarted and skipped to: each level opens afresh.
            Assert.Equal(new[] { "0/3", "0/3", "0/3" }, Regex.Matches(screen, "ErrorText \"错误：<color=#FF0000>(\\d)</color>/(\\d)\"").Select(m => m.Groups[1] + "/" + m.Groups[2]));
            Assert.Null(host.Saved("Simple_1"));
            Assert.Contains("ct_rewarded_video_scenes {scene=解锁下一关, adid=YOUR_AD_PLACEMENT_ID, times=1}", screen);
            Assert.Contains("ct_rewarded_video_scenes {scene=解锁下一关, adid=YOUR_AD_PLACEMENT_ID, times=2}", screen);
            Assert.Equal("2", Json(host.Saved("RewardCoin"), "uploadRewardCount"));
            string simple = host.Saved("Simple");
            Assert.Equal(("[1,2]", "[1]", "[3]", "[]"), (Json(simple, "UnlockButNotFinished"), Json(simple, "Selected"), Json(simple, "LockAD"), Json(simple, "Finished")));
        }

        [Fact]
        public void HomeRightAfterTheLastMistakeLeavesTheSaveDeletedAndRebuildsNoBoard()
        {
            using var host = new HostRun();
            // The last wrong digit's 1000 ms task is still pending when the board closes; it must stop at the destroyed cell.
            string screen = host.Run(Cmds(Agree, "click SelectLevel", "wait 500", "click SimpleSV/Content/1", "wait 1000",
                Mistakes("Simple_1", 3), "click QuitBtn", "click HomeBtn", "wait 1500", "show"));
            Assert.Null(host.Saved("Simple_1"));
            Assert.Single(Regex.Matches(screen, "ct_play_easy_times"));
            Assert.DoesNotMatch("(?m)^(GridItemManager|NumberItemManager|GameWindowManager)$", screen);
            Assert.Matches("(?m)^ThemeManager$", screen);
        }
    }
}
