/*
 * Writes the current version number from UpdateVersionUI into the assigned Text once, when Start
 * runs, with a fixed prefix.
 */
using UnityEngine;
using UnityEngine.UI;

namespace ElraNix
{
    public class SetVersionOnStart : MonoBehaviour
    {

        [SerializeField]
        private Text m_pVersionText;


        // Use this for initialization
        void Start()
        {
            m_pVersionText.text = string.Format("星图VR客户端：V{0}", UpdateVersionUI.m_CurVerNum);
        }
    }
}
