using System.Collections.Generic;

namespace ElraNix.DataNotConfuser
{
    /// <summary>A product's details as its picture list shows them: the pictures, the first being the cover
    /// (missing from the tree; written from its callers).</summary>
    public class ProductDetailsBaseData : UIData
    {
        public List<ProductPicture> goods_pictures;
    }

    /// <summary>One product picture on the mall domain: thumbnail and full image paths.</summary>
    public class ProductPicture : UIData
    {
        public string thumb_url;
        public string img_url;
    }
}
