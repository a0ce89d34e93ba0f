using ElraNix.DataNotConfuser;
using UnityEngine;

namespace ElraNix
{
    /// <summary>
    /// Base of the screens' views that show one item of data (missing from the tree; written from its callers):
    /// a list hands each view its item through setUIData, or SetUIDataWithType with the list's kind; a screen
    /// loads its data by id (loadDataById, with the kind of item) or by page (loadData), sets itself up (InitUI)
    /// and shows it anew (resetUI, refreshUI). A view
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

        public virtual void loadDataById(string _id, int _type)
        {
        }

        public virtual void loadData(int _page = 0)
        {
        }

        public virtual void InitUI()
        {
        }

        public virtual void resetUI()
        {
        }

        public virtual void refreshUI()
        {
        }
    }
}
