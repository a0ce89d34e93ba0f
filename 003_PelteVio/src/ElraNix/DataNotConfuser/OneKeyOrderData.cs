using System.Collections.Generic;

namespace ElraNix.DataNotConfuser
{
    /// <summary>
    /// The one-key purchase order, serialised into the request's order_data (missing from the tree; written from its
    /// callers): the goods and their counts, and the house they were placed in. The list is made by the caller.
    /// </summary>
    public class OneKeyOrderData : UIData
    {
        public List<SingleOrderData> order;
        public string house_id;
    }

    /// <summary>One line of a one-key order: a goods id and its count as text.</summary>
    public class SingleOrderData : UIData
    {
        public string goods_id;
        public string num;
    }
}
