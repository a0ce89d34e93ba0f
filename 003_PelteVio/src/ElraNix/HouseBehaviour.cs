using ElraNix.DataNotConfuser;
using UnityEngine;

namespace ElraNix
{
    /// <summary>The house root's component that carries the loaded house's message (missing from the tree; written from its callers).</summary>
    public class HouseBehaviour : MonoBehaviour
    {
        public HouseMessage houseMessage;

        public void setData(HouseMessage _data)
        {
            houseMessage = _data;
        }
    }
}
