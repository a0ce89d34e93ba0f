// Stand-ins for UnityEngine's Time, Debug, Application, the script attributes and SceneManager.
using System;
using System.Diagnostics;
using System.IO;

namespace UnityEngine
{
    public static class Time
    {
        static readonly Stopwatch s_clock = Stopwatch.StartNew();
        public static float time { get; private set; }
        public static float unscaledTime { get; private set; }
        public static float deltaTime { get; private set; }
        public static float unscaledDeltaTime { get; private set; }
        public static float fixedDeltaTime { get; set; } = 0.02f;
        public static float timeScale { get; set; } = 1f;
        public static int frameCount { get; private set; }
        public static float realtimeSinceStartup { get { return (float)s_clock.Elapsed.TotalSeconds; } }
        static float s_levelLoad;
        internal static void Advance(float dt)
        {
            frameCount++;
            unscaledDeltaTime = dt; unscaledTime += dt;
            deltaTime = dt * timeScale; time += deltaTime;
        }
        internal static void LevelLoaded() { s_levelLoad = time; }
    }

    public static class Debug
    {
        static readonly ILogger s_logger = new Logger();
        /// <summary>The logger Debug writes through: with logEnabled false, nothing is written.</summary>
        public static ILogger logger { get { return s_logger; } }
        /// <summary>
        /// context is ignored and the message goes to standard output behind its kind prefix,
        /// unlike Unity, which ties the context object to the log entry.
        /// </summary>
        static void Write(string kind, object message, Object context)
        {
            if (!s_logger.logEnabled) return;
            Console.WriteLine(kind + (message == null ? "Null" : message.ToString()));
        }
        public static void Log(object message) { Write("", message, null); }
        public static void LogWarning(object message) { Write("Warning: ", message, null); }
        public static void LogError(object message) { Engine.s_errorCount++; Write("Error: ", message, null); }
        public static void LogException(Exception exception) { Engine.s_errorCount++; Write("Exception: ", exception, null); }
        public static void DrawLine(Vector3 start, Vector3 end) { }
        public static void DrawLine(Vector3 start, Vector3 end, Color color) { }
        public static void DrawRay(Vector3 start, Vector3 dir) { }
        public static void DrawRay(Vector3 start, Vector3 dir, Color color) { }
    }

    /// <summary>A log handler's switch: logEnabled (true by default) tells whether its messages are written.</summary>
    public interface ILogger
    {
        bool logEnabled { get; set; }
    }

    public class Logger : ILogger
    {
        public bool logEnabled { get; set; } = true;
    }

    public enum RuntimePlatform { WindowsPlayer = 2, WindowsEditor = 7, IPhonePlayer = 8, Android = 11, LinuxPlayer = 13 }

    public static class Application
    {
        static string s_data;
        /// <summary>
        /// These give fixed values, unlike Unity, where they depend on whether the editor or a
        /// player runs, its platform and the version in the project's settings.
        /// </summary>
        public static bool isPlaying { get { return true; } }
        public static bool isEditor { get { return false; } }
        public static RuntimePlatform platform { get { return RuntimePlatform.LinuxPlayer; } }
        public static string version { get { return "1.0"; } }
        /// <summary>The folder that stands for the player's data: UNITY_DATA_PATH, else a folder under the temp directory.</summary>
        public static string dataPath
        {
            get
            {
                if (s_data == null)
                {
                    s_data = Environment.GetEnvironmentVariable("UNITY_DATA_PATH") ?? Path.Combine(Path.GetTempPath(), "unity-standin");
                    Directory.CreateDirectory(s_data);
                }
                return s_data;
            }
            internal set { s_data = value; Directory.CreateDirectory(value); }
        }
        /// <summary>
        /// The folder is a subfolder named persistent under dataPath, unlike Unity, where it is a
        /// per-user folder apart from the data folder.
        /// </summary>
        public static string persistentDataPath { get { return Dir("persistent"); } }
        static string Dir(string name) { string d = Path.Combine(dataPath, name); Directory.CreateDirectory(d); return d; }
        public static void Quit() { Engine.s_quitRequested = true; }
        /// <summary>
        /// The URL is only logged, never opened, unlike Unity, which hands it to the system to
        /// open.
        /// </summary>
        public static void OpenURL(string url) { Debug.Log("OpenURL: " + url); }
    }

