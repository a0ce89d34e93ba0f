/*
 * Holds the checklist of flags for saving a painted house as a template room, and a UI data type
 * that adds a texture, an image path and an inside area to UIDateBase.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using TorlaDex.Components;
using GalbeZo;
using TorlaDex;
using PelteVio;
using MelviVex;

namespace TorlaDex.Components.Complex
{
    //判断是否满足样板间保存条件所需的所有信息
    public class SavePaintHouseDataValid
    {
        public bool hasName;//设计的名称
        public bool hasCoverImage;//图片封面

        public bool hasProvince;//省
        public bool hasCity;//市
        public bool hasCountry;//区
        public bool hasCommunity;//小区

        public bool hasBedroom;
        public bool hasLivingroom;
        public bool hasKitchenroom;
        public bool hasToiletroom;

        public bool hasToggle;//设计发布或设计为私有

        public SavePaintHouseDataValid()
        { 
                
        }

        /// <summary>
        /// True only when the name, all three region parts, the community and all four room flags
        /// are set; hasCoverImage and hasToggle do not count.
        /// </summary>
        public bool IsValid()
        {
            return hasName && hasProvince && hasCity && hasCountry && hasCommunity
                 && hasBedroom && hasLivingroom && hasKitchenroom && hasToiletroom;
        }
    }
    /// <summary>
    /// 保存户型数据到样板间设计
    /// </summary>
    public class UIDataInSavePaintHouseDataPanel : UIDateBase
    {
        public Texture2D imageTexture;
        public string imagePath;
        public string areaHouseInside;//需要保存的内部面积
    }
}
