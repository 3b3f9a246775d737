/*
 * Checks the level lists of the SelectLevel tab and the statistics rows of the Me tab as a new
 * player. The HostRun tests send scripts to the host process and compare the shown cells with text
 * templates and the Simple save's lists. Finish plays a shipped level to the end from its answers
 * and returns to the list. The in-process test drives the game's objects inside the test process
 * instead, switching the ad flag around UpdateList and restoring the flag and the windows it
 * opened in finally.
 */
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;
using static Sudoku.Tests.HostRun;

namespace Sudoku.Tests
{
    // The SelectLevel tab's lists (cells SimpleSV/Content/1..500) and the Me tab's rows, played as a new player.
    public class LevelSelectTests
    {
        // Fills every empty cell of Level/Simple_<n> with its answer, then goes home to the SelectLevel tab.
        static string[] Finish(int level) => HostRun.FillAnswers(HostRun.Level("Simple_" + level))
            .Concat(new[] { "wait 3000", "click HomeBtn", "wait 1000", "click NavigationBar/SelectLevel", "wait 500" }).ToArray();

        /// <summary>
        /// Reads the number saved as "Finish&lt;level&gt;" in the Simple save.
        /// </summary>
        static int FinishTime(string saved, int level) => int.Parse(Regex.Match(saved, "\"Finish" + level + "\":(\\d+)").Groups[1].Value);

        /// <summary>
        /// E.g. 125 seconds gives "02:05".
        /// </summary>
        static string Mmss(int seconds) => $"{seconds / 60:D2}:{seconds % 60:D2}";

        // Each shown level cell, in order.
        static string[] Cells(string screen) =>
            Regex.Matches(screen, "^\\d+ .*\\n(?:  .*\\n)*", RegexOptions.Multiline).Select(m => m.Value).ToArray();

        /// <summary>
        /// The numbers inside a named array, e.g. "Lock":[4,5] gives "4,5"; an empty or absent
        /// array gives "".
        /// </summary>
        static string List(string saved, string name) => Regex.Match(saved, "\"" + name + "\":\\[([\\d,]*)\\]").Groups[1].Value;

        [Fact]
        public void FinishedLevelsShowTheirTimeAndCountInTheMeTabAndReplayAfresh()
        {
            using var host = new HostRun();
            // Level 1 waits 9000 ms and level 2 waits 2000 ms before finishing, so their saved
            // times differ.
            string screen = host.Run(Cmds(Agree, "click NavigationBar/SelectLevel", "wait 1000",
                "click SimpleSV/Content/1", "wait 9000", Finish(1),
                "click SimpleSV/Content/2", "wait 2000", Finish(2),
                "show SimpleSV/Content/1", "show SimpleSV/Content/2", "show SimpleSV/Content/3",
                "click NavigationBar/Me", "wait 1000", "show MeWindow/Content"));
            string saved = host.Saved("Simple");
            int t1 = FinishTime(saved, 1), t2 = FinishTime(saved, 2);
            Assert.NotEqual(t1, t2);
            // Finished cells take the #7E9CCB background and a Time line with the saved value;
            // level 3 has no time.
            Assert.Equal(new[] { "1 [img #7E9CCB] [btn]\n  Text \"1\" #FFFFFF\n  Time \"" + t1 + "\" #FFFFFF\n",
                "2 [img #7E9CCB] [btn]\n  Text \"2\" #FFFFFF\n  Time \"" + t2 + "\" #FFFFFF\n", "3 [img #325AAF] [btn]\n  Text \"3\" #FFFFFF\n" }, Cells(screen));
            // Played = ad-locked level 4 less one; 2 of 3 is a truncated 66%; the average, not the sum.
            Assert.Contains("Difficult \"简单模式\" #323232\n    PlayCount \"3\" #323232\n    FinishCount \"2\" #323232\n"
                + "    ShengLv \"66%\" #323232\n    AverageTime \"" + Mmss((t1 + t2) / 2) + "\"", screen);
            // The other mode was never played to the end: one play, no finishes, 0% and 00:00.
            Assert.Contains("Difficult \"专家模式\" #323232\n    PlayCount \"1\" #323232\n    FinishCount \"0\" #323232\n"
                + "    ShengLv \"0%\" #323232\n    AverageTime \"00:00\"", screen);

            // A restart: the finished level 1 starts afresh, and finishing it again counts once with its new time.
            screen = host.Run(Cmds("wait 500", "click NavigationBar/SelectLevel", "wait 1000", "click SimpleSV/Content/1", "wait 1000",
                "show Grid/GridItem(Clone)[1]/ContentText", "wait 30000", Finish(1), "click NavigationBar/Me", "wait 1000", "show MeWindow/Content/Item(Clone)[0]"));
            // Cell [1] is empty again, so the finished level did not reopen with its answers.
            Assert.Contains("ContentText \"\"", screen);
            saved = host.Saved("Simple");
            Assert.NotEqual(t1, FinishTime(saved, 1));
            // FinishCount stays 2; the average uses level 1's new time with t2, e.g. 40 and 20
            // give "00:30".
            Assert.Contains("FinishCount \"2\" #323232\n  ShengLv \"66%\" #323232\n  AverageTime \"" + Mmss((FinishTime(saved, 1) + t2) / 2) + "\"", screen);
        }

