using UnityEngine;
using PelteVio.Manager.GalbevelUI;

namespace PelteVio.DrawBlue
{
    /// <summary>
    /// UI蒙版
    /// </summary>
    public class UIGalbevelDraw2DMask : MonoBehaviour {

        [SerializeField]
        GameObject m_pMask;

        public static UIGalbevelDraw2DMask instance;

        /// <summary>
        /// The last instance to run Awake becomes the static instance, and the mask starts hidden.
        /// </summary>
        void Awake()
        {
            instance = this;
            m_pMask.SetActive(false);
        }

        public void ShowMask()
        {
            m_pMask.SetActive(true);
        }

        public void HideMask()
        {
            m_pMask.SetActive(false);
        }
    }
}
