/*
 * Unit picker. The open button shows a panel with meter and millimeter buttons. Choosing one hides
 * the panel, updates the label and sets the global GalbevelDraw2DManage.s_lengthUnit.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using PelteVio.DrawBlue;

public class UnitDropDownUI : MonoBehaviour, IEventSystemHandler, IPointerExitHandler
{
    #region ==== variable
    /// <summary>
    /// Runs when the pointer leaves this object, so the panel closes without a choice and the unit
    /// stays as it was.
    /// </summary>
    public void OnPointerExit(PointerEventData eventData)
    {
        m_pSelectPanel.SetActive(false);
    }

    [SerializeField] 			Button			        	m_pOpenSelectPanelBtn;
    [SerializeField] 			Button			        	m_pUseMeterBtn;
    [SerializeField] 			Button			            m_pUseMilimeterBtn;

    [SerializeField]            GameObject                  m_pSelectPanel;
    [SerializeField]            Text                        m_pDisplayText;

    #endregion 

    #region ==== function

    void Start()
    {
        InitUI();
    }

    //control to be inited
    private void InitUI()
    {
        m_pSelectPanel.SetActive(false);

        m_pOpenSelectPanelBtn.onClick.AddListener(OpenSelectPanel);
        m_pUseMeterBtn.onClick.AddListener(ChooseMeterUnit);
        m_pUseMilimeterBtn.onClick.AddListener(ChooseMiliMeterUnit);
    }

    private void OpenSelectPanel()
    {
        m_pSelectPanel.SetActive(true);
    }

    private void HideSelectPanel()
    {
        m_pSelectPanel.SetActive(false);
    }

    private void ChooseMeterUnit()
    {
        HideSelectPanel();

        m_pDisplayText.text = "单位：m";

        // Only the global unit and the label change; the choice is not broadcast as an event.
        GalbevelDraw2DManage.s_lengthUnit = GalbevelDraw2DManage.LengthUnit.Meter;
    }

    private void ChooseMiliMeterUnit()
    {
        HideSelectPanel();

        m_pDisplayText.text = "单位：mm";

        GalbevelDraw2DManage.s_lengthUnit = GalbevelDraw2DManage.LengthUnit.MiliMeter;
    }
    #endregion
}
