using System.Collections.Generic;

namespace ElraNix.DataNotConfuser
{
    /// <summary>The reply of a product's details (missing from the tree; written from its callers): the product,
    /// as the only item of data.</summary>
    public class ProductDetailsData2 : PreUIData
    {
        public List<ProductDetailsBaseData> data;
    }
}
