/*
 * xUnit tests that drive the loader scene and the start scene through Play. They pass text
 * commands such as "wait", "offline", "buy" and "send" to Do, then check the log text it returns
 * along with scene names, labels, sprites and camera sizes. Bundles writes a bundle folder on
 * disk, WithUrl passes its url through GAME_BUNDLE_URL, and InCulture sets the device language.
 * Environment variables, Application.streamingAssetsPath and static event handlers outlive a
 * single test, so each test that changes them restores them in a finally block.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Threading;
using UnityEngine;
using Xunit;

public class StartTests
{
    /// <summary>
    /// Reads key/value pairs into a preference map, so Prefs("FirstLoad", 1, "character", 1) gives
    /// {FirstLoad: 1, character: 1}. A repeated key keeps its last value. An odd count throws at
    /// kv[i + 1], and a value that isn't a boxed int fails the unboxing cast.
    /// </summary>
    static Dictionary<string, int> Prefs(params object[] kv)
    {
        var d = new Dictionary<string, int>();
        for (int i = 0; i < kv.Length; i += 2) d[(string)kv[i]] = (int)kv[i + 1];
        return d;
    }

    // A bundle folder of the test's own, with a package of the given size.
    static string Bundles(string folder, int packageBytes)
    {
        // Builds server/AssetBundles/<platform> under the given folder. size.txt holds a fixed
        // 50000000 whatever packageBytes is, which is why the tests that load from such a folder
        // expect "Size AssetBundles: 50MB" in the log.
        string dir = Path.Combine(folder, "server", "AssetBundles", Utility.GetPlatformName());
        Directory.CreateDirectory(dir);
        File.WriteAllText(Path.Combine(dir, "size.txt"), "50000000");
        File.WriteAllBytes(Path.Combine(dir, "package"), new byte[packageBytes]);
        // The trailing slash lets callers append "AssetBundles/..." straight onto the returned
        // root.
        return Path.Combine(folder, "server") + "/";
    }

    static Play WithUrl(string url)
    {
        // The variable exists only while the Play constructor runs and is cleared even if it
        // throws, so no url leaks into a later test.
        Environment.SetEnvironmentVariable("GAME_BUNDLE_URL", url);
        try { return new Play(); }
        finally { Environment.SetEnvironmentVariable("GAME_BUNDLE_URL", null); }
    }

    // Size logged, progress shown, then "start"; a second run finds the package cached.
    [Fact]
    public void LoaderDownloadsThePackageThenOpensStartAndUsesTheCacheNextTime()
    {
        using (Play play = new Play())
        {
            // Do returns the log written during its commands. At 0.2 s the download is under way,
            // so the percent label and the fill amount both show a value strictly between empty
            // and full.
            string log = play.Do("wait 0.2");
            Assert.Contains("Size AssetBundles: 25MB", log);
            Assert.Matches(@"^\d+%$", play.Get<UILabel>("Perc").text);
            Assert.InRange(play.Get<UI2DSprite>("Prog").fillAmount, 0.01f, 0.99f);
            Assert.Contains("scene: start", play.Do("wait 1"));
            // Version 1 of the package url must now be in the cache.
            Assert.True(Caching.IsVersionCached(Scenes.BundleUrl + "AssetBundles/" + Utility.GetPlatformName() + "/package", 1));

            // Reopening the first scene with the package cached leaves the percent label empty,
            // with no download shown.
            Engine.LoadScene(Scenes.First);
            play.Do("wait 0.1");
            Assert.Equal("", play.Get<UILabel>("Perc").text);
            Assert.Contains("scene: start", play.Do("wait 1"));
        }
    }

    // An unreadable url is retried; failed package attempts don't speed up the loader's clock;
    // GAME_STREAMING_ASSETS takes the StreamingAssets branch instead of the url.
    [Fact]
    public void LoaderKeepsRetryingAnUnreadableUrl()
    {
        using (Play play = WithUrl("file:///nonexistent/folder/"))
        {
            // Three seconds against a missing folder log no size and never leave the first scene.
            string log = play.Do("wait 3");
            Assert.DoesNotContain("Size AssetBundles", log);
            Assert.Equal(Scenes.First, Application.loadedLevelName);
        }
        string folder = Path.Combine(Path.GetTempPath(), "game-tests", Guid.NewGuid().ToString("N"));
        string url = Bundles(folder, 1000000);
        string package = Path.Combine(folder, "server", "AssetBundles", Utility.GetPlatformName(), "package");
        // Hiding the package makes the early attempts fail while size.txt stays readable. The
        // package is put back after two seconds.
        File.Move(package, package + ".later");
        using (Play play = WithUrl(url))
        {
            play.Do("wait 2");
            File.Move(package + ".later", package);
            string log = play.Do("wait 1");
            // Only the last speed report is checked. With no report at all, LastIndexOf returns -1
            // and Substring throws.
            string speed = log.Substring(log.LastIndexOf("loader speed: "));
            Assert.Matches(@"^loader speed: [5-9](\.\d)? MB/s", speed);
        }
        // The old path is kept so that the finally block can restore it. The unreadable url means
        // a successful load here can only come from the streaming folder.
        string streaming = Application.streamingAssetsPath;
        Environment.SetEnvironmentVariable("GAME_STREAMING_ASSETS", Path.Combine(folder, "server"));
        Application.streamingAssetsPath = Path.Combine(folder, "server");
        try
        {
            using (Play play = WithUrl("file:///nonexistent/folder/"))
            {
                string log = play.Do("wait 3");
                Assert.Contains("Size AssetBundles: 50MB", log);
                Assert.Contains("scene: start", log);
                Engine.LoadScene(Scenes.First);
                play.Do("wait 0.1");
                Assert.Equal("", play.Get<UILabel>("Perc").text);
            }
        }
        finally
        {
            Environment.SetEnvironmentVariable("GAME_STREAMING_ASSETS", null);
            Application.streamingAssetsPath = streaming;
            // Removes the whole per-test folder recursively.
            Directory.Delete(folder, true);
        }
    }

    [Fact]
    public void LoaderReadsTheBundlesOverHttp()
    {
        // The Guid in "N" format gives a folder name no other test run shares.
        string folder = Path.Combine(Path.GetTempPath(), "game-tests", Guid.NewGuid().ToString("N"));
        // The root is converted to native separators so that Path.Combine with each request path
        // builds a valid local file name.
        string root = Bundles(folder, 30000).Replace("/", Path.DirectorySeparatorChar.ToString());
        HttpListener server = new HttpListener();
        // Next(2000) returns 0 to 1999, so the port falls in 18000 to 19999.
        int port = 18000 + new System.Random().Next(2000);
        server.Prefixes.Add("http://127.0.0.1:" + port + "/");
        server.Start();
        Thread serve = new Thread(() =>
        {
            try
            {
                // GetContext blocks until a request arrives. server.Stop in the finally block
                // makes it throw, and the catches below end the thread quietly.
                while (server.IsListening)
                {
                    HttpListenerContext c = server.GetContext();
                    // The leading slash is trimmed because Path.Combine returns the second path
                    // alone when that path is rooted.
                    string file = Path.Combine(root, c.Request.Url.AbsolutePath.TrimStart('/'));
                    if (File.Exists(file))
                    {
                        byte[] body = File.ReadAllBytes(file);
                        // The length is set before writing so that the client knows the body size.
                        // A missing file gets a 404 with no body. Each response is closed either
                        // way.
                        c.Response.ContentLength64 = body.Length;
                        c.Response.OutputStream.Write(body, 0, body.Length);
                    }
                    else c.Response.StatusCode = 404;
                    c.Response.Close();
                }
            }
            catch (HttpListenerException) { }
            catch (ObjectDisposedException) { }
        });
        // A background thread doesn't keep the test process alive if it is still blocked in
        // GetContext.
        serve.IsBackground = true;
        serve.Start();
        try
        {
            using (Play play = WithUrl("http://127.0.0.1:" + port + "/"))
            {
                string log = play.Do("wait 2");
                Assert.Contains("Size AssetBundles: 50MB", log);
                Assert.Contains("scene: start", log);
            }
        }
        finally
        {
            server.Stop();
            Directory.Delete(folder, true);
        }
    }

    // One block a frame while progress passes k/10, each with its bounce.
    [Fact]
    public void ProgressBlocksLightAsTheDownloadGrows()
    {
        using (Play play = new Play())
        {
            GameObject[] blocks = Enumerable.Range(1, 10).Select(k => play.Get("Block" + k)).ToArray();
            int lit = 0;
            // Runs at most 40 frames and stops as soon as the loader leaves the first scene.
            for (int frame = 0; frame < 40 && Application.loadedLevelName == Scenes.First; frame++)
            {
                Engine.Frame();
                if (Application.loadedLevelName != Scenes.First) break;
                int now = blocks.Count(b => b.activeSelf);
                // Between two frames the lit count may stay the same or rise by exactly one.
                Assert.InRange(now - lit, 0, 1);
                float fill = play.Get<UI2DSprite>("Prog").fillAmount;
                // Block n may be lit only once the fill passes (n-1)/10, within 1e-4. For example,
                // four lit blocks need a fill above 0.2999. The first block may light at any fill.
                Assert.True(now <= 1 || (now - 1) * 0.1f < fill + 1e-4f);
                lit = now;
            }
            // A scale above 1 on Block1 shows its bounce is still under way after lighting.
            Assert.True(lit >= 8);
            Assert.True(blocks[0].transform.localScale.x > 1f);
        }
    }

    // Offline shows the message and the loader's 0 KB/s and 59:59; online hides it.
    [Fact]
    public void ConnectionIsReportedEverySecond()
    {
        using (Play play = WithUrl(Bundles(Path.GetTempPath() + "/game-tests/" + Guid.NewGuid().ToString("N"), 4000000)))
        {
            var speeds = new List<string>();
            var times = new List<string>();
            // The handlers are held in locals so that the same delegates can be removed from the
            // static events. Otherwise they would keep collecting values in later tests.
            AssetBundlesLoadManager.LoadingSpeed onSpeed = s => speeds.Add(s);
            AssetBundlesLoadManager.LoadingTime onTime = t => times.Add(t);
            AssetBundlesLoadManager.loadingSpeed += onSpeed;
            AssetBundlesLoadManager.loadingTime += onTime;
            try
            {
                // Each 1.1 s wait spans more than one second, so at least one report falls inside
                // it.
                play.Do("wait 0.5", "offline", "wait 1.1");
                Assert.False(AssetBundlesInternetChecker.isConnection);
                Assert.True(play.Get("NoInternet").activeSelf);
                Assert.Equal("0 KB/s", speeds.Last());
                Assert.Equal("59:59", times.Last());
                play.Do("online", "wait 1.1");
                Assert.False(play.Get("NoInternet").activeSelf);
                // The online values depend on the machine's real connection, so they are checked
                // only when the checker reports one.
                if (AssetBundlesInternetChecker.isConnection)
                {
                    Assert.NotEqual("0 KB/s", speeds.Last());
                    Assert.NotEqual("59:59", times.Last());
                }
            }
            finally
            {
                AssetBundlesLoadManager.loadingSpeed -= onSpeed;
                AssetBundlesLoadManager.loadingTime -= onTime;
            }
        }
    }

    // The camera fits the 20 x 10 splash to the screen, or is left alone.
    [Theory]
    [InlineData(2560, 1080, StartSceneArt.Mode.fitIn, 10f / (2560f / 1080f))]
    [InlineData(720, 1280, StartSceneArt.Mode.fitIn, 5f)]
    [InlineData(2560, 1080, StartSceneArt.Mode.none, 3f)]
    public void SplashFitsTheScreen(int width, int height, StartSceneArt.Mode mode, float size)
    {
        using (Play play = new Play())
        {
            Screen.width = width;
            Screen.height = height;
            play.Get<StartSceneArt>("Main Camera").modeSplashscreen = mode;
            // Resetting to 3 before the frame shows whether the script changed the size at all.
            // The comparison uses three decimal places.
            play.Get<Camera>("Main Camera").orthographicSize = 3f;
            Engine.Frame();
            Assert.Equal(size, play.Get<Camera>("Main Camera").orthographicSize, 3);
        }
    }

    static Play InCulture(string culture)
    {
        // The culture is changed only around construction and one frame. It is restored in finally
        // even on failure, and the returned Play is disposed by the caller's using.
        CultureInfo before = CultureInfo.CurrentUICulture;
        CultureInfo.CurrentUICulture = new CultureInfo(culture);
        try
        {
            // These three keys set to 1 start the game past the first-run steps.
            Play play = new Play(null, Prefs("FirstLoad", 1, "character", 1, "char_onetime", 1));
            Engine.Frame();
            return play;
        }
        finally { CultureInfo.CurrentUICulture = before; }
    }

    // The device language reaches Words once, and the labels show it.
    [Fact]
    public void GermanDeviceGivesGermanLabels()
    {
        using (Play play = InCulture("de-DE"))
        {
            Assert.Equal("Einstellungen", Words.options);
            // Words1 stays English until SetWords is given a language list. After that it matches
            // Words, and so does Words2.
            Assert.Equal("Options", Words1.options);
            Words1.SetWords(new[] { "EN", "DE" });
            Assert.Equal("Einstellungen", Words1.options);
            Words2.SetWords(new[] { "EN", "DE" });
            Assert.Equal("Einstellungen", Words2.options);
            Engine.LoadScene("start");
            Engine.Frame();
            Assert.Equal(Words.removeads, play.Get<UILabel>("RemoveAdsLabel").text);
            Assert.Equal(Words.removeads, play.Get<UILabel>("RA Label").text);
            // The NotEqual checks keep a label from passing simply because both sides are the
            // English text.
            Assert.NotEqual("Remove Ads", Words.removeads);
            Engine.LoadScene("menu");
            Engine.Frame();
            Assert.Equal(Words.restore_purchases, play.Get<UILabel>("RestoreTransaction").text);
            Assert.NotEqual("Restore purchases", Words.restore_purchases);
            Engine.LoadScene("Sand_location_1");
            Engine.Frame();
            // The lose label is the crash word with "!" appended.
            Assert.Equal(Words.crash + "!", play.Get<UILabel>("LoseLabel1").text);
            Assert.Equal(Words.excellent, play.Get<UILabel>("PreciousLabel").text);
            Assert.NotEqual("Crash", Words.crash);

        }
    }

    [Fact]
    public void UnlistedLanguageKeepsEnglish()
    {
        using (Play play = InCulture("sv-SE"))
        {
            Assert.Equal("Options", Words.options);
            Assert.Equal("Remove Ads", Words.removeads);
        }
    }

    // A Chinese device names its script; either one gets the Chinese texts.
    [Theory]
    [InlineData("zh-CN")]
    [InlineData("zh-TW")]
    public void ChineseDeviceGivesChineseTexts(string culture)
    {
        using (Play play = InCulture(culture))
        {
            Assert.Equal("设置", Words.options);
            // Words1 takes "CN" and Words2 takes "CH". Both culture names give the same text.
            Words1.SetWords(new[] { "EN", "CN" });
            Assert.Equal("设置", Words1.options);
            Words2.SetWords(new[] { "EN", "CH" });
            Assert.Equal("设置", Words2.options);
        }
    }

    // The countdown from 10, held by PauseTimer, then an interstitial and the menu.
    [Fact]
    public void AdCountdownRunsToTheMenu()
    {
        using (Play play = new Play("start", Prefs("FirstLoad", 1)))
        {
            UILabel timer = play.Get<UILabel>("TimerLabel");
            Assert.True(play.Get("AdMenu").activeSelf);
            Assert.Equal("Application will be launched in 10", timer.text);
            // Running time is 2.3 s here, then 3.6 s after the resume, with the three paused
            // seconds not counted.
            play.Do("wait 2.3");
            Assert.Equal("Application will be launched in 9", timer.text);
            play.Do("send AdCanvas PauseTimer", "wait 3");
            Assert.Equal("Application will be launched in 9", timer.text);
            play.Do("send AdCanvas ResumeTimer", "wait 1.3");
            Assert.Equal("Application will be launched in 8", timer.text);
            // At 11.6 running seconds the scene is still start, and by 12.4 it is menu. The two
            // logs are joined so that the interstitial line is found in either one.
            string log = play.Do("wait 8");
            Assert.Equal("start", Application.loadedLevelName);
            log += play.Do("wait 0.8");
            Assert.Contains("ad: interstitial shown", log);
            Assert.Equal("menu", Application.loadedLevelName);
        }
    }

    [Fact]
    public void CountdownIsSkippedWithTheBannerFlagOrAdsOffAndEndedByAPurchase()
    {
        using (Play play = new Play("start", Prefs("FirstLoad", 1, "shallShowBanner", 1)))
        {
            Assert.Equal("menu", Application.loadedLevelName);
        }
        using (Play play = new Play(null, Prefs("FirstLoad", 1)))
        {
            // The flag is set before start loads, so the start scene goes to the menu in its first
            // frame.
            AMEvents.Ad.Banner.adDisabled = true;
            Engine.LoadScene("start");
            Engine.Frame();
            Assert.Equal("menu", Application.loadedLevelName);
        }
        using (Play play = new Play("start", Prefs("FirstLoad", 1)))
        {
            // Buying during the countdown logs the unpaid result and still moves on to the menu.
            string log = play.Do("wait 2", "buy");
            Assert.Contains("billing: remove ads not paid", log);
            Assert.Contains("scene: menu", log);
        }
    }

    // A first run goes to the menu at once, which marks the first load done.
    [Fact]
    public void FirstLoadGoesStraightToTheMenuAfterwardsThePanelShows()
    {
        // With no preferences, start goes straight to the menu. After one frame FirstLoad is 1, so
        // a second load of start stays there with the first-load panel fully shown.
        using (Play play = new Play("start"))
        {
            Assert.Equal("menu", Application.loadedLevelName);
            Engine.Frame();
            Assert.Equal(1, PlayerPrefs.GetInt("FirstLoad"));
            Engine.LoadScene("start");
            Engine.Frame();
            Assert.Equal("start", Application.loadedLevelName);
            Assert.Equal(1f, play.Get<UIPanel>("FirstLoadPanel").alpha);
        }
    }
}