    public enum RuntimeInitializeLoadType { AfterSceneLoad, BeforeSceneLoad }

    [AttributeUsage(AttributeTargets.Method)]
    public class RuntimeInitializeOnLoadMethodAttribute : Attribute
    {
        public RuntimeInitializeLoadType loadType { get; }
        public RuntimeInitializeOnLoadMethodAttribute() : this(RuntimeInitializeLoadType.AfterSceneLoad) { }
        public RuntimeInitializeOnLoadMethodAttribute(RuntimeInitializeLoadType loadType) { this.loadType = loadType; }
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class RequireComponent : Attribute
    {
        public Type m_Type0, m_Type1, m_Type2;
        public RequireComponent(Type requiredComponent) { m_Type0 = requiredComponent; }
        public RequireComponent(Type requiredComponent, Type requiredComponent2) { m_Type0 = requiredComponent; m_Type1 = requiredComponent2; }
    }
    [AttributeUsage(AttributeTargets.Class)] public sealed class AddComponentMenu : Attribute { public AddComponentMenu(string menuName) { } }
    [AttributeUsage(AttributeTargets.Class)] public sealed class DisallowMultipleComponent : Attribute { }
    [AttributeUsage(AttributeTargets.Class)] public sealed class ExecuteInEditMode : Attribute { }
    [AttributeUsage(AttributeTargets.Field)] public sealed class SerializeField : Attribute { }
    public sealed class HideInInspector : Attribute { }
    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)] public class HeaderAttribute : Attribute { public HeaderAttribute(string header) { } }
    [AttributeUsage(AttributeTargets.Field)] public class TooltipAttribute : Attribute { public TooltipAttribute(string tooltip) { } }
}

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode { Single }

    public struct Scene
    {
        internal string m_name;
        public string name { get { return m_name; } }
        public GameObject[] GetRootGameObjects() { return Engine.RootObjects(); }
    }

    public static class SceneManager
    {
        static Scene s_active = new Scene { m_name = "" };
        /// <summary>Builds a scene's root objects from its name; the Player sets it from its scene table.</summary>
        internal static Action<string> s_sceneBuilder;
        public static event Action<Scene, LoadSceneMode> sceneLoaded;
        public static Scene GetActiveScene() { return s_active; }
        public static void LoadScene(string sceneName) { LoadScene(sceneName, LoadSceneMode.Single); }
        /// <summary>
        /// mode is ignored and every load replaces the scene, unlike Unity, which can also load a
        /// scene additively.
        /// </summary>
        public static void LoadScene(string sceneName, LoadSceneMode mode) { Engine.s_pendingScene = sceneName; }
        /// <summary>Unloads an additively loaded scene; one scene is loaded at a time here, and the only scene can't be unloaded: false.</summary>
        public static bool UnloadScene(string sceneName) { return false; }
        public static AsyncOperation LoadSceneAsync(string sceneName) { return LoadSceneAsync(sceneName, LoadSceneMode.Single); }
        public static AsyncOperation LoadSceneAsync(string sceneName, LoadSceneMode mode)
        {
            LoadScene(sceneName, mode);
            var op = new AsyncOperation();
            op.m_isDone = () => s_active.m_name == sceneName && Engine.s_pendingScene == null;
            return op;
        }
        internal static void DoLoad(string sceneName)
        {
            Engine.UnloadScene(true);
            s_active = new Scene { m_name = sceneName };
            Time.LevelLoaded();
            s_sceneBuilder?.Invoke(sceneName);
            sceneLoaded?.Invoke(s_active, LoadSceneMode.Single);
        }
    }
}
