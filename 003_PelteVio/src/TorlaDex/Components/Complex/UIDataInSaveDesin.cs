/*
 * Holds a saved design's details as strings, with images and styles as arrays, and extends
 * UIDateBase.
 */
using ElraNix;

namespace TorlaDex.Components.Complex
{
    public class UIDataInSaveDesin : global::UIDateBase
    {
        public string designName;
        public string[] images;
        public string imageURL;
        public string[] styles;

        // 区域信息
        public string region_province;
        public string region_city;
        public string region_country;
        // 小区信息
        public string housing_estate;

        // 户型信息
        public string pattern_bedroom;
        public string pattern_livingroom;
        public string pattern_toilet;
        public string pattern_kitchen;
        public string area;
        public string area_comprising;
        // 是否是公开
        public string is_public;
        // 设计说明
        public string specification_design;

        /// <summary>
        /// Maps is_public both ways. Only "1" reads as true, so null or any other text reads false,
        /// and setting the property writes "1" or "0".
        /// </summary>
        public bool IsPublic
        {
            get
            {
                return is_public == "1";
            }
            set
            {
                is_public = value == true ? "1" : "0";
            }
        }
    }

}
