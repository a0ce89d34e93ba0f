namespace ElraNix.DataNotConfuser
{
    /// <summary>The reply of the order-status query (missing from the tree; written from its callers): code, message and the order's status.</summary>
    public class PayOrderResult : UIData
    {
        public string code;
        public string message;
        public PayOrderStatus data = new PayOrderStatus();
    }

    public class PayOrderStatus
    {
        public string status;
    }
}
