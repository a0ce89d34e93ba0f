/// <summary>
/// Holds one flag per field of a house-type form. MuiDataVaild is true only when all nine of name,
/// province, city, district, community and the four room flags are set; hasCoverImage and hasToggle
/// are not checked. JudgeNotNull writes into infoStr the message for the missing field that matters
/// most.
/// </summary>
public class MuiInforPanelVaild
{
    public string infoStr = null;

    public MuiInforPanelVaild()
    {
       
    }
    public bool hasName = false;
    public bool hasCoverImage = false;
    public bool hasProvince = false;
    public bool hasCity = false;
   public bool hasCountry = false;
    public bool hasCommunity = false;
    public bool hasBedroom = false;
   public bool hasLivingroom = false;
    public bool hasKitchenroom = false;
   public bool hasToiletroom = false;
    public bool hasToggle = false;
    public bool MuiDataVaild()
    {
      
        return hasName && hasProvince && hasCity && hasCountry && hasBedroom &&hasLivingroom&&hasKitchenroom&&hasToiletroom&&hasCommunity;
    }

    /// <summary>
    /// The checks run from the last field to the first, and each one overwrites infoStr. The
    /// surviving message is therefore for the earliest missing field. Example: if name and city are
    /// both missing, the name message wins. If nothing is missing, infoStr keeps its previous
    /// value.
    /// </summary>
    public void JudgeNotNull()
    {
        if (hasToiletroom==false)
        {
            infoStr = "卫生间的信息未填写";
        }
        if (hasKitchenroom == false)
        {
            infoStr = "厨房的信息未填写";
        }
        if (hasLivingroom == false)
        {
            infoStr = "厅的信息未填写";
        }
        if (hasBedroom == false)
        {
            infoStr = "室的信息未填写";
        }
        if (hasCommunity == false)
        {
            infoStr = "小区的信息未填写";
        }
        if (hasCountry == false)
        {
            infoStr = "区的信息未填写";
        }
        if (hasCity == false)
        {
            infoStr = "市的信息未填写";
        }
        if (hasProvince == false)
        {
            infoStr = "省的信息未填写";
        }
        if (hasName == false)
        {
            infoStr = "户型名称未填写";
        }
    }

}
