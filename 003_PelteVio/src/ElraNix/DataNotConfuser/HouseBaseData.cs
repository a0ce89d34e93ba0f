namespace ElraNix.DataNotConfuser
{
    /// <summary>One house (floor plan or design) of a list as its cards show it (missing from the tree; written
    /// from its callers): id, name, area (m²), outline text, address, cover image path, if_collect "1" when it is
    /// among the user's favourites, the room counts (bedrooms, living rooms, toilets, kitchens), the plan's 2D
    /// drawing JSON and its big effect picture. askproperty names these fields for a request that asks for them.</summary>
    public class HouseBaseData : UIData
    {
        public const string askproperty = "house_id,name,area,outline,address,img_house,if_collect,shi_num,ting_num,wei_num,chu_num,paint2djson,effect_img_big";

        public string house_id;
        public string name;
        public string area;
        public string outline;
        public string address;
        public string img_house;
        public string if_collect;
        public string shi_num;
        public string ting_num;
        public string wei_num;
        public string chu_num;
        public string paint2djson;
        public string effect_img_big;
    }
}
