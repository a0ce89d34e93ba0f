using System.Collections.Generic;

namespace ElraNix.DataNotConfuser
{
    /// <summary>A house's details as its detail panel and picture list show them: the house's message and the
    /// effect pictures, the first being the cover (missing from the tree; written from its callers).</summary>
    public class HouseDetailsData2 : UIData
    {
        public HouseMessage house_mes;
        public List<HouseEffectImage> house_img_effect;
    }

    /// <summary>The reply of the house-details request: the details in data.</summary>
    public class HouseDetailsJson : PreUIData
    {
        public HouseDetailsData2 data;
    }

    /// <summary>One effect picture: its id and the small and big image paths.</summary>
    public class HouseEffectImage : UIData
    {
        public string effect_id;
        public string effect_img_small;
        public string effect_img_big;
    }
}
