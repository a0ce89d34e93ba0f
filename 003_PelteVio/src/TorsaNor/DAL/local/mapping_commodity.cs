/*
 * Unity components that describe shop commodities, with one empty subclass per category plus door
 * and window variants that also hold a model. Static helpers work over these components. On each
 * call they load every matching asset from Resources, filter by mulu or by type, and then either
 * return a fixed-size page or the first item whose url matches. A fixed list of category paths is
 * also provided.
 */
using System.Linq;
using UnityEngine;
using TorsaNor.DAL.common;
using EvteRex.Elements.Hard;

namespace TorsaNor.DAL.local
{
    #region ORM

    [AddComponentMenu("TorsaNor/Local/mapping_commodity")]
    public class LocalCommodity : MonoBehaviour, ICommodity
    {
        /// <summary>
        /// getAllCommodity compares this field for exact equality with its mulu argument.
        /// </summary>
        public string mulu;
        public string url;
        public string name;
        public string label;
        public string price;

        public Sprite icon;

        public Texture texture;

        /// <summary>
        /// A property view of the url field. GetCommodityByUrl reads the field directly, so both
        /// always see the same value.
        /// </summary>
        public string Url
        {
            get { return url; }
            set { url = value; }
        }
    }


    /// <summary>
    /// The empty subclasses hold no data of their own. Their type alone lets
    /// getAllCommodity&lt;T&gt; and GetCommodityByUrl&lt;T&gt; pick out one category.
    /// </summary>
    [AddComponentMenu("TorsaNor/Local/mapping_commodity_floor")]
    public class LocalCommodity_floor : LocalCommodity, ICommodity_floor
    {
    }
    [AddComponentMenu("TorsaNor/Local/mapping_commodity_wallpaper")]
    public class LocalCommodity_wallpaper : LocalCommodity, ICommodity_wallpaper
    {
    }
    [AddComponentMenu("TorsaNor/Local/mapping_commodity_skirtingline")]
    public class LocalCommodity_skirtingline : LocalCommodity, ICommodity_skirtingline
    {
    }
    
    [AddComponentMenu("TorsaNor/Local/mapping_commodity_fresco")]
    public class LocalCommodity_fresco : LocalCommodity,ICommodity_fresco
    {
    }
    
    [AddComponentMenu("TorsaNor/Local/mapping_commodity_door")]
    public class LocalCommodity_door:LocalCommodity
    {
        /// <summary>
        /// The door model linked to this commodity.
        /// </summary>
        public LocalModel_door door;
    }
    [AddComponentMenu("TorsaNor/Local/mapping_commodity_window")]
    public class LocalCommodity_window : LocalCommodity
    {
        public LocalModel_window window;
    }
    #endregion


    #region 对外业务函数

    public class LocalInterface
    {



