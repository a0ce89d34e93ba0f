using System;
using System.Threading;
using UnityEngine;

/// <summary>
/// A yield instruction that runs a blocking call (a synchronous service request) on a worker thread of the given
/// priority and keeps the coroutine waiting until the call has returned (missing from the tree; written from its
/// callers). An exception of the call is logged and ends the wait.
/// </summary>
public class WaitForAction : CustomYieldInstruction
{
    private volatile bool m_Done;

    public WaitForAction(Action _action, System.Threading.ThreadPriority _priority = System.Threading.ThreadPriority.Normal)
    {
        Thread thread = new Thread(() =>
        {
            try { _action(); }
            catch (Exception e) { Debug.LogError(e.ToString()); }
            finally { m_Done = true; }
        });
        thread.IsBackground = true;
        thread.Priority = _priority;
        thread.Start();
    }

    public override bool keepWaiting { get { return !m_Done; } }
}
