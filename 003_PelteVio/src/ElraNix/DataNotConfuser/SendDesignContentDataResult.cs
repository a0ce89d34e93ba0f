namespace ElraNix.DataNotConfuser
{
    /// <summary>The legacy service's reply to a design-content upload (missing from the tree; written from its
    /// callers): the id the design is kept under and the address of its QR code image.</summary>
    public class SendDesignContentDataResult : ReceiveData
    {
        public SendDesignContentData data;
    }

    public class SendDesignContentData : UIData
    {
        public string housdedesigncontentid;
        public string imageurl;
    }
}
