using System;

namespace PlatformSupport.Collections.Specialized
{
    /// <summary>
    /// What changed in a collection, for the NotifyCollectionChangedEventHandler delegates.
    /// </summary>
    public class NotifyCollectionChangedEventArgs : EventArgs
    {
        public NotifyCollectionChangedAction Action { get; private set; }

        public NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction action)
        {
            Action = action;
        }
    }
}
