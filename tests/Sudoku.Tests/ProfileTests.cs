/*
 * Covers coins, avatars, the player name and the daily coin-reward limits. Most tests script
 * HostRun and check the printed screen and the saved Avatar, gameData and RewardCoin files. The
 * daily-cap test restarts the host twice: once unchanged, and once after rewriting the saved day
 * to an earlier one. The in-process test turns the shared ad flag off and restores its old value
 * in finally.
 */
using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

namespace Sudoku.Tests
{
    public class ProfileTests
    {
        /// <summary>
        /// Turns escape sequences in the saved text back into characters, so avatar and player
        /// names can be compared as written.
        /// </summary>
        static string Unescaped(string saved) => Regex.Unescape(saved);

        [Fact]
        public void FreeCoinsBuyAnAvatarThatTheTopBarShows()
        {
            using var host = new HostRun();
            string screen = host.Run("wait 500", "click AgreeBtn", "wait 3500",
                "click CoinBg", "wait 500", "click FreeBtn", "wait 200", "show CoinCollectMgr", "show GameDataWindow/CoinBg",
                "show RewardCoinWindow/BG/FreeBtn", "click RewardCoinWindow/BG/QuitBtn", "wait 500",
                "click HeadBtn", "wait 500", "click Content/Item(Clone)[1]", "wait 500", "show UnlockAvatarWindow",
                "click UnlockBtn", "wait 500", "show GameDataWindow/HeadBtn", "show GameDataWindow/Coin", "show Tips",
                "click Content/Item(Clone)[2]", "wait 100", "show GameDataWindow/HeadBtn");
            // The free claim: +100 in the top bar, coins flying to it, the button used up for today.
            Assert.Equal(25, Regex.Matches(screen, "  Coin\\(Clone\\)").Count);
            // 100 to start plus the free 100 gives 200, printed with its +100 effect.
            Assert.Contains("Coin \"200\" #323232\n  TextEffect \"+100\"", screen);
            Assert.Contains("FreeBtn [btn disabled]", screen);
            // 金牛 costs 200: bought, selected, the coins taken, shown in the top bar and the profile.
            Assert.Contains("UnlockAvatarWindow\n  BG\n    AvatarImage [img #FFFFFF sprite=Avatar/金牛]\n    Coin \"200\"", screen);
            Assert.Contains("HeadBtn [btn]\n  AvatarImage [img #FFFFFF sprite=Avatar/金牛]", screen);
            // 200 minus the 200 avatar leaves 0.
            Assert.Contains("Coin \"0\" #323232", screen);
            // Only what printed from the Tips window on is searched, that is, after the purchase.
            string tips = screen.Substring(screen.IndexOf("Tips\n"));
            Assert.DoesNotContain("UnlockAvatarWindow", tips);
            // 2 of 12: the starting avatar and the bought one.
            Assert.Contains("InfoText \"已获得：2/12\"", tips);
            // The bought avatar's item carries the Select mark.
            Assert.Contains("Item(Clone) [btn]\n          Avatar [img #FFFFFF sprite=Avatar/金牛]\n          Select\n", tips);
            // An owned avatar is selected by a click and the top bar follows.
            Assert.EndsWith("HeadBtn [btn]\n  AvatarImage [img #FFFFFF sprite=Avatar/双子]\n", screen);
            // The owned list keeps both avatars, and the selection follows the last click.
            Assert.Equal("{\"hasAvatars\":[\"双子\",\"金牛\"],\"selectAvatar\":\"双子\"}", Unescaped(host.Saved("Avatar")));
            Assert.Contains("\"coin\":0,", host.Saved("gameData"));
            // Records that today's free claim was used.
            Assert.Contains("\"freeIsReward\":true", host.Saved("RewardCoin"));
        }

