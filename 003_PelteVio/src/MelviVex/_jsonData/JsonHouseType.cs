using System.Collections.Generic;

namespace MelviVex._jsonData
{
    /// <summary>A house type (a floor plan, "产品安装" in the comments): its 2D plan (house_2Djson), the scene bundle
    /// per platform (asset_*, *_name), where it is (region_*, housing_estate), its rooms (pattern_*) and owner.
    /// is_public is "1" for a public plan; IsPublic reads and sets it as a bool.</summary>
    public class JsonHouseType
    {
        public string id;
        public string name;
        public string content;
        public string area;
        public string style;
        public string outline;
        public string house_json;
        public string house_2Djson;
        public string update_time;
        public string picture_front_cover;
        public string asset_win;
        public string asset_ios;
        public string asset_android;
        public string win_name;
        public string ios_name;
        public string android_name;
        public string region_province;
        public string region_city;
        public string region_area;
        public string housing_estate;
        public string pattern_bedroom;
        public string pattern_living_room;
        public string pattern_kitchen;
        public string pattern_toilet;
        public string specification_design;
        public string is_public;
        public string belong_user;
        /// <summary>Inside (usable) area, as area is the built area.</summary>
        public string area_comprising;
        /// <summary>The id of the user the record belongs to, compared with the token's user_id.</summary>
        public string userid;

        public bool IsPublic
        {
            get { return is_public == "1"; }
            set { is_public = value ? "1" : "0"; }
        }

        /// <summary>"1" when the user has the plan among the favourites; If_Collect reads and sets it as a bool.</summary>
        public string if_collect;

        public bool If_Collect
        {
            get { return if_collect == "1"; }
            set { if_collect = value ? "1" : "0"; }
        }

        /// <summary>The fields that are set, for the log.</summary>
        public string toString()
        {
            var parts = new List<string>();
            foreach (var f in typeof(JsonHouseType).GetFields())
            {
                object v = f.GetValue(this);
                if (v != null) parts.Add(f.Name + "=" + v);
            }
            return "JsonHouseType{" + string.Join(", ", parts) + "}";
        }
    }

    /// <summary>One page of house types; allcount (a number in a string) is the total.</summary>
    public class JsonHouseTypeMultiple
    {
        public string allcount;
        public List<JsonHouseType> infos;
    }
}