        [Fact]
        public void ClicksFollowTheLevelStatesAndTheTabsSwitchTheList()
        {
            using var host = new HostRun();
            string screen = host.Run(Cmds(Agree, "click NavigationBar/SelectLevel", "wait 1000",
                "show SimpleSV/Content/1", "show SimpleSV/Content/2", "show SimpleSV/Content/3",
                "click SimpleSV/Content/3", "click SimpleSV/Content/2", "wait 4000", "show EasyLevelText", "click BackBtn", "wait 1000",
                "show SimpleSV/Content/1", "show SimpleSV/Content/2", "show SimpleSV/Content/3", "show SimpleSV/Content/4",
                "click SimpleSV/Content/1", "wait 1000", "click BackBtn", "wait 1000", "show SimpleSV/Content/2",
                "click Tabs/Middle", "wait 500", "show Tabs", "show SimpleSV", "show MiddleSV/Content/2",
                "click NavigationBar/Me", "wait 1000", "show MeWindow/Content/Item(Clone)[0]"));
            // Templates with {0} as the level number, matching how each state is printed.
            string open = "[img #325AAF] [btn]\n  Text \"{0}\" #325AAF\n  Front", selected = "[img #325AAF] [btn]\n  Text \"{0}\" #FFFFFF\n",
                adLocked = "[img #E6EAF0] [btn]\n  Text \"{0}\" #A0AAB8\n  AD\n", locked = "[img #E6EAF0] [btn disabled]\n  Text \"{0}\" #A0AAB8\n";
            // Cells come in show order: [0]-[2] first, [3]-[6] after the video, [7] after opening
            // level 1, [8] the Middle list.
            string[] cells = Cells(screen);
            // A new player: 1 open, 2 behind an ad, 3 locked (its click does nothing).
            Assert.StartsWith("1 " + string.Format(open, 1), cells[0]);
            Assert.Equal("2 " + string.Format(adLocked, 2), cells[1]);
            Assert.Equal("3 " + string.Format(locked, 3), cells[2]);
            // The click on locked level 3 is refused.
            Assert.Contains("not interactable", screen);
            // The video unlocks 2, selects and opens it; 3 becomes the ad-locked level.
            Assert.Contains("[AnyThink] rewarded video shown", screen);
            Assert.Contains("[Umeng] ct_rewarded_video_scenes {scene=解锁下一关, adid=YOUR_AD_ID, times=1}", screen);
            Assert.Contains("EasyLevelText \"简单\"", screen);
            // Opening level 2 created its save.
            Assert.NotNull(host.Saved("Simple_2"));
            Assert.StartsWith("1 " + string.Format(open, 1), cells[3]);
            Assert.Equal("2 " + string.Format(selected, 2), cells[4]);
            Assert.Equal("3 " + string.Format(adLocked, 3), cells[5]);
            Assert.Equal("4 " + string.Format(locked, 4), cells[6]);
            // Opening the open level 1 moves the selection there: 2 is open again.
            Assert.StartsWith("2 " + string.Format(open, 2), cells[7]);
            string saved = host.Saved("Simple");
            // Lock covers 4 to 500: Range(4, 497) ends at 500.
            Assert.Equal("1,2", List(saved, "UnlockButNotFinished"));
            Assert.Equal("1", List(saved, "Selected"));
            Assert.Equal("3", List(saved, "LockAD"));
            Assert.Equal(string.Join(",", Enumerable.Range(4, 497)), List(saved, "Lock"));
            Assert.Contains("\"simpleSelect\":1", host.Saved("SelectLevelData"));
            // The Middle tab: highlighted with its line, only its list shown, its own fresh data.
            Assert.Contains("Tabs\n  Simple [btn] \"简单\" #94A3B7\n  Middle [btn] \"中等\" #325AAF\n    Line [img #325AAF]\n  Difficult [btn] \"困难\" #94A3B7\n", screen);
            // Only the Middle list is shown, and its level 2 is ad-locked as for a new player.
            Assert.Contains("not found: SimpleSV", screen);
            Assert.Contains("2 " + string.Format(adLocked, 2), screen);
            Assert.Contains("PlayCount \"2\" #323232\n  FinishCount \"0\" #323232\n  ShengLv \"0%\" #323232\n  AverageTime \"00:00\"", screen);
        }
    }

