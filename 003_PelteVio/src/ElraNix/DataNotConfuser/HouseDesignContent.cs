using System;
using System.Collections.Generic;
using MelviVex._jsonData;

namespace ElraNix.DataNotConfuser
{
    /// <summary>
    /// One design as the 3D scene loads and saves it (missing from the tree; written from its callers): the floor
    /// plan (jsonHouseType) and the design (jsonSampleHouse) it comes from, the house's scene message, and what the
    /// design's saved JSON (the sample house's house_json) holds: where the first person stands, the placed
    /// products and the preset furniture's changes.
    /// </summary>
    public class HouseDesignContent : UIData
    {
        public JsonHouseType jsonHouseType;
        public JsonSampleHouse jsonSampleHouse;
        public HouseMessage housemessage;
        public FirstPersonData firstpersondata;
        public List<ProductInstanceList> productinstancelist;
        public List<PreProductInfo> preProductInfoList;

        /// <summary>Takes over everything another content holds (a design fetched and read elsewhere).</summary>
        public void setHouseDesignContent(HouseDesignContent _content)
        {
            jsonHouseType = _content.jsonHouseType;
            jsonSampleHouse = _content.jsonSampleHouse;
            housemessage = _content.housemessage;
            firstpersondata = _content.firstpersondata;
            productinstancelist = _content.productinstancelist;
            preProductInfoList = _content.preProductInfoList;
        }

        /// <summary>
        /// The content of a floor plan and, if given, one of its designs: the design's saved JSON read (an empty
        /// content when it has none or it does not parse), then the plan, the design and the plan's house
        /// message set on it.
        /// </summary>
        public static HouseDesignContent GetHouseDesignContent(JsonHouseType house, JsonSampleHouse samplehouse = null)
        {
            HouseDesignContent content = null;
            if (samplehouse != null && !string.IsNullOrEmpty(samplehouse.house_json))
            {
                try
                {
                    content = LitJson.JsonMapper.ToObject<HouseDesignContent>(samplehouse.house_json.Replace("\\\"", "\""));
                }
                catch (Exception ex)
                {
                    UnityEngine.Debug.LogError(ex.Message);
                }
            }
            if (content == null)
            {
                content = new HouseDesignContent();
            }
            content.jsonHouseType = house;
            content.jsonSampleHouse = samplehouse;
            if (house != null)
            {
                content.housemessage = new HouseMessage
                {
                    house_id = house.id,
                    name = house.name,
                    content = house.content,
                    asset_android = house.asset_android,
                    asset_ios = house.asset_ios,
                    asset_win = house.asset_win,
                    android_name = house.android_name,
                    ios_name = house.ios_name,
                    win_name = house.win_name,
                    style = house.style,
                    outline = house.outline,
                    area = house.area,
                    house_json = house.house_json,
                    house_2Djson = house.house_2Djson,
                    picture_front_cover = house.picture_front_cover,
                    update_time = house.update_time
                };
            }
            return content;
        }
    }

    /// <summary>A house as the scene loads it: its scene bundle per platform (asset_*, *_name), its data and rooms.</summary>
    public class HouseMessage : UIData
    {
        public string house_id;
        public string name;
        public string content;
        public string asset_android;
        public string asset_ios;
        public string asset_win;
        public string android_name;
        public string ios_name;
        public string win_name;
        public string style;
        public string outline;
        public string area;
        public string house_json;
        public string house_2Djson;
        public string picture_front_cover;
        public string update_time;
        public string shi_num;
        public string ting_num;
        public string wei_num;
        public string chu_num;
        public string qu_id;
    }

    /// <summary>Where the first person stands in a saved design: position and scale (x, y, z) and the camera's
    /// rotation (x, y, z, w).</summary>
    public class FirstPersonData : UIData
    {
        public double[] position;
        public double[] scale;
        public double[] rotation;
    }

    /// <summary>The placed copies of one product in a saved design. datatype: 0 none, 1 a model product
    /// (modelname, productid), 2 a picture, -1 not valid.</summary>
    public class ProductInstanceList : UIData
    {
        public int datatype;
        public string modelname;
        public string productid;
        public List<ProductInstanceInfo> objinstance;
    }

    /// <summary>One placed copy: its object name and transform.</summary>
    public class ProductInstanceInfo : UIData
    {
        public string name;
        public double[] position;
        public double[] rotation;
        public double[] scale;
    }

    /// <summary>A preset furniture item of the house scene in a saved design: isremove 1 if removed or hidden,
    /// else 0 with its transform.</summary>
    public class PreProductInfo : UIData
    {
        public int isremove;
        public string name;
        public double[] position;
        public double[] rotation;
        public double[] scale;
    }
}
