/*
 * Drives the game through HostRun scripts of "wait", "click" and "show" commands, then parses the
 * printed screen text with regexes into cells and keypad keys. The results are compared against
 * the Answers solution string and against the JSON saves read back with host.Saved. All four
 * HostRun tests open simple level 1, either through the OpenSimple1 prefix that Play adds or with
 * the same steps written out. The in-process class instead calls the shared game managers and
 * EnginePlayer directly. It sets the static level choice first, and in finally it restores the ad
 * flag, closes the windows it opened and deletes the Simple_1 save.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

namespace Sudoku.Tests
{
    // Simple_1: cell k of Grid is GridItem(Clone)[k] at x = k % 9, y = k / 9; keypad Number[d-1] is the digit d.
    public class PlayTests
    {
        /// <summary>
        /// The 81 answers in row order, so cell k is Answers[k]. For example, cell 1 (x1 y0) is
        /// '6', cell 3 is '8', and cell 67 (x4 y7) is '6'.
        /// </summary>
        internal const string Answers =
            "462813975" + "195274368" + "387695214" + "728931546" + "914586732" +
            "653742189" + "571428693" + "249367851" + "836159427";

        /// <summary>
        /// Each wait gives the window just opened time to appear before the next click.
        /// </summary>
        static readonly string[] OpenSimple1 = { "wait 500", "click AgreeBtn", "wait 3500", "click NewGameBtn", "wait 500", "click SimpleBtn", "wait 1500" };

        /// <summary>
        /// Commands passed to Play run after the level is open, so tests list only what they do on
        /// the board.
        /// </summary>
        static string[] Play(params string[] commands) => OpenSimple1.Concat(commands).ToArray();

        /// <summary>
        /// Bg and Color are the printed hex colours, and Text is the digit, or "" for a blank cell.
        /// </summary>
        internal record Cell(string Bg, string Text, string Color);

        // Each `show Grid` printed: its 81 cells in order.
        internal static List<Cell[]> Grids(string screen) =>
            Regex.Matches(screen, "^Grid\\n((?:  .*\\n)*)", RegexOptions.Multiline).Select(g =>
                Regex.Matches(g.Value, "GridItem\\(Clone\\) \\[img (#\\w+)\\] \\[btn\\]\\n +ContentText \"(\\d?)\" (#\\w+)")
                    .Select(m => new Cell(m.Groups[1].Value, m.Groups[2].Value, m.Groups[3].Value)).ToArray()).ToList();

        // Each `show NumberContainer` printed: per digit 1..9, (hidden, enabled).
        internal static List<(bool Hidden, bool Enabled)[]> Keypads(string screen) =>
            Regex.Matches(screen, "^NumberContainer\\n((?:  .*\\n)*)", RegexOptions.Multiline).Select(g =>
                Regex.Matches(g.Value, "NumberItem\\(Clone\\) \\[img #\\w+(?: off)?\\]( \\[alpha=0\\])?\\n +Number \"\\d\" #\\w+ \\[btn( disabled)?\\]")
                    .Select(m => (m.Groups[1].Success, !m.Groups[2].Success)).ToArray()).ToList();

        /// <summary>
        /// Same column (k % 9), same row (k / 9), or same 3x3 box, which needs both the box column
        /// x / 3 and the band k / 27 to agree (27 cells are three rows). For 67 and 57 (x3 y6): 4/3
        /// = 3/3 = 1 and 67/27 = 57/27 = 2, so true. A cell is in its own house.
        /// </summary>
        static bool SameHouse(int a, int b) =>
            a % 9 == b % 9 || a / 9 == b / 9 || (a % 9 / 3 == b % 9 / 3 && a / 27 == b / 27);

        /// <summary>
        /// Indices come out ascending, so they compare directly with an Enumerable.Range(0,
        /// 81).Where(...) sequence.
        /// </summary>
        static int[] Where(Cell[] grid, Func<int, Cell, bool> test) => Enumerable.Range(0, 81).Where(k => test(k, grid[k])).ToArray();

        /// <summary>
        /// Reads the first integer after "name": in the saved JSON. If the field is missing,
        /// int.Parse gets "" and throws.
        /// </summary>
        static int Field(string json, string name) => int.Parse(Regex.Match(json, "\"" + name + "\":(\\d+)").Groups[1].Value);

        /// <summary>
        /// Finds the saved cell by its coordinates. For k = 3 it matches the object starting
        /// {"x":3,"y":0, up to its first '}'. It gives "" when there is none.
        /// </summary>
        internal static string SavedCell(string json, int k) => Regex.Match(json, "\\{\"x\":" + k % 9 + ",\"y\":" + k / 9 + ",[^}]*\\}").Value;

        [Fact]
        public void NewSimpleGameTakesARightAndAWrongDigitSavesAndContinuesAfterARestart()
        {
            // One host serves both Run calls, so the second run starts from the saves the first
            // one left.
            using var host = new HostRun();
            // Number[5] is digit 6, the answer of cell 1. Number[0] is digit 1, which is wrong in
            // cell 3 (answer 8). The grids print in this order: opened, after the 6, after the 1,
            // 1100 ms later.
            string screen = host.Run("wait 500", "click AgreeBtn", "wait 3500", "click NewGameBtn", "wait 500", "show BottomSheetWindow",
                "click SimpleBtn", "wait 1500", "show Top", "show Grid", "show NumberContainer",
                "click Grid/GridItem(Clone)[1]", "click NumberContainer/Number[5]", "show Grid", "show NumberContainer",
                "click Grid/GridItem(Clone)[3]", "click NumberContainer/Number[0]", "show Grid",
                "wait 1100", "show Grid", "show ErrorText", "click BackBtn", "wait 300", "show IndexWindow",
                "click ContinueBtn", "wait 300", "show Top");
            Assert.Contains("SimpleSelect \"关卡 1\"", screen);
            Assert.Contains("EasyLevelText \"简单\"", screen);
            // About 1.5 s has passed since the level opened, so the clock shows 1 or 2 seconds.
            Assert.Matches("TimeText \"00:0[12]\"", screen);
            var grids = Grids(screen);
            // Blank cells are replaced by their answers, so the string equals Answers only if
            // every given digit agrees with it.
            Assert.Equal(Answers, string.Concat(grids[0].Select((c, k) => c.Text == "" ? Answers[k] : c.Text[0])));
            Assert.Equal(45, grids[0].Count(c => c.Text != "")); // the givens of Level/Simple_1
            // With no cell selected, none of the nine keys is enabled.
            Assert.Equal(new bool[9], Keypads(screen)[0].Select(key => key.Enabled));

            Assert.Equal(new Cell("#BBDEFB", "6", "#325AAF"), grids[1][1]);
            // The filled cell stays selected but takes no digit, so the keypad is disabled again.
            Assert.Equal(new bool[9], Keypads(screen)[1].Select(key => key.Enabled));
            Assert.Equal(new Cell("#F7CFD6", "1", "#C62828"), grids[2][3]);
            Assert.Contains("[Audio] Audio/number-placed", screen);
            // The wrong digit's sound comes straight before the vibration.
            Assert.Contains("[Audio] Audio/number-incorrect\n[Vibrate]", screen);
            // 1100 ms later the wrong digit is gone and the text colour is back to the plain one.
            Assert.Equal("", grids[3][3].Text);
            Assert.Equal("#344861", grids[3][3].Color);
            Assert.Contains("ErrorText \"错误：<color=#FF0000>1</color>/3\"", screen);
            Assert.Contains("ContinueInfo \"简单-1\"", screen);
            string saved = host.Saved("Simple_1");
            Assert.Equal(1, Field(saved, "errorCount"));
            Assert.Contains("\"isFill\":true", SavedCell(saved, 1));
            Assert.Contains("\"isFill\":false", SavedCell(saved, 3));
            // ContinueBtn reopens the board with its clock going on (the save is rewritten each second).
            int time = Field(saved, "time");
            Assert.True(time >= 4);
            // LastIndexOf picks the Top printed after ContinueBtn, not the one printed when the
            // level first opened.
            Assert.Contains($"TimeText \"{ParseDifficult.GetTime(time)}\"", screen.Substring(screen.LastIndexOf("Top\n")));

            // After a restart the same level opens from the save, with its time and mistakes.
            string again = host.Run("wait 4000", "click NewGameBtn", "wait 500", "click SimpleBtn", "wait 300", "show Top", "show Grid");
            // The save is read again, since the second run went on rewriting its time.
            time = Field(host.Saved("Simple_1"), "time");
            Assert.Contains($"TimeText \"{ParseDifficult.GetTime(time)}\"", again);
            Assert.Contains("ErrorText \"错误：<color=#FF0000>1</color>/3\"", again);
            // The right 6 placed before the restart is still in cell 1.
            Assert.Equal("6", Grids(again)[0][1].Text);
        }

        [Fact]
        public void ClickedCellLightsItsRowColumnAndBoxAndAWrongDigitTintsTheSameDigitThere()
        {
            using var host = new HostRun();
            // Cell 67 is blank and takes 6. Cell 0 is a given 4.
            const int empty = 67, given = 0; // x4 y7 (answer 6), x0 y0 (given 4)
            // Number[1] is digit 2, which is wrong in cell 67. The grids print: opened, 67
            // selected, the wrong 2, the given cell 0 selected. The keypads print for 67, then for
            // 0.
            string screen = host.Run(Play("show Grid",
                "click Grid/GridItem(Clone)[67]", "show Grid", "show NumberContainer", "show TipsBtn",
                "click NumberContainer/Number[1]", "show Grid",
                "click Grid/GridItem(Clone)[0]", "show Grid", "show NumberContainer", "show TipsBtn",
                "click Grid/GridItem(Clone)[67]", "click NumberContainer/Number[5]", "wait 1100", "show Grid/GridItem(Clone)[67]"));
            var grids = Grids(screen);
            var keypads = Keypads(screen);
            int[] givens = Where(grids[0], (k, c) => c.Text != "");

            Assert.Equal(new[] { empty }, Where(grids[1], (k, c) => c.Bg == "#BBDEFB"));
            // Both sides are exact sets, so every other cell of the row, column and box is lit and
            // nothing outside them is.
            Assert.Equal(Enumerable.Range(0, 81).Where(k => k != empty && SameHouse(k, empty)), Where(grids[1], (k, c) => c.Bg == "#E2EBF3"));
            Assert.Equal(Enumerable.Repeat(true, 9), keypads[0].Select(key => key.Enabled));
            // Only the enabled form ends right after "[btn]".
            Assert.Contains("TipsBtn [btn]\n", screen);

            // 2 is wrong there: the cells of its row, column and box whose answer is 2 turn red.
            Assert.Equal(new Cell("#F7CFD6", "2", "#C62828"), grids[2][empty]);
            // Cell 67 is in its own house, but its answer is 6, so it never counts here. It keeps
            // its own red (#C62828) rather than #FF0000.
            Assert.Equal(Enumerable.Range(0, 81).Where(k => SameHouse(k, empty) && Answers[k] == '2'), Where(grids[2], (k, c) => c.Color == "#FF0000"));

            // A given cell: its houses, the other given 4s elsewhere, a disabled keypad and hint button.
            int[] fours = givens.Where(k => Answers[k] == '4' && k != given).ToArray();
            Assert.Equal(new Cell("#BBDEFB", "4", "#1E4C9A"), grids[3][given]);
            // fours comes only from givens, so blank cells whose answer is 4 must not get this
            // colour.
            Assert.Equal(fours, Where(grids[3], (k, c) => c.Bg == "#C3D7EA"));
            // The given 4s inside cell 0's house show the same-digit colour, not the house colour.
            Assert.Equal(Enumerable.Range(0, 81).Where(k => k != given && SameHouse(k, given) && !fours.Contains(k)), Where(grids[3], (k, c) => c.Bg == "#E2EBF3"));
            Assert.Equal(new bool[9], keypads[1].Select(key => key.Enabled));
            Assert.Contains("TipsBtn [btn disabled]", screen);

            // The right 6 within the second the wrong 2 is shown stays when that second ends.
            Assert.Contains("ContentText \"6\" #325AAF", screen.Substring(screen.LastIndexOf("GridItem(Clone)")));
        }

        [Fact]
        public void LastEmptyCellOffersOnlyItsDigitAndFillingItAnimatesAndUsedUpDigitsHide()
        {
            using var host = new HostRun();
            // Column 0 has one empty cell, x0 y2 (answer 3); the only empty 4s are x5 y1 and x6 y8.
            string screen = host.Run(Play(
                "click Grid/GridItem(Clone)[18]", "show NumberContainer", "click NumberContainer/Number[2]", "show Grid", "wait 300", "show Grid",
                "click Grid/GridItem(Clone)[14]", "click NumberContainer/Number[3]", "show NumberContainer",
                "click Grid/GridItem(Clone)[78]", "click NumberContainer/Number[3]", "show NumberContainer"));
            // Keypads print: cell 18 selected, after the 4 in cell 14, after the 4 in cell 78. The
            // grids print right after the 3 in cell 18 and 300 ms later.
            var keypads = Keypads(screen);
            var grids = Grids(screen);
            // Index 2 is digit 3, the one answer column 0 still needs.
            Assert.Equal(new[] { false, false, true, false, false, false, false, false, false }, keypads[0].Select(k => k.Enabled));
            Assert.Contains("[Audio] Audio/puzzle-complete", screen);
            // NotEmpty keeps the All check below from passing on an empty set.
            int[] lit = Where(grids[0], (k, c) => c.Bg == "#FFF1A8");
            Assert.NotEmpty(lit);
            Assert.All(lit, k => Assert.Equal(0, k % 9));
            // The column's highlight is gone 300 ms later.
            Assert.Empty(Where(grids[1], (k, c) => c.Bg == "#FFF1A8"));
            // One blank 4 is still left, so no key hides yet.
            Assert.DoesNotContain(keypads[1], k => k.Hidden);
            // Filling the last blank 4 hides index 3, digit 4, and no other key.
            Assert.Equal(new[] { false, false, false, true, false, false, false, false, false }, keypads[2].Select(k => k.Hidden));
        }

        [Fact]
        public void PauseStopsTheClockAndRestartsOrLeavesTheLevel()
        {
            using var host = new HostRun();
            string screen = host.Run(Play("click Grid/GridItem(Clone)[1]", "click NumberContainer/Number[5]",
                "click PauseBtn", "wait 500", "show PauseWindow", "show TimeText", "wait 2000", "show TimeText",
                "click ContinueGameBtn", "wait 1100", "show TimeText",
                "click PauseBtn", "wait 500", "click ReGameBtn", "wait 300", "show Top", "show Grid",
                "click PauseBtn", "wait 160", "click ContinueGameBtn", "wait 2100", "show TimeText",
                "click PauseBtn", "wait 500", "click HomeBtn", "wait 300", "show GameWindow", "show ContinueInfo"));
            // Captures the seconds digit of each printed 00:0d TimeText, in order: paused, paused
            // 2 s later, 1100 ms after continuing, after ReGameBtn (from Top), and 2100 ms after
            // the quick continue.
            var times = Regex.Matches(screen, "TimeText \"00:0(\\d)\"").Select(m => int.Parse(m.Groups[1].Value)).ToArray();
            // The pause window shows the time frozen at the first reading and no mistakes.
            Assert.Matches("Difficulty \"简单\".*\\n.*Level \"1\".*\\n.*Time \"00:0" + times[0] + "\".*\\n.*Error \"<color=#FF0000>0</color>/3\"", screen);
            // Two seconds in the pause add nothing to the clock.
            Assert.Equal(times[0], times[1]);
            // 1100 ms of play after ContinueGameBtn add one second.
            Assert.Equal(times[1] + 1, times[2]);
            // ReGameBtn: the save is gone and the level starts afresh.
            Assert.Equal(1, times[3]);
            // The 6 placed in cell 1 before ReGameBtn is gone.
            Assert.Equal("", Grids(screen)[0][1].Text);
            Assert.Contains("\"isFill\":false", SavedCell(host.Saved("Simple_1"), 1));
            // Continue in the frame the popup's opening animation ends: the clock goes on.
            Assert.True(times[4] > times[3] + 1);
            // HomeBtn closed the board, so showing it prints "not found".
            Assert.Contains("not found: GameWindow", screen);
            Assert.Contains("ContinueInfo \"简单-1\"", screen);
        }
    }

    /// <summary>
    /// xUnit runs tests of one collection one after another. Both in-process classes share the
    /// static managers and the Simple_1 file.
    /// </summary>
    [Collection("InProcess")]
    public class PlayInProcessTests
    {
        [Fact]
        public void TheMistakeLimitOpensGameOverWithAdsOnAndFailWithAdsOff()
        {
            // A timeScale left at 0 elsewhere would stop the game's timed steps during the waits.
            Time.timeScale = 1;
            ModuleManager.Instance.Init();
            // These statics are set before GameWindow opens, so it opens simple level 1.
            StaticConstVariable.gameMode = GameMode.SelectLevel;
            StaticConstVariable.difficulty = Difficulty.Simple;
            StaticConstVariable.selectLevel = 1;
            // Deleting the save makes the level start with no mistakes.
            ModuleManager.Instance.iOManager.DeleteFile("Simple_1");
            var windows = ModuleManager.Instance.windowManager;
            windows.OpenWindow(WindowType.GameWindow);
            EnginePlayer.Wait(500);
            try
            {
                // Cell 3 takes 8, so digit 1 is a mistake each time. The frame lets the game act
                // on it before the window checks.
                void Wrong()
                {
                    Assert.Null(EnginePlayer.Click("Grid/GridItem(Clone)[3]"));
                    Assert.Null(EnginePlayer.Click("NumberContainer/Number[0]"));
                    EnginePlayer.Frame();
                }
                ModuleManager.Instance.advManager.isOpenAdv = true;
                Wrong();
                Wrong();
                // Two mistakes of three leave the game going.
                Assert.False(windows.GetWindow(WindowType.GameOverWindow).IsVisible());
                Wrong();
                Assert.True(windows.GetWindow(WindowType.GameOverWindow).IsVisible());
                Assert.False(windows.GetWindow(WindowType.FailWindow).IsVisible());
                // Closing GameOverWindow without a choice leaves the game running, so one more
                // mistake can be made.
                windows.CloseWindow(WindowType.GameOverWindow);
                EnginePlayer.Frame();

                ModuleManager.Instance.advManager.isOpenAdv = false;
                Wrong();
                // With ads off, passing the limit opens FailWindow instead of GameOverWindow.
                Assert.True(windows.GetWindow(WindowType.FailWindow).IsVisible());
                Assert.False(windows.GetWindow(WindowType.GameOverWindow).IsVisible());
                // All four mistakes are counted, including the one made after GameOverWindow was
                // closed.
                Assert.Equal(4, GameWindowManager.Instance.gameWindowData.errorCount);
            }
            finally
            {
                // Restores the shared state and removes the save, so later InProcess tests start
                // clean.
                ModuleManager.Instance.advManager.isOpenAdv = true;
                windows.CloseWindow(WindowType.FailWindow);
                windows.CloseWindow(WindowType.GameDataWindow);
                windows.CloseWindow(WindowType.GameWindow);
                EnginePlayer.Frame();
                ModuleManager.Instance.iOManager.DeleteFile("Simple_1");
            }
        }
    }
}
