namespace TorlaDex
{
    /// <summary>
    /// A view that shows a collection of item views of type V, addressed by item index.
    /// </summary>
    public interface IGalbevelUICollectionView<V>
    {
        int ItemCount { get; set; }
        V FindItemView(int index);
        V[] FindAllDisplayedItemView();
        int FindItemIndex(V view);
    }
}
