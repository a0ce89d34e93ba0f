/*
 * Exposes the most recently awakened instance through a static field and shows or hides one mask
 * GameObject, which starts hidden.
 */
using UnityEngine;

namespace PelteVio.DrawBlue
{
    /// <summary>
    /// UI蒙版
    /// </summary>
    public class UIMiaoDraw2DMask : MonoBehaviour {

        [SerializeField]
        GameObject m_pMask;

        public static UIMiaoDraw2DMask instance;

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
