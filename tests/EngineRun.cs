// Test helpers: a fresh scene for each test and frames run as the Player runs them.
using System;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    public abstract class EngineRun : IDisposable
    {
        /// <summary>Each test run keeps the player's data (PlayerPrefs, caches) in a folder of its own, as a fresh install.</summary>
        static EngineRun()
        {
            if (Environment.GetEnvironmentVariable("UNITY_DATA_PATH") == null)
                Environment.SetEnvironmentVariable("UNITY_DATA_PATH", System.IO.Path.Combine(System.IO.Path.GetTempPath(), "house-tests-" + Environment.ProcessId));
        }

        protected EngineRun()
        {
            Engine.UnloadScene(false);
            UnityEngine.SceneManagement.SceneManager.s_sceneBuilder = null;
            Debug.logger.logEnabled = true;
            Engine.s_errorCount = 0;
            Engine.s_quitRequested = false;
        }
        public virtual void Dispose() { Engine.UnloadScene(false); }

        /// <summary>Runs n frames of dt seconds each.</summary>
        protected static void Frames(int n, float dt = 1f / 60)
        {
            for (int i = 0; i < n; i++) Engine.Frame(dt);
        }
        protected static int Errors { get { return Engine.s_errorCount; } }

        /// <summary>Starts the Player's first scene ("empty": the main screen and 3D design scene) from the Player's scene
        /// table and placeholders, as the Player does.</summary>
        protected static void StartMain()
        {
            UnityEngine.SceneManagement.SceneManager.s_sceneBuilder = Player.Scenes.Build;
            Player.Placeholders.Register();
            UnityEngine.SceneManagement.SceneManager.DoLoad(Player.Scenes.First);
        }

        static bool s_startHooksRun;
        /// <summary>Runs the program's [RuntimeInitializeOnLoadMethod] hooks of after the first scene's load once per
        /// test run, as the Player runs them once at its start (several register static event handlers); false when
        /// they had run before.</summary>
        protected static bool RunStartHooks()
        {
            if (s_startHooksRun) return false;
            s_startHooksRun = true;
            Engine.RunInitializeHooks(typeof(Create3DHouse).Assembly, RuntimeInitializeLoadType.AfterSceneLoad);
            return true;
        }
    }
}
