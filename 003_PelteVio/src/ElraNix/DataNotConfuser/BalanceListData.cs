using System.Collections.Generic;

namespace ElraNix.DataNotConfuser
{
    /// <summary>The reply of the balance (spending) list (missing from the tree; written from its callers): the
    /// code, and in data the account balance, the number of all records and one page of them.</summary>
    public class BalanceListData : PreUIData
    {
        public BalancePageData data;
    }

    /// <summary>The balance and one page of spending records.</summary>
    public class BalancePageData : UIData
    {
        public string balance;
        public string count;
        public List<CostData> list;
    }
}
