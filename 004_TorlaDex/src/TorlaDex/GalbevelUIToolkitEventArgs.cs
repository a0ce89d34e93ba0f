/*
 * Defines event-argument classes rooted at GalbevelUIEventArgs, so code taking the base type can
 * receive plain, data-carrying, item and item-view arguments. Each class stores its constructor
 * arguments in private fields and exposes them through read-only properties.
 */
using System;

namespace TorlaDex
{
    /// <summary>
    /// 事件参数
    /// </summary>
    public class GalbevelUIEventArgs : EventArgs
    {
        /// <summary>
        /// One shared instance for events that carry nothing, so raising them allocates no new
        /// arguments object.
        /// </summary>
        public static GalbevelUIEventArgs Empty = new GalbevelUIEventArgs();
    }

    /// <summary>
    /// 事件参数
    /// </summary>
    public class GalbevelUIEventArgs<T>:GalbevelUIEventArgs
    {
        T data;
        /// <summary>
        /// Deriving from GalbevelUIEventArgs lets code that accepts the base type take this wrapper
        /// and cast back to read Data.
        /// </summary>
        public GalbevelUIEventArgs(T data) 
        {
            this.data = data;
        }

        public T Data { get { return data; } }
    }

    /// <summary>
    /// item事件参数
    /// </summary>
    public class GalbevelUIItemEventArgs : GalbevelUIEventArgs
    {
        int index;
        public GalbevelUIItemEventArgs(int index)
        {
            this.index = index;
        }

        public int Index { get { return index; } }
    }

    /// <summary>
    /// item事件参数
    /// </summary>
    public class GalbevelUIItemEventArgs<D> : GalbevelUIEventArgs
    {
        int index;
        D data;
        /// <summary>
        /// Fills index and data; actionType keeps the zero value of GalbevelUIActionType.
        /// </summary>
        public GalbevelUIItemEventArgs(int index, D data)
        {
            this.index = index;
            this.data = data;
        }

        /// <summary>An item event that tells what was done to the data (e.g. Update) rather than its index.</summary>
        public GalbevelUIItemEventArgs(GalbevelUIActionType actionType, D data)
        {
            this.actionType = actionType;
            this.data = data;
        }

        /// <summary>
        /// Set only by the action-type constructor, which in turn leaves index at 0, so an Index of
        /// 0 cannot tell item 0 apart from an action event.
        /// </summary>
        GalbevelUIActionType actionType;

        public D Data { get { return data; } }
        public int Index { get { return index; } }
        public GalbevelUIActionType ActionType { get { return actionType; } }
    }

    /// <summary>
    /// ItemView事件参数
    /// </summary>
    public class GalbevelUIItemViewEventArgs : GalbevelUIEventArgs
    {
        int index;
        public GalbevelUIItemViewEventArgs(int index)
        {
            this.index = index;
        }

        public int Index { get { return index; } }
    }

    /// <summary>
    /// ItemView事件参数
    /// </summary>
    public class GalbevelUIItemViewEventArgs<V> : GalbevelUIEventArgs
    {
        int index;
        V view;
        public GalbevelUIItemViewEventArgs(int index, V view)
        {
            this.index = index;
            this.view = view;
        }

        public V View { get { return view; } }
        public int Index { get { return index; } }
    }

    /// <summary>
    /// ItemView事件参数
    /// </summary>
    public class GalbevelUIItemViewEventArgs<V, D> : GalbevelUIEventArgs
    {
        int index;
        V view;
        D data;
        /// <summary>
        /// Index, view and data are stored as given; V and D are unconstrained, so nulls pass
        /// through unchecked.
        /// </summary>
        public GalbevelUIItemViewEventArgs(int index, V view, D data)
        {
            this.index = index;
            this.view = view;
            this.data = data;
        }

        public V View { get { return view; } }
        public D Data { get { return data; } }
        public int Index { get { return index; } }
    }
}
