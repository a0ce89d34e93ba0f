/*
 * Shows the area sent with the ChangeAreaSize event in this object's Text component, with two
 * decimals and a square-metre unit.
 */
using UnityEngine;
using PelteVio;
using PelteVio.DrawBlue;

public class ChangeAreaSize : MonoBehaviour
{
    private UnityEngine.UI.Text m_pSizeText;

    private void Start()
    {
        m_pSizeText = gameObject.GetComponent<UnityEngine.UI.Text>();
        PelteVio.PelteVio.RegisterEvent(ConstEventName.ChangeAreaSize, ChangeText);
    }

    private void ChangeText(object _obj)
    {
        if (m_pSizeText != null)
        {
            if (_obj == null)
            {
                m_pSizeText.text = (0).ToString();
            }
            else
            {
                // The payload must be a boxed float; 12.5f shows as "12.50 ㎡", while a null
                // payload shows a bare 0.
                m_pSizeText.text = ((float)_obj).ToString("F2") + " ㎡";
            }
        }
    }
}
