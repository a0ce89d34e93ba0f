namespace ElraNix.DataNotConfuser
{
    /// <summary>
    /// The mall's reply when it needs its own sign-in (code 1003) to an order or profit-list request (missing from
    /// the tree; written from its callers): data.url_code is the one-time code of the browser's auto-login address.
    /// </summary>
    public class OrderUsernamePassword : PreUIData
    {
        public OrderUrlCode data;
    }

    public class OrderUrlCode : UIData
    {
        public string url_code;
    }
}
