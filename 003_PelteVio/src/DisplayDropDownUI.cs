/*
 * Shows a dropdown object while the pointer is over this object and hides it when the pointer
 * leaves.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class DisplayDropDownUI : MonoBehaviour, IEventSystemHandler,
    IPointerEnterHandler, IPointerExitHandler
{
    [SerializeField]
    private Button m_pDisplayDropDownBtn; // 按钮

    [SerializeField]
    private GameObject m_pDisplayDropDownObj; // 下拉

    [SerializeField]
    private Toggle m_pRoomnameToggle; // 房间名

    [SerializeField]
    private Toggle m_pAreaToggle; // 区域

    [SerializeField]
    private Toggle m_pInternalLineToggle; // 内部线

    private void Start()
    {
    }

    private void InitUI()
    {
        m_pDisplayDropDownObj.SetActive(false);
    }

    #region IPointerEnterHandler

    /// <summary>
    /// Unity calls this through the EventSystem when the pointer enters this object's raycast area.
    /// </summary>
    public void OnPointerEnter(PointerEventData eventData)
    {
        m_pDisplayDropDownObj.SetActive(true);
    }

    #endregion

    #region IPointerExitHandler
    public void OnPointerExit(PointerEventData eventData)
    {
        m_pDisplayDropDownObj.SetActive(false);
    }
    #endregion
}
