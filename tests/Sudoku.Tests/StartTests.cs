using System.Text.RegularExpressions;
using Xunit;

namespace Sudoku.Tests
{
    public class StartTests
    {
        [Fact]
        public void FirstStartAsksForPrivacyThenReachesHomeAndSecondStartSkipsIt()
        {
            using var host = new HostRun();
            // Agree lands in the frame the prompt's 0.2 s opening animation (from 200 ms) ends: time must not stay frozen.
            string first = host.Run("wait 340", "show PrivacyWindow", "click AgreeBtn", "wait 3500", "show NavigationBar", "show GameDataWindow");
            Assert.Empty(host.Thrown);
            Assert.Contains("AgreeBtn [btn]", first);
            Assert.Contains("[Umeng] start", first); // the analytics start scheduled by Agree ran
            Assert.Contains("Index [btn] [img #325AAF]", first);
            Assert.Contains("Coin \"100\"", first);
            Assert.Contains("LevelText \"新手\"", first);
            Assert.Contains("PreogressText \"0/100\"", first);
            string name = Regex.Match(first, "Name \"(玩家#\\d{6})\"").Groups[1].Value;
            Assert.NotEmpty(name);

            string second = host.Run("wait 500", "show PrivacyWindow", "wait 3000", "show Name");
            Assert.Contains("not found: PrivacyWindow", second);
            Assert.Contains("Name \"" + name + "\"", second);
        }
    }
}
