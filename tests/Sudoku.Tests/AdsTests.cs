using System;
using System.Collections;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System.Threading.Tasks;
using AnyThinkAds.Api;
using UnityEngine;
using Xunit;

namespace Sudoku.Tests
{
    public class AdsTests
    {
        [Fact]
        public void EventsBeforeInitAreDroppedAndNoAdReadyTellsThePlayer()
        {
            using var host = new HostRun();
            string screen = host.Run("wait 500", "click AgreeBtn",
                // A game opened before UploadEventManager.Init (500 ms after agreeing): its event is dropped.
                "click NewGameBtn", "wait 100", "click SimpleBtn", "wait 100", "show GameWindow/TimeText",
                "wait 3000", "click BackBtn", "wait 500",
                // After Init the same event is sent.
                "click NewGameBtn", "wait 100", "click SimpleBtn", "wait 500", "click BackBtn", "wait 500",
                // A second video right after the first finds none ready.
                "click CoinBg", "wait 1000", "click RewardAdBtn", "wait 100", "click RewardAdBtn", "wait 500",
                "show TipsWindow", "wait 3500", "show GameDataWindow/Coin",
                // The same for the interstitial: the first is shown and pays, none is ready for the second.
                "click InterstitialAdBtn", "wait 3500", "show GameDataWindow/Coin", "click InterstitialAdBtn", "wait 500",
                "show TipsWindow");
            Assert.Contains("TimeText \"", screen); // the game window opened
            // Only the game opened after Init is counted; the one opened 500 ms after agreeing
            // leaves no event.
            Assert.Single(Regex.Matches(screen, "\\[Umeng\\] ct_play_easy_times"));
            // The SDK start line comes before the first event, so sending waits for Init.
            Assert.True(screen.IndexOf("[Umeng] start") < screen.IndexOf("[Umeng] ct_play_easy_times"));
            Assert.Single(Regex.Matches(screen, "\\[AnyThink\\] rewarded video shown"));
            // The no-ad tip appears twice: once for the second video and once for the second
            // interstitial.
            Assert.Equal(2, Regex.Matches(screen, "ContentText \"暂无广告\"").Count);
            Assert.Single(Regex.Matches(screen, "\\[AnyThink\\] interstitial shown"));
            Assert.Contains("Coin \"300\"", screen);
            // Between the two Coin lines the interstitial adds 100; the save holds the last total.
            Assert.Contains("Coin \"400\"", screen);
            Assert.Contains("\"coin\":400", host.Saved("gameData"));
        }
    }

    /// <summary>
    /// Tests in one xUnit collection run one after another; these share AdvManager, NetWorkMamager
    /// and PlayerPrefs with the others in it.
    /// </summary>
    [Collection("InProcess")]
    public class AdsInProcessTests
    {
        [Fact]
        public void NetWorkMamagerCallsBackOnAReplyOnly()
        {
            string seenBody = null, seenType = null, seenMethod = null;
            int port = FreePort();
            using var listener = new HttpListener();
            listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
            listener.Start();
            Task server = Task.Run(() =>
            {
                while (listener.IsListening)
                {
                    HttpListenerContext context;
                    // Stop makes GetContext throw, which ends the server loop.
                    try { context = listener.GetContext(); } catch (Exception) { return; }
                    var response = context.Response;
                    byte[] body = Array.Empty<byte>();
                    switch (context.Request.Url.AbsolutePath)
                    {
                        case "/config":
                            seenMethod = context.Request.HttpMethod;
                            seenType = context.Request.ContentType;
                            seenBody = new StreamReader(context.Request.InputStream).ReadToEnd();
                            body = Encoding.UTF8.GetBytes("{\"data\":{\"adSign\":\"0\",\"status\":\"0\"}}");
                            break;
                        // Any other path answers 500, which the manager must treat as no reply.
                        default: response.StatusCode = 500; body = Encoding.UTF8.GetBytes("{\"error\":1}"); break;
                    }
                    response.OutputStream.Write(body, 0, body.Length);
                    response.Close();
                }
            });
            string url = "http://127.0.0.1:" + port;
            var net = NetWorkMamager.Instance;
            try
            {
                string reply = null;
                Drive(net.PostByString(url + "/config", Encoding.UTF8.GetBytes("{\"a\":1}"), s => reply = s));
                Assert.Equal("{\"data\":{\"adSign\":\"0\",\"status\":\"0\"}}", reply);
                Assert.Equal(("POST", "application/json", "{\"a\":1}"), (seenMethod, seenType, seenBody));

                bool called = false;
                Drive(net.PostByString(url + "/broken", new byte[0], s => called = true));
                // A freshly probed port has nothing listening, so the connection itself fails.
                Drive(net.PostByString("http://127.0.0.1:" + FreePort() + "/config", new byte[0], s => called = true));
                // The server answers 500 for this path, so no texture reaches the callback.
                Drive(NetWorkMamager.LoadImageAsync(url + "/missing.png", t => called = true));
                Assert.False(called);
            }
            finally
            {
                listener.Stop();
                // Bounded so a server stuck in GetContext cannot hang the test run.
                server.Wait(5000);
            }
        }

