namespace ElraNix.DataNotConfuser
{
    /// <summary>The legacy service's reply to a design-content fetch (missing from the tree; written from its
    /// callers): the design, its content as escaped JSON in data.housedesigncontent.</summary>
    public class FetchDesignContentDataResult : ReceiveData
    {
        public DesignData data;
    }
}
