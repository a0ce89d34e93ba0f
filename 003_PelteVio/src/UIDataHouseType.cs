/*
 * Stores a user-created house type. Every field is a string, including the room counts, the region
 * and the public flag. IsPublic maps is_public to a bool, and JudgeDataNotNull defaults blank room
 * counts to "0".
 */
using UnityEngine;
using Newtonsoft.Json;
using System.Security.Cryptography;

/// <summary>
/// 用户创建的户型数据
/// </summary>
public class UIDataHouseType : UIDateBase
{
    public string name = null;//户型名称
    public string is_public = null;//当前楼盘是否是公有的

    public string region_province = null; //省
    public string region_city = null;//市
    public string region_country = null;//区
    public string pattern_bedroom = null;//居室
    public string pattern_livingroom = null;//客厅
    public string pattern_toilet = null;//卫生间
    public string pattern_kitchen = null;//厨房
    public string housing_estate = null;//小区
    public string area = null; //面积 
    public string area_comprising = null;
    public string[] styles = null;//风格
    public string picture_front_cover = null;//封面图片
    public string designer = null;//设计师名字
    public string softdecoration_totalprice = null;
    public string specification_design = null;//设计说明


    public UIDataHouseType()
    {

    }

    /// <summary>
    /// This reads true only when is_public is exactly "1"; null or any other value reads false. The
    /// setter writes "1" or "0".
    /// </summary>
    public bool IsPublic
    {
        get
        {
            return is_public == "1";
        }
        set
        {
            is_public = value ? "1" : "0";
        }
    }
    /// <summary>
    /// Only the four pattern_ room counts are defaulted. A null or empty count becomes "0", and the
    /// name and region fields are left as they are.
    /// </summary>
    public void JudgeDataNotNull()
    {
        if (string.IsNullOrEmpty(pattern_bedroom))
        {
            pattern_bedroom = "0";
        }
        if (string.IsNullOrEmpty(pattern_livingroom))
        {
            pattern_livingroom = "0";
        }
        if (string.IsNullOrEmpty(pattern_kitchen))
        {
            pattern_kitchen = "0";
        }
        if (string.IsNullOrEmpty(pattern_toilet))
        {
            pattern_toilet = "0";
        }

    }

}