        public static string[] getCommodityMulu()
        {
            // A new array is built on each call, so a caller can change the returned array without
            // affecting later calls.
            return new string[]{
            "家具城-卧室-床",
            "家具城-卧室-床垫",
            "家具城-卧室-卧室套装",
            "家具城-卧室-床头柜",
            "家具城-卧室-床尾凳",
            "家具城-卧室-梳妆台",
            "家具城-卧室-穿衣镜/衣帽架",
            "家具城-卧室-妆台镜/妆凳",
            "家具城-卧室-衣柜",
            "家具城-客厅-电视柜",
            "家具城-客厅-酒柜/装饰柜",
            "家具城-客厅-屏风",
            "家具城-客厅-古架/花架",
            "家具城-客厅-酒吧",
            "家具城-客厅-吧椅衣",
            "家具城-客厅-帽架",
            "家具城-客厅-厅柜",
            "家具城-客厅-茶椅",
            "家具城-客厅-休闲椅",
            "家具城-客厅-沙发",
            "家具城-客厅-斗柜",
            "家具城-客厅-茶几/边桌",
            "家具城-客厅-鞋柜",
            "家具城-客厅-玄关",
            "家具城-餐厅-餐桌",
            "家具城-餐厅-餐椅",
            "家具城-餐厅-餐厅套装",
            "家具城-书房-书桌/书台",
            "家具城-书房-书柜/书架",
            "家具城-书房-书椅/转椅",
            "家具城-儿童房-儿童床",
            "家具城-儿童房-儿童床垫",
            "地面-地板",
            "地面-地砖",
            "地面-地毯",
            "墙面-墙纸",
            "墙面-踢脚线",
            "窗帘-窗帘",
            "灯具-吊灯",
            "灯具-吸顶灯",
            "灯具-筒灯/射灯",
            "灯具-落地灯",
            "灯具-台灯",
            "灯具-LED灯/光源",
            "灯具-壁灯",
            "装饰类-画品",
            "装饰类-花品-仿真花",
            "装饰类-花品-仿真花",
            "装饰类-花品-仿真花",
            "装饰类-摆件-工艺品摆件",
            "装饰类-摆件-陶瓷摆件",
            "装饰类-摆件-铜制摆件",
            "装饰类-摆件-茶具",
            "装饰类-挂件-挂画",
            "装饰类-挂件-照片墙",
            "装饰类-挂件-相框",
            "装饰类-挂件-油画",
            "生活类-布艺-床上用品",
            "生活类-布艺-桌布",
            "生活类-布艺-抱枕/靠垫",
            "生活类-日用品-收纳用品",
            "生活类-日用品-雨伞雨具",
            "生活类-日用品-净化除味",
            "生活类-日用品-浴室用品",
            "生活类-日用品-洗晒/熨烫",
            "生活类-日用品-缝纫/针织用品",
            "生活类-日用品-清洁工具"
            };


        }

        public static LocalCommodity[] getAllCommodity(string mulu, int start, int lenth, out int count)
        {
            // Only LocalCommodity entries whose mulu matches are paged (all of them when mulu is empty),
            // and loading them all happens on each call.
            var all = Resources.LoadAll<LocalCommodity>(string.Empty).Where(c => string.IsNullOrEmpty(mulu) || c.mulu == mulu).ToArray();

            // count is the total number of matches, not the number of filled slots, so a caller
            // can work out how many pages there are.
            count = all.Length;

            // The page always has exactly lenth slots, and slots past the end of the matches stay
            // null. For example, with 5 matches, start 3 and lenth 4, the result is all[3],
            // all[4], null, null, and count is 5.
            var array = new LocalCommodity[lenth];
            for (int i = 0; i < lenth; i++)
            {
                // Only the upper bound is checked, so start must be zero or more.
                if (i + start < all.Length)
                {
                    array[i] = all[i + start];
                }
                else
                {
                    array[i] = null;
                }

            }

            return array;

        }

        public static T[] getAllCommodity<T>(string mulu, int start, int lenth, out int count) where T : LocalCommodity
        {
            // The same paging and mulu filtering as the non-generic version, limited to type
            // T.
            var all = Resources.LoadAll<T>(string.Empty).Where(c => string.IsNullOrEmpty(mulu) || c.mulu == mulu).ToArray();
            count = all.Length;


            // This builds the same fixed-size page as the non-generic version, so a start beyond
            // the last match yields an array of lenth nulls.
            var array = new T[lenth];
            for (int i = 0; i < lenth; i++)
            {
                if (i + start < all.Length)
                {
                    array[i] = all[i + start];
                }
                else
                {
                    array[i] = null;
                }
            }
            return array;
        }


        public static T GetCommodityByUrl<T>(string url) where T : LocalCommodity
        {
            // Loads every T asset on each call and returns the first one met whose url equals the
            // argument, or null when none does. If two assets share a url, only the first one met
            // can be returned.
            var all = Resources.LoadAll<T>(string.Empty);
            if (all != null)
            {
                foreach (var item in all)
                {
                    if (item.url == url)
                    {
                        return item;
                    }
                }
            }
            return null;
        }

    }
    #endregion



}