        [Fact]
        public void TooFewCoinsOpenTheCoinWindowAndANewNameIsShownAndSaved()
        {
            using var host = new HostRun();
            string screen = host.Run("wait 500", "click AgreeBtn", "wait 3500", "click HeadBtn", "wait 500",
                "click Content/Item(Clone)[11]", "wait 500", "click UnlockBtn", "wait 500", "show Tips",
                "click RewardCoinWindow/BG/QuitBtn", "wait 300", "click UnlockAvatarWindow/BG/QuitBtn", "wait 300", "show Tips",
                "click EditNameBtn", "wait 100", "show PlayerDataWindow/BG/PlayerName", "show GameDataWindow/Name",
                "click EnterBtn", "wait 300", "show Tips");
            // 双鱼 costs 800 and a new player has 100: the coin window opens above, the unlock window stays.
            string[] tips = screen.Split("Tips\n").Skip(1).ToArray();
            // The pattern's order puts RewardCoinWindow after UnlockAvatarWindow, and both sit
            // under PlayerDataWindow in the first Tips print.
            Assert.Matches("PlayerDataWindow(.*\n)*  UnlockAvatarWindow\n(.*\n)*  RewardCoinWindow\n", tips[0]);
            Assert.DoesNotContain("UnlockAvatarWindow", tips[1]);
            // Nothing was bought: still 1 of 12, with 100 coins and the starting avatar.
            Assert.Contains("InfoText \"已获得：1/12\"", tips[1]);
            Assert.Contains("\"coin\":100,", host.Saved("gameData"));
            Assert.Equal("{\"hasAvatars\":[\"双子\"],\"selectAvatar\":\"双子\"}", Unescaped(host.Saved("Avatar")));
            // EditNameBtn: a name of config PlayerName, saved and shown in the profile and the top bar at once.
            string name = Regex.Match(Unescaped(host.Saved("gameData")), "\"name\":\"([^\"]*)\"").Groups[1].Value;
            // The new name must be one of the Name entries in the PlayerName config copied beside
            // the test binary.
            Assert.Contains("\"Name\":\"" + name + "\"", File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "Resources", "Config", "PlayerName.json")));
            Assert.Contains("PlayerName \"" + name + "\"", screen);
            // Both prints follow the second Tips print, so the top bar's Name is searched after
            // the profile's PlayerName.
            Assert.Contains("Name \"" + name + "\"", tips[1].Substring(tips[1].IndexOf("PlayerName")));
            // After EnterBtn no popup is left, and the last Tips print is empty.
            Assert.Equal("", tips[2]);
        }

        [Fact]
        public void SixVideosADayThenTheCapAndANewDayStartsTheCountsAgain()
        {
            using var host = new HostRun();
            var commands = new[] { "wait 500", "click AgreeBtn", "wait 3500", "click CoinBg", "wait 1000", "click FreeBtn" }.ToList();
            for (int i = 0; i < 6; i++)
            {
                commands.Add("click RewardAdBtn");
                // Each video round waits 3500 ms in seven 500 ms steps, printing TipsWindow each
                // time.
                for (int k = 0; k < 7; k++) commands.AddRange(new[] { "wait 500", "show TipsWindow" });
            }
            // A seventh click, past the cap, then a print of the window and the coins.
            commands.AddRange(new[] { "click RewardAdBtn", "show RewardCoinWindow", "show GameDataWindow/Coin" });
            string screen = host.Run(commands.ToArray());
            // Only six videos play, and the seventh click does not start one.
            Assert.Equal(6, Regex.Matches(screen, "\\[AnyThink\\] rewarded video shown").Count);
            Assert.Contains("[Umeng] ct_rewarded_video_scenes {scene=看视频领取金币, adid=YOUR_AD_PLACEMENT_ID, times=6}", screen);
            Assert.Contains("ContentText \"今天达到最大次数\"", screen);
            // The seventh click lands on a disabled button.
            Assert.Contains("not interactable", screen);
            Assert.Contains("FreeBtn [btn disabled]\n    InterstitialAdBtn [btn]\n      Icon_Interstitial\n    RewardAdBtn [btn disabled]", screen);
            // 1400 is 200 from start and free claim, plus 1200 from the six videos.
            Assert.EndsWith("Coin \"1400\" #323232\n", screen);
            Assert.Contains("\"rewardIsReward\":true,\"interstitialCount\":0,\"rewardCount\":6", host.Saved("RewardCoin"));

            // The same day after a restart: still used up.
            string[] open = { "wait 4000", "click CoinBg", "wait 500", "show RewardCoinWindow" };
            // A restart on the same day reads the saved flags back.
            screen = host.Run(open);
            Assert.Contains("FreeBtn [btn disabled]", screen);
            Assert.Contains("RewardAdBtn [btn disabled]", screen);

            // Saved on an earlier day: everything counts from zero again.
            string file = Path.Combine(host.DataPath, "Sudoku", "Text", "RewardCoin.json");
            // Only the saved day is changed, to an earlier one.
            File.WriteAllText(file, Regex.Replace(File.ReadAllText(file), "\"today\":\"[^\"]*\"", "\"today\":\"2020-01-01\""));
            screen = host.Run(open);
            // On a new day all three buttons are enabled again.
            Assert.Contains("FreeBtn [btn]\n    InterstitialAdBtn [btn]\n      Icon_Interstitial\n    RewardAdBtn [btn]", screen);
            // The whole save is reset: flags false, every count 0, and today set to the current
            // local date.
            Assert.Equal("{\"freeIsReward\":false,\"today\":\"" + DateTime.Now.ToString("yyyy-MM-dd") + "\",\"interstitialIsReward\":false,\"rewardIsReward\":false,"
                + "\"interstitialCount\":0,\"rewardCount\":0,\"uploadRewardCount\":0,\"uploadInterstitialCount\":0}", host.Saved("RewardCoin"));
        }
    }

    [Collection("InProcess")]
    public class ProfileInProcessTests
    {
        [Fact]
        public void WithAdsOffOnlyTheFreeClaimIsOffered()
        {
            Time.timeScale = 1;
            ModuleManager.Instance.Init();
            var adv = ModuleManager.Instance.advManager;
            // The old flag is kept so finally can put it back.
            bool wasOn = adv.isOpenAdv;
            try
            {
                adv.isOpenAdv = false;
                ModuleManager.Instance.windowManager.OpenWindow(WindowType.RewardCoinWindow);
                ModuleManager.Instance.rewardCoinManager.Write();
                EnginePlayer.Wait(300);
                string shown = EnginePlayer.Show("RewardCoinWindow");
                // No ad button icon is printed.
                Assert.DoesNotContain("Icon_", shown);
                Assert.Contains("FreeBtn [btn]", shown);
            }
            finally
            {
                // Puts back the shared flag and closes what was opened, for the next InProcess
                // test.
                adv.isOpenAdv = wasOn;
                ModuleManager.Instance.windowManager.CloseWindow(WindowType.RewardCoinWindow);
                ModuleManager.Instance.windowManager.CloseWindow(WindowType.GameDataWindow);
                EnginePlayer.Frame();
            }
        }
    }
}
