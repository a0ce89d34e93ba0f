/*
 * Event contract for a collection that reports its changes.
 */
namespace PlatformSupport.Collections.ObjectModel
{
    public interface INotifyCollectionChanged
    {
        event NotifyCollectionChangedEventHandler CollectionChanged;
    }

    /// <summary>
    /// A separate type from the Specialized delegate with the same name and signature; an instance
    /// of one can't be assigned to the other.
    /// </summary>
    public delegate void NotifyCollectionChangedEventHandler(object sender, PlatformSupport.Collections.Specialized.NotifyCollectionChangedEventArgs e);
}
