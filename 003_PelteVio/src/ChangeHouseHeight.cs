/*
 * Binds an InputField on this object to the static house height: Start shows the stored value, and
 * finishing an edit writes the parsed number back.
 */
using UnityEngine;
using UnityEngine.UI;
using PelteVio.DrawBlue;

public class ChangeHouseHeight : MonoBehaviour
{
    private InputField m_pInputField;

    private void Start()
    {
        if (m_pInputField == null)
        {
            m_pInputField = GetComponent<InputField>();
        }
        m_pInputField.text = GalbevelDraw2DManage.s_fHouseHeight.ToString();
        m_pInputField.onEndEdit.AddListener(OnEdited);
    }

    private void OnEdited(string _s)
    {
        string strHeight = m_pInputField.text;
        float fHeight = 0;
        // Text that does not parse as a float leaves the stored height unchanged.
        if (float.TryParse(strHeight, out fHeight))
        {
            GalbevelDraw2DManage.s_fHouseHeight = fHeight;
        }
    }
}
