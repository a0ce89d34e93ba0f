using System.Collections.Generic;

namespace MelviVex._jsonData
{
    /// <summary>A product of the furniture mall. goods_thumb is its picture, model_name its model bundle,
    /// texture_img and bump_img the diffuse and normal maps of a wallpaper; if_collect is "1" when the user has it
    /// among the favourites, and If_Collect reads and sets it as a bool.</summary>
    public class JsonCommodity
    {
        public string id;
        public string name;
        public string catalog;
        public string brand;
        public string price_region;
        public string style;
        public string color;
        public string goods_name;
        public string goods_thumb;
        public string goods_number;
        public string goods_sn;
        public string brand_name;
        public string model_brief;
        public string model_name;
        public string shop_price;
        public string specifications;
        public string texture_img;
        public string bump_img;
        public string if_collect;

        public bool If_Collect
        {
            get { return if_collect == "1"; }
            set { if_collect = value ? "1" : "0"; }
        }
    }

    /// <summary>One page of catalogue paths ("A-B-C"); allcount is the total.</summary>
    public class JsonCommodityCatlogs
    {
        public int allcount;
        public List<string> infos;
    }

    /// <summary>The brands and price ranges found in one catalogue.</summary>
    public class JsonPropertyPartition
    {
        public string[] key_brands;
        public string[] key_price_regions;
    }

    /// <summary>One page of products; allcount (a number in a string) is the total.</summary>
    public class JsonCommodityMultiple
    {
        public string allcount;
        public List<JsonCommodity> infos;
    }
}
