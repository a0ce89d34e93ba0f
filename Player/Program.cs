// The start: does Unity's part and no more. It registers the blank placeholders of the missing art and prefabs,
// runs the [RuntimeInitializeOnLoadMethod] hooks, builds the first scene from the scene table, and runs frames until Application.Quit() or the count given with -frames N.
using System;
using System.Diagnostics;
using System.Threading;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace Player
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            int frames = -1;
            string scene = Scenes.First;
            for (int i = 0; i + 1 < args.Length; i++)
            {
                if (args[i] == "-frames") frames = int.Parse(args[++i]);
                else if (args[i] == "-scene") scene = args[++i];
            }
            SceneManager.s_sceneBuilder = Scenes.Build;
            Placeholders.Register();
            var code = System.Reflection.Assembly.Load("Assembly-CSharp");
            Engine.RunInitializeHooks(code, RuntimeInitializeLoadType.BeforeSceneLoad);
            SceneManager.DoLoad(scene);
            Engine.RunInitializeHooks(code, RuntimeInitializeLoadType.AfterSceneLoad);
            Console.WriteLine("Player: scene '" + scene + "' loaded");

            var clock = Stopwatch.StartNew();
            double last = 0;
            int n = 0;
            while (!Engine.s_quitRequested && (frames < 0 || n < frames))
            {
                Thread.Sleep(Math.Max(0, (int)(1000.0 / 60 - (clock.Elapsed.TotalMilliseconds - last * 1000))));
                double now = clock.Elapsed.TotalSeconds;
                Engine.Frame((float)(now - last));
                last = now;
                n++;
            }
            Engine.SendToAll("OnApplicationQuit");
            Console.WriteLine("Player: quit after " + n + " frames");
            return 0;
        }
    }
}
