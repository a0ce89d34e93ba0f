/*
 * Adds two result states to the shared search result view. With results, it shows the count text
 * and the first paint button; with none, it shows the no-result text, the second paint button and,
 * when needed, a user-guide bubble on that button. The state is switched by the
 * SearchResultUIPrefabResultNum event sent from HouseSearchResultManager.loadDataThread. It
 * listens only while enabled. Both buttons clear PaintHouseDataLoader's static data and switch to
 * the paint-house scene with SceneState.New.
 */
using UnityEngine;
using UnityEngine.UI;
using ElraNix;

namespace ElraNix
{
/// <summary>
/// 因为search HouseResult是一个公用的
/// 所以用插件的方式为它增加功能：
/// 即绘制户型，和无推荐户型的时候。
/// </summary>
public class HouseSearchResultPlusFunction : MonoBehaviour {

    [SerializeField]
    private Button m_pPaintNewHouseButton;
    [SerializeField]
    private Text m_pSearchResultText;

    [SerializeField]
    private Button m_pPaintNewHouseButton2;
    [SerializeField]
    private Text m_pNoSearchResultText;
    void Start()
    {
        // RemoveAllListeners drops only listeners added in code, not ones set in the inspector, so
        // each button ends with exactly one handler from here.
        m_pPaintNewHouseButton.onClick.RemoveAllListeners();
        m_pPaintNewHouseButton.onClick.AddListener(OnClickGotoPaintHouseScene);

        m_pPaintNewHouseButton2.onClick.RemoveAllListeners();
        m_pPaintNewHouseButton2.onClick.AddListener(OnClickGotoPaintHouseScene);
    }
    public void OnEnable()
    {
        Debug.Log("RegisterEvent SearchResultUIPrefabResultNum ");
        // Registering in OnEnable and unregistering in OnDisable means a count sent while this
        // object is disabled is never received.
        PelteVio.PelteVio.RegisterEvent(PelteVio.ConstEventName.SearchResultUIPrefabResultNum, OnReceiveSearchResultNum);
        PelteVio.PelteVio.RegisterEvent("UseGuide_Search_GotoPaintHouseScene", OnClickedUserGuide);
    }
    public void OnDisable()
    {
        PelteVio.PelteVio.UnregisterEvent(PelteVio.ConstEventName.SearchResultUIPrefabResultNum, OnReceiveSearchResultNum);
        PelteVio.PelteVio.UnregisterEvent("UseGuide_Search_GotoPaintHouseScene", OnClickedUserGuide);
    }
    private void OnReceiveSearchResultNum(object _obj)
    {
        Debug.Log("OnReceiveSearchResultNum ####");
        // The payload must be a boxed int, or the cast throws.
        int _num = (int)_obj;
        Debug.LogError("num is " + _num);
        // Zero and negative counts both take the no-result branch.
        if (_num <= 0)
        {
            m_pPaintNewHouseButton2.gameObject.SetActive(true);
            m_pNoSearchResultText.gameObject.SetActive(true);
            m_pPaintNewHouseButton.gameObject.SetActive(false);
            m_pSearchResultText.gameObject.SetActive(false);
            DisplayUserGuideWithoutData();
        }
        else
        {
            m_pPaintNewHouseButton2.gameObject.SetActive(false);
            m_pNoSearchResultText.gameObject.SetActive(false);
            m_pPaintNewHouseButton.gameObject.SetActive(true);
            // The number is wrapped in a color tag, so the Text needs rich text enabled to show it
            // colored.
            m_pSearchResultText.text = string.Format("为您找到<color=#f10d0d>{0}</color>张符合要求的户型图", _num.ToString());
            m_pSearchResultText.gameObject.SetActive(true);
        }   
    }
    private void OnClickGotoPaintHouseScene()
    {
        // Both static fields are cleared before the switch with SceneState.New.
        PaintHouseDataLoader.m_pJsonHouseType = null;
        PaintHouseDataLoader.PaintHouseData = null;
        GalbevelSceneManager.GotoPaintHouseSceneFromView(SceneState.New);
    }

    private void DisplayUserGuideWithoutData()
    {
        if (UserGuideManager.NeedUserGuide_ViewUI())
        {
            GameObject _go = PelteVio.GalbevelUIManager.Instance.LoadUI("UserGuideParent_ViewUI", PelteVio.CanvasType.normalUICanvas);
            _go.SetActive(true);
            // The guide is anchored on the second button, the one shown in the no-result state.
            UserGuideManager.instance.DisplayGuideUi("PaintHouseType5", m_pPaintNewHouseButton2.GetComponent<RectTransform>());
        }
    }
    private void OnClickedUserGuide(object _obj)
    {
        // Quit-view guide event is sent before the scene switch.
        PelteVio.PelteVio.SendEvent("UseGuide_QuitViewUI", null);
        OnClickGotoPaintHouseScene();
    }
}
}
