using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

namespace Sudoku.Tests
{
    // The tutorial board is Config/Tutorial.json; cell k of Grid is GridItem(Clone)[k] at x = k % 9, y = k / 9.
    public class TutorialTests
    {
        static readonly string Answers = string.Concat(Regex.Matches(File.ReadAllText(
            Path.Combine(AppContext.BaseDirectory, "Resources", "Config", "Tutorial.json")), "\"value\":(\\d)").Select(m => m.Groups[1].Value));

        static readonly string[] OpenTutorial = { "wait 500", "click AgreeBtn", "wait 3500", "click SettingsBtn", "wait 500", "click PlaySettingsBG", "wait 1000" };

        // Tap cell k, then the keypad digit d.
        static string[] Enter(int k, int d) => new[] { "click Grid/GridItem(Clone)[" + k + "]", "click NumberItem(Clone)[" + (d - 1) + "]/Number" };

        static int[] Filled(PlayTests.Cell[] grid) => Enumerable.Range(0, 81).Where(k => grid[k].Text != "").ToArray();

        static string[] Infos(string screen) => Regex.Matches(screen, "InfoText \"([^\"]*)\"").Select(m => m.Groups[1].Value).ToArray();

        [Fact]
        public void TutorialFromSettingsWalksRowColumnBoxAndEliminationToTheFinishWindow()
        {
            using var host = new HostRun();
            string screen = host.Run(OpenTutorial.Concat(new[] { "show Top", "show SkillsContainer", "show JumpBtn", "show Grid", "show InfoText" })
                .Concat(Enter(40, 4)).Concat(new[] { "wait 1100", "show Grid", "show InfoText" })
                .Concat(Enter(31, 3)).Concat(new[] { "wait 1100", "show Grid", "show InfoText" })
                .Concat(Enter(64, 8)).Concat(new[] { "wait 1100", "show Grid", "show InfoText" })
                .Concat(Enter(31, 3)).Concat(new[] { "wait 500", "show Grid", "show UIRoot/Tips", "click FinishBtn", "wait 500", "show UIRoot" }).ToArray());
            Assert.Contains("not found: Top", screen);
            Assert.Contains("not found: SkillsContainer", screen);
            Assert.Contains("JumpBtn [btn]", screen);
            var grids = PlayTests.Grids(screen);
            string[] infos = Infos(screen);
            Assert.All(Filled(grids[0]), k => Assert.Equal(Answers[k], grids[0][k].Text[0]));

            // Step1: row 4 is filled but for [4,4], which is selected.
            Assert.StartsWith("行（row）", infos[0]);
            Assert.Equal(Enumerable.Range(36, 9).Where(k => k != 40), Filled(grids[0]).Where(k => k / 9 == 4));
            Assert.Equal("#BBDEFB", grids[0][40].Bg);
            // Step2: [4,4] took its 4; column 4 is filled but for [4,3].
            Assert.StartsWith("列（Column）", infos[1]);
            Assert.Equal("4", grids[1][40].Text);
            Assert.Equal(Enumerable.Range(0, 9).Select(y => y * 9 + 4).Where(k => k != 31), Filled(grids[1]).Where(k => k % 9 == 4));
            Assert.Equal("#BBDEFB", grids[1][31].Bg);
            // Step3: column done; the bottom-left box is filled but for [1,7].
            Assert.StartsWith("宫（Block）", infos[2]);
            Assert.Equal("3", grids[2][31].Text);
            Assert.Equal(new[] { 54, 55, 56, 63, 65, 72, 73, 74 }, Filled(grids[2]).Where(k => k % 9 < 3 && k / 9 >= 6));
            Assert.Equal("#BBDEFB", grids[2][64].Bg);
            // Step4: a cleared board with five cells of the middle box, a red row 4 and the 3 at [0,4].
            Assert.StartsWith("解题方法--摒除", infos[3]);
            Assert.Equal(new[] { 30, 32, 36, 48, 49, 50 }, Filled(grids[3]));
            Assert.All(Filled(grids[3]), k => Assert.Equal(Answers[k], grids[3][k].Text[0]));
            Assert.Equal("#BBDEFB", grids[3][36].Bg);
            Assert.All(Enumerable.Range(37, 8), k => Assert.Equal("#F7CFD6", grids[3][k].Bg));
            // [4,3] takes the 3 and the finish window opens; its button closes it and the board.
            Assert.Equal("3", grids[4][31].Text);
            Assert.Contains("TutorialFinishWindow\n    BG\n      InfoText \"恭喜！你已完成新手教程", screen);
            string last = screen.Substring(screen.LastIndexOf("UIRoot\n"));
            Assert.DoesNotContain("GameWindow", last);
            Assert.DoesNotContain("TutorialFinishWindow", last);
            Assert.Contains("    SettingsWindow\n      BackBtn [btn]", last);
            Assert.DoesNotContain("[Audio] Audio/number-incorrect", screen);
            Assert.Null(host.Saved("Tutorial"));
        }

