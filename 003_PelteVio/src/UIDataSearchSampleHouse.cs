/*
 * Extends the search-result record with a styles array and a soft-decoration price.
 */
using UnityEngine;
using Newtonsoft.Json;


public class UIDataSearchSampleHouse : UIDataSearchHourceType
{
    public string[] styles = null;
    public string softdecoration_totalprice = null;
    public UIDataSearchSampleHouse()
    {
    }
}