        [Fact]
        public void AdSwitchReplyDecidesIsOpenAdvAndStartsAdsWhenPrivacyWasRead()
        {
            Time.timeScale = 1;
            AdvManager adv = AdvManager.Instance;
            // The reply handler that Awake hands to PostIsOpenAdv (the real request cannot be answered here).
            MethodInfo handler = Array.Find(typeof(AdvManager).GetMethods(BindingFlags.Instance | BindingFlags.NonPublic),
                m => m.Name.StartsWith("<Awake>") && m.GetParameters().Length == 1 && m.GetParameters()[0].ParameterType == typeof(string));
            void Reply(string adSign, string status) =>
                handler.Invoke(adv, new object[] { "{\"code\":0,\"data\":{\"adSign\":\"" + adSign + "\",\"status\":\"" + status + "\"}}" });
            AdEvent adEvent = ModuleManager.Instance.adEvent;

            // With the privacy key absent, a reply may set isOpenAdv but must not start the ads.
            PlayerPrefs.DeleteKey(PrivacyWindow.ReadPrivacy);
            // The listener is removed so its presence afterwards proves Init ran again.
            adEvent.RemoveEventListener(AdEventId.RewardFail);
            // By these asserts adSign "1" keeps ads off and "0" turns them on.
            Reply("1", "0");
            Assert.False(adv.isOpenAdv);
            Reply("0", "0");
            Assert.True(adv.isOpenAdv);
            // The wait gives Init time to start after the reply; 1100 ms is taken as enough.
            EnginePlayer.Wait(1100);
            Assert.False(adEvent.dic.ContainsKey(AdEventId.RewardFail)); // no AdvManager.Init before the agreement

            PlayerPrefs.SetString(PrivacyWindow.ReadPrivacy, "true");
            Reply("0", "0");
            EnginePlayer.Wait(1100);
            Assert.True(adEvent.dic.ContainsKey(AdEventId.RewardFail)); // AdvManager.Init ran
            EnginePlayer.Wait(1100);
            Assert.True(ATRewardedVideo.Instance.hasAdReady(ToponAdv.rewardVideoId));
            Assert.True(ATInterstitialAd.Instance.hasInterstitialAdReady(ToponAdv.interstitalId));
            // The key is removed so later tests in the collection start as if the privacy text was
            // unread.
            PlayerPrefs.DeleteKey(PrivacyWindow.ReadPrivacy);
        }

        static int FreePort()
        {
            // Port 0 lets the system pick a free port; the probe is stopped at once so the port
            // can be bound again.
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            return port;
        }

        // Runs the request as a coroutine through the player loop until it ends (10 s at most).
        static void Drive(IEnumerator request)
        {
            bool done = false;
            // Then raises the flag only after the whole request has run, including its callback.
            MonoMgr.Instance.StartCoroutine(Then(request, () => done = true));
            var clock = Stopwatch.StartNew();
            while (!done && clock.ElapsedMilliseconds < 10000)
            {
                EnginePlayer.Frame();
                // The short sleep lets the socket work of the request move on between frames.
                Thread.Sleep(1);
            }
            Assert.True(done, "the request did not end");
        }

        static IEnumerator Then(IEnumerator inner, Action after)
        {
            // As in Unity, a yielded enumerator runs to its end before the outer coroutine
            // resumes.
            yield return inner;
            after();
        }
    }
}
