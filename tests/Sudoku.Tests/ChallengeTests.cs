/*
 * Drives the daily challenge calendar end to end: each test starts the host process through
 * HostRun with a script of wait, click and show commands, then checks the printed screen and the
 * JSON saves. Expected computes the letter string a month should show from Today, the finished
 * dates and an optional selection. States reduces a shown Calendar block to the same letters, so
 * one Assert.Equal compares a whole month. Blanks and ClickDay share the Monday-first layout that
 * maps a day to its cell index. Runs on one HostRun share its data folder, so later runs use
 * Reopen and see earlier saves; some tests also write saves into that folder before running.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;
using static Sudoku.Tests.HostRun;

namespace Sudoku.Tests
{
    // The calendar in the Light theme: a cell is E(mpty), L(ocked), F(inished), S(elected) or O(pen; today too).
    public class ChallengeTests
    {
        /// <summary>
        /// Open is a new player's first start: agree the prompt, wait for the home screen, then
        /// open the calendar. Reopen drops AgreeBtn and is used for later runs on the same HostRun,
        /// whose folder keeps the first run's saves.
        /// </summary>
        static readonly string[] Open = { "wait 500", "click AgreeBtn", "wait 3500", "click Challenge", "wait 500" };
        static readonly string[] Reopen = { "wait 3500", "click Challenge", "wait 500" };
        /// <summary>
        /// Read once from the local clock; Expected marks every day after it Locked.
        /// </summary>
        static readonly DateTime Today = DateTime.Now.Date;

        /// <summary>
        /// The day key: a day's saved board is named after it, and FinishedDate lists days in this
        /// form.
        /// </summary>
        static string D(DateTime day) => day.ToString("yyyy-MM-dd");

        // Monday-first: the blank cells before day 1, then the days.
        static int Blanks(DateTime day) => ((int)new DateTime(day.Year, day.Month, 1).DayOfWeek + 6) % 7;
        /// <summary>
        /// The index counts the leading blanks: a month starting on a Wednesday has (3 + 6) % 7 = 2
        /// of them, so day 10 is Item(Clone)[2 + 10 - 1] = [11]; one starting on a Sunday has 6.
        /// </summary>
        static string ClickDay(DateTime day) => "click Content/Item(Clone)[" + (Blanks(day) + day.Day - 1) + "]";

        // What the calendar of the month of `month` should show, given the finished days.
        static string Expected(DateTime month, ICollection<string> finished, DateTime? selected = null)
        {
            var first = new DateTime(month.Year, month.Month, 1);
            string cells = new string('E', Blanks(first));
            // Checks run selected, then after Today, then finished, else open. With Today the 15th
            // and the 15th finished, day 14 is O, day 15 is F and day 16 is L.
            for (var d = first; d.Month == first.Month; d = d.AddDays(1))
                cells += d == selected ? 'S' : d > Today ? 'L' : finished.Contains(D(d)) ? 'F' : 'O';
            return cells;
        }

        /// <summary>
        /// One letter a cell, checked in this order: an image flagged off gives E, a disabled
        /// button L, a background of #7E9CCB F, an off flag on the Selected image S, anything else
        /// O.
        /// </summary>
        static string States(string calendar) => string.Concat(Regex.Matches(calendar,
            "Item\\(Clone\\) \\[img (#\\w+)( off)?\\] \\[btn( disabled)?\\]\\n +Selected \\[img #\\w+( off)?\\]\\n +Day \"[^\"]*\"")
            .Select(m => m.Groups[2].Success ? 'E' : m.Groups[3].Success ? 'L' : m.Groups[1].Value == "#7E9CCB" ? 'F' : m.Groups[4].Success ? 'S' : 'O'));

        /// <summary>
        /// The label text, e.g. YearMonth "2020年1月".
        /// </summary>
        static string YearMonth(DateTime d) => "YearMonth \"" + d.Year + "年" + d.Month + "月\"";

        [Fact]
        public void APastDayIsStartedContinuedWonAndShownFinished()
        {
            // Yesterday; on the 1st it lies in last month, so pick pages back with LeftBtn first.
            DateTime day = Today.AddDays(-1);
            var pick = (day.Month != Today.Month ? new[] { "click LeftBtn" } : new string[0])
                .Concat(new[] { ClickDay(day), "click StartGameBtn", "wait 1000" }).ToArray();
            using var host = new HostRun();
            string screen = host.Run(Open.Concat(pick).Append("show EasyLevelText").ToArray());
            Assert.Contains("EasyLevelText \"" + D(day) + "\"", screen);
            // Starting the day saves a board named after its date.
            string board = host.Saved(D(day));
            Assert.Matches("\"difficulty\":\"(Middle|Difficult)\"", board);
            // The generated puzzle: a valid solved grid with some cells left blank.
            var cells = Regex.Matches(board, "\"x\":(\\d),\"y\":(\\d),\"value\":(\\d)").Select(m => (X: m.Groups[1].Value[0] - '0', Y: m.Groups[2].Value[0] - '0', V: m.Groups[3].Value[0] - '0')).ToList();
            Assert.Equal(81, cells.Count);
            // Each i checks row i, column i and box i; box Y / 3 * 3 + X / 3 puts x 4, y 7 in box
            // 7. Every house must sort to 1..9.
            for (int i = 0; i < 9; i++)
                foreach (var house in new Func<(int X, int Y, int V), bool>[] { c => c.Y == i, c => c.X == i, c => c.Y / 3 * 3 + c.X / 3 == i })
                    Assert.Equal(Enumerable.Range(1, 9), cells.Where(house).Select(c => c.V).OrderBy(v => v));
            // At least one cell is left for the player.
            Assert.Contains("\"isFill\":false", board);

            // A restart continues the saved board: its answers win it.
            screen = host.Run(Reopen.Concat(pick).Concat(HostRun.FillAnswers(board))
                .Concat(new[] { "wait 1500", "show VictoryWindow", "click HomeBtn", "wait 500", "show Calendar" }).ToArray());
            // Single also proves the victory window was shown once.
            string victory = Shown(screen, "VictoryWindow").Single();
            Assert.Contains("Date \"" + D(day) + "\"", victory);
            Assert.Contains("Coin \"10\"", victory);
            Assert.Contains("Exeprience \"25\"", victory);
            Assert.DoesNotContain("NextBtn", victory);
            Assert.DoesNotContain("LevelBG", victory);
            Assert.DoesNotContain("DifficultyBG", victory);
            // The reward reaches gameData, and this day is the only finished date.
            Assert.Contains("\"coin\":110", host.Saved("gameData"));
            Assert.Contains("\"currentLevelProgress\":25", host.Saved("gameData"));
            Assert.Contains("\"FinishedDate\":[\"" + D(day) + "\"]", host.Saved("challengeData"));
            Assert.Equal(Expected(day, new[] { D(day) }), States(Shown(screen, "Calendar").Single()));
        }

        [Fact]
        public void DayStatesFollowTheSavedDataAndTheMonthsPageBetweenJanuary2020AndNow()
        {
            DateTime prev = new DateTime(Today.Year, Today.Month, 1).AddMonths(-1);
            // On the 1st, today and the 1st are the same string, so the set holds two entries.
            var finished = new HashSet<string> { D(Today), D(Today.AddDays(1 - Today.Day)), D(prev.AddDays(1)) };
            // Months back to January 2020: in March 2025, 5 * 12 + 3 - 1 = 62.
            int back = (Today.Year - 2020) * 12 + Today.Month - 1;
            using var host = new HostRun();
            Directory.CreateDirectory(Path.Combine(host.DataPath, "Sudoku", "Text"));
            File.WriteAllText(Path.Combine(host.DataPath, "Sudoku", "Text", "challengeData.json"),
                "{\"FinishedDate\":[\"" + string.Join("\",\"", finished) + "\"],\"finsihedMonth\":[]}");
            // After the help window, the last day is clicked, then one page back selects day 2 and
            // day 1. Today.Month - 1 more pages reach December of last year, back - Today.Month
            // more reach January 2020, and 12 forward reach January 2021.
            string screen = host.Run(Open.Concat(new[] { "click HelpBtn", "wait 300", "show ChallengeHelpWindow", "click ChallengeHelpWindow/QuitBtn", "wait 300",
                    "show ChallengeHelpWindow", "show Calendar", "click Content/Item(Clone)[" + (Blanks(Today) + DateTime.DaysInMonth(Today.Year, Today.Month) - 1) + "]",
                    "click LeftBtn", ClickDay(prev.AddDays(1)), ClickDay(prev), "show Calendar" })
                .Concat(Enumerable.Repeat("click LeftBtn", Today.Month - 1)).Concat(new[] { "show Calendar/YearMonth" })
                .Concat(Enumerable.Repeat("click LeftBtn", back - Today.Month)).Concat(new[] { "show Calendar" })
                .Concat(Enumerable.Repeat("click RightBtn", 12)).Concat(new[] { "show Calendar/YearMonth" }).ToArray());
            // In order: this month before any click, last month with day 1 selected, January 2020.
            var shown = Shown(screen, "Calendar");
            Assert.Contains("InfoText \"每日挑战", Shown(screen, "ChallengeHelpWindow").Single());
            Assert.Contains("not found: ChallengeHelpWindow", screen);

            Assert.Contains(YearMonth(Today), shown[0]);
            Assert.Equal(Expected(Today, finished), States(shown[0]));
            Assert.Contains("Day \"今\"", shown[0]);
            Assert.Contains("LeftBtn", shown[0]);
            Assert.DoesNotContain("RightBtn", shown[0]);
            Assert.DoesNotContain("StartGameBtn", shown[0]);
            // The last day is after today unless today is the month's last day, when the check is
            // skipped.
            if (Today.Day < DateTime.DaysInMonth(Today.Year, Today.Month)) Assert.Contains("not interactable", screen);

            // The finished day 2 goes back to finished when day 1 is selected.
            Assert.Contains(YearMonth(prev), shown[1]);
            // Day 1 is S; day 2, clicked first, is F again.
            Assert.Equal(Expected(prev, finished, prev), States(shown[1]));
            Assert.Contains("RightBtn", shown[1]);
            Assert.Contains("StartGameBtn", shown[1]);

            Assert.Contains(YearMonth(new DateTime(Today.Year - 1, 12, 1)), screen);
            Assert.DoesNotContain("not found: LeftBtn", screen);
            // January 2020 is the first page, so it has no LeftBtn.
            Assert.Contains(YearMonth(new DateTime(2020, 1, 1)), shown[2]);
            Assert.Equal(Expected(new DateTime(2020, 1, 1), finished), States(shown[2]));
            Assert.DoesNotContain("LeftBtn", shown[2]);
            Assert.DoesNotContain("StartGameBtn", shown[2]); // paging drops the day selected in another month
            Assert.Contains(YearMonth(new DateTime(2021, 1, 1)), screen);
        }

        // A day of last month saved with a valid grid whose top left four cells are empty: [0], [1],
        // [9], [10] with answers 1, 2, 4, 5 (none alone in its row, column or box, so the keypad
        // takes any digit there).
        static void SeedDay(HostRun host, DateTime day)
        {
            // The digit (y * 3 + y / 3 + x) % 9 + 1 gives a valid grid: row 0 runs 1 to 9, row 1
            // starts at 4. Cells go row by row, so index y * 9 + x.
            var cells = from y in Enumerable.Range(0, 9) from x in Enumerable.Range(0, 9)
                        select "{\"x\":" + x + ",\"y\":" + y + ",\"value\":" + ((y * 3 + y / 3 + x) % 9 + 1) + ",\"isFill\":" + (x < 2 && y < 2 ? "false" : "true") + ",\"notes\":null}";
            // The Sudoku/Text folder must already exist; callers create it.
            File.WriteAllText(Path.Combine(host.DataPath, "Sudoku", "Text", D(day) + ".json"),
                "{\"time\":0,\"errorCount\":0,\"gridItems\":[" + string.Join(",", cells) + "],\"difficulty\":\"Middle\",\"canErrorCount\":3}");
        }

        /// <summary>
        /// Pages back once, so day must lie in last month, then selects cell [0].
        /// </summary>
        static string[] Play(DateTime day) => new[] { "click LeftBtn", ClickDay(day), "click StartGameBtn", "wait 1000", "click Grid/GridItem(Clone)[0]" };

        /// <summary>
        /// Keypad NumberItem[k] is digit k + 1: 1, 2, 4 and 5 go into cells [0], [1], [9] and [10].
        /// </summary>
        static readonly string[] Win = { "click NumberItem(Clone)[0]/Number", "click Grid/GridItem(Clone)[1]", "click NumberItem(Clone)[1]/Number",
            "click Grid/GridItem(Clone)[9]", "click NumberItem(Clone)[3]/Number", "click Grid/GridItem(Clone)[10]", "click NumberItem(Clone)[4]/Number", "wait 1500",
            "show VictoryWindow/Date", "click HomeBtn", "wait 500", "show Calendar", "click Index", "wait 500", "click TrophyBtn", "wait 500", "show TrophyWindow/YearParent" };

        [Fact]
        public void ALostDayIsDroppedAndAMonthEarnsItsTrophyWhenItsLastOpenDayIsWon()
        {
            DateTime last = new DateTime(Today.Year, Today.Month, 1).AddDays(-1), first = last.AddDays(1 - last.Day);
            string month = last.ToString("yyyy-MM");
            string trophy = "MonthText \"" + last.Month + "月\"";
            // Last month's year row: the text after its YearText up to the next YearItem.
            Func<string, string> trophyRow = screen => Shown(screen, "YearParent").Single().Split("YearText \"" + last.Year + "\"")[1].Split("YearItem")[0];
            using var host = new HostRun();
            Directory.CreateDirectory(Path.Combine(host.DataPath, "Sudoku", "Text"));
            // Days 2 to last.Day - 1 finished, so only day 1 and the last day stay open; a 30-day
            // month gets 28 entries.
            File.WriteAllText(Path.Combine(host.DataPath, "Sudoku", "Text", "challengeData.json"), "{\"FinishedDate\":[\"" +
                string.Join("\",\"", Enumerable.Range(2, last.Day - 2).Select(d => D(new DateTime(last.Year, last.Month, d)))) + "\"],\"finsihedMonth\":[]}");

            SeedDay(host, last);
            // Three wrong 2s into cell [0], whose answer is 1, reach the seeded canErrorCount of
            // 3.
            string screen = host.Run(Open.Concat(new[] { "click Star", "wait 500", "show TrophyWindow/YearParent", "click BackBtn", "wait 500" }).Concat(Play(last))
                .Concat(Enumerable.Repeat(new[] { "click NumberItem(Clone)[1]/Number", "wait 1200" }, 3).SelectMany(c => c))
                .Concat(new[] { "click QuitBtn", "wait 1000", "show FailWindow" }).ToArray());
            Assert.Equal(Today.Year - 2020 + 1, Regex.Matches(Shown(screen, "YearParent").Single(), "YearText").Count);
            // The trophy image reads #4B4B4B until the month is won.
            Assert.Matches("\\[img #4B4B4B\\]\\n +" + trophy, trophyRow(screen));
            string fail = Shown(screen, "FailWindow").Single();
            Assert.Contains("Date \"" + D(last) + "\"", fail);
            Assert.DoesNotContain("NextBtn", fail);
            Assert.DoesNotContain("LevelBG", fail);
            // A lost day's board is deleted and the day is not finished.
            Assert.Null(host.Saved(D(last)));
            Assert.DoesNotContain(D(last), host.Saved("challengeData"));

            // Day 1 won: the last day is still open, so no trophy yet.
            SeedDay(host, first);
            screen = host.Run(Reopen.Concat(Play(first)).Concat(Win).ToArray());
            Assert.Contains("Date \"" + D(first) + "\"", screen);
            Assert.Equal(new string('E', Blanks(last)) + new string('F', last.Day - 1) + "O", States(Shown(screen, "Calendar").Single()));
            Assert.Contains("\"finsihedMonth\":[]", host.Saved("challengeData"));
            Assert.Matches("\\[img #4B4B4B\\]\\n +" + trophy, trophyRow(screen));

            // Reseeded, since losing deleted it.
            SeedDay(host, last);
            screen = host.Run(Reopen.Concat(Play(last)).Concat(Win).ToArray());
            Assert.Equal(new string('E', Blanks(last)) + new string('F', last.Day), States(Shown(screen, "Calendar").Single()));
            Assert.Contains("\"finsihedMonth\":[\"" + month + "\"]", host.Saved("challengeData"));
            Assert.Matches("\\[img #FFFFFF\\]\\n +" + trophy, trophyRow(screen));
        }
    }
}
