/*
 * Wraps one event payload of any type T as standard EventArgs, settable after construction.
 */
using System;
using UnityEngine.EventSystems;

namespace NorreVia.EventSystems
{
    public class UnityEventArgs<T> : EventArgs
    {
        public UnityEventArgs(T eventdata)
        {
            this.EventData = eventdata;
        }

        public T EventData { get; set; }
    }
}