    [Collection("InProcess")]
    public class LevelSelectInProcessTests
    {
        [Fact]
        public void WithAdsOffTheAdLockedLevelShowsAsLockedAndCannotBeClicked()
        {
            // A time scale of 1 lets the waits advance game time.
            Time.timeScale = 1;
            ModuleManager.Instance.Init();
            var windows = ModuleManager.Instance.windowManager;
            var adv = ModuleManager.Instance.advManager;
            // Kept so finally can restore the flag for other in-process tests.
            bool wasOn = adv.isOpenAdv;
            windows.OpenWindow(WindowType.HomeWindow);
            EnginePlayer.Wait(300);
            // Click returns null when the click went through.
            Assert.Null(EnginePlayer.Click("NavigationBar/SelectLevel"));
            EnginePlayer.Wait(500);
            // The first scroll view, whose cells the SimpleSV path names.
            var view = ((SelectLevelWindow)windows.GetWindow(WindowType.SelectLevelWindow)).SelectLevelScrollViews[0];
            string cell = "SimpleSV/Content/" + view.GetLockAD();
            try
            {
                // With ads off the ad-locked cell is disabled, loses its AD marker and refuses the
                // click.
                adv.isOpenAdv = false;
                view.UpdateList();
                string shown = EnginePlayer.Show(cell);
                Assert.Contains("[btn disabled]", shown);
                Assert.DoesNotContain("\n  AD\n", shown);
                Assert.Equal("not interactable", EnginePlayer.Click(cell));
                // Turning ads back on restores the enabled button with the AD marker.
                adv.isOpenAdv = true;
                view.UpdateList();
                Assert.Contains("[btn]\n  Text \"" + view.GetLockAD() + "\" #A0AAB8\n  AD\n", EnginePlayer.Show(cell));
            }
            finally
            {
                // Restores the flag, redraws the list and closes each window the test opened.
                adv.isOpenAdv = wasOn;
                view.UpdateList();
                windows.CloseWindow(WindowType.SelectLevelWindow);
                windows.CloseWindow(WindowType.GameDataWindow);
                windows.CloseWindow(WindowType.HomeWindow);
                EnginePlayer.Frame();
            }
        }
    }
}
