namespace ElraNix.DataNotConfuser
{
    /// <summary>
    /// One product of the mall as the server sends it (the field names are its JSON keys), and the data a placed
    /// model of it carries. specifications holds the size text ("...：L*W*H" in cm); shop_price the price text;
    /// if_collect "1" when the user has it among the favourites.
    /// </summary>
    public class ProductBaseData : UIData
    {
        public string product_id;
        public string goods_id;
        public string goods_name;
        public string goods_thumb;
        public string goods_number;
        public string model_name;
        public string shop_price;
        public string specifications;
        public string if_collect;
    }
}
