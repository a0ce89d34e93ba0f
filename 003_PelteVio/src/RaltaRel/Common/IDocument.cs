namespace RaltaRel.Common
{
    /// <summary>
    /// Marks a document that holds elements.
    /// </summary>
    public interface IDocument
    {
    }
}
