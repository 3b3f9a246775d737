/*
 * Tests note mode, undo, erase, hints and fill-all notes on Simple_1. The HostRun tests open the
 * level through OpenSimple1. They then read each shown grid cell with Notes, the keypad highlights
 * with Marked, and the saved game files, including after a restart on the same data folder. The
 * in-process test turns ads off in the running game and creates and agrees the GameManager only if
 * no earlier test left one. It checks that hint and fill-all work without spending their counts,
 * and it restores the ad flag in finally.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;
using static Sudoku.Tests.HostRun;

namespace Sudoku.Tests
{
    // Simple_1, cells by index y*9+x: [1] x1 y0 answer 6, [3] x3 y0 answer 8, [8] x8 y0 answer 5,
    // [10] x1 y1 answer 9, [11] x2 y1 answer 5; [0] is the given 4. Keypad Number[k] is the digit k+1.
    public class NotesTests
    {
        /// <summary>
        /// A new player's start: agree the prompt, then New Game and the simple level.
        /// </summary>
        static readonly string[] OpenSimple1 = { "wait 500", "click AgreeBtn", "wait 3500", "click NewGameBtn", "wait 500", "click SimpleBtn", "wait 1000" };

        static string[] Play(params string[] commands) => OpenSimple1.Concat(commands).ToArray();

        // The visible notes of a shown cell, e.g. "25".
        static string Notes(string cell) =>
            string.Concat(Regex.Matches(cell, "^  ([1-9]) \"[1-9]\" #\\w+$", RegexOptions.Multiline).Select(m => m.Groups[1].Value));

        // The keypad digits whose background marks a note of the selected cell.
        static string Marked(string keypad) =>
            string.Concat(Regex.Matches(keypad, "NumberItem\\(Clone\\) \\[img #\\w+\\]\\n\\s+Number \"([1-9])\"").Select(m => m.Groups[1].Value));

        [Fact]
        public void NotesAreAddedUndoneErasedAndSavedAndAHintPlacesTheAnswer()
        {
            using var host = new HostRun();
            // In note mode Number[1] and Number[4] note 2 and 5 on cell [1]. Undo removes 5, erase
            // clears the cell, and a second undo restores 2. A hint then fills cell [3].
            string screen = host.Run(Play(
                "click Grid/GridItem(Clone)[1]", "click NoteBtn", "show NoteBtn",
                "click NumberContainer/Number[1]", "click NumberContainer/Number[4]",
                "show Grid/GridItem(Clone)[1]", "show NumberContainer", "show SkillsContainer",
                "click RevokeBtn", "show Grid/GridItem(Clone)[1]",
                "click EraseBtn", "show Grid/GridItem(Clone)[1]", "show SkillsContainer",
                "click RevokeBtn", "show Grid/GridItem(Clone)[1]", "wait 1200",
                "click Grid/GridItem(Clone)[3]", "click TipsBtn", "show Grid/GridItem(Clone)[3]/ContentText", "show SkillsContainer", "wait 1200"));
            // The note button shows #325AAF once note mode is on.
            Assert.Contains("NoteBtn [img #325AAF]", screen);
            var cell = Shown(screen, "GridItem(Clone)");
            var tools = Shown(screen, "SkillsContainer");
            // The four shows of cell [1] are taken in order: both notes, after undo, after erase,
            // after the second undo.
            Assert.Equal(new[] { "25", "2", "", "2" }, cell.Select(Notes));
            Assert.Equal("25", Marked(Shown(screen, "NumberContainer")[0]));
            // Undo and erase are enabled while the cell has notes; erase is disabled once it is
            // empty.
            Assert.Contains("RevokeBtn [btn]\n  EraseBtn [btn]\n", tools[0]);
            Assert.Contains("EraseBtn [btn disabled]", tools[1]);
            // Only the note 2 reaches the saved cell.
            Assert.Contains("\"notes\":[2]", PlayTests.SavedCell(host.Saved("Simple_1"), 1));

            Assert.Contains("ContentText \"8\"", screen);
            // One hint from the starting count leaves 2, both on screen and in gameData.
            Assert.Contains("TipsCount \"2\"", tools[2]);
            Assert.Contains("[Umeng] ct_used_tips_times", screen);
            Assert.Contains("\"tipsCount\":2", host.Saved("gameData"));
            Assert.Contains("\"isFill\":true", PlayTests.SavedCell(host.Saved("Simple_1"), 3));
        }

        [Fact]
        public void UndoGoesBackOneStepAtATimeAcrossCellsAndAfterARestart()
        {
            using var host = new HostRun();
            // Notes are 2 on cell [1], then 9 added and removed on cell [3]. Three undos take
            // those steps back in reverse, and a fourth click is refused.
            string screen = host.Run(Play(
                "click Grid/GridItem(Clone)[1]", "click NoteBtn", "click NumberContainer/Number[1]",
                "click Grid/GridItem(Clone)[3]", "click NumberContainer/Number[8]", "click NumberContainer/Number[8]",
                "click Grid/GridItem(Clone)[8]",
                // Undoing the removal of 9 selects cell 3 again and puts 9 back; the next undo takes it off.
                "click RevokeBtn", "show Grid/GridItem(Clone)[3]", "click RevokeBtn", "show Grid/GridItem(Clone)[3]",
                "click RevokeBtn", "show Grid/GridItem(Clone)[1]", "show SkillsContainer", "click RevokeBtn",
                // With the same-note setting on (default), selecting the given 4 in note mode lights the note 4 elsewhere.
                "click Grid/GridItem(Clone)[1]", "click NumberContainer/Number[3]", "click NumberContainer/Number[6]",
                "click Grid/GridItem(Clone)[0]", "show Grid/GridItem(Clone)[1]", "wait 1200"));
            var cells = Shown(screen, "GridItem(Clone)");
            // The shows are cell [3] with 9 back, cell [3] empty, cell [1] empty, and cell [1]
            // with 4 and 7.
            Assert.Equal(new[] { "9", "", "", "47" }, cells.Select(Notes));
            // Undoing a step on cell [3] selects that cell again.
            Assert.StartsWith("GridItem(Clone) [img #BBDEFB]", cells[0]);
            Assert.Contains("RevokeBtn [btn disabled]", Shown(screen, "SkillsContainer")[0]);
            Assert.Contains("not interactable", screen);
            // With the given 4 selected, the note 4 is drawn in #325AAF and the note 7 keeps
            // #344861.
            Assert.Contains("  4 \"4\" #325AAF\n", cells[3]);
            Assert.Contains("  7 \"7\" #344861\n", cells[3]);

            // After a restart the saved notes are back; erasing them is one step that one undo restores.
            string again = host.Run("wait 4000", "click NewGameBtn", "wait 500", "click SimpleBtn", "wait 1000",
                "click Grid/GridItem(Clone)[1]", "click NoteBtn", "show NumberContainer", "show SkillsContainer",
                "click EraseBtn", "show Grid/GridItem(Clone)[1]", "click RevokeBtn", "show Grid/GridItem(Clone)[1]", "show SkillsContainer");
            Assert.Equal("47", Marked(Shown(again, "NumberContainer")[0]));
            // Undo is disabled at first; erase is enabled because the cell has notes.
            Assert.Contains("RevokeBtn [btn disabled]\n  EraseBtn [btn]\n", Shown(again, "SkillsContainer")[0]);
            // One erase clears both notes and one undo brings both back, leaving undo disabled
            // again.
            Assert.Equal(new[] { "", "47" }, Shown(again, "GridItem(Clone)").Select(Notes));
            Assert.Contains("RevokeBtn [btn disabled]", Shown(again, "SkillsContainer")[1]);
        }

        [Fact]
        public void HintsAndFillAllNotesSpendTheirCountThenPlayAVideo()
        {
            using var host = new HostRun();
            // Three hints use up the count, so the fourth shows an ad. Fill-all is used once,
            // twice more to reach 0, then again with ads after cell [11] is erased.
            string screen = host.Run(Play(
                "click Grid/GridItem(Clone)[1]", "click TipsBtn", "click Grid/GridItem(Clone)[3]", "click TipsBtn",
                "click Grid/GridItem(Clone)[8]", "click TipsBtn", "show TipsBtn",
                // At 0 a hint is a rewarded video: the answer comes with the reward.
                "click Grid/GridItem(Clone)[10]", "click TipsBtn", "show Grid/GridItem(Clone)[10]/ContentText", "wait 3500",
                "show Grid/GridItem(Clone)[10]/ContentText",
                "click AllNoteBtn", "show AllNoteBtn", "show Grid/GridItem(Clone)[11]", "click AllNoteBtn", "click AllNoteBtn", "show AllNoteBtn",
                "click Grid/GridItem(Clone)[11]", "click EraseBtn", "click AllNoteBtn", "show Grid/GridItem(Clone)[11]", "wait 3500",
                "show Grid/GridItem(Clone)[11]", "wait 1200"));
            Assert.Equal("TipsBtn [btn]\n  TipsAdIcon\n", Shown(screen, "TipsBtn")[0]);
            // The video hint leaves the cell empty until the reward arrives, then shows its answer
            // 9.
            Assert.Equal(new[] { "ContentText \"\" #344861\n", "ContentText \"9\" #325AAF\n" }, Shown(screen, "ContentText"));
            // Four hint events: three counted hints and the video one.
            Assert.Equal(4, Regex.Matches(screen, "\\[Umeng\\] ct_used_tips_times").Count);
            Assert.Contains("[Umeng] ct_rewarded_video_scenes {scene=获取提示道具, adid=YOUR_AD_PLACEMENT_ID, times=1}", screen);

            var allNote = Shown(screen, "AllNoteBtn");
            // One fill-all leaves 2; after two more the button shows the ad icon.
            Assert.Contains("NoteAllCount \"2\"", allNote[0]);
            Assert.Equal("AllNoteBtn [btn]\n  NoteAdIcon\n", allNote[1]);
            // Cell [11] shows note 5, then nothing after erase, then 5 again once the video reward
            // fills all notes.
            Assert.Equal(new[] { "5", "", "5" }, Shown(screen, "GridItem(Clone)").Select(Notes));
            Assert.Equal(4, Regex.Matches(screen, "\\[Umeng\\] ct_used_noteAll_times").Count);
            Assert.Contains("[Umeng] ct_rewarded_video_scenes {scene=获取一键笔记, adid=YOUR_AD_PLACEMENT_ID, times=2}", screen);
            Assert.Equal(2, Regex.Matches(screen, "\\[AnyThink\\] rewarded video shown").Count);
            // Both counts end at 0, and the two rewards are counted in RewardCoin.
            Assert.Contains("\"tipsCount\":0,\"noteAllCount\":0", host.Saved("gameData"));
            Assert.Contains("\"uploadRewardCount\":2", host.Saved("RewardCoin"));
        }
    }

    [Collection("InProcess")]
    public class NotesInProcessTests
    {
        [Fact]
        public void WithAdsOffHintsAndFillAllNotesAreFreeAndShowNoCount()
        {
            // An earlier in-process test may have started the game; only a fresh start needs the
            // agreement.
            if (EnginePlayer.Find("GameManager") == null)
            {
                new GameObject("GameManager").AddComponent<GameManager>();
                EnginePlayer.Wait(500);
                EnginePlayer.Click("AgreeBtn");
            }
            EnginePlayer.Wait(3500);
            var adv = MonoSingleton<ModuleManager>.Instance.advManager;
            bool wasOn = adv.isOpenAdv;
            adv.isOpenAdv = false;
            try
            {
                EnginePlayer.Click("NewGameBtn");
                EnginePlayer.Wait(500);
                EnginePlayer.Click("SimpleBtn");
                EnginePlayer.Wait(1000);
                var grid = SingletonMono<GridItemManager>.Instance;
                // The counts before use, to show afterwards that nothing was spent.
                int tips = StaticConstVariable.gameData.tipsCount, noteAll = StaticConstVariable.gameData.noteAllCount;
                string tools = EnginePlayer.Show("SkillsContainer");
                // With ads off the tools show neither the count badge nor an ad icon.
                Assert.DoesNotContain("CoutnBG", tools);
                Assert.DoesNotContain("AdIcon", tools);

                // The first cell still to be filled, selected straight through the grid manager.
                GridItemCtrl empty = grid.gridItemCtrls.Cast<GridItemCtrl>().First(c => !c.gridItem.isFill);
                grid.GridItemClick(empty);
                Assert.Null(EnginePlayer.Click("TipsBtn"));
                Assert.True(empty.gridItem.isFill);
                Assert.Null(EnginePlayer.Click("AllNoteBtn"));
                // Fill-all leaves notes on at least one cell.
                Assert.Contains(grid.gridItemCtrls.Cast<GridItemCtrl>(), c => c.gridItem.notes != null && c.gridItem.notes.Count > 0);
                Assert.Equal(tips, StaticConstVariable.gameData.tipsCount);
                Assert.Equal(noteAll, StaticConstVariable.gameData.noteAllCount);
                // Leaves the level so the game is back out of it for later tests.
                EnginePlayer.Click("BackBtn");
                EnginePlayer.Wait(500);
            }
            finally
            {
                // Restored even when an assertion fails.
                adv.isOpenAdv = wasOn;
            }
        }
    }
}
