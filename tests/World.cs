using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Game.Tests
{
    /// <summary>
    /// Each test starts from a fresh world: no objects, the clock at zero, the scripts' statics
    /// reloaded and a PlayerPrefs file of its own.
    /// </summary>
    public abstract class World : IDisposable
    {
        protected readonly string prefsPath = Path.Combine(Path.GetTempPath(), "game-tests-" + Guid.NewGuid().ToString("N") + ".prefs");

        protected World()
        {
            Host.printLog = false;
            Host.ReloadStatics(typeof(soltaLix.MnSave).Assembly);
            Host.Reset(prefsPath);
            Host.Exceptions.Clear();
        }

        /// <summary>A restart of the game: a new world whose PlayerPrefs are read back from the file.</summary>
        protected void Restart()
        {
            PlayerPrefs.Save();
            Host.ReloadStatics(typeof(soltaLix.MnSave).Assembly);
            Host.Reset(prefsPath);
            Host.Exceptions.Clear();
        }

        /// <summary>A new GameObject with one component, awake and enabled as in a scene.</summary>
        protected static T Make<T>(string name = null) where T : Component
        {
            return new GameObject(name ?? typeof(T).Name).AddComponent<T>();
        }

        public virtual void Dispose()
        {
            Exception[] thrown = Host.Exceptions.ToArray();
            Host.Reset(null);
            if (File.Exists(prefsPath)) File.Delete(prefsPath);
            Assert.Empty(thrown);
        }
    }
}
