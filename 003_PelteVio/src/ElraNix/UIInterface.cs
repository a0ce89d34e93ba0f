using ElraNix.DataNotConfuser;
using UnityEngine;

namespace ElraNix
{
    /// <summary>
    /// Base of the screens' views that show one item of data (missing from the tree; written from its callers):
    /// a list hands each view its item through setUIData, or SetUIDataWithType with the list's kind. A view
    /// overrides what it shows; by default the kind is ignored.
    /// </summary>
    public class UIInterface : MonoBehaviour
    {
        public virtual void setUIData(UIData _data)
        {
        }

        public virtual void SetUIDataWithType(UIData _data, int _type)
        {
            setUIData(_data);
        }
    }
}
