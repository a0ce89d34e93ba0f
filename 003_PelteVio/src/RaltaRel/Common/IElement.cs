namespace RaltaRel.Common
{
    /// <summary>
    /// Marks an element that a document holds.
    /// </summary>
    public interface IElement
    {
    }
}
