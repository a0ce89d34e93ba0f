using System.Collections.Generic;

namespace ElraNix.DataNotConfuser
{
    /// <summary>Two (or more) items shown side by side by one DoubleDataView, each by its own view (missing from the
    /// tree; written from its callers).</summary>
    public class DoubleData : UIData
    {
        public List<UIData> data_list;
    }
}
