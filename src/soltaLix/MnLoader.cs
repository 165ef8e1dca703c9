/*
 * Loads scenes asynchronously behind a loading screen and announces each stage through static
 * actions. LoadLevel takes a build index or a scene name and ignores any call made while a load is
 * waiting or running. The coroutine fires the early event, shows the screen and waits delay. It
 * then fires the start event and loads while copying progress. On finish it logs the screen, fires
 * the finish event and unpauses. After a second delay it fires the late event, hides the screen,
 * and resets delay and showDefault. The component is enabled only while the screen shows, so
 * Update only eases fakeProgress during loads.
 */
using System.Collections;
using System.Collections.Generic;

using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

using Action = System.Action;

namespace soltaLix {
	/// <summary>
	/// Mn loader.
	/// </summary>
	public class MnLoader : Singleton<MnLoader> {
		/// <summary>
		/// The reference loading screen.
		/// </summary>
		public GameObject refLoadingScreen;

		/// <summary>
		/// The loaded level.
		/// </summary>
		public static int loadedLevel;

		/// <summary>
		/// The delay.
		/// </summary>
		public float defaultDelay;
		/// <summary>
		/// Used for both waits of a load and reset to defaultDelay at the end, so a caller can
		/// change it for the next load only.
		/// </summary>
		public static float delay;

		public static bool isScreen;

		/// <summary>
		/// Set by each LoadLevel call and reset to true after the load.
		/// </summary>
		public static bool showDefault = true;

		/// <summary>
		/// Each action starts as an empty delegate, so it can be invoked with no subscribers and
		/// needs no null check.
		/// </summary>
		public static Action onLevelLoadStartEarly = delegate { };
		public static Action onLevelLoadStart = delegate { };
		public static Action onLevelLoadFinish = delegate { };
		public static Action onLevelLoadFinishLate = delegate { };

		/// <summary>
		/// The progress.
		/// </summary>
		public static float progress;
		/// <summary>
		/// Moves toward progress by 2 × MnTime.unscaledDeltaTime per frame. For example, going from
		/// 0 to 0.9 takes about 0.45 s of unscaled time.
		/// </summary>
		private static float fakeProgress;

		/// <summary>
		/// The async load.
		/// </summary>
		private AsyncOperation asyncLoad;
		// Set from a call until its load starts, so a call during the first delay is ignored too.
		private bool isWaiting;

		private void Start () {
			delay = defaultDelay;
		}

		private void Update() {
			fakeProgress = Mathf.MoveTowards(fakeProgress, progress, MnTime.unscaledDeltaTime * 2f);
		}

		private void UpdateProgress(float value) {
			// An unchanged value does nothing. Otherwise Update is also run directly, so
			// fakeProgress moves even on a frame where Update has not run yet.
			if (progress == value) { return; }

			progress = value;
			Update();
		}

		//__________________________________________________________________________________
		// 									LOAD 
		public void LoadLevel(string value, bool show = true) {
			// -1 is only a placeholder index; a non-null name makes LoadLevelAsync load by name.
			LoadLevel(-1, show, value);
		}

		public void LoadLevel(int value, bool show = true, string name = null) {
			if (asyncLoad != null || isWaiting) {
				return;
			}

			Debug.Log("LoadLevel: " + value);
			showDefault = show;
			//____________________________________
			fakeProgress = 0;
			UpdateProgress(0);

			isWaiting = true;
			StartCoroutine(LoadLevelAsync(value, name));
		}

		private IEnumerator LoadLevelAsync(int value, string name) {
			Debug.Log("OnLevelLoadStartEarly");
			onLevelLoadStartEarly();

			SetLoadingScreen(showDefault);
			yield return new WaitForSecondsRealtime(delay);
			isWaiting = false;

			if (asyncLoad != null) {
				Debug.Log("AnotherLoading exists!");
				yield break;
			}

			Debug.Log("OnLevelLoadStart");
			onLevelLoadStart();
			// loadedLevel briefly holds -1 for a load by name, until the load completes.
			asyncLoad = name == null ? SceneManager.LoadSceneAsync(value) : SceneManager.LoadSceneAsync(name);
			loadedLevel = value;
			while (!asyncLoad.isDone) {
				yield return new WaitForEndOfFrame();
				// Progress is read after each frame has rendered and feeds the progress field that
				// fakeProgress follows.
				UpdateProgress(asyncLoad.progress);
			}
			// A load by name learns the build index from the scene it opened.
			if (name != null) loadedLevel = SceneManager.GetActiveScene().buildIndex;
			// Cleared before the finish callbacks, so a LoadLevel call made from inside them is
			// accepted.
			asyncLoad = null;
			LevelLoadFinish();

			yield return new WaitForSecondsRealtime(delay);
			Debug.Log("OnLevelLoadFinishLate");
			onLevelLoadFinishLate();
			SetLoadingScreen(false);

			delay = defaultDelay;
			showDefault = true;
			yield return null;
		}

		//__________________________________________________________________________________
		private void LevelLoadFinish() {
			Debug.Log("LevelLoadFinish: " + loadedLevel);
			// Logs the name of the scene that has just become active.
			MnAnalytics.ins.LogScreen(SceneManager.GetActiveScene().name);
			onLevelLoadFinish();

			// Loading always ends unpaused.
			MnTime.ins.SetPause(false);
		}

		private void SetLoadingScreen(bool value) {
			// Time scale is forced to 1 both when the screen shows and when it hides.
			Time.timeScale = 1;
			isScreen = value;
			// Enabling tracks the screen, which limits Update to the time a load is visible.
			enabled = value;
			refLoadingScreen.SetActive(value);
		}
	}
}
