using System.Collections.Generic;

namespace ElraNix.DataNotConfuser
{
    /// <summary>A house's details as its detail panel and picture list show them: the effect pictures, the first
    /// being the cover (missing from the tree; written from its callers).</summary>
    public class HouseDetailsData2 : UIData
    {
        public List<HouseEffectImage> house_img_effect;
    }

    /// <summary>One effect picture: its id and the small and big image paths.</summary>
    public class HouseEffectImage : UIData
    {
        public string effect_id;
        public string effect_img_small;
        public string effect_img_big;
    }
}
