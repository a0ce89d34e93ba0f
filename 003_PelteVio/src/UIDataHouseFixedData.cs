/*
 * Plain data holder with three public string fields and no behaviour.
 */
using UnityEngine;

public class UIDataHouseFixedData
{
    public string designer_name;
    public string area_comprising;
    public string softdecoration_totalprice;
}
