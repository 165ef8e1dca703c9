/*
 * Checks MnLoader's level loads from start to finish. Scene builds the play scene, keeps its
 * managers alive across loads, registers two more scenes and hooks the four loader events to Note.
 * Note records the event name, the real time and whether the loading screen is up. Read together,
 * these three lists show the order of the events, the delay between them and when the screen
 * appears. RunLoad waits up to 10 s for the last event with the screen hidden again.
 */
using System.Collections.Generic;
using Example;
using UnityEngine;
using UnityEngine.SceneManagement;
using soltaLix;
using soltaLix.Analytics;
using Xunit;

namespace Game.Tests
{
    public class LoadingTests : World
    {
        /// <summary>
        /// Parallel lists: index i in calls, times and screens all describe the same event.
        /// </summary>
        private readonly List<string> calls = new List<string>();
        private readonly List<float> times = new List<float>();
        private readonly List<bool> screens = new List<bool>();

        /// <summary>The play scene with its managers kept across loads (DontDestroyOnLoad, as in the
        /// game), and two more scenes in the build settings.</summary>
        private void Scene(float delay)
        {
            PlayScene scene = PlayScene.Build();
            // These managers must outlive the play scene, because the tests still read the pause
            // state, the loader and the analytics after the load.
            foreach (Component c in new Component[] { MnTime.ins, MnLoader.ins, MnAnalytics.ins, MnGoogleAnalytics.ins })
                c.gameObject.AddComponent<soltaLix.Tool.DontDestroyOnLoad>();
            // The delay is measured by the tests below, about 0.5 s per wait; 0 makes loads quick
            // where timing is not under test.
            MnLoader.ins.defaultDelay = delay;
            // Build indexes 3 and 4 with factories that create a marker object, which lets the
            // tests tell which scene really loaded.
            SceneManager.Register(3, "Demo", () => new GameObject("DemoGround"));
            SceneManager.Register(4, "Space", () => new GameObject("SpaceGround"));
            MnLoader.onLevelLoadStartEarly += () => Note("early");
            MnLoader.onLevelLoadStart += () => Note("start");
            MnLoader.onLevelLoadFinish += () => Note("finish");
            MnLoader.onLevelLoadFinishLate += () => Note("late");
            Host.Frame();
            scene.SpawnCar();
            Host.Frame();
        }

        private void Note(string call)
        {
            calls.Add(call);
            times.Add(Time.realtimeSinceStartup);
            screens.Add(MnLoader.ins.refLoadingScreen.activeSelf);
        }

        private void RunLoad()
        {
            // Waits for both the last event and the hidden screen; after 10 s RunUntil returns
            // false and the assert fails.
            Assert.True(Host.RunUntil(() => calls.Contains("late") && !MnLoader.ins.refLoadingScreen.activeSelf, 10));
        }

        [Fact]
        public void LoadLevelRunsCallbacksScreenProgressAnalyticsAndUnpauses()
        {
            Scene(0.5f);
            // Paused first so the final assertions show that the load unpauses and restores
            // timeScale to 1.
            MnTime.ins.SetPause(true);
            List<float> progress = new List<float>();

            MnLoader.ins.LoadLevel(3);
            // Progress is sampled every frame until the last event, so the intermediate value of
            // 0.9 gets caught.
            while (!calls.Contains("late")) { Host.Frame(); progress.Add(MnLoader.progress); }
            RunLoad();

            Assert.Equal(new[] { "early", "start", "finish", "late" }, calls);
            // The screen is off at early and on from start onward, so early runs before the screen
            // appears.
            Assert.Equal(new[] { false, true, true, true }, screens);
            // Both gaps are the 0.5 s delay, with up to 0.06 s allowed for frame steps.
            Assert.InRange(times[1] - times[0], 0.5f, 0.56f);
            Assert.InRange(times[3] - times[2], 0.5f, 0.56f);
            Assert.Contains(0.9f, progress);
            Assert.Equal(1f, MnLoader.progress);
            Assert.Equal("Demo", SceneManager.GetActiveScene().name);
            Assert.Equal(3, MnLoader.loadedLevel);
            // The MnInput object, which is not marked to survive, is gone after the load.
            Assert.Null(GameObject.Find("MnInput"));
            Assert.Equal(new[] { "Demo" }, MnGoogleAnalytics.ins.target.loggedScreens);
            Assert.False(MnTime.isPaused);
            Assert.Equal(1f, Time.timeScale);
        }

        [Theory]
        [InlineData("delay")]
        [InlineData("start")]
        public void SecondCallDuringLoadIsIgnored(string during)
        {
            Scene(0.5f);
            MnLoader.ins.LoadLevel(3);
            // The second call arrives either 0.1 s into the 0.5 s delay, or once start has fired.
            if (during == "delay") Host.Run(0.1f);
            else Host.RunUntil(() => calls.Contains(during), 5);
            MnLoader.ins.LoadLevel(4);
            RunLoad();
            // An extra second makes sure no delayed load of scene 4 shows up after the first one
            // ends.
            Host.Run(1);

            Assert.Equal(new[] { "early", "start", "finish", "late" }, calls);
            Assert.Equal("Demo", SceneManager.GetActiveScene().name);
        }

        [Fact]
        public void ToolLoadLevelLoadsByNameAndByIndex()
        {
            Scene(0);
            soltaLix.Tool.LoadLevel button = new GameObject("ButtonSpace").AddComponent<soltaLix.Tool.LoadLevel>();
            // The button is kept alive so it can still be used after it has loaded Space.
            Object.DontDestroyOnLoad(button.gameObject);

            button.Load("Space");
            RunLoad();
            Assert.Equal("Space", SceneManager.GetActiveScene().name);
            Assert.Equal(4, MnLoader.loadedLevel);
            Assert.NotNull(GameObject.Find("SpaceGround"));

            // Cleared so the next RunLoad waits for the second load's late event, not the first
            // one.
            calls.Clear();
            button.Load(3);
            RunLoad();
            Assert.Equal("Demo", SceneManager.GetActiveScene().name);
            Assert.Equal(3, MnLoader.loadedLevel);
        }

        [Fact]
        public void DemoButtonRemembersAndLoadsLevelThree()
        {
            Scene(0);
            soltaLix.xProject.ButtonDemoLevel button = Make<soltaLix.xProject.ButtonDemoLevel>();

            button.Call();
            RunLoad();

            // Besides loading level 3, the button stores 1 under "xDemo" in PlayerPrefs.
            Assert.Equal(1, PlayerPrefs.GetInt("xDemo"));
            Assert.Equal("Demo", SceneManager.GetActiveScene().name);
            Assert.Equal(3, MnLoader.loadedLevel);
        }
    }
}
