using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace RaltaRel.Common
{
    /// <summary>
    /// Property store with change notification: a property reads GetValue&lt;T&gt;() and writes
    /// SetValue(value), keyed by its own name. A write that changes the value raises
    /// PropertyChanging before the change and PropertyChanged after it; an equal value raises
    /// nothing.
    /// </summary>
    [Serializable]
    public abstract class BindableBase : INotifyPropertyChanging, INotifyPropertyChanged
    {
        readonly Dictionary<string, object> values = new Dictionary<string, object>();

        [field: NonSerialized]
        public event PropertyChangingEventHandler PropertyChanging;
        [field: NonSerialized]
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// The stored value, or default(T) when the property was never set.
        /// </summary>
        protected T GetValue<T>([CallerMemberName] string propertyName = null)
        {
            object value;
            if (propertyName != null && values.TryGetValue(propertyName, out value) && value is T)
                return (T)value;
            return default(T);
        }

        /// <summary>
        /// Returns false, and raises nothing, when the value equals the stored one.
        /// </summary>
        protected bool SetValue<T>(T value, [CallerMemberName] string propertyName = null)
        {
            if (propertyName == null)
                throw new ArgumentNullException("propertyName");
            if (EqualityComparer<T>.Default.Equals(GetValue<T>(propertyName), value) && values.ContainsKey(propertyName))
                return false;
            OnPropertyChanging(propertyName);
            values[propertyName] = value;
            OnPropertyChanged(propertyName);
            return true;
        }

        protected virtual void OnPropertyChanging(string propertyName)
        {
            PropertyChanging?.Invoke(this, new PropertyChangingEventArgs(propertyName));
        }

        protected virtual void OnPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
