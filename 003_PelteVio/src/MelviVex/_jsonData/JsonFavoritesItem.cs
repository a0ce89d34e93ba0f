using System.Collections.Generic;

namespace MelviVex._jsonData
{
    /// <summary>A favourite: the user's mark on a product, a house type or a sample house (value_id of value_type).</summary>
    public class JsonFavoritesItem
    {
        public enum ValueType
        {
            commodity,
            housetype,
            simplehouse
        }
        public string id;
        public string user_id;
        public string value_name;
        public string value_type;
        public string value_id;
        /// <summary>value_type as the enum AutoInterface sets: the string holds the member's name.</summary>
        public ValueType? Value_Type { get { return value_type == null ? (ValueType?)null : System.Enum.Parse<ValueType>(value_type); } set { value_type = value?.ToString(); } }
        /// <summary>The favourite product or sample house itself, as the list embeds it.</summary>
        public JsonCommodity value_data_commodity;
        public JsonSampleHouse value_data_simplehouse;
    }

    /// <summary>One page of favourites; allcount (a number in a string) is the total.</summary>
    public class JsonFavoritesItemMultiple
    {
        public string allcount;
        public List<JsonFavoritesItem> Infos;
    }
}
