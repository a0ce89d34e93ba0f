/*
 * Search-result record that holds lookup keys and display text as strings, plus two flags.
 * hasHouse2dJson starts true and hasPaintHouseData starts false.
 */
using UnityEngine;
using Newtonsoft.Json;

public class UIDataSearchHourceType : UIDateBase
{
    public string house_id = null;
    public string searchFamilyType = null;
    public string familyTypeName = null;
    public string stype = null;
    public string imageURL = null;

    public string styleTitle = null;
    public string region_province = null;
    public string region_city = null;
    public string region_country = null;
    public string aress = null;
    public string buildingArea = null;
    public string pattern_bedroom = null;
    public string pattern_livingroom = null;
    /// <summary>
    /// These two fields have no initialiser but still start as null, as reference-type fields.
    /// </summary>
    public string pattern_kitchen;
    public string pattern_toilet;
    public string insideSpace = null;
    public  bool hasPaintHouseData = false;
    public string specification_design = null;
    public bool hasHouse2dJson = true;
    public UIDataSearchHourceType()
    {
    }

}
