using System.Collections.Generic;
using ElraNix.DataNotConfuser;
using UnityEngine;
using UnityEngine.UI;

namespace ElraNix
{
    /// <summary>
    /// The save-design panel's style choice (missing from the tree; written from its callers). RefreshHouseDesignStyle
    /// asks the server for the house styles (APIConnection.LoadHouseType), which hands them to DynamicLoadStyleBtn:
    /// one toggle per style under m_StyleParent, on where the current house has that style. m_IsStyleLoaded tells
    /// that the styles have come.
    /// </summary>
    public class DesignSave : MonoBehaviour
    {
        public static DesignSave instance;

        public bool m_IsStyleLoaded;
        [SerializeField] Toggle m_StyleTogglePrefab;
        [SerializeField] Transform m_StyleParent;

        void Awake()
        {
            instance = this;
        }

        public void RefreshHouseDesignStyle()
        {
            m_IsStyleLoaded = false;
            if (APIConnection.instance != null)
            {
                APIConnection.instance.StartCoroutine(APIConnection.instance.LoadHouseType(this));
            }
        }

        public void DynamicLoadStyleBtn(List<HouseStyleData> _styles, List<string> _selected)
        {
            if (m_StyleParent == null || m_StyleTogglePrefab == null) return;
            for (int i = m_StyleParent.childCount - 1; i >= 0; i--)
            {
                Destroy(m_StyleParent.GetChild(i).gameObject);
            }
            foreach (HouseStyleData style in _styles)
            {
                Toggle toggle = Instantiate(m_StyleTogglePrefab, m_StyleParent);
                toggle.name = style.style_id;
                Text label = toggle.GetComponentInChildren<Text>();
                if (label != null) label.text = style.style_name;
                toggle.isOn = _selected.Contains(style.style_id);
            }
        }
    }
}
