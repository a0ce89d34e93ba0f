/*
 * Stores a sample house as string fields. Unlike UIDataHouseType, it keeps IsPublic as a separate
 * bool beside the is_public string, and JudgeDataNotNull defaults blank room counts to "0".
 */
using UnityEngine;
using Newtonsoft.Json;

/// <summary>
/// 样板房的数据
/// </summary>
public class UIDataSampleHouse : UIDateBase
{
    public string name = null;
    public string area = null;
    public string area_comprising = null;
    public string img_house = null;
    public string[] styles = null;

    /// <summary>
    /// 是否公开
    /// </summary>
    public string is_public = null;
    public string pattern_bedroom = null;
    public string pattern_livingroom = null;
    public string pattern_toilet = null;
    public string pattern_kitchen = null;
    public string designer_name = null;
    public string softdecoration_totalprice = null;
    public string specification_design = null;
    public string commission_total = null;
    public string region_province = null;
    public string region_city = null;
    public string region_country = null;
    public string housing_estate = null;
    /// <summary>
    /// Nothing in this class links this bool to the is_public string, so each one must be set on
    /// its own.
    /// </summary>
    public bool IsPublic = false;

    public UIDataSampleHouse()
    {
    }

    /// <summary>
    /// A null or empty room count becomes "0". All other fields are left unchanged.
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
