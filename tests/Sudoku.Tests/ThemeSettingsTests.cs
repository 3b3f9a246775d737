/*
 * These tests check themes, font sizes and both settings windows by playing scripted commands and
 * then reading back the printed UI tree and the saved JSON. In the first class, each HostRun keeps
 * its saved data between Run calls, so a later Run after a long wait checks what a restart
 * restores. The in-process class drives the live engine objects directly. It shares that engine
 * across its collection, sets up the game only if no GameManager exists yet, and resets the font
 * size in a finally block so later tests start from the default.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Sudoku.Tests.HostRun;

namespace Sudoku.Tests
{
    // Themes (ThemeWindow, ThemeManager), font sizes (ChangeFontItem*), SettingsWindow and GameSettingsWindow.
    // Simple_1, cells by index y*9+x: [0] the given 4, [1] empty (answer 6) in row 0 with it, [26] another given 4,
    // [19] the given 8 in row 2, [18] the only empty cell of column 0 (answer 3), [14] and [78] the only empty 4s.
    public class ThemeSettingsTests
    {
        /// <summary>
        /// Opens a new Simple_1 board from home; the waits let the window transitions finish before
        /// the next click.
        /// </summary>
        static readonly string[] NewSimple = { "click NewGameBtn", "wait 500", "click SimpleBtn", "wait 1500" };

        [Fact]
        public void ADarkThemeRecoloursTheLevelCellsAndSurvivesARestartAndShakeOffStopsTheVibration()
        {
            using var host = new HostRun();
            // The level button "1" is shown once before and once after Dark is chosen. Then a
            // wrong 4 goes into cell [1], whose answer is 6, with shaking turned off.
            string screen = host.Run(Cmds(Agree, "click SelectLevel", "wait 500", "show SimpleSV/Content/1",
                "click Index", "wait 300", "click GameDataWindow/ThemeBtn", "wait 300", "click ThemeWindow/BG/Dark",
                "click ThemeWindow/BG/QuitBtn", "wait 300", "show ThemeWindow", "click SelectLevel", "wait 500", "show SimpleSV/Content/1",
                "click Index", "wait 300", NewSimple, "click GameWindow/SettingsBtn", "wait 500", "toggle ShakeToggle off", "show ShakeToggle",
                "click SettingsWindow/BackBtn", "wait 500",
                "click Grid/GridItem(Clone)[1]", "click NumberItem(Clone)[3]/Number", "wait 100"));
            // cells[0] is the button before the theme change and cells[1] the one after it.
            var cells = Shown(screen, "1");
            Assert.StartsWith("1 [img #325AAF] [btn]\n  Text \"1\" #325AAF\n  Front [img #FFFFFF]", cells[0]);
            Assert.StartsWith("1 [img #4A7BD0] [btn]\n  Text \"1\" #7FB2FF\n  Front [img #1E2228]", cells[1]);
            Assert.Contains("not found: ThemeWindow", screen);
            // An off toggle prints a Close child, which is the mark checked for every toggle in
            // this file.
            Assert.Contains("ShakeToggle [off]\n  Close\n", screen);
            // A wrong entry still plays its sound; with ShakeToggle off no vibration is logged.
            Assert.Contains("[Audio] Audio/number-incorrect", screen);
            Assert.DoesNotContain("[Vibrate]", screen);
            Assert.Contains("\"themeId\":2", host.Saved("gameData"));
            Assert.Contains("\"isShake\":false", host.Saved("settings"));

            // A later Run after a 4 s wait is a new start; the saved themeId 2 must recolour the
            // level button again.
            screen = host.Run("wait 4000", "click SelectLevel", "wait 500", "show SimpleSV/Content/1");
            Assert.StartsWith("1 [img #4A7BD0] [btn]\n  Text \"1\" #7FB2FF", Shown(screen, "1").Single());
        }

        [Fact]
        public void ThemeButtonsAndTheSliderSaveTheIdAndRecolourTheOpenViewsTheBoardAtItsNextClickAndTheVictory()
        {
            using var host = new HostRun();
            // The slider is shown three times: on opening, after Middle, and in the game after the
            // 1.7 slide. Both ThemeBtn clicks that come second close the window they opened.
            string screen = host.Run(Cmds(Agree, "click GameDataWindow/ThemeBtn", "wait 300", "show ThemeWindow/BG/Slider",
                "click ThemeWindow/BG/Middle", "show GridImage", "show NavigationBar/Index", "show ThemeWindow/BG/Slider",
                // A slider let go between two stops takes the nearer whole number.
                "slide ThemeWindow/BG/Slider 1.7", "show GridImage", "click GameDataWindow/ThemeBtn", "wait 300", "show ThemeWindow",
                NewSimple, "click Grid/GridItem(Clone)[1]", "show Grid/GridItem(Clone)[1]",
                "click GameWindow/ThemeBtn", "wait 300", "show ThemeWindow/BG/Slider", "click ThemeWindow/BG/Light",
                "show Grid/GridItem(Clone)[1]", "click Grid/GridItem(Clone)[1]", "show Grid/GridItem(Clone)[1]",
                "click GameWindow/ThemeBtn", "wait 300", "show ThemeWindow",
                HostRun.FillAnswers(HostRun.Level("Simple_1")), "wait 1500", "show VictoryWindow/BG/Tittle",
                "click GameWindow/ThemeBtn", "wait 300", "click ThemeWindow/BG/Middle", "show VictoryWindow/BG"));
            // 0 at first, 1 for Middle, and 1.7 rounded to 2.
            Assert.Equal(new[] { "Slider [slider=0]\n", "Slider [slider=1]\n", "Slider [slider=2]\n" }, Shown(screen, "Slider"));
            // Middle and then the slide to 2 swap the home grid sprite to grid_Middle and then
            // grid_Dark.
            Assert.Equal(new[] { "grid_Middle", "grid_Dark" },
                Regex.Matches(screen, "GridImage \\[img #\\w+ sprite=HomeWindow/(\\w+)\\]").Select(m => m.Groups[1].Value));
            Assert.Contains("Index [btn] [img #8A5A1E]\n  Text \"首页\" #8A5A1E\n", screen);
            // Exactly the two second ThemeBtn clicks leave no ThemeWindow behind.
            Assert.Equal(2, Regex.Matches(screen, "not found: ThemeWindow\n").Count);
            // The empty cell selected in Dark keeps its colour when Light is chosen, and takes Light's at the next click.
            Assert.Equal(new[] { "#3D4E66", "#3D4E66", "#BBDEFB" }, Shown(screen, "GridItem(Clone)").Select(c => c.Substring(21, 7)));
            // The victory banner takes the theme in force when it opens (Light). Choosing Middle
            // while it is open recolours its BG, Rotate and Tittle sprites.
            Assert.Contains("Tittle [img #FFFFFF sprite=VictoryWindow/banner_Light]", screen);
            Assert.Contains("BG [img #FFFFFF sprite=VictoryWindow/BG_Middle]\n  Rotate [img #FFFFFF sprite=VictoryWindow/pop_light_Middle]\n"
                + "  Tittle [img #FFFFFF sprite=VictoryWindow/banner_Middle]\n", screen);
            Assert.Contains("\"themeId\":1", host.Saved("gameData"));
        }

        [Fact]
        public void SettingsTurnedOffChangePlayShowTheirCloseMarkAndAreRestoredAtTheNextStart()
        {
            // Each name plus "Toggle" is the control that gets clicked, and "is" plus the name is
            // its key in the saved settings JSON.
            string[] toggles = { "HideUseNumber", "HighLightOnlyNumber", "SameNote", "SameNumber", "RowClumnArea", "ReomveNote", "ErrorTips" };
            using var host = new HostRun();
            // PrivacyBG opens the privacy page, SoundToggle is turned off, and all seven play
            // toggles are switched off. The script then checks on a board how each one changes
            // play.
            string screen = host.Run(Cmds(Agree, "click GameDataWindow/SettingsBtn", "wait 500", "show SettingsWindow", "click PrivacyBG",
                "toggle SoundToggle off", "click GameSettingsBG", "wait 500", toggles.Select(t => "toggle " + t + "Toggle off"),
                "click GameSettingsWindow/BackBtn", "wait 500", "click SettingsWindow/BackBtn", "wait 500", NewSimple,
                "click GameWindow/SettingsBtn", "wait 500", "show SettingsWindow", "click SettingsWindow/BackBtn", "wait 500",
                // The only empty cell of its column: every key stays usable; its row is not tinted.
                "click Grid/GridItem(Clone)[18]", "show NumberContainer", "show Grid/GridItem(Clone)[19]",
                // A given 4: the other 4s are not tinted.
                "click Grid/GridItem(Clone)[0]", "show Grid/GridItem(Clone)[26]",
                // A wrong 4 beside the given 4: the given one does not turn red.
                "click Grid/GridItem(Clone)[1]", "click NumberItem(Clone)[3]/Number", "show Grid/GridItem(Clone)[0]", "wait 1100",
                // A note 4, then the given 4 selected in note mode: the note is not highlighted.
                "click NoteBtn", "click Grid/GridItem(Clone)[1]", "click NumberItem(Clone)[3]/Number", "click Grid/GridItem(Clone)[0]",
                "show Grid/GridItem(Clone)[1]", "click NoteBtn",
                // Every 4 placed: the key 4 stays on the keypad.
                "click Grid/GridItem(Clone)[14]", "click NumberItem(Clone)[3]/Number", "click Grid/GridItem(Clone)[78]",
                "click NumberItem(Clone)[3]/Number", "wait 500", "show NumberContainer"));
            // settings[0] is the window opened from home, settings[1] the one opened from the
            // board.
            var settings = Shown(screen, "SettingsWindow");
            Assert.Contains("  PlaySettingsBG [btn]\n", settings[0]);
            Assert.Contains("  SuggestionText \"feedback@mail.example\"", settings[0]);
            Assert.Contains("[OpenURL] http://app.puzzle.example/privacy.html", screen);
            // PlaySettingsBG is offered only when the settings window is opened from home.
            Assert.DoesNotContain("PlaySettingsBG", settings[1]);
            Assert.Contains("  SoundToggle [off]\n    Close\n  ShakeToggle [on]\n  SuggestionText", settings[1]);
            var keypads = Shown(screen, "NumberContainer");
            // Cell 18 is its column's only empty cell, and with HighLightOnlyNumber off all 9 keys
            // still print as buttons.
            Assert.Equal(9, Regex.Matches(keypads[0], "\\[btn\\]").Count);
            // After both remaining 4s are placed, no key is hidden with alpha=0, because
            // HideUseNumber is off.
            Assert.DoesNotContain("alpha=0", keypads[1]);
            // In order: cell 19 (row not tinted), cell 26 (same digit not tinted), cell 0 (not red
            // beside the wrong 4), and cell 1 (note 4 not highlighted).
            var cells = Shown(screen, "GridItem(Clone)");
            Assert.StartsWith("GridItem(Clone) [img #FFFFFF] [btn]\n  ContentText \"8\"", cells[0]);
            Assert.StartsWith("GridItem(Clone) [img #FFFFFF] [btn]\n  ContentText \"4\"", cells[1]);
            Assert.StartsWith("GridItem(Clone) [img #FFFFFF] [btn]\n  ContentText \"4\" #344861", cells[2]);
            Assert.Contains("\n  4 \"4\" #344861\n", cells[3]);
            // Sound off and shake on: the wrong 4 vibrates but plays no audio.
            Assert.Contains("[Vibrate]", screen);
            Assert.DoesNotContain("[Audio]", screen);
            Assert.Contains("\"isSound\":false,\"isShake\":true", host.Saved("settings"));
            foreach (string t in toggles) Assert.Contains("\"is" + t + "\":false", host.Saved("settings"));

            // After the restart, both windows are reopened to show that the off states were read
            // back. PlaySettingsBG then opens a board.
            screen = host.Run("wait 4000", "click GameDataWindow/SettingsBtn", "wait 500", "show SettingsWindow/SoundToggle",
                "click GameSettingsBG", "wait 500", "show GameSettingsWindow", "click GameSettingsWindow/BackBtn", "wait 500",
                "click PlaySettingsBG", "wait 1500", "show GameWindow/Body/Grid/GridItem(Clone)[0]");
            Assert.Contains("SoundToggle [off]\n  Close\n", screen);
            // All seven play toggles come back off, each with its Close mark.
            Assert.Equal(7, Regex.Matches(Shown(screen, "GameSettingsWindow").Single(), "Toggle \\[off\\]\n    Close\n").Count);
            Assert.Contains("GridItem(Clone) [img", screen);
        }
    }

    /// <summary>
    /// The InProcess collection keeps these tests from running alongside others that use the same
    /// static engine state.
    /// </summary>
    [Collection("InProcess")]
    public class ThemeSettingsInProcessTests
    {
        /// <summary>
        /// Collects the ContentText font size of every board cell with duplicates removed, so a
        /// single value means the whole board uses one size.
        /// </summary>
        static int[] BoardFontSizes() => SingletonMono<GridItemManager>.Instance.gridItemCtrls.Cast<GridItemCtrl>()
            .Select(c => c.transform.Find("ContentText").GetComponent<Text>().fontSize).Distinct().ToArray();

        [Fact]
        public void AFontSizeMarksItsItemResizesTheBoardAndIsUsedByTheNextBoard()
        {
            // Only the first test in the process builds the GameManager and agrees to the privacy
            // prompt; later ones reuse that state.
            if (EnginePlayer.Find("GameManager") == null)
            {
                new GameObject("GameManager").AddComponent<GameManager>();
                EnginePlayer.Wait(500);
                EnginePlayer.Click("AgreeBtn");
            }
            // The wait lets the start sequence reach home before NewGameBtn is clicked.
            EnginePlayer.Wait(3500);
            try
            {
                EnginePlayer.Click("NewGameBtn");
                EnginePlayer.Wait(500);
                EnginePlayer.Click("SimpleBtn");
                EnginePlayer.Wait(1000);
                // The flag is cleared before ThemeBtn is clicked; each asserted Click returns null
                // when it succeeds.
                StaticConstVariable.isOpenTheme = false;
                Assert.Null(EnginePlayer.Click("GameWindow/ThemeBtn"));
                EnginePlayer.Wait(300);
                Assert.Null(EnginePlayer.Click("FontSize/Big"));
                // Big sets 100 on every cell, and its item is marked with a blue background and a
                // white "Aa" while the others are shown the other way round.
                Assert.Equal(new[] { 100 }, BoardFontSizes());
                Assert.Equal("FontSize\n  Small [btn] [img #FFFFFF]\n    Aa [img #325AAF]\n  Midumn [btn] [img #FFFFFF]\n    Aa [img #325AAF]\n"
                    + "  Big [btn] [img #325AAF]\n    Aa [img #FFFFFF]\n", EnginePlayer.Show("FontSize"));
                Assert.Null(EnginePlayer.Click("FontSize/Small"));
                Assert.Equal(new[] { 60 }, BoardFontSizes());
                // Small resizes the board to 60 and stores 60 in gameData.
                Assert.Equal(60, StaticConstVariable.gameData.textFontSize);
                Assert.Null(EnginePlayer.Click("GameWindow/ThemeBtn"));
                EnginePlayer.Click("GameWindow/Top/BackBtn");
                EnginePlayer.Wait(500);
                EnginePlayer.Click("NewGameBtn");
                EnginePlayer.Wait(500);
                EnginePlayer.Click("MiddleBtn");
                EnginePlayer.Wait(1000);
                // A new Middle board uses the stored 60 instead of a default size.
                Assert.Equal(new[] { 60 }, BoardFontSizes());
                EnginePlayer.Click("GameWindow/Top/BackBtn");
                EnginePlayer.Wait(500);
            }
            finally
            {
                // Restores 80 and saves it, even if an assertion failed, so the shared engine and
                // saved data go back to the default size.
                StaticConstVariable.gameData.textFontSize = 80;
                ModuleManager.Instance.gameDataMgr.Write(true);
            }
        }
    }
}
