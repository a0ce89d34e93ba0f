namespace UnityEngine
{
    /// <summary>
    /// (missing from the tree; written from its callers) rectTransform(): the RectTransform of a UI component
    /// (a Button has no rectTransform property of its own), null when the object is not laid out by one.
    /// </summary>
    public static class ComponentEX
    {
        public static RectTransform rectTransform(this Component component)
        {
            return component.transform as RectTransform;
        }
    }
}
