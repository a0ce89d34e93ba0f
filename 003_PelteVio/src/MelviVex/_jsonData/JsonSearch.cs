using System.Collections.Generic;

namespace MelviVex._jsonData
{
    /// <summary>A search hit: what it is (value_type: "2" a house type, "3" a sample house) and its id.</summary>
    public class JsonSearchInfo
    {
        public string value_type;
        public string value_id;
    }

    public class JsonSearchInfoMultiple
    {
        public string allcount;
        public List<JsonSearchInfo> infos;
    }

    /// <summary>A popular ("hot") item: value_id of value_type, marked by user_id.</summary>
    public class JsonHotItem
    {
        /// <summary>The kinds of value, as a favourite's.</summary>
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
        /// <summary>value_type as the enum: the string holds the member's name.</summary>
        public ValueType? Value_Type { get { return value_type == null ? (ValueType?)null : System.Enum.Parse<ValueType>(value_type); } set { value_type = value?.ToString(); } }
    }

    public class JsonHotItemMultiple
    {
        public string allcount;
        public List<JsonHotItem> infos;
    }

    /// <summary>A house image (v1705/houseimage/query).</summary>
    public class JsonHouseImage
    {
        public string id;
    }
}
