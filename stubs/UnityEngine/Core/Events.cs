// Stand-in for UnityEngine.Events (UnityEvent, UnityEvent<T...>, UnityAction): listeners added at run time,
// called in the order added. Instantiate gives the copy an event of its own (no run-time listeners), as the
// engine copies only serialized data.
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);

    [Serializable]
    public abstract class UnityEventBase : ISerializedCopy
    {
        object ISerializedCopy.CopyForClone() { return Activator.CreateInstance(GetType()); }
        public abstract void RemoveAllListeners();
    }

    [Serializable]
    public class UnityEvent : UnityEventBase
    {
        readonly List<UnityAction> m_calls = new List<UnityAction>();
        public void AddListener(UnityAction call) { m_calls.Add(call); }
        public void RemoveListener(UnityAction call) { m_calls.Remove(call); }
        public override void RemoveAllListeners() { m_calls.Clear(); }
        public void Invoke() { foreach (UnityAction c in m_calls.ToArray()) c(); }
    }

    [Serializable]
    public class UnityEvent<T0> : UnityEventBase
    {
        readonly List<UnityAction<T0>> m_calls = new List<UnityAction<T0>>();
        public void AddListener(UnityAction<T0> call) { m_calls.Add(call); }
        public void RemoveListener(UnityAction<T0> call) { m_calls.Remove(call); }
        public override void RemoveAllListeners() { m_calls.Clear(); }
        public void Invoke(T0 arg0) { foreach (UnityAction<T0> c in m_calls.ToArray()) c(arg0); }
    }
}
