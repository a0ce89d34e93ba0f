using System.Collections.Generic;

namespace ElraNix.DataNotConfuser
{
    /// <summary>The reply of the city list (missing from the tree; written from its callers): the code, and the
    /// cities in data.</summary>
    public class CityListData : PreUIData
    {
        public List<CityData> data;
    }

    /// <summary>One city: its name and area id.</summary>
    public class CityData : UIData
    {
        public string area_name;
        public string area_id;
    }
}
