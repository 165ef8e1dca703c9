/*
 * Serves in-memory files over HTTP on the local machine and tests the parts that download from it.
 * MnSystemInfo is checked for marking the device from a listed XML, with and without its blocking
 * wait, and for reporting exactly once when the server is missing or too slow. MnShowcase is
 * checked for loading its list, and an InfoShowcase tile is filled from that list. The test class
 * records each onTestDevice report in heard and each Error-level log in errors, and RunUntil
 * drives frames against the wall clock while downloads finish.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using soltaLix;
using soltaLix.Tool;
using soltaLix.xProject;
using Xunit;

namespace Game.Tests
{
    /// <summary>Serves files on 127.0.0.1:8765, the address the InfoIdPlatform settings name.</summary>
    public sealed class Server : IDisposable
    {
        private readonly HttpListener listener = new HttpListener();

        public Server(Dictionary<string, byte[]> files, int delayMs = 0)
        {
            // HttpListener needs the prefix to end with a slash.
            listener.Prefixes.Add("http://127.0.0.1:8765/");
            listener.Start();
            // A background loop answers one request at a time: GetContext blocks until a request
            // arrives, the delay holds back each reply, and an unknown path gets a 404.
            Task.Run(() =>
            {
                while (listener.IsListening)
                {
                    // A failure in the loop is swallowed, for example the blocked GetContext
                    // failing once Dispose closes the listener; the loop then ends because
                    // IsListening is false.
                    try
                    {
                        HttpListenerContext c = listener.GetContext();
                        Thread.Sleep(delayMs);
                        if (files.TryGetValue(c.Request.Url.AbsolutePath, out byte[] body)) c.Response.OutputStream.Write(body);
                        else c.Response.StatusCode = 404;
                        c.Response.Close();
                    }
                    catch (Exception) { }
                }
            });
        }

        /// <summary>
        /// Each test disposes its server in a using block, so port 8765 is free for the next test.
        /// </summary>
        public void Dispose() { listener.Close(); }
    }

    public class DownloadTests : World
    {
        private readonly List<bool> heard = new List<bool>();
        private readonly List<string> errors = new List<string>();

        public DownloadTests()
        {
            Make<MnIdPlatform>();
            MnSystemInfo.onTestDevice += heard.Add;
            Application.logMessageReceived += (text, stack, type) => { if (type == LogType.Error) errors.Add(text); };
        }

        /// <summary>Frames paced by the wall clock, as downloads take real time.</summary>
        private static bool RunUntil(Func<bool> condition)
        {
            // Gives at most 500 frames with 10 ms sleeps, about five seconds plus frame time, then
            // checks the condition once more so the caller can assert the result.
            for (int i = 0; i < 500 && !condition(); i++) { Host.Frame(); Thread.Sleep(10); }
            return condition();
        }

        private static Dictionary<string, byte[]> File(string path, string text)
        {
            return new Dictionary<string, byte[]> { { path, Encoding.UTF8.GetBytes(text) } };
        }

        private static MnSystemInfo SystemInfoManager(int maxSleep, bool isTestDevice = false)
        {
            GameObject go = new GameObject("MnSystemInfo");
            // The fields are set while the object is inactive, so Awake already sees the bound on
            // the blocking wait and its 100 step.
            go.SetActive(false);
            MnSystemInfo info = go.AddComponent<MnSystemInfo>();
            info.maxSleep = maxSleep;
            info.stepSleep = 100;
            info.isTestDevice = isTestDevice;
            go.SetActive(true);
            return info;
        }

        [Theory]
        [InlineData(2000, "device-0001", true)]
        [InlineData(0, "device-0002", false)]
        public void SystemInfoMarksListedDevice(int maxSleep, string listed, bool expected)
        {
            // The device id is the second of two entries; the run listing device-0001 expects a
            // match and the one listing device-0002 expects none.
            using (new Server(File("/systeminfo.xml", "<List><Info><idDevice>other</idDevice></Info><Info><idDevice>" + listed + "</idDevice></Info></List>")))
            {
                MnSystemInfo info = SystemInfoManager(maxSleep);
                // The blocking wait answers inside Awake; without it the answer comes in a later frame.
                Assert.Equal(maxSleep > 0 ? 1 : 0, heard.Count);
                Assert.True(RunUntil(() => heard.Count > 0));
                // The extra 0.2 seconds would catch a second report, which the next assert rules
                // out.
                Host.Run(0.2f);

                Assert.Equal(new[] { expected }, heard);
                Assert.Equal(expected, info.isTestDevice);
            }
        }

        /// <summary>No server, the device marked in the inspector, or a server slower than the blocking wait.</summary>
        [Theory]
        [InlineData(2000, false, -1)]
        [InlineData(0, false, -1)]
        [InlineData(2000, true, -1)]
        [InlineData(200, false, 1000)]
        public void SystemInfoReportsOnceWhateverHappens(int maxSleep, bool isTestDevice, int serverDelay)
        {
            // When serverDelay is below zero no server runs, and a using block with null disposes
            // nothing.
            using (serverDelay < 0 ? null : new Server(File("/systeminfo.xml", "<List><Info><idDevice>device-0001</idDevice></Info></List>"), serverDelay))
            {
                SystemInfoManager(maxSleep, isTestDevice);
                RunUntil(() => heard.Count > 0);
                Host.Run(0.2f);
            }
            // The report must come exactly once and equal the inspector flag: false when there is
            // no server, and false when the 1000 ms server outlasts a 200 ms wait, even though
            // that server lists device-0001.
            Assert.Equal(new[] { isTestDevice }, heard);
            // Each run without the inspector mark must log exactly one error, and a marked device
            // must log none.
            Assert.Equal(isTestDevice ? 0 : 1, errors.Count);
        }

        [Fact]
        public void ShowcaseDropsOwnAppAndFillsTile()
        {
            const string at = "http://127.0.0.1:8765/";
            // The first entry is keyed with this app's own identifier and the second names another
            // app, so only the second should stay in the list.
            Dictionary<string, byte[]> files = File("/showcase.xml", "<Showcase>"
                + "<Info><key>" + Application.identifier + "</key><textName>Taxi</textName><url>" + at + "taxi</url><image0>x</image0></Info>"
                + "<Info><key>com.other.parking</key><textName>Parking</textName><url>" + at + "parking</url><image0>" + at + "parking.png</image0></Info></Showcase>");
            // A 3 by 2 PNG is served for the second entry's image, and the sprite rect assert
            // below checks that size.
            files["/parking.png"] = new Texture2D(3, 2).EncodeToPNG();
            using (new Server(files))
            {
                int loads = 0;
                MnShowcase.onLoad += () => loads++;
                Make<MnShowcase>();
                Assert.True(RunUntil(() => MnShowcase.isLoad));
                Assert.Equal(1, loads);
                Assert.Single(MnShowcase.list);

                GameObject tile = new GameObject("Tile");
                // The tile stays inactive while its text, link and sprite loader are wired.
                tile.SetActive(false);
                InfoShowcase info = tile.AddComponent<InfoShowcase>();
                info.textName = tile.AddComponent<Text>();
                info.openURL = tile.AddComponent<OpenURL>();
                WwwLoadSprite load = new GameObject("Image0").AddComponent<WwwLoadSprite>();
                Image image = load.gameObject.AddComponent<Image>();
                // The persistent listener is a delegate to the Image's sprite property setter, so
                // a finished download sets image.sprite.
                load.eventSprite.eventClass.AddPersistentListener(Delegate.CreateDelegate(typeof(UnityAction<Sprite>), image, "set_sprite"));
                info.loadSprite = new[] { load };
                tile.SetActive(true);

                // Setup fills the tile from the one remaining entry, Parking.
                info.Setup();
                Assert.True(RunUntil(() => image.sprite != null));
                info.openURL.Open();

                Assert.Equal("Parking", info.textName.text);
                Assert.Equal(new Rect(0, 0, 3, 2), image.sprite.rect);
                // Host records the opened link instead of a real browser opening it.
                Assert.Equal(new[] { at + "parking" }, Host.OpenedUrls);
            }
        }
    }
}
