/*
 * Runs queued callback-style jobs a few at a time from a lazily created helper object's per-frame
 * Update. Jobs go into a high- or low-priority FIFO queue, and each job receives a completion
 * callback that it must invoke when it is finished. Update starts at most one job per frame, and
 * while any high-priority job is waiting, it takes only from the high-priority queue. A shared
 * counter tracks jobs that have started but not yet reported done, and no new job starts while
 * that counter is at the cap.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace TorsaNor
{
    public class ElementBehaviourHelper : MonoBehaviour
    {

        private static ElementBehaviourHelper instance = null;
        private static Queue<Action<Action>> stack_AsyncRefresh_HighPriority = new Queue<Action<Action>>();
        private static Queue<Action<Action>> stack_AsyncRefresh_LowPriority = new Queue<Action<Action>>();
        /// <summary>
        /// Cap on jobs started and not yet reported done, which runtimeThread counts; these are not
        /// OS threads, since each job is invoked inside Update.
        /// </summary>
        private static int maxThread = 8;
        private static int runtimeThread = 0;
        /// <summary>
        /// These public fields are copies of the static state refreshed every Update; up counts
        /// frames modulo 10000, so after frame 9999 it returns to 0.
        /// </summary>
        public int h_task;
        public int l_task;
        public int up;
        public int _maxThread;
        public int _runtimeThread;
        /// <summary>
        /// Creates the helper only once; DontDestroyOnLoad keeps its Update running across scene
        /// loads.
        /// </summary>
        static private void _init() {
            if (instance == null)
            {
                GameObject obj = new GameObject("ElementHelper");
                instance = obj.AddComponent<ElementBehaviourHelper>();
                DontDestroyOnLoad(obj);
            }
        }
        /// <summary>
        /// Enqueuing alone runs nothing; the job starts on a later Update when a slot is free.
        /// </summary>
        static public void AsyncTask_HighPriority(Action<Action> action)
        {
            _init();
            stack_AsyncRefresh_HighPriority.Enqueue(action);
        }
        static public void AsyncTask_LowPriority(Action<Action> action)
        {
            _init();
            stack_AsyncRefresh_LowPriority.Enqueue(action);
        }
        /// <summary>
        /// The work still to do: the queued items and those started and not finished.
        /// </summary>
        static public int CurrentTaskCount { get { _init(); return stack_AsyncRefresh_HighPriority.Count + stack_AsyncRefresh_LowPriority.Count + runtimeThread; } }
        /// <summary>
        /// Drops queued jobs, resets the running count and stops coroutines started on the helper.
        /// </summary>
        static public void ClearAllTask()
        {
            _init();
            stack_AsyncRefresh_HighPriority.Clear();
            stack_AsyncRefresh_LowPriority.Clear();
            runtimeThread = 0;
            instance.StopAllCoroutines();
        }
        public virtual void Update()
        {
            _maxThread = maxThread;
            _runtimeThread = runtimeThread;
            h_task = stack_AsyncRefresh_HighPriority.Count;
            l_task = stack_AsyncRefresh_LowPriority.Count;
            up++;
            up %= 10000;
            // While this queue is non-empty, low-priority jobs wait even when the cap blocks
            // high-priority ones.
            if (stack_AsyncRefresh_HighPriority.Count > 0)
            {   //有优先任务时优先执行优先任务

                if (stack_AsyncRefresh_HighPriority.Count > 0 && runtimeThread < maxThread)
                {
                    // Counted before the call, so a job that invokes its callback immediately
                    // leaves the count where it was.
                    runtimeThread++;
                    Action<Action> dofunc = stack_AsyncRefresh_HighPriority.Dequeue();
                    try
                    {
                        if (dofunc != null)
                            dofunc(() =>
                            {
                                runtimeThread--;
                            });
                        else
                            runtimeThread--;
                    }
                    catch (Exception e)
                    {
                        // A job that throws is counted as finished.
                        runtimeThread--;
                        Debug.Log(e);
                    }
                }
            }
            else if (stack_AsyncRefresh_LowPriority.Count > 0 && runtimeThread < maxThread)
            {
                runtimeThread++;
                Action<Action> dofunc = stack_AsyncRefresh_LowPriority.Dequeue();
                try
                {
                    if (dofunc != null)
                        dofunc(() =>
                        {
                            runtimeThread--;
                        });
                    else
                    {
                        // Unlike the high-priority branch, a null entry here is logged as an
                        // error.
                        Debug.LogError("遇到一个空的Action!");
                        runtimeThread--;
                    }
                }
                catch (Exception e)
                {
                    runtimeThread--;
                    Debug.LogError(e.ToString());
                }
            }
        }
    }
}
