using System.Collections.Generic;

namespace ElraNix.DataNotConfuser
{
    /// <summary>A product's details as its picture list shows them and the details request answers them: the
    /// product's own fields and its pictures, the first being the cover (missing from the tree; written from its
    /// callers).</summary>
    public class ProductDetailsBaseData : ProductBaseData
    {
        public List<ProductPicture> goods_pictures;

        /// <summary>Copies the product's fields that the details carry into the given product (one placed in the
        /// scene, say); a field the details lack leaves the product's own.</summary>
        public void getProductBaseData(ProductBaseData _basedata)
        {
            _basedata.product_id = product_id ?? _basedata.product_id;
            _basedata.goods_id = goods_id ?? _basedata.goods_id;
            _basedata.goods_name = goods_name ?? _basedata.goods_name;
            _basedata.goods_thumb = goods_thumb ?? _basedata.goods_thumb;
            _basedata.goods_number = goods_number ?? _basedata.goods_number;
            _basedata.model_name = model_name ?? _basedata.model_name;
            _basedata.shop_price = shop_price ?? _basedata.shop_price;
            _basedata.specifications = specifications ?? _basedata.specifications;
            _basedata.if_collect = if_collect ?? _basedata.if_collect;
        }
    }

    /// <summary>One product picture on the mall domain: thumbnail and full image paths.</summary>
    public class ProductPicture : UIData
    {
        public string thumb_url;
        public string img_url;
    }
}
