using System.Collections.Generic;

namespace MelviVex._jsonData
{
    /// <summary>A sample house (a design). from_id is the house type it was drawn on (sent as "house_id"),
    /// from_id2 the design it came from (sent as "from_id"); house_json is the 2D plan, samplehouse_3DJson the 3D
    /// house document.</summary>
    public class JsonSampleHouse
    {
        public string id;
        public string name;
        public string area;
        public string outline;
        public string style;
        public string styles;
        public string if_collect;
        public string belong_user;
        public string from_id;
        /// <summary>The house type as some replies name it; AutoInterface copies it to an empty from_id.</summary>
        public string house_id;
        public string from_id2;
        public string original_id;
        public string is_public;
        public string is_buy;
        public string effect_ids;
        public string panorama_ids;
        public string good_ids;
        public string img_house;
        public string designer_id;
        public string designer_name;
        public string softdecoration_totalprice;
        public string commission_total;
        public string house_json;
        public string samplehouse_3DJson;
        /// <summary>The effect pictures of the sample house (id, small and big image).</summary>
        public ElraNix.DataNotConfuser.HouseEffectImage[] pictures_effect;

        /// <summary>if_collect ("1" when the user has it among the favourites) as a bool.</summary>
        public bool If_Collect
        {
            get { return if_collect == "1"; }
            set { if_collect = value ? "1" : "0"; }
        }

        /// <summary>is_public ("1" when the design is published) as a bool (missing from the tree; written from its
        /// callers).</summary>
        public bool IsPublic
        {
            get { return is_public == "1"; }
            set { is_public = value ? "1" : "0"; }
        }

        /// <summary>is_buy ("1" for a design the user bought) as a bool (missing from the tree; written from its
        /// callers).</summary>
        public bool IsBuy
        {
            get { return is_buy == "1"; }
            set { is_buy = value ? "1" : "0"; }
        }
    }

    /// <summary>One page of sample houses; allcount (a number in a string) is the total.</summary>
    public class JsonSampleHouseMultiple
    {
        public string allcount;
        public List<JsonSampleHouse> infos;
    }

    /// <summary>A style in the popularity ranking of the show-flats.</summary>
    public class JsonSampleHouse_hotstyle
    {
        public string style_name;
        public string style_id;
    }

    public class JsonSampleHouse_hotstyles
    {
        public List<JsonSampleHouse_hotstyle> infos;
    }

    /// <summary>A photo of a sample house's album.</summary>
    public class JsonImage
    {
        public string id;
        public string image_big;
        public string image_small;

        /// <summary>The photo's id and images, for the log.</summary>
        public string toString()
        {
            return "JsonImage{id=" + id + ", image_big=" + image_big + ", image_small=" + image_small + "}";
        }
    }
}
