using UnityEngine;

namespace ElraNix.DataNotConfuser
{
    /// <summary>Base of a view that shows one item of data (missing from the tree; written from its callers): a view overrides SetData.</summary>
    public class GalbevelView : MonoBehaviour
    {
        public virtual void SetData(UIData _data)
        {
        }
    }
}