        [Fact]
        public void DuringAStepOtherCellsAndWrongDigitsDoNothingAndJumpBtnLeavesAtAnyStep()
        {
            using var host = new HostRun();
            // With HighLightOnlyNumber off every digit stays pressable once a cell is tapped.
            string screen = host.Run(new[] { "wait 500", "click AgreeBtn", "wait 3500", "click SettingsBtn", "wait 500", "click GameSettingsBG", "wait 500",
                    "toggle HighLightOnlyNumberToggle off", "click GameSettingsWindow/BackBtn", "wait 500", "click PlaySettingsBG", "wait 1000",
                    "show Grid", "click Grid/GridItem(Clone)[0]", "click Grid/GridItem(Clone)[31]", "show Grid" }
                .Concat(Enter(40, 5)).Concat(new[] { "show NumberContainer", "click Grid/GridItem(Clone)[0]", "wait 1100", "show Grid", "show InfoText" })
                .Concat(Enter(40, 4)).Concat(new[] { "wait 1100" })
                .Concat(Enter(40, 4)).Concat(new[] { "click Grid/GridItem(Clone)[31]", "click NumberItem(Clone)[1]/Number", "wait 1100", "show Grid", "show InfoText",
                    "click JumpBtn", "wait 500", "show UIRoot/None", "click PlaySettingsBG", "wait 1000", "show Grid", "show InfoText",
                    "click JumpBtn", "wait 500", "show UIRoot/None" }).ToArray());
            var grids = PlayTests.Grids(screen);
            string[] infos = Infos(screen);
            // Step1: another cell, the next step's cell and a wrong digit leave [4,4] selected and empty.
            Assert.Contains("Number \"5\" #323232 [btn]", screen);
            for (int i = 1; i < 3; i++)
            {
                Assert.Equal(grids[0].Select(c => c.Text), grids[i].Select(c => c.Text));
                Assert.Equal(new[] { 40 }, Enumerable.Range(0, 81).Where(k => grids[i][k].Bg == "#BBDEFB"));
            }
            Assert.StartsWith("行（row）", infos[0]);
            // Step2: Step1's cell and a wrong digit at [4,3] do nothing.
            Assert.StartsWith("列（Column）", infos[1]);
            Assert.Equal("", grids[3][31].Text);
            Assert.Equal("4", grids[3][40].Text);
            Assert.DoesNotContain("[Audio] Audio/number-incorrect", screen);
            Assert.DoesNotContain("[Vibrate]", screen);
            // JumpBtn closes the board in Step2 and in Step1; PlaySettingsBG starts afresh.
            var nones = Regex.Matches(screen, "^None\\n((?:  .*\\n)*)", RegexOptions.Multiline).Select(m => m.Value).ToArray();
            Assert.Equal(2, nones.Length);
            Assert.All(nones, none => { Assert.DoesNotContain("GameWindow", none); Assert.Contains("SettingsWindow", none); });
            Assert.StartsWith("行（row）", infos[2]);
            Assert.Equal(grids[0].Select(c => c.Text + c.Bg), grids[4].Select(c => c.Text + c.Bg));
            Assert.Null(host.Saved("Tutorial"));
        }
    }
}
