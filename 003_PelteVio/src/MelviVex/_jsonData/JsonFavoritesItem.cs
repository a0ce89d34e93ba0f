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
        public ValueType? value_type;
        public string value_id;
    }

    /// <summary>One page of favourites; allcount (a number in a string) is the total.</summary>
    public class JsonFavoritesItemMultiple
    {
        public string allcount;
        public List<JsonFavoritesItem> Infos;
    }
}
