namespace ElraNix.DataNotConfuser
{
    /// <summary>The legacy design-content service's reply envelope (missing from the tree; written from its callers):
    /// code "0" is success.</summary>
    public class ReceiveData : UIData
    {
        public string code;
    }
}
