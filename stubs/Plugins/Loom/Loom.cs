// Stand-in for Loom, the main-thread dispatcher snippet Unity projects carry: RunAsync starts work on a worker
// thread, QueueOnMainThread and RunAsyncWithMainThread hand an action to the main thread, where the Loom component
// runs the queue in its Update. Current is the Loom of the running program, made on first use (RunAsync makes it
// on the calling thread before it starts the worker).
using System;
using System.Collections.Generic;
using System.Threading;
using UnityEngine;

public class Loom : MonoBehaviour
{
    private static Loom s_current;
    private static readonly List<Action> s_queue = new List<Action>();

    public static Loom Current
    {
        get
        {
            if (s_current == null) s_current = new GameObject("Loom").AddComponent<Loom>();
            return s_current;
        }
    }

    public static Thread RunAsync(Action a)
    {
        Loom current = Current;
        Thread thread = new Thread(() =>
        {
            try { a(); }
            catch (Exception e) { Debug.LogError(e.ToString()); }
        });
        thread.IsBackground = true;
        thread.Start();
        return thread;
    }

    public static void RunAsyncWithMainThread(Action a)
    {
        QueueOnMainThread(a);
    }

    public static void QueueOnMainThread(Action action)
    {
        Loom unused = Current;
        lock (s_queue) s_queue.Add(action);
    }

    void Update()
    {
        Action[] actions;
        lock (s_queue) { actions = s_queue.ToArray(); s_queue.Clear(); }
        foreach (Action action in actions)
        {
            try { action(); }
            catch (Exception e) { Debug.LogException(e); }   // as the engine logs it; the queue's other actions still run
        }
    }
}
