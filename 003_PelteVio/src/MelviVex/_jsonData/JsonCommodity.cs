using System.Collections.Generic;

namespace MelviVex._jsonData
{
    /// <summary>A product of the furniture mall.</summary>
    public class JsonCommodity
    {
        public string id;
        public string name;
        public string catalog;
        public string brand;
        public string price_region;
        public string style;
        public string color;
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
